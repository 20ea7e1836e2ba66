/*
 * Builds a fixed set of front-layer 2D sprites from a layout asset under the GUI object, then
 * exposes controls that act on the base icon. Awake creates every sprite hidden. SetVisible and
 * Stop only toggle the base icon. SetJanken swaps the base icon's texture between two images in
 * the same folder.
 */
using UnityEngine;

/// <summary>
/// ルール.
/// </summary>
public class BattleRule : MonoBehaviour {



	/// <summary>
	/// スプライトID.
	/// </summary>
	private enum eSprite {
		ICON_ARROW_BLUE = 0,
		ICON_ARROW_GREEN,
		ICON_ARROW_RED,
		ICON_BASE,
		ICON_BASE_FLASH,


		/// <summary>
		/// MAX equals the number of sprite IDs and sizes the sprite array in Awake, so a new ID
		/// must be added above it.
		/// </summary>
		MAX,
	};



	/// <summary>
	/// ゲームオブジェクト.
	/// </summary>
	[SerializeField]
	private GameObject m_Gui;

	/// <summary>
	/// スプライトレイアウトデータ.
	/// </summary>
	[SerializeField]
	private TextAsset m_GuiSpriteLayout;

	/// <summary>
	/// アイコンアニメーション.
	/// </summary>
	[SerializeField]
	private AnimationClip[] m_IconAnim;

	/// <summary>
	/// 属性アイコン マーク アニメーション.
	/// </summary>
	[SerializeField]
	private AnimationClip m_AttribIcon_Mark_Anim;

	/// <summary>
	/// 属性アイコン マークライト アニメーション.
	/// </summary>
	[SerializeField]
	private AnimationClip m_AttribIcon_MarkLight_Anim;

	/// <summary>
	/// 属性アイコンアニメーション.
	/// </summary>
	[SerializeField]
	private AnimationClip[] m_AttribIcon_Anim;
	private GameSpriteMan.SpriteInit[] m_SpriteInit;
	private GameSprite2D[] m_Sprite;



	void Awake() {
		gameObject.AddComponent<GlobalScriptManLoader>();

		// Layout entry i becomes sprite i, so the layout asset must hold at least MAX entries in
		// the same order as eSprite.
		m_SpriteInit = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray( m_GuiSpriteLayout, -1 );
		m_Sprite = new GameSprite2D[(int)eSprite.MAX];
		for( int i=0; i<(int)eSprite.MAX; i++ ) {
			m_Sprite[i] = MonoSingleton<GameSpriteMan>.instance.Create( m_SpriteInit[i], GameSpriteMan.eOriginMode.CENTER, m_Gui.transform );
			m_Sprite[i].SetLayer( GameSpriteMan.eLayer.FRONT );
			// Every sprite starts hidden, and only the base icon is ever shown again by this
			// class.
			m_Sprite[i].SetVisible( false );
		}
	}

	void Update() {
	}



	/// <summary>
	/// 表示設定.
	/// </summary>
	public void SetVisible( bool visible ) {
		// Only the base icon is affected; the arrow and flash sprites keep the hidden state Awake
		// gave them.
		m_Sprite[(int)eSprite.ICON_BASE].SetVisible( visible );
	}

	/// <summary>
	/// 再生.
	/// </summary>
	public void Play( BattleConst.eAttackAttribute attr ) {
	}

	/// <summary>
	/// 停止.
	/// </summary>
	public void Stop() {
		m_Sprite[(int)eSprite.ICON_BASE].SetVisible( false );
	}

	/// <summary>
	/// じゃんけんマーク切り替え.
	/// </summary>
	public void SetJanken( bool janken ) {
		if( janken ) {
			// Both branches use the same texture folder and differ only in the image name.
			string path = "Ui/Textures/Battle/battle_main";
			string name = "jyankenMark.png";
			m_Sprite[(int)eSprite.ICON_BASE].ChangeSpriteTexture( path, name, false );
		} else {
			string path = "Ui/Textures/Battle/battle_main";
			string name = "BattleMark.png";
			m_Sprite[(int)eSprite.ICON_BASE].ChangeSpriteTexture( path, name, false );
		}
	}
}
