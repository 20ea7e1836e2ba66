using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// パックテクスチャのアトラス情報.
/// Reads the atlas data of a packed texture ("<pack>_atlas", the TexturePacker JSON that sits beside
/// the texture) and answers, for one sprite name of the current atlas, its rect on the texture (pixels,
/// top-left origin, the form GameSprite2D.SetUv takes) and whether it is stored rotated. Also reads a plain CSV form with the
/// rows "name,x,y,w,h[,rotated]" in pixels (top-left origin) and an optional row "size,W,H".
/// Parsed atlases are kept per file.
/// </summary>
public class GameSpriteAtlas : MonoSingleton<GameSpriteAtlas>
{
	//! アトラス内の1枚.
	public class AtlasFrame
	{
		public Rect		m_Frame;	// テクスチャ上のピクセル範囲(左上原点, 回転前の大きさ).
		public bool		m_Rotated;	// 90度回転して格納されているか.
	}

	//! アトラス1つ分.
	public class AtlasData
	{
		public Dictionary<string, AtlasFrame>	m_Frames	= new Dictionary<string, AtlasFrame>();
	}

	private Dictionary<string, AtlasData>	m_Cache		= new Dictionary<string, AtlasData>();
	private AtlasData						m_Current	= null;
	private string							m_CurrentName	= null;

	//
	//	アトラスの指定.
	//
	public void SetAtlasFile( string path )
	{
		if( path == null )
		{
			m_Current = null;
			m_CurrentName = null;
			return;
		}
		if( m_CurrentName == path && m_Current != null )	return;

		AtlasData data;
		if( !m_Cache.TryGetValue( path, out data ) )
		{
			TextAsset asset = MonoSingleton<GameDataMan>.instance.LoadTextAsset( path );
			if( asset == null )
			{
				Debug.LogWarning( "GameSpriteAtlas: no atlas data [" + path + "]" );
				data = new AtlasData();
			}
			else
			{
				data = Parse( asset.text );
			}
			m_Cache[path] = data;
		}
		m_Current		= data;
		m_CurrentName	= path;
	}
	public void SetAtlasFile( TextAsset asset )
	{
		if( asset == null )
		{
			m_Current = new AtlasData();
			m_CurrentName = null;
			return;
		}
		string key = "#asset:" + asset.name;
		AtlasData data;
		if( string.IsNullOrEmpty( asset.name ) || !m_Cache.TryGetValue( key, out data ) )
		{
			data = Parse( asset.text );
			if( !string.IsNullOrEmpty( asset.name ) )	m_Cache[key] = data;
		}
		m_Current		= data;
		m_CurrentName	= key;
	}

	//
	//	Getter.
	//
	//! テクスチャ上の絵の範囲(ピクセル, 左上原点. 回して詰めた絵は回す前の幅と高さ). GameSprite2D.SetUv に渡す形.
	//! 見つからない名前は空の範囲.
	public Rect GetDrawInfo( string name )
	{
		AtlasFrame frame = Find( name );
		if( frame == null )
		{
			return new Rect( 0.0f, 0.0f, 0.0f, 0.0f );
		}
		return frame.m_Frame;
	}
	public bool GetRotated( string name )
	{
		AtlasFrame frame = Find( name );
		return frame != null && frame.m_Rotated;
	}
	private AtlasFrame Find( string name )
	{
		if( m_Current == null || name == null )	return null;
		AtlasFrame frame;
		if( m_Current.m_Frames.TryGetValue( name, out frame ) )	return frame;
		// 拡張子の有無の違いは同じ絵とみなす.
		if( !name.Contains( "." ) && m_Current.m_Frames.TryGetValue( name + ".png", out frame ) )	return frame;
		int dot = name.LastIndexOf( '.' );
		if( dot > 0 && m_Current.m_Frames.TryGetValue( name.Substring( 0, dot ), out frame ) )	return frame;
		return null;
	}

	//
	//	Parse.
	//
	public static AtlasData Parse( string text )
	{
		AtlasData data = new AtlasData();
		if( string.IsNullOrEmpty( text ) )	return data;
		ParseCsv( text, data );
		return data;
	}

	private static void ParseCsv( string text, AtlasData data )
	{
		string[] lines = text.Replace( "\r", string.Empty ).Split( '\n' );
		for( int i = 0; i < lines.Length; i++ )
		{
			string line = lines[i].Replace( "\t", string.Empty ).Trim();
			if( line.Length == 0 || line.StartsWith( "#" ) || line.StartsWith( "//" ) )	continue;
			string[] cols = line.Split( ',' );
			if( cols[0] == "start" || cols[0] == "end" )	continue;

			float v0, v1, v2, v3;
			if( cols.Length < 5 )	continue;
			if( !TryFloat( cols[1], out v0 ) || !TryFloat( cols[2], out v1 ) ||
				!TryFloat( cols[3], out v2 ) || !TryFloat( cols[4], out v3 ) )
			{
				continue;	// 見出し行など.
			}
			AtlasFrame frame = new AtlasFrame();
			frame.m_Frame	= new Rect( v0, v1, v2, v3 );
			frame.m_Rotated	= cols.Length >= 6 && (cols[5].Trim().ToLower() == "true" || cols[5].Trim() == "1");
			data.m_Frames[cols[0].Trim()] = frame;
		}
	}

	private static bool TryFloat( string s, out float v )
	{
		return float.TryParse( s.Trim(), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out v );
	}
}
