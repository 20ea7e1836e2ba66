using UnityEngine;

/// <summary>
/// シングルトンの基底クラス.
/// The instance is the one in the scene, or one made on first use; Init is called once on it.
/// </summary>
public class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
{
	private static T	s_Instance;
	private bool		m_Initialized;

	public static T instance
	{
		get
		{
			if( s_Instance == null )
			{
				s_Instance = (T)Object.FindObjectOfType( typeof(T) );
				if( s_Instance == null )
				{
					s_Instance = new GameObject( typeof(T).Name ).AddComponent<T>();
				}
			}
			s_Instance.InitOnce();
			return s_Instance;
		}
	}

	private void Awake()
	{
		if( s_Instance == null )
		{
			s_Instance = this as T;
		}
		InitOnce();
	}

	private void InitOnce()
	{
		if( !m_Initialized )
		{
			m_Initialized = true;
			Init();
		}
	}

	public virtual void Init()
	{
	}
}
