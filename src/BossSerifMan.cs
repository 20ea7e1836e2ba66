using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ボスセリフ管理.
/// Reads the boss lines (one a row: "stage,chara,text", "\n" in the text for a line break), picks the
/// one for a stage and slot, and shows it a character at a time; Skip shows the rest at once, and a
/// Skip on a shown line ends it.
/// </summary>
public class BossSerifMan : MonoBehaviour
{
	/// <summary>表示速度（1秒あたりの文字数）.</summary>
	public const float CHARA_PER_SECOND = 30.0f;

	/// <summary>全文表示後、自動で終了するまでの時間.</summary>
	public const float END_WAIT_TIME = 2.0f;

	private Dictionary<long, string>	m_Serif		= new Dictionary<long, string>();
	private string						m_Text		= string.Empty;
	private float						m_Timer;
	private float						m_EndTimer;
	private bool						m_Play;
	private bool						m_Complete;

	private static long Key( int stage, int chara )
	{
		return ( (long)stage << 32 ) | (uint)chara;
	}

	public void Analyze( string text )
	{
		m_Serif.Clear();
		foreach( string row in text.Replace( "\r", string.Empty ).Split( '\n' ) )
		{
			string[] column = row.Split( new char[] { ',' }, 3 );
			int stage, chara;
			if( column.Length < 3 || !int.TryParse( column[0], out stage ) || !int.TryParse( column[1], out chara ) )
			{
				continue;
			}
			m_Serif[Key( stage, chara )] = column[2].Replace( "\\n", "\n" );
		}
	}

	public void SetStartType( int stage, int chara )
	{
		string text;
		if( !m_Serif.TryGetValue( Key( stage, chara ), out text ) && !m_Serif.TryGetValue( Key( stage, 0 ), out text ) )
		{
			text = string.Empty;
		}
		m_Text		= text;
		m_Timer		= 0.0f;
		m_EndTimer	= 0.0f;
		m_Play		= false;
		m_Complete	= false;
	}

	public void Play()
	{
		m_Play = true;
	}

	public void Skip()
	{
		if( ShownLength() < m_Text.Length )
		{
			m_Timer = m_Text.Length / CHARA_PER_SECOND;
		}
		else
		{
			m_Complete = true;
		}
	}

	private int ShownLength()
	{
		return Mathf.Min( m_Text.Length, (int)( m_Timer * CHARA_PER_SECOND ) );
	}

	private void Update()
	{
		if( !m_Play || m_Complete )
		{
			return;
		}
		if( ShownLength() < m_Text.Length )
		{
			m_Timer += Time.deltaTime;
		}
		else
		{
			m_EndTimer += Time.deltaTime;
			if( m_EndTimer >= END_WAIT_TIME )
			{
				m_Complete = true;
			}
		}
	}

	/// <summary>
	/// The part of the line shown so far, its line type (line count - 1, 0 to 5) and the width of its
	/// longest row in bytes (a full-width character counts two); true once the line has ended.
	/// </summary>
	public bool GetSerif( ref string text, ref int line, ref int bytes )
	{
		text = m_Text.Substring( 0, ShownLength() );
		string[] rows = m_Text.Split( '\n' );
		line = Mathf.Clamp( rows.Length - 1, 0, 5 );
		bytes = 0;
		foreach( string row in rows )
		{
			int width = 0;
			foreach( char c in row )
			{
				width += ( c < 0x80 || ( c >= 0xFF61 && c <= 0xFF9F ) ) ? 1 : 2;
			}
			bytes = Mathf.Max( bytes, width );
		}
		return m_Complete;
	}
}
