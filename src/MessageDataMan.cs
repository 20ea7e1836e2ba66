/*
 * Turns a tutorial script into a list of commands and hands them out one at a time to a
 * TutorialMan or Battle_TutorialMan. Analyze parses the whole text up front, tagging each command
 * with the scene number of the last "#n" line before it. SetStartScene or SetStartType then moves
 * the read position to a scene. Each Push returns the next command's kind while forwarding window,
 * cursor and flash parameters to whichever owner SetScript registered. PAUSE stops delivery until
 * Restart, and SCENE stops it until a new start position is set.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// チュートリアル台本(TextAsset)の読み込みと送り.
/// TutorialMan と Battle_TutorialMan が AddComponent して使う.
///
/// 台本の書式(１行１コマンド、'//' 以降と空行は無視):
///   #n                          シーン n の始まり(SetStartScene / SetStartType の番号)
///   WINDOW x,y,w,h              ウィンドウ位置・大きさ
///   WINDOW_OFF                  ウィンドウを閉じる
///   CURSOR x,y,angle,reverse    カーソル表示
///   CURSOR_OFF                  カーソルを消す
///   FLASH type,layer,x,y,depth  フラッシュ表示
///   FLASH_OFF                   フラッシュを消す
///   TEXT 文章                   文章表示(文中の "\n" は改行)
///   PAUSE                       外から Restart されるまで止まる
///   SCENE n                     シーン終了(n は次のチュートリアル番号)
///   CHANGE_CHARACTER n          立ち絵変更
///   FINISH_ALL_CLEAR n          終了時に表示を消すか(0:消さない)
///   CLEAR_TEXT                  文章を消す
/// コマンド名の無い行は TEXT として扱う.
/// </summary>
public class MessageDataMan : MonoBehaviour
{
	public enum eProperty
	{
		NONE = 0,				// 台本の終わり・止まっている
		WINDOW,
		WINDOW_OFF,
		CURSOR,
		CURSOR_OFF,
		FLASH,
		FLASH_OFF,
		TEXT,
		PAUSE,
		SCENE,
		CHANGE_CHARACTER,
		FINISH_ALL_CLEAR,
		CLEAR_TEXT,

		MAX,
	}

	private class Command
	{
		public eProperty	m_Property;
		public string		m_Text;
		public int[]		m_Param;
		/// <summary>
		/// Commands before the first "#n" line get scene 0.
		/// </summary>
		public int			m_Scene;				// 属しているシーン番号
	}

	private List<Command>	m_Command = new List<Command>();
	private int				m_Index;				// 次に送るコマンド
	private int				m_Param;				// 最後に送ったコマンドのパラメータ
	private int				m_PushTextCount;		// 送った TEXT の数
	private bool			m_Pause;
	private TutorialMan		m_TutorialMan;
	private Battle_TutorialMan m_BattleTutorialMan;

	//=================================================
	// 設定
	//=================================================
	public void SetScript( TutorialMan script )
	{
		m_TutorialMan = script;
		// Only one owner is kept; setting one clears the other.
		m_BattleTutorialMan = null;
	}

	public void SetScript( Battle_TutorialMan script )
	{
		m_BattleTutorialMan = script;
		m_TutorialMan = null;
	}

	/// <summary>
	/// 台本を解析する. null なら空の台本.
	/// </summary>
	public void Analyze( TextAsset text )
	{
		Analyze( text != null ? text.text : string.Empty );
	}

	public void Analyze( string text )
	{
		// All read state resets, so a second Analyze replaces the script entirely.
		m_Command.Clear();
		m_Index = 0;
		m_Param = 0;
		m_PushTextCount = 0;
		m_Pause = false;
		if( string.IsNullOrEmpty( text ) ) {
			return;
		}
		int scene = 0;
		// CRLF and lone CR are both turned into LF before splitting.
		string[] lines = text.Replace( "\r\n", "\n" ).Replace( '\r', '\n' ).Split( '\n' );
		foreach( string raw in lines ) {
			string line = raw;
			// Everything after the first "//" is cut, TEXT lines included, so a sentence cannot
			// contain "//".
			int comment = line.IndexOf( "//" );
			if( comment >= 0 ) {
				line = line.Substring( 0, comment );
			}
			line = line.Trim();
			if( line.Length == 0 ) {
				continue;
			}
			if( line[0] == '#' ) {
				// A number after '#' that does not parse sets scene to 0, since TryParse writes 0
				// on failure.
				int.TryParse( line.Substring( 1 ).Trim(), out scene );
				continue;
			}
			Command cmd = new Command();
			cmd.m_Scene = scene;
			string head = line;
			string rest = string.Empty;
			int sp = line.IndexOf( ' ' );
			if( sp > 0 ) {
				head = line.Substring( 0, sp );
				rest = line.Substring( sp + 1 ).Trim();
			}
			eProperty prop;
			// NONE and MAX cannot be written as commands, and the match is case-sensitive, so
			// "text hello" becomes a TEXT whose sentence is the whole "text hello".
			if( head != "NONE" && head != "MAX" && System.Enum.IsDefined( typeof(eProperty), head ) ) {
				prop = (eProperty)System.Enum.Parse( typeof(eProperty), head );
			}
			else {
				prop = eProperty.TEXT;
				rest = line;
			}
			cmd.m_Property = prop;
			if( prop == eProperty.TEXT ) {
				// The two characters backslash and n in the script become a real newline.
				cmd.m_Text = rest.Replace( "\\n", "\n" );
				cmd.m_Param = new int[0];
			}
			else {
				cmd.m_Text = string.Empty;
				cmd.m_Param = parseParam( rest );
			}
			m_Command.Add( cmd );
		}
	}

	private static int[] parseParam( string s )
	{
		if( string.IsNullOrEmpty( s ) ) {
			return new int[0];
		}
		string[] parts = s.Split( ',' );
		int[] ret = new int[parts.Length];
		for( int i = 0; i < parts.Length; i++ ) {
			// Pieces that are not numbers become 0, so "10,,x,5" gives {10, 0, 0, 5}.
			int.TryParse( parts[i].Trim(), out ret[i] );
		}
		return ret;
	}

	/// <summary>
	/// シーン番号の先頭から送る
	/// </summary>
	public void SetStartScene( int scene )
	{
		SetStartType( scene, -1 );
	}

	/// <summary>
	/// シーン番号 type の sub 番目のコマンドから送る(sub が負ならシーンの先頭)
	/// </summary>
	public void SetStartType( int type, int sub )
	{
		m_Pause = false;
		m_Index = m_Command.Count;
		for( int i = 0; i < m_Command.Count; i++ ) {
			if( m_Command[i].m_Scene == type ) {
				// Finds the first command of the scene and adds sub only when it is positive; the
				// offset is not bounded by the scene and can reach the next scene's commands.
				m_Index = i + ( sub > 0 ? sub : 0 );
				break;
			}
		}
		// A missing scene leaves the index at the end, and an offset past the end is clamped to
		// the end.
		if( m_Index > m_Command.Count ) {
			m_Index = m_Command.Count;
		}
	}

	//=================================================
	// 送り
	//=================================================

	/// <summary>
	/// 次のコマンドを１つ送る. TEXT なら buf に文章が入る.
	/// 止まっている間と台本の終わりでは NONE.
	/// </summary>
	public eProperty Push( ref string buf )
	{
		if( m_Pause || m_Index >= m_Command.Count ) {
			return eProperty.NONE;
		}
		Command cmd = m_Command[m_Index];
		m_Index++;
		// GetParam afterwards reports this command's first parameter, 0 for TEXT or when none was
		// given.
		m_Param = cmd.m_Param.Length > 0 ? cmd.m_Param[0] : 0;
		int[] p = cmd.m_Param;
		switch( cmd.m_Property ) {
		case eProperty.TEXT:
			buf = cmd.m_Text;
			m_PushTextCount++;
			break;
		case eProperty.PAUSE:
			m_Pause = true;
			break;
		case eProperty.WINDOW:
			if( m_TutorialMan != null ) {
				// Missing parameters read as 0 through at.
				m_TutorialMan.SetWindowParam( at( p, 0 ), at( p, 1 ), at( p, 2 ), at( p, 3 ) );
			}
			if( m_BattleTutorialMan != null ) {
				m_BattleTutorialMan.SetWindowParam( at( p, 0 ), at( p, 1 ), at( p, 2 ), at( p, 3 ) );
			}
			break;
		case eProperty.CURSOR:
			if( m_TutorialMan != null ) {
				m_TutorialMan.SetCursorParam( at( p, 0 ), at( p, 1 ), at( p, 2 ), at( p, 3 ) );
			}
			if( m_BattleTutorialMan != null ) {
				m_BattleTutorialMan.SetCursorParam( at( p, 0 ), at( p, 1 ), at( p, 2 ), at( p, 3 ) );
			}
			break;
		case eProperty.CURSOR_OFF:
			if( m_TutorialMan != null ) {
				// CURSOR_OFF passes zeros with false as the fifth argument.
				m_TutorialMan.SetCursorParam( 0, 0, 0, 0, false );
			}
			if( m_BattleTutorialMan != null ) {
				m_BattleTutorialMan.SetCursorParam( 0, 0, 0, 0, false );
			}
			break;
		case eProperty.FLASH:
			if( m_TutorialMan != null ) {
				// FLASH goes only to TutorialMan.
				m_TutorialMan.SetFlashParam( true, at( p, 0 ), at( p, 1 ), at( p, 2 ), at( p, 3 ), at( p, 4 ) );
			}
			break;
		case eProperty.SCENE:
			// シーン終了: それ以降は送らない
			m_Index = m_Command.Count;
			break;
		}
		// WINDOW_OFF, FLASH_OFF, CHANGE_CHARACTER, FINISH_ALL_CLEAR and CLEAR_TEXT reach the
		// caller only through this return value and GetParam.
		return cmd.m_Property;
	}

	private static int at( int[] p, int i )
	{
		// Guards against both a null array and an index past its end.
		return ( p != null && i < p.Length ) ? p[i] : 0;
	}

	/// <summary>
	/// PAUSE で止まっているのを再開する
	/// </summary>
	public void Restart()
	{
		// Only the pause flag is cleared; the read position stays, so the command after PAUSE
		// comes next.
		m_Pause = false;
	}

	public bool IsPause() { return m_Pause; }
	public int GetParam() { return m_Param; }
	public int GetPushTextCount() { return m_PushTextCount; }
	public int GetIndex() { return m_Index; }
	public bool IsEnd() { return m_Index >= m_Command.Count; }
}
