/*
 * Builds the battle background sprites from a layout asset when the object wakes, and shows or
 * hides them all together. Awake creates one GameSprite2D per eSprite entry under m_Gui, each on
 * the front layer and hidden; SetVisible then toggles every one of them.
 */
using UnityEngine;
using UnityEngine.UI;

public class BattleBg : MonoBehaviour
{
	// Gui GameObject
	[SerializeField] private GameObject m_Gui = null;

	// スプライトレイアウトファイル
	[SerializeField] private TextAsset m_GuiSpriteLayout = null;

	// スプライトデータ
	private GameSpriteMan.SpriteInit[] m_SpriteInit;
	private GameSprite2D[] m_Sprite;

	private enum eSprite
	{
		BG_HEAD		= 0,
		BG_FOOT_L	= 1,
		BG_FOOT_R	= 2,
		BG_VS		= 3,

		MAX,
	}


	private void Awake()
	{
		gameObject.AddComponent<GlobalScriptManLoader>();

		// スプライトレイアウトファイルからSpriteInitを作成
		m_SpriteInit = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_GuiSpriteLayout, -1);

		// スプライトを生成して設定していく
		m_Sprite = new GameSprite2D[(int)eSprite.MAX];
		for (int i = 0; i < (int)eSprite.MAX; ++i)
		{
			// Layout entries are taken by index, so the layout needs at least eSprite.MAX of them.
			m_Sprite[i] = MonoSingleton<GameSpriteMan>.instance.Create(m_SpriteInit[i], GameSpriteMan.eOriginMode.CENTER, m_Gui.transform);
			m_Sprite[i].SetLayer(GameSpriteMan.eLayer.FRONT);
			m_Sprite[i].SetVisible(false);
		}
	}

	/// <summary>
	/// 表示or非表示をセットする
	/// </summary>
	public void SetVisible(bool visible)
	{
		for (int i = 0; i < (int)eSprite.MAX; ++i)
		{
			m_Sprite[i].SetVisible(visible);
		}
	}

}
