/*
 * Shows a panel of six parts stats with their added amounts, an attack and defense boost with
 * up/down icons, and a combo mark, in either a full style or a combo-only style. Init builds every
 * sprite, number and icon from the layout files. The ChangeDisp family stores new values in the
 * fields and calls ApplyParamDisp, which redraws everything from those fields according to the
 * style. Init must run before any ChangeDisp or SetVisible call, since those index the arrays it
 * creates.
 */
using UnityEngine;

/// <summary>
/// 編集パラメータ用インターフェースクラス
/// </summary>
public class InterfaceEditParam : MonoBehaviour
{
	/// <summary>
	/// ALL shows the stats, added amounts and boosts. ONLY_COMBO hides the stats and added amounts
	/// and shows the attack-up frame, attack number and boost icons only while a boost is nonzero,
	/// plus the combo mark.
	/// </summary>
	public enum eStyle
	{
		ALL,
		ONLY_COMBO,

		MAX,

		NULL = -1,
	}

	/// <summary>
	/// 表示リソース.
	/// </summary>
	private enum eLayout
	{
		/// <summary>
		/// Init relies on this order: the first nine entries match eSprite, the next fourteen match
		/// eNumber and are read at eSprite.MAX plus the number index, and the last two are read
		/// from ICON_POWER_UP_ATTACK onward, so reordering shifts every lookup.
		/// </summary>
		START = 0,
		FRAME_PARTS_ATTACK_UP = START,
		FRAME_PARTS_PARAM,
		ICON_PARTS_PARAM_01,
		ICON_PARTS_PARAM_02,
		ICON_PARTS_PARAM_03,
		ICON_PARTS_PARAM_04,
		ICON_PARTS_PARAM_05,
		ICON_PARTS_PARAM_06,
		MARK_COMBO,
		NUMBER_PARAM_01,
		NUMBER_PARAM_02,
		NUMBER_PARAM_03,
		NUMBER_PARAM_04,
		NUMBER_PARAM_05,
		NUMBER_PARAM_06,
		NUMBER_ADD_PARAM_01,
		NUMBER_ADD_PARAM_02,
		NUMBER_ADD_PARAM_03,
		NUMBER_ADD_PARAM_04,
		NUMBER_ADD_PARAM_05,
		NUMBER_ADD_PARAM_06,
		NUMBER_PARAM_UP_ATTACK,
		NUMBER_PARAM_UP_DEFENSE,
		ICON_POWER_UP_ATTACK,
		ICON_POWER_UP_DEFENSE,
		
		MAX,

		NULL = -1,
	};

	/// <summary>
	/// Also used as indices into m_Sprite; entries 1 through 8 are parented under entry 0 in Init.
	/// </summary>
	private enum eSprite
	{
		FRAME_PARTS_ATTACK_UP,
		FRAME_PARTS_PARAM,
		ICON_PARTS_PARAM_01,
		ICON_PARTS_PARAM_02,
		ICON_PARTS_PARAM_03,
		ICON_PARTS_PARAM_04,
		ICON_PARTS_PARAM_05,
		ICON_PARTS_PARAM_06,
		MARK_COMBO,
		
		MAX,
		
		NULL = -1,
	};

	/// <summary>
	/// The six PARAM entries and the six ADD_PARAM entries line up with ePartsParam, so
	/// ApplyParamDisp reaches them as PARAM_01 or ADD_PARAM_01 plus the parts index.
	/// </summary>
	private enum eNumber
	{
		PARAM_01,
		PARAM_02,
		PARAM_03,
		PARAM_04,
		PARAM_05,
		PARAM_06,
		ADD_PARAM_01,
		ADD_PARAM_02,
		ADD_PARAM_03,
		ADD_PARAM_04,
		ADD_PARAM_05,
		ADD_PARAM_06,
		PARAM_UP_ATTACK,
		PARAM_UP_DEFENSE,
		
		MAX,
		
		NULL = -1,
	};

	/// <summary>
	/// Selects which layout file in m_NumberSpriteLayout a number is built from.
	/// </summary>
	private enum eNumberLayout
	{
		PARTS_NUM,
		PARAM_PLUS,
		PARAM_ATTACK,

		MAX,
		
		NULL = -1,
	};
	private enum eIcon
	{
		POWER_UP_ATTACK,
		POWER_UP_DEFENSE,

		MAX,
		
		NULL = -1,
	}
	/// <summary>
	/// Passed to the power-up icons' ChangeDisp: UP for a boost of zero or more, DOWN for a
	/// negative one.
	/// </summary>
	private enum eIconPowerUp
	{
		UP,
		DOWN,
		
		MAX,
		
		NULL = -1,
	}

	/// <summary>
	/// Indexes m_PartsParam and m_PartsAddParam; ICON_PARTS_PARAM_01 plus this index gives the
	/// matching sprite.
	/// </summary>
	private enum ePartsParam
	{
		STAMINA,
		GUTS,
		LASTING_NECK,
		LASTING_ARM,
		LASTING_WAIST,
		LASTING_LEG,

		MAX,
		
		NULL = -1,
	};

	[SerializeField]
	private TextAsset m_SpriteLayout;
	
	[SerializeField]
	private TextAsset[] m_NumberSpriteLayout = new TextAsset[(int)eNumberLayout.MAX];

	[SerializeField]
	private TextAsset m_IconSpriteLayoutPowerUp;
	
	private GameObject m_Gui;
	
	private GameSpriteMan.SpriteInit[] m_SpriteInit;
	private GameSprite2D[] m_Sprite;
	private NumberBase[] m_Number;
	private IconBase[] m_Icon;

	private GameSpriteMan.eLayer m_Layer;

	private eStyle m_Style;

	/// <summary>
	/// Latest values drawn by ApplyParamDisp; each ChangeDisp variant overwrites only its own group
	/// and keeps the rest.
	/// </summary>
	private int[] m_PartsParam;
	private int[] m_PartsAddParam;
	private int m_PartsParamUpAttack;
	private int m_PartsParamUpDefense;
	/// <summary>
	/// True exactly when m_ComboID is zero or more; every method that writes one of the two also
	/// writes the other.
	/// </summary>
	private bool m_CompleteCombo;
	private int m_ComboID;

	/// <summary>
	/// Awake this instance.
	/// </summary>
	void Awake()
	{
		m_Layer = GameSpriteMan.eLayer.FRONT;
		m_Style = eStyle.ALL;

		m_PartsParam = new int[(int)ePartsParam.MAX];
		m_PartsAddParam = new int[(int)ePartsParam.MAX];
		for(int i = 0; i < (int)ePartsParam.MAX; ++i)
		{
			m_PartsParam[i] = 0;
			m_PartsAddParam[i] = 0;
		}
		m_PartsParamUpAttack = 0;
		m_PartsParamUpDefense = 0;
		m_CompleteCombo = false;
		m_ComboID = -1;
	}

	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update () {
	}

	/// <summary>
	/// Init the specified layer.
	/// </summary>
	/// <param name="layer">Layer.</param>
	public void Init(GameSpriteMan.eLayer layer, eStyle style = eStyle.ALL)
	{
		// Layer and style are stored before anything is built, since each number and icon takes
		// m_Layer as it is created.
		m_Layer = layer;
		m_Style = style;

		m_Gui = new GameObject("GUI");
		m_Gui.transform.parent = this.transform;
		Transform parentCenter = null;
		{
			m_SpriteInit = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_SpriteLayout, (int)eLayout.MAX);
			
			m_Sprite = new GameSprite2D[(int)eSprite.MAX];
			for(int i = (int)eSprite.NULL+1; i < (int)eSprite.MAX; ++i)
			{
				int index = i;
				m_Sprite[i] = MonoSingleton<GameSpriteMan>.instance.Create(m_SpriteInit[index], GameSpriteMan.eOriginMode.CENTER, m_Gui.transform);
				m_Sprite[i].SetLayer(layer);
			}
			
			// 親子付け
			parentCenter = m_Sprite[0].transform;
			// Parenting the other eight sprites under the first sprite, FRAME_PARTS_ATTACK_UP,
			// makes them follow its transform.
			m_Sprite[1].transform.parent = parentCenter;
			m_Sprite[2].transform.parent = parentCenter;
			m_Sprite[3].transform.parent = parentCenter;
			m_Sprite[4].transform.parent = parentCenter;
			m_Sprite[5].transform.parent = parentCenter;
			m_Sprite[6].transform.parent = parentCenter;
			m_Sprite[7].transform.parent = parentCenter;
			m_Sprite[8].transform.parent = parentCenter;
		}

		GameSpriteMan.SpriteInit[][] numberSpriteInit = new GameSpriteMan.SpriteInit[(int)eNumberLayout.MAX][];
		for(int i = (int)eNumberLayout.NULL+1; i < (int)eNumberLayout.MAX; ++i)
		{
			numberSpriteInit[i] = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_NumberSpriteLayout[i], -1);
		}
		
		// Each start value is read from the fields now; ints are copied, so later changes reach
		// the numbers only through ApplyParamDisp.
		NumberBase.InitParam[] numberInitParam = 
		{
			new NumberBase.InitParam(m_PartsParam[(int)ePartsParam.STAMINA], 5, NumberBase.ePivot.LEFT_DISP,
			                         false, false, false, 18.0f, 15.0f, false, 0.0f), // パーツパラメータ
			new NumberBase.InitParam(m_PartsParam[(int)ePartsParam.GUTS], 4, NumberBase.ePivot.LEFT_DISP,
			                         false, false, false, 18.0f, 15.0f, false, 0.0f), // パーツパラメータ
			new NumberBase.InitParam(m_PartsParam[(int)ePartsParam.LASTING_NECK], 4, NumberBase.ePivot.LEFT_DISP,
			                         false, false, false, 18.0f, 15.0f, false, 0.0f), // パーツパラメータ
			new NumberBase.InitParam(m_PartsParam[(int)ePartsParam.LASTING_ARM], 4, NumberBase.ePivot.LEFT_DISP,
			                         false, false, false, 18.0f, 15.0f, false, 0.0f), // パーツパラメータ
			new NumberBase.InitParam(m_PartsParam[(int)ePartsParam.LASTING_WAIST], 4, NumberBase.ePivot.LEFT_DISP,
			                         false, false, false, 18.0f, 15.0f, false, 0.0f), // パーツパラメータ
			new NumberBase.InitParam(m_PartsParam[(int)ePartsParam.LASTING_LEG], 4, NumberBase.ePivot.LEFT_DISP,
			                         false, false, false, 18.0f, 15.0f, false, 0.0f), // パーツパラメータ

			new NumberBase.InitParam(m_PartsAddParam[(int)ePartsParam.STAMINA], 3, NumberBase.ePivot.RIGHT,
			                         false, false, true, 15.0f, 15.0f, false, 0.0f), // パーツパラメータ加算
			new NumberBase.InitParam(m_PartsAddParam[(int)ePartsParam.GUTS], 3, NumberBase.ePivot.RIGHT,
			                         false, false, true, 15.0f, 15.0f, false, 0.0f), // パーツパラメータ加算
			new NumberBase.InitParam(m_PartsAddParam[(int)ePartsParam.LASTING_NECK], 3, NumberBase.ePivot.RIGHT,
			                         false, false, true, 15.0f, 15.0f, false, 0.0f), // パーツパラメータ加算
			new NumberBase.InitParam(m_PartsAddParam[(int)ePartsParam.LASTING_ARM], 3, NumberBase.ePivot.RIGHT,
			                         false, false, true, 15.0f, 15.0f, false, 0.0f), // パーツパラメータ加算
			new NumberBase.InitParam(m_PartsAddParam[(int)ePartsParam.LASTING_WAIST], 3, NumberBase.ePivot.RIGHT,
			                         false, false, true, 15.0f, 15.0f, false, 0.0f), // パーツパラメータ加算
			new NumberBase.InitParam(m_PartsAddParam[(int)ePartsParam.LASTING_LEG], 3, NumberBase.ePivot.RIGHT,
			                         false, false, true, 15.0f, 15.0f, false, 0.0f), // パーツパラメータ加算

			new NumberBase.InitParam(m_PartsParamUpAttack, 3, NumberBase.ePivot.RIGHT,
			                         false, false, true, 30.0f, 34.0f, true, 0.0f),  // パーツ攻撃力アップ
			new NumberBase.InitParam(m_PartsParamUpDefense, 3, NumberBase.ePivot.RIGHT,
			                         false, false, true, 30.0f, 34.0f, true, 0.0f),  // パーツ防御力アップ

		};
		// One row per eNumber entry giving its eNumberLayout; the rows must stay in eNumber order.
		int[,] NumberSpriteNo0 =
		{
			{(int)eNumberLayout.PARTS_NUM}, 
			{(int)eNumberLayout.PARTS_NUM}, 
			{(int)eNumberLayout.PARTS_NUM}, 
			{(int)eNumberLayout.PARTS_NUM}, 
			{(int)eNumberLayout.PARTS_NUM}, 
			{(int)eNumberLayout.PARTS_NUM}, 
			{(int)eNumberLayout.PARAM_PLUS}, 
			{(int)eNumberLayout.PARAM_PLUS}, 
			{(int)eNumberLayout.PARAM_PLUS}, 
			{(int)eNumberLayout.PARAM_PLUS}, 
			{(int)eNumberLayout.PARAM_PLUS}, 
			{(int)eNumberLayout.PARAM_PLUS},
			{(int)eNumberLayout.PARAM_ATTACK},
			{(int)eNumberLayout.PARAM_ATTACK},
		};
		
		m_Number = new NumberBase[(int)eNumber.MAX];
		for(int i = (int)eNumber.NULL+1; i < (int)eNumber.MAX; ++i)
		{
			// Number i reads layout entry 9 + i, so PARAM_01 uses NUMBER_PARAM_01, and
			// PARAM_UP_DEFENSE at 13 uses entry 22, NUMBER_PARAM_UP_DEFENSE.
			int index = (int)eSprite.MAX + i;
			// Added-amount rows are built as NumberAdd, the others as plain NumberBase.
			if(NumberSpriteNo0[i,0] == (int)eNumberLayout.PARAM_PLUS)
			{
				m_Number[i] = NumberAdd.Initialize(m_SpriteInit[index], m_Gui.transform, numberSpriteInit[NumberSpriteNo0[i,0]], numberInitParam[i], false);
			}
			else
			{
				m_Number[i] = NumberBase.Initialize(m_SpriteInit[index], m_Gui.transform, numberSpriteInit[NumberSpriteNo0[i,0]], numberInitParam[i]);
			}
			m_Number[i].SetLayer((int)m_Layer);
		}
		// The defense number is hidden here and again on each ApplyParamDisp in either style, so
		// it stays hidden after every redraw.
		m_Number[(int)eNumber.PARAM_UP_DEFENSE].SetVisible(false);

		GameSpriteMan.SpriteInit[] powerUpSpriteInit = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_IconSpriteLayoutPowerUp, -1);
		m_Icon = new IconBase[(int)eIcon.MAX];
		for(int i = (int)eIcon.NULL+1; i < (int)eIcon.MAX; ++i)
		{
			int index = (int)eLayout.ICON_POWER_UP_ATTACK + i;
			// Both icons share one sprite set and start with value 0, which is eIconPowerUp.UP.
			m_Icon[i] = IconBase.Initialize(m_SpriteInit[index], m_Gui.transform, powerUpSpriteInit, (int)eIconPowerUp.NULL+1);
			m_Icon[i].SetLayer((int)m_Layer);
		}
	}
	
	/// <summary>
	/// Inits the disp.
	/// </summary>
	public void InitDisp()
	{
	}

	/// <summary>
	/// Finish this instance.
	/// </summary>
	public void Finish()
	{ }
	
	/// <summary>
	/// 変更.
	/// </summary>
	public void ChangeDisp(int stamina, int guts, int lastingNeck, int lastingArm, int lastingWaist, int lastingLeg,
	                       int addStamina, int addGuts, int addLastingNeck, int addLastingArm, int addLastingWaist, int addLastingLeg, 
	                       int upAttack, int upDefense, int comboID)
	{
		// Sets every group at once; a negative comboID clears the combo mark.
		m_PartsParam[(int)ePartsParam.STAMINA] = stamina;
		m_PartsParam[(int)ePartsParam.GUTS] = guts;
		m_PartsParam[(int)ePartsParam.LASTING_NECK] = lastingNeck;
		m_PartsParam[(int)ePartsParam.LASTING_ARM] = lastingArm;
		m_PartsParam[(int)ePartsParam.LASTING_WAIST] = lastingWaist;
		m_PartsParam[(int)ePartsParam.LASTING_LEG] = lastingLeg;

		m_PartsAddParam[(int)ePartsParam.STAMINA] = addStamina;
		m_PartsAddParam[(int)ePartsParam.GUTS] = addGuts;
		m_PartsAddParam[(int)ePartsParam.LASTING_NECK] = addLastingNeck;
		m_PartsAddParam[(int)ePartsParam.LASTING_ARM] = addLastingArm;
		m_PartsAddParam[(int)ePartsParam.LASTING_WAIST] = addLastingWaist;
		m_PartsAddParam[(int)ePartsParam.LASTING_LEG] = addLastingLeg;

		m_PartsParamUpAttack = upAttack;
		m_PartsParamUpDefense = upDefense;
		m_ComboID = comboID;
		m_CompleteCombo = comboID >= 0 ? true : false;
		this.ApplyParamDisp();
	}
	/// <summary>
	/// Updates only the six stats; added amounts, boosts and combo keep their last values.
	/// </summary>
	public void ChangeDisp(int stamina, int guts, int lastingNeck, int lastingArm, int lastingWaist, int lastingLeg)
	{
		m_PartsParam[(int)ePartsParam.STAMINA] = stamina;
		m_PartsParam[(int)ePartsParam.GUTS] = guts;
		m_PartsParam[(int)ePartsParam.LASTING_NECK] = lastingNeck;
		m_PartsParam[(int)ePartsParam.LASTING_ARM] = lastingArm;
		m_PartsParam[(int)ePartsParam.LASTING_WAIST] = lastingWaist;
		m_PartsParam[(int)ePartsParam.LASTING_LEG] = lastingLeg;

		this.ApplyParamDisp();
	}
	/// <summary>
	/// Updates only the added amounts, which in the full style also decide which part icons
	/// animate.
	/// </summary>
	public void ChangeDispAddParam(int addStamina, int addGuts, int addLastingNeck, int addLastingArm, int addLastingWaist, int addLastingLeg)
	{
		m_PartsAddParam[(int)ePartsParam.STAMINA] = addStamina;
		m_PartsAddParam[(int)ePartsParam.GUTS] = addGuts;
		m_PartsAddParam[(int)ePartsParam.LASTING_NECK] = addLastingNeck;
		m_PartsAddParam[(int)ePartsParam.LASTING_ARM] = addLastingArm;
		m_PartsAddParam[(int)ePartsParam.LASTING_WAIST] = addLastingWaist;
		m_PartsAddParam[(int)ePartsParam.LASTING_LEG] = addLastingLeg;
		
		this.ApplyParamDisp();
	}
	/// <summary>
	/// Updates the boosts and the combo; a boost of zero hides its icon, and a negative one shows
	/// DOWN.
	/// </summary>
	public void ChangeDispSpecialParts(int upAttack, int upDefense, int comboID)
	{
		m_PartsParamUpAttack = upAttack;
		m_PartsParamUpDefense = upDefense;
		
		m_ComboID = comboID;
		m_CompleteCombo = comboID >= 0 ? true : false;
		this.ApplyParamDisp();
	}
	/// <summary>
	/// Changes only the combo; a negative ID such as -1 hides the mark.
	/// </summary>
	public void ChangeDispCombo(int comboID)
	{
		m_ComboID = comboID;
		m_CompleteCombo = comboID >= 0 ? true : false;

		this.ApplyParamDisp();
	}

	/// <summary>
	/// オブジェクトが表示指示状態であるかをセット.
	/// </summary>
	public void SetActiveObject(bool active)
	{
		// Deactivates the whole object, unlike SetVisible, which toggles each element and keeps
		// the object active.
		this.gameObject.SetActive(active);
	}

	/// <summary>
	/// Sets the visible.
	/// </summary>
	/// <param name="visible">If set to <c>true</c> visible.</param>
	public void SetVisible(bool visible)
	{
		// The loops switch every element on or off alike, including ones the style keeps hidden,
		// so showing is followed by a redraw that hides them again.
		for(int i = (int)eSprite.NULL+1; i < (int)eSprite.MAX; ++i)
		{
			m_Sprite[i].SetRender(visible);
		}
		for(int i = (int)eNumber.NULL+1; i < (int)eNumber.MAX; ++i)
		{
			m_Number[i].SetVisible(visible);
		}
		for(int i = (int)eIcon.NULL+1; i < (int)eIcon.MAX; ++i)
		{
			m_Icon[i].SetVisible(visible);
		}

		if(visible)
		{
			// Without this redraw, the defense number and, in ONLY_COMBO, the stats would stay
			// visible after showing.
			this.ApplyParamDisp();
		}
	}

	/// <summary>
	/// 数値の再表示.
	/// </summary>
	private void ApplyParamDisp()
	{
		//----------
		// ステータス
		//----------
		if(m_Style == eStyle.ALL)
		{
			// アニメーションはパーツによら場、独立して制御出来る.
			for(int i = (int)ePartsParam.NULL+1; i < (int)ePartsParam.MAX; ++i)
			{
				// Part icon sprites follow the two frame sprites, so part 0 (STAMINA) is sprite 2
				// and part 5 (LASTING_LEG) is sprite 7.
				int no = (int)eSprite.ICON_PARTS_PARAM_01 + (int)i;
				// Only a positive added amount plays animation 0; zero or a negative amount stops
				// it, resets the colour to opaque white and rewinds the animation.
				bool addEffect = (m_PartsAddParam[(int)i] > 0) ? true : false;
				if(addEffect)
				{
					m_Sprite[no].AnimPlay(0);
				}
				else
				{
					m_Sprite[no].AnimStop(0);
					m_Sprite[no].SetColor(1.0f, 1.0f, 1.0f, 1.0f);
					m_Sprite[no].ResetAnim();
				}
			}
		}
		else if(m_Style == eStyle.ONLY_COMBO)
		{
			// The loop covers only FRAME_PARTS_PARAM.
			for(int i = (int)eSprite.FRAME_PARTS_PARAM; i <= (int)eSprite.FRAME_PARTS_PARAM; ++i)
			{
				m_Sprite[i].SetVisible(false);
			}
			
			// The attack-up frame is shown only while either boost is nonzero.
			bool specialFlg = (m_PartsParamUpAttack!=0 || m_PartsParamUpDefense!=0) ? true : false;
			m_Sprite[(int)eSprite.FRAME_PARTS_ATTACK_UP].SetVisible(specialFlg);
			
			for(int i = (int)ePartsParam.NULL+1; i < (int)ePartsParam.MAX; ++i)
			{
				int no = (int)eSprite.ICON_PARTS_PARAM_01 + (int)i;
				m_Sprite[no].SetVisible(false);
			}
		}


		//----------
		// コンボ
		//----------
		int comboNo = (int)eSprite.MARK_COMBO;
		bool comboFlg = m_CompleteCombo ? true : false;
		// The mark's object is active only while a combo is set.
		m_Sprite[comboNo].gameObject.SetActive(comboFlg);

		if(m_ComboID >= 0)
		{
			string spriteTextureDirectoryPath = "Ui/Textures/Icon/combo_icon";
			// The ID is padded to two digits, so ID 7 loads combo_icon_07.png and ID 12 loads
			// combo_icon_12.png.
			string spriteTextureFilename = "combo_icon_" + m_ComboID.ToString("00") + ".png";
			m_Sprite[comboNo].ChangeSpriteTexture(spriteTextureDirectoryPath, spriteTextureFilename, false);
		}
		
		//----------
		// 数値
		//----------
		if(m_Style == eStyle.ALL)
		{
			for(int i = (int)ePartsParam.NULL+1; i < (int)ePartsParam.MAX; ++i)
			{
				// PARAM_01 + i and ADD_PARAM_01 + i pick the stat and added-amount numbers of part
				// i; for example part 1 (GUTS) uses numbers 1 and 7.
				m_Number[(int)eNumber.PARAM_01 + i].ChangeDisp(m_PartsParam[i]);
				m_Number[(int)eNumber.ADD_PARAM_01 + i].ChangeDisp(m_PartsAddParam[i]);
			}
			m_Number[(int)eNumber.PARAM_UP_ATTACK].ChangeDisp(m_PartsParamUpAttack);
			m_Number[(int)eNumber.PARAM_UP_DEFENSE].ChangeDisp(m_PartsParamUpDefense);
			// The defense number is updated but stays hidden.
			m_Number[(int)eNumber.PARAM_UP_DEFENSE].SetVisible(false);
		}
		else if(m_Style == eStyle.ONLY_COMBO)
		{
			for(int i = (int)ePartsParam.NULL+1; i < (int)ePartsParam.MAX; ++i)
			{
				m_Number[(int)eNumber.PARAM_01 + i].SetVisible(false);
				m_Number[(int)eNumber.ADD_PARAM_01 + i].SetVisible(false);
			}

			bool specialFlg = (m_PartsParamUpAttack!=0 || m_PartsParamUpDefense!=0) ? true : false;
			// Only the attack number is shown in this style, and only while either boost is
			// nonzero; for example attack 0 with defense 5 still shows it, reading 0.
			m_Number[(int)eNumber.PARAM_UP_ATTACK].SetVisible(specialFlg);
			m_Number[(int)eNumber.PARAM_UP_ATTACK].ChangeDisp(m_PartsParamUpAttack);
			m_Number[(int)eNumber.PARAM_UP_DEFENSE].SetVisible(false);
		}
		
		//----------
		// UP/DOWNアイコン
		//----------
		if(m_Style == eStyle.ALL)
		{
			int iconAttackIndex = (int)eIcon.POWER_UP_ATTACK;
			bool enableFlgAttack = (m_PartsParamUpAttack!=0) ? true : false;
			// A zero boost maps to UP, but enableFlgAttack then deactivates the icon.
			int iconAttackParam = (m_PartsParamUpAttack>=0) ? (int)eIconPowerUp.UP : (int)eIconPowerUp.DOWN;
			m_Icon[iconAttackIndex].ChangeDisp(iconAttackParam);
			// In this style the icons are switched through SetActive on their objects, while
			// ONLY_COMBO uses SetVisible.
			m_Icon[iconAttackIndex].gameObject.SetActive(enableFlgAttack);
			
			int iconDefenseIndex = (int)eIcon.POWER_UP_DEFENSE;
			bool enableFlgDefense = (m_PartsParamUpDefense!=0) ? true : false;
			int iconDefenseParam = (m_PartsParamUpDefense>=0) ? (int)eIconPowerUp.UP : (int)eIconPowerUp.DOWN;
			m_Icon[iconDefenseIndex].ChangeDisp(iconDefenseParam);
			m_Icon[iconDefenseIndex].gameObject.SetActive(enableFlgDefense);
		}
		else if(m_Style == eStyle.ONLY_COMBO)
		{
			bool specialFlg = ((m_PartsParamUpAttack!=0) || (m_PartsParamUpDefense!=0)) ? true : false;

			int iconAttackIndex = (int)eIcon.POWER_UP_ATTACK;
			int iconAttackParam = (m_PartsParamUpAttack>=0) ? (int)eIconPowerUp.UP : (int)eIconPowerUp.DOWN;
			// Since specialFlg is true whenever this boost is nonzero, the icon shows exactly when
			// its own boost is nonzero; for example attack -3 shows the DOWN icon.
			bool enableFlgAttack = ((specialFlg==true)&&(m_PartsParamUpAttack!=0)) ? true : false;
			m_Icon[iconAttackIndex].ChangeDisp(iconAttackParam);
			m_Icon[iconAttackIndex].SetVisible(enableFlgAttack);

			int iconDefenseIndex = (int)eIcon.POWER_UP_DEFENSE;
			int iconDefenseParam = (m_PartsParamUpDefense>=0) ? (int)eIconPowerUp.UP : (int)eIconPowerUp.DOWN;
			bool enableFlgDefense = ((specialFlg==true)&&(m_PartsParamUpDefense!=0)) ? true : false;
			m_Icon[iconDefenseIndex].ChangeDisp(iconDefenseParam);
			// Defense works the same way, so a defense of 4 shows its UP icon even though the
			// defense number stays hidden.
			m_Icon[iconDefenseIndex].SetVisible(enableFlgDefense);
		}
	}
}
