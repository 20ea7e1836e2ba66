/*
 * Shows one skill as a plate: background and skill sprites, five text labels, a three-digit
 * discipline number, a discipline gauge, a damage difference icon and a grow-up icon, all
 * reparented under the plate base sprite so its position places the group. Init builds these from
 * the layout assets and reads the skill's data and regulation flag. ChangeDisp rewrites every part
 * for a given skill and kind, taking the damage figure from GetDamage. ChangeDispDiscipline
 * updates only the damage, discipline, count and gauge of the skill last set, for a trial
 * discipline value. Both update methods need Init to have run.
 */
using UnityEngine;

public class InterfaceTrainingSkill : MonoBehaviour
{
	//! レイアウトファイル
	[SerializeField]
	private TextAsset m_SpriteLayout = null;
	[SerializeField]
	private TextAsset m_NumberSpriteLayout = null;
	[SerializeField]
	private TextAsset[] m_IconSpriteLayout = new TextAsset[2];
	[SerializeField]
	private TextAsset m_MeterSpriteLayout = null;

	//! ボード
	private GameObject m_Gui = null;

	//! レイアウト読み込みクラス
	private GameSpriteMan.SpriteInit[] m_SpriteInit = null;

	private GameSprite2D[] m_Sprite = null;

	//! フォント
	private GameFont[] m_Text = null;

	//! ナンバー
	private NumberBase[] m_Number = null;

	//! メーター
	GaugeMeterBase[] m_GaugeMeter = null;

	//! アイコン
	IconBase[] m_Icon = null;

	/*! レイヤー */
	private GameSpriteMan.eLayer m_Layer = GameSpriteMan.eLayer.BACK;

	/// <summary>
	/// NORMAL and SUCCESS choose different plate textures in ChangeDisp; ONLY_PLATE keeps the
	/// current plate texture and hides the base, photo, count background, COUNT_VINCULUM, number,
	/// gauge and grow-up icon.
	/// </summary>
	public enum eKind : int
	{
		// 通常
		NORMAL = 0,
		// 成功時
		SUCCESS,
		// プレートのみ
		ONLY_PLATE,

		MAX,
		NULL = -1,
	}

	/*! 種類 */
	private eKind m_Kind = eKind.NULL;

	/*! 基準位置 */
	private Vector3 m_DispPos = Vector3.zero;

	/*! スキルID */
	private int m_SkillID = 0;
	/*! 鍛錬ポイント */
	private int m_DisiplinePointNow = 0;

	/*! 鍛錬ポイント */
	private int m_DisiplinePointMax = 0;

    /*! 規定フラグ */
    private bool m_UseRegulationFlag = false;

    /*! Growフラグ */
    private bool m_GrowUpFlag = false;

    /// <summary>
    /// Entries 0 to 6 match eSprite one to one; entry 7 feeds the number, 8 the gauge, and 9 and 10
    /// the two icons, which are looked up as ICON_POWER_UP_SKILL plus the eIcon index, so these two
    /// must stay consecutive and in eIcon order.
    /// </summary>
    private enum eLayout : int
	{
		START = 0,

		PLATE_BASE = 0,
		PLATE_SKILL,
		SKILL_PHOTO,
		SKILL_TYPE_ICON,
		COUNT_BG,
		COUNT_VINCULUM,
		MARK_REGULATION_USE,
		NUMBER_DISCIPLINE_NOW,
		GAUGE_DISCIPLINE,
		ICON_POWER_UP_SKILL,
		ICON_GROW_UP,

		MAX,

		NULL = -1,

	}

	private enum eSprite : int
	{
		PLATE_BASE = 0,
		PLATE_SKILL,
		SKILL_PHOTO,
		SKILL_TYPE_ICON,
		COUNT_BG,
		COUNT_VINCULUM,
		MARK_REGULATION_USE,

		MAX,

		NULL = -1,

	}

	private enum eNumber : int
	{
		DISCIPLINE_NOW = 0,

		MAX,

		NULL = -1,

	}

	/// <summary>
	/// Order matches the offset table in Init, so adding a label needs a matching position entry
	/// there.
	/// </summary>
	private enum eText : int
	{
		SKILL_NAME = 0,
		SKILL_LEVEL,
		SKILL_DAMAGE,
		SKILL_DISCIPLINE,
		SKILL_COUNT,

		MAX,
	}

	private enum eGaugeMeter : int
	{
		DISCIPLINE = 0,

		MAX,

		NULL = -1,
	}

	private enum eIcon : int
	{
		POWER_UP_SKILL = 0,
		GROW_UP,

		MAX,

		NULL = -1,
	}

	void Awake()
	{
	}

	void Update()
	{
	}

	//----------------------------------------------------------------
	// 初期化処理。
	//----------------------------------------------------------------
	public void Init(GameSpriteMan.eLayer layer, float x, float y, float z, int skillID,eKind kind = eKind.NORMAL)
	{
		//レイヤー
		m_Layer = layer;
		m_Kind = kind;

		//座標
		m_DispPos = new Vector3(x, y, z);

		//データベースより取得
		m_SkillID = skillID;
		SkillInfoData tmpData = MonoSingleton<SkillInfo>.instance.GetData(m_SkillID);

		// The gauge maximum is fixed at 100 here and in ChangeDisp; the current value comes from
		// the skill's DisciplinePoint.
		m_DisiplinePointNow = (int)tmpData.DisciplinePoint;
		m_DisiplinePointMax = (int)100;
        m_UseRegulationFlag = MonoSingleton<RegulationBattleInfo>.instance.IsContainConditionSkill(skillID);

		m_GrowUpFlag = false;

        //ボード
        m_Gui = new GameObject("GUI");
		m_Gui.transform.parent = transform;

		//ルートポジション
		Transform tmpPos = null;

		//----レイアウト読み込み----
		m_SpriteInit = GameSpriteMan.instance.CreateSpriteInitArray(m_SpriteLayout,(int)eLayout.MAX);

		//----スプライト初期化----
		m_Sprite = new GameSprite2D[(int)eSprite.MAX];

		for (int nCnt0 = 0; nCnt0 < (int)eSprite.MAX; nCnt0++)
		{
			int tmpIndex = nCnt0;
			m_Sprite[nCnt0] = MonoSingleton<GameSpriteMan>.instance.Create(m_SpriteInit[tmpIndex], GameSpriteMan.eOriginMode.CENTER, m_Gui.transform);
			m_Sprite[nCnt0].SetLayer(m_Layer);
		}

		// The plate base is the root; every other part is reparented under it, so it has to be
		// created before the rest.
		tmpPos = m_Sprite[(int)eSprite.PLATE_BASE].transform;
		m_Sprite[(int)eSprite.PLATE_SKILL].transform.parent = tmpPos;
		m_Sprite[(int)eSprite.SKILL_PHOTO].transform.parent = tmpPos;
		m_Sprite[(int)eSprite.SKILL_TYPE_ICON].transform.parent = tmpPos;
		m_Sprite[(int)eSprite.COUNT_BG].transform.parent = tmpPos;
		m_Sprite[(int)eSprite.COUNT_VINCULUM].transform.parent = tmpPos;
		m_Sprite[(int)eSprite.MARK_REGULATION_USE].transform.parent = tmpPos;

		{
			int tmpCnt = (int)eSprite.MARK_REGULATION_USE;
			bool tmpBool = m_UseRegulationFlag;
			// The regulation mark is drawn only when the skill is one of the regulation battle's
			// condition skills; ChangeDisp repeats this check for each new skill.
			m_Sprite[tmpCnt].SetRender(tmpBool);
		}

		//----文字生成----
		m_Text = new GameFont[(int)eText.MAX];

		//----座標----
		Vector3[] tmpTextPos = new Vector3[] {
			(new Vector3(-196.0f, -31.0f, -1.5f)),
			(new Vector3(-196.0f, -10.0f, -1.5f)),
			(new Vector3(-146.0f, -10.0f, -1.5f)),
			(new Vector3( -48.0f, -10.0f, -1.5f)),
			(new Vector3(  42.0f, -10.0f, -1.5f)),
		};

		//----生成----
		for (int nCnt0 = 0; nCnt0 < (int)eText.MAX; nCnt0++)
		{
			// Labels start empty; ChangeDisp fills them in eText order.
			m_Text[nCnt0] = MonoSingleton<GameFontMan>.instance.Create(GameFontMan.eFontType.JAPANESE, 0, 0, string.Empty);

			//サイズ設定
			m_Text[nCnt0].SetSize(0.55f);
			m_Text[nCnt0].SetLineSpacing(0.6f);

			m_Text[nCnt0].SetVisible(true);

			m_Text[nCnt0].gameObject.layer = (int)m_Layer;
			m_Text[nCnt0].transform.parent = tmpPos;
			m_Text[nCnt0].transform.localScale = Vector3.one;

			//座標
			Vector3 tmpDistance = MonoSingleton<GameScreenMan>.instance.GetDistance2D(tmpTextPos[nCnt0].x, tmpTextPos[nCnt0].y, tmpTextPos[nCnt0].z);
			// Each offset from the table, converted by GetDistance2D, becomes the label's local
			// position under the plate base, so the labels keep their place wherever the plate
			// moves; the name sits above the level at the same x.
			m_Text[nCnt0].transform.localPosition = tmpDistance;
		}

		//----ナンバー初期化----
		m_Number = new NumberBase[(int)eNumber.MAX];

		// Three digits, starting at the skill's current discipline point.
		NumberBase.InitParam[] tmpInitNumberParam = new NumberBase.InitParam[]{
			(new NumberBase.InitParam(m_DisiplinePointNow, 3, NumberBase.ePivot.RIGHT, false, false, false, 14.0f, 14.0f, false, 0.0f)),//鍛錬ポイントナンバー
		};

		GameSpriteMan.SpriteInit[] tmpSpriteInit = GameSpriteMan.instance.CreateSpriteInitArray(m_NumberSpriteLayout, -1);

		for (int nCnt0 = 0; nCnt0 <=0; nCnt0++)
		{
			// Offset from NUMBER_DISCIPLINE_NOW gives layout entry 7 for the single number.
			int tmpIndex = (int)eLayout.NUMBER_DISCIPLINE_NOW + nCnt0;

			m_Number[nCnt0] = NumberBase.Initialize(m_SpriteInit[tmpIndex], m_Gui.transform, tmpSpriteInit, tmpInitNumberParam[nCnt0]);
			m_Number[nCnt0].SetLayer((int)m_Layer);

            m_Number[nCnt0].transform.parent = tmpPos;
        }

		//----メータ初期化----
		m_GaugeMeter = new GaugeMeterBase[(int)eGaugeMeter.MAX];

		GaugeMeterBase.InitParam[] tmpInitGaugeMeterParam = new GaugeMeterBase.InitParam[]{
			(new GaugeMeterBase.InitParam(m_DisiplinePointNow, m_DisiplinePointMax, GaugeMeterBase.ePivot.LEFT, false, -1.0f)),//鍛錬ポイントメーター
		};

		GameSpriteMan.SpriteInit[] tmpMeterInit = GameSpriteMan.instance.CreateSpriteInitArray(m_MeterSpriteLayout, 4);

		for (int nCnt0 = 0; nCnt0 <= 0; nCnt0++)
		{
			int tmpIndex = (int)eLayout.GAUGE_DISCIPLINE + nCnt0;
			m_GaugeMeter[nCnt0] = GaugeMeterBase.Initialize(m_SpriteInit[tmpIndex], m_Gui.transform, tmpMeterInit, tmpInitGaugeMeterParam[nCnt0]);
			m_GaugeMeter[nCnt0].SetLayer((int)m_Layer);
			m_GaugeMeter[nCnt0].transform.parent = tmpPos;
		}


		//----アイコン初期化----
		m_Icon = new IconBase[(int)eIcon.MAX];

		{
			//----パワーアップスキルアイコン----
			int index = (int)eIcon.POWER_UP_SKILL;
			GameSpriteMan.SpriteInit[] tmpNumberSpriteInit = GameSpriteMan.instance.CreateSpriteInitArray(m_IconSpriteLayout[index], -1);

			// With index 0 this yields layout entry 9.
			int tmpIndex = (int)eLayout.ICON_POWER_UP_SKILL + index;
			m_Icon[index] = IconArrowUpDown.Initialize(m_SpriteInit[tmpIndex], m_Gui.transform, tmpNumberSpriteInit, 1, 0.18f);
			m_Icon[index].SetLayer((int)m_Layer);
			m_Icon[index].SetVisible(true);
			m_Icon[index].transform.parent = tmpPos;
		}

		{
			//----グローアップアイコン----
			int index = (int)eIcon.GROW_UP;
			GameSpriteMan.SpriteInit[] tmpNumberSpriteInit = GameSpriteMan.instance.CreateSpriteInitArray(m_IconSpriteLayout[index], -1);

			// With index 1 this yields layout entry 10, ICON_GROW_UP.
			int tmpIndex = (int)eLayout.ICON_POWER_UP_SKILL + index;
			m_Icon[index] = IconBase.Initialize(m_SpriteInit[tmpIndex], m_Gui.transform, tmpNumberSpriteInit, 0);
			// Stays hidden until ChangeDisp receives growUp as true.
			m_Icon[index].SetVisible(false);   //非表示
			m_Icon[index].SetLayer((int)m_Layer);

			//アニメーション設定
			{
				// Six frame times, the first ten times as long as each of the rest.
				float[] tmpAnimeTime = new float[] {1.0f, 0.1f, 0.1f, 0.1f, 0.1f , 0.1f};
				m_Icon[index].StartAnime(tmpAnimeTime);
			}
			m_Icon[index].transform.parent = tmpPos;
		}

		//----ポジション----
		Vector3 tmpDispPos = MonoSingleton<GameScreenMan>.instance.GetPosition2D(m_DispPos.x, m_DispPos.y, m_DispPos.z);
		// Moving only the root places every part reparented above.
		tmpPos.transform.localPosition = tmpDispPos;

	}

	public void InitDisp()
	{
	}

	//----------------------------------------------------------------
	// 終了処理。
	//----------------------------------------------------------------
	public void Finish()
	{
	}

	//-----------------------------------------------------------------
	//（パブリック関数）
	//-----------------------------------------------------------------

	//----------------------------------------------------------------
	// trainingで使用するスキルの　表示変更
	//----------------------------------------------------------------
	public void ChangeDisp(int skillID,bool growUp,eKind kind = eKind.NORMAL, bool hideName = false)
	{
		//----データベースから取得----
		SkillInfoData tmpData = MonoSingleton<SkillInfo>.instance.GetData(skillID);
		int tmpDamage = (int)(GetDamage(skillID));
		//-----------------------------

		m_Kind = kind;
		m_SkillID = skillID;
		m_DisiplinePointNow = (int)tmpData.DisciplinePoint;
		m_DisiplinePointMax = (int)100;
		m_UseRegulationFlag = MonoSingleton<RegulationBattleInfo>.instance.IsContainConditionSkill(skillID);

		m_GrowUpFlag = growUp;

		//プレートテクスチャ切り替え
		int tmpIndex = (int)eSprite.PLATE_BASE;
		string tmpPlateBase = "Ui/Textures/Training/training_1";
		// Kinds other than NORMAL and SUCCESS keep whatever plate texture the layout or a previous
		// call set.
		if (m_Kind == eKind.NORMAL)
		{
			m_Sprite[tmpIndex].ChangeSpriteTexture(tmpPlateBase, "TrainingSkill_Plate_01.png");
		}
		else if (m_Kind == eKind.SUCCESS)
		{
			m_Sprite[tmpIndex].ChangeSpriteTexture(tmpPlateBase, "TrainingSkill_Plate_02.png");
		}

		//写真テクスチャ切り替え
		tmpIndex = (int)eSprite.SKILL_PHOTO;
		string tmpPhotoPath = MenuCommon.GetSkillPhotoTexturePath(skillID);
		// The photo is taken from a 192 by 192 region at the texture's origin.
		Rect tmpPhotoRect = new Rect(0.0f, 0.0f, 192.0f, 192.0f);
		m_Sprite[tmpIndex].ChangeSpriteTexture(tmpPhotoPath, tmpPhotoRect);

		//スキル属性切り替え
		tmpIndex = (int)eSprite.SKILL_TYPE_ICON;
		string tmpIconBase = "Ui/Textures/Training/training_1";
		// Attribute value plus one picks the icon file: attribute 2 gives SkillIcon_03.png.
		string tmpIconPath = "SkillIcon_0" + ((int)tmpData.AttackAttribute + 1) + ".png";

		m_Sprite[tmpIndex].ChangeSpriteTexture(tmpIconBase, tmpIconPath);

		//規程テクスチャ切り替え
		{
			int tmpCnt = (int)eSprite.MARK_REGULATION_USE;
			bool tmpBool = m_UseRegulationFlag;
			m_Sprite[tmpCnt].SetRender(tmpBool);
		}

		//表示文字
		string tmpSkillName = (tmpData!=null)? tmpData.SkillName : "DisableData";
		int tmpSkillRange = (tmpData != null) ? tmpData.SkillRange : 1;

		int tmpDefaultCount = (tmpData != null) ? tmpData.DefaultCount : 1;
		int tmpBaseAddCount = (tmpData != null) ? tmpData.BaseAddCount : 0;
		// An extra count of 1 or more is shown as a full-width plus sign and the number; otherwise
		// nothing is appended.
		string tmpAddCount = (tmpData != null && tmpData.AddCount >= 1) ? "＋"+tmpData.AddCount : string.Empty;

		string tmpSkillLevel = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.COMMON_PARAM_SKILL_LEVEL,tmpSkillRange);
		string tmpSkillDamage = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.COMMON_PARAM_SKILL_DAMAGE,tmpDamage);
		string tmpSkillDiscipline = (tmpData != null && tmpData.Discipline >= 0) ? MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.COMMON_PARAM_SKILL_DISCIPLINE,tmpData.Discipline) : string.Empty;

		// The two integers add before the string is appended: DefaultCount 3, BaseAddCount 1 and
		// AddCount 2 give "4＋2".
		string tmpCount = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.COMMON_PARAM_SKILL_USE_COUNT_STRING, tmpDefaultCount + tmpBaseAddCount + tmpAddCount);

		//2PLATOONS対象フラグ
		if (tmpData != null && tmpData.TwoPlatoonsFlag)
		{
			// For TwoPlatoonsFlag skills the count label shows a mistake percentage instead of a
			// use count.
			int tmpPercent = MonoSingleton<SkillInfo>.instance.GetMistakePercent(skillID);
			tmpCount = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.COMMON_PARAM_SKILL_MISTAKE, tmpPercent);
		}

		if (hideName)
		{
			// Each character becomes a full-width question mark, so the hidden name keeps its
			// length and the scaling below still applies.
			int length = tmpSkillName.Length;
			tmpSkillName = string.Empty;

			for (int i = 0; length > i; ++i)
			{
				tmpSkillName += "？";
			}
		}

		int limitNameLength = 17;
		if (tmpSkillName.Length > limitNameLength)
		{
			// Names over 17 characters shrink horizontally by 0.035 per extra character: 20
			// characters give 1 - 3 × 0.035 = 0.895.
			float scale = 1.0f - (tmpSkillName.Length - limitNameLength) * 0.035f;
			m_Text[(int)eText.SKILL_NAME].transform.localScale = new Vector3(scale, 1, 1);
		}
		else
		{
			// Reset because the same label is reused across calls and may have been shrunk by an
			// earlier, longer name.
			m_Text[(int)eText.SKILL_NAME].transform.localScale = Vector3.one;
		}

		m_Text[(int)eText.SKILL_NAME].SetText(tmpSkillName);
		m_Text[(int)eText.SKILL_LEVEL].SetText(tmpSkillLevel);
		m_Text[(int)eText.SKILL_DAMAGE].SetText(tmpSkillDamage);
		m_Text[(int)eText.SKILL_DISCIPLINE].SetText(tmpSkillDiscipline);
		m_Text[(int)eText.SKILL_COUNT].SetText(tmpCount);

		//メーター初期化
		m_DisiplinePointNow = (int)tmpData.DisciplinePoint;
		m_DisiplinePointMax = (int)100;

		// The number and gauge both show the current point, with the maximum kept at 100.
		m_Number[(int)eNumber.DISCIPLINE_NOW].ChangeDisp(m_DisiplinePointNow);
		m_GaugeMeter[(int)eGaugeMeter.DISCIPLINE].ChangeDisp(m_DisiplinePointNow, m_DisiplinePointMax);


		//ダメージアイコン生成
		int index = (int)eIcon.POWER_UP_SKILL;
		// Difference between the damage GetDamage computes for the player and the skill's stored
		// base Damage; the icon is given only this difference.
		int tmpDamageSubtraction = tmpDamage - tmpData.Damage;
		m_Icon[index].ChangeDisp(tmpDamageSubtraction);

		//グローアップアイコン
		index = (int)eIcon.GROW_UP;

		bool tempVisible = m_GrowUpFlag;
		// Set from growUp first; the ONLY_PLATE case below hides it anyway, while the default case
		// keeps this value.
		m_Icon[index].SetVisible(tempVisible);

		// 種類別にリストをいじる
		switch (m_Kind)
		{
			// PLATE_SKILL, SKILL_TYPE_ICON, the text labels and the damage icon are not touched
			// here, so they stay as set above in every kind.
			case eKind.ONLY_PLATE: 
				{
					m_Sprite[(int)eSprite.PLATE_BASE].SetRender(false);
					m_Sprite[(int)eSprite.SKILL_PHOTO].SetRender(false);
					m_Sprite[(int)eSprite.COUNT_BG].SetRender(false);
					m_Sprite[(int)eSprite.COUNT_VINCULUM].SetRender(false);

					// 技鍛錬値
					m_Number[(int)eNumber.DISCIPLINE_NOW].SetVisible(false);

					// 技鍛錬値（メーター）
					m_GaugeMeter[(int)eGaugeMeter.DISCIPLINE].SetVisible(false);

					// グローアップアイコン
					m_Icon[(int)eIcon.GROW_UP].SetVisible(false);
				}
				break;

			default:
				{
					// Restores the parts an earlier ONLY_PLATE call may have hidden, since the
					// same object is reused across calls.
					m_Sprite[(int)eSprite.PLATE_BASE].SetRender(true);
					m_Sprite[(int)eSprite.SKILL_PHOTO].SetRender(true);
					m_Sprite[(int)eSprite.COUNT_BG].SetRender(true);
					m_Sprite[(int)eSprite.COUNT_VINCULUM].SetRender(true);

					// 技鍛錬値
					m_Number[(int)eNumber.DISCIPLINE_NOW].SetVisible(true);

					// 技鍛錬値（メーター）
					m_GaugeMeter[(int)eGaugeMeter.DISCIPLINE].SetVisible(true);
				}
				break;
		}
	}

	public void ChangeDispDiscipline(int discipline, int disciplinePoint)
	{
		// Works on m_SkillID from the last Init or ChangeDisp, whose stored base Damage stays the
		// reference for the damage difference.
		SkillInfoData tmpData = MonoSingleton<SkillInfo>.instance.GetData(m_SkillID);
		// The trial discipline goes into the damage formula in place of the default -1 that
		// ChangeDisp uses.
		int tmpDamage = (int)(GetDamage(m_SkillID, discipline));

		// 現在の鍛錬ポイント
		m_DisiplinePointNow = disciplinePoint;

		// ダメージ
		string tmpSkillDamage = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.COMMON_PARAM_SKILL_DAMAGE, tmpDamage);
		// A negative discipline clears the discipline label.
		string tmpSkillDiscipline = discipline >= 0 ? MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.COMMON_PARAM_SKILL_DISCIPLINE, discipline) : string.Empty;
		string tmpSkillCount = string.Empty;

		// 2PLATOONS対象フラグ
		if (tmpData != null && tmpData.TwoPlatoonsFlag)
		{
			int tmpPercent = MonoSingleton<SkillInfo>.instance.GetMistakePercent(m_SkillID, -1, discipline);
			tmpSkillCount = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.COMMON_PARAM_SKILL_MISTAKE, tmpPercent);
		}

		// 設定
		m_Text[(int)eText.SKILL_DAMAGE].SetText(tmpSkillDamage);
		m_Text[(int)eText.SKILL_DISCIPLINE].SetText(tmpSkillDiscipline);

		// The count label is rewritten only for TwoPlatoonsFlag skills; otherwise it keeps the
		// text ChangeDisp wrote.
		if (tmpSkillCount != string.Empty)
		{
			m_Text[(int)eText.SKILL_COUNT].SetText(tmpSkillCount);
		}

		// メーター初期化
		m_Number[(int)eNumber.DISCIPLINE_NOW].ChangeDisp(m_DisiplinePointNow);
		// The maximum stays at the 100 set by Init or ChangeDisp.
		m_GaugeMeter[(int)eGaugeMeter.DISCIPLINE].ChangeDisp(m_DisiplinePointNow, m_DisiplinePointMax);

		// ダメージアイコン生成
		int index = (int)eIcon.POWER_UP_SKILL;
		int tmpDamageSubtraction = tmpDamage - tmpData.Damage;
		m_Icon[index].ChangeDisp(tmpDamageSubtraction);
	}

	//----------------------------------------------------------------
	// オブジェクト自体の描画設定
	//----------------------------------------------------------------
	public void SetActiveObject(bool active)
	{
		gameObject.SetActive(active);
	}

	private float GetDamage(int skillID, int discipline = -1)
	{
		SkillInfoData data = (skillID >= 1) ? MonoSingleton<SkillInfo>.instance.GetData(skillID) : null;
		float ret = 0.0f;

		// TwoPlatoonsFlag skills are computed from the tag partner's style, tag level and tag
		// bonuses as a PARTNER member; the others use the player's style, level and hurt category
		// as MAIN.
		if (data.TwoPlatoonsFlag)
		{
			int tmpTagKind = MenuCommon.GetTagGoodHurt();
			int tmpGoodCondition = MenuCommon.GetPlayerDamageCondition();
			// When the tag kind is below 2, the condition comes from the tag good-damage condition
			// instead of the player's damage condition.
			if (tmpTagKind < 2)
			{
				tmpGoodCondition = MenuCommon.GetTagGoodDamageCondition();
			}

			ret = BattleConst.GetTwoPlatoonsDamage(skillID, MonoSingleton<UserData>.instance.TagStyle, true, MonoSingleton<UserData>.instance.TagLevel,
                MonoSingleton<UserData>.instance.AttackUpRateFullPoint, MonoSingleton<UserData>.instance.CombinationUpSkillId, MonoSingleton<UserData>.instance.CombinationUpSkillNum,
                MonoSingleton<UserData>.instance.CombinationUpSkillAttack, tmpTagKind, tmpGoodCondition, 0, discipline, BattleConst.eMemberType.PARTNER,
                MonoSingleton<UserData>.instance.TagBonusTechnicPoint, // 相方のコアボーナスは変化しないので実値を代入
                MonoSingleton<UserData>.instance.level, 0, MonoSingleton<UserData>.instance.TagBonusTwoPlatoons // 体力は敵使用時のみ依存
            );
        }
		else
		{
			int tmpCondition = MenuCommon.GetPlayerDamageCondition();

			ret = BattleConst.GetDamage(skillID, MonoSingleton<UserData>.instance.Style, true, MonoSingleton<UserData>.instance.level,
                MonoSingleton<UserData>.instance.AttackUpRateFullPoint, MonoSingleton<UserData>.instance.CombinationUpSkillId, MonoSingleton<UserData>.instance.CombinationUpSkillNum,
                MonoSingleton<UserData>.instance.CombinationUpSkillAttack, MonoSingleton<UserData>.instance.HurtCategory, tmpCondition, 0, discipline, BattleConst.eMemberType.MAIN, 0);
		}

		// Returned as float; both callers truncate it to int.
		return ret;
	}
}
