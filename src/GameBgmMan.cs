/*
 * Plays one background track at a time through a single AudioSource on this object, choosing the
 * clip from the serialized array by eBgmNum and doing nothing while the user's sound or BGM
 * setting is off. Play, Stop and SetLoop all reach the source through GetAudioSource, which
 * attaches one on first need. The request fields let a repeated Play of the track already running
 * leave it untouched.
 */
using UnityEngine;

//
//	BGM管理クラス.
//
public class GameBgmMan : MonoSingleton<GameBgmMan>
{
	public enum eBgmNum
	{
		MENU_BGM,		// メニュー.
		VS_BGM,			// 対戦前.
		MAX,
		NULL = -1,
	}

	[SerializeField] AudioClip[] m_BgmAudioClip;

	eBgmNum		m_PlayNum	= eBgmNum.NULL;		// 再生中のBGM.
	bool		m_Playing	= false;			// 再生中フラグ.
	bool		m_Loop		= false;			// ループフラグ.

	public override void Init()
	{
		m_PlayNum	= eBgmNum.NULL;
		m_Playing	= false;
		m_Loop		= false;

		// 単独で作られたときもシーンをまたいで鳴らし続ける.
		if( transform.parent == null ) DontDestroyOnLoad( gameObject );
	}

	// AudioSource を取得 (なければ付ける).
	AudioSource GetAudioSource()
	{
		AudioSource source = GetComponent<AudioSource>();
		if( source == null ) source = gameObject.AddComponent<AudioSource>();
		return source;
	}

	// 再生.
	public void Play( eBgmNum num )
	{
		// BGM設定がオフなら鳴らさない.
		if( !MonoSingleton<UserData>.instance.Sound ) return;
		if( !MonoSingleton<UserData>.instance.BGM   ) return;

		AudioSource source = GetAudioSource();
		// 同じBGMが鳴っている間はそのまま.
		if( m_Playing && m_PlayNum == num && IsPlaying() ) return;

		source.Stop();
		AudioClip clip = null;
		if( m_BgmAudioClip != null && (int)num >= 0 && (int)num < m_BgmAudioClip.Length ) clip = m_BgmAudioClip[ (int)num ];
		source.clip = clip;
		source.loop = m_Loop;
		source.Play();

		m_PlayNum	= num;
		m_Playing	= true;
	}

	// 停止.
	public void Stop()
	{
		GetAudioSource().Stop();
		m_Playing	= false;
	}

	// ループ設定.
	public void SetLoop( bool loop )
	{
		m_Loop = loop;
		GetAudioSource().loop = loop;
	}

	// 再生中か.
	public bool IsPlaying()
	{
		if( !m_Playing ) return false;
		AudioSource source = GetAudioSource();
		// 曲データがあればその再生状態を返す.
		if( source.clip != null ) return source.isPlaying;
		// Without a clip the source has no play state to report, so the request flag alone
		// decides; an index outside the array still counts as playing.
		return true;
	}
}
