/*
 * Builds a scrolling grid of skill entries for a training screen. Each slot gets a name, range,
 * damage, discipline level, use count, type icon, regulation mark, count mark, a discipline number
 * and gauge, and a grow-up icon. Initialize creates the GameObject and then calls the setup
 * methods in a fixed order. SetNowTime and InitSpriteFix must run before InitSprite, because
 * InitSprite reads the time and the number, meter and icon sprite inits. InitSprite builds every
 * child object once. RecycleItem, called for each slot by ChangeSprite, only rewrites those
 * objects for new data. SetVisible reads the per-slot flags that both of those methods keep up to
 * date.
 */
using UnityEngine;



//訓練-スキル用データ
public class ItemWindowTrainingSkill : ItemWindowBase
{
	//--------------------------------------------------
	//表示項目
	private enum eKind
	{
		/// <summary>
		/// Labels for the parts of one entry, in the same order as the offset table in InitSprite.
		/// </summary>
		NAME = 0,		//名前
		LEVEL,			//射程レベル
		DAMAGE,			//攻撃力
		DISCIPLINE,		//鍛錬レベル
		USE,			//使用回数
		TYPE,			//アタックアトリビュート（タイプ）
		COUNT_VINCULUM,	//回数Vinculum(記号)
		DISCIPLINE_NOW,	//鍛錬メモリ（数値）
		DISCIPLINE_METER,//鍛錬メモリ（ゲージ）
		ICON_GROW_UP,	//成長直線アイコン（訓練制で使われる）

		MAX,
	}

	/// <summary>
	/// Indices into m_SpriteParam used by GetSpriteInitIcon. The four attack-type icons come first.
	/// MARK_REGULATION_USE reuses the value of TYPE_MAX, so it is 4, MARK_COUNT_VINCULUM is 5 and
	/// MAX is 6.
	/// </summary>
	private enum eIcon
	{
		TYPE_01 = 0,
		TYPE_02,
		TYPE_03,
		TYPE_04,
		TYPE_MAX,			//ここまでが属性アイコン

		MARK_REGULATION_USE = TYPE_MAX,	//Regulationでの使用可否マーク
		MARK_COUNT_VINCULUM,	//回数Vinculum(記号)

		MAX
	};
	//--------------------------------------------------


	public class CreateParam
	{
		/// <summary>
		/// Bundles every argument Initialize needs. m_SpriteInitBase names the new GameObject, and
		/// its Rect, read as a centre point, places the window.
		/// </summary>
		public GameSpriteMan.SpriteInit			m_SpriteInitBase;
		public GameSpriteMan.SpriteInit[]		m_SpriteInitNumberDiscipline;			//ゲーム表示：各データ個別で使うNumber
		public GameSpriteMan.SpriteInit[]		m_SpriteInitMeterDiscipline;			//ゲーム表示：各データ個別で使うGaugeMeter
		public GameSpriteMan.SpriteInit[]		m_SpriteInitIconGrowUp;					//各データ個別で使うGrowUpIcon
		public System.DateTime					m_NowTime;

		public Transform		m_Parent;
		public CsvToArray		m_CsvToArray;
		public ItemWindowBase.InitParam		m_InitParam;
		/// <summary>
		/// Passed unchanged to InitItem. m_IDNum is handed over separately from the array.
		/// </summary>
		public int[]			m_IDList;
		public int				m_IDNum;

		public CreateParam(
			GameSpriteMan.SpriteInit		spriteInitBase,
			GameSpriteMan.SpriteInit[]		spriteInitNumberDiscipline,
			GameSpriteMan.SpriteInit[]		spriteInitMeterDiscipline,
			GameSpriteMan.SpriteInit[]		spriteInitIconGrowUp,

			System.DateTime			nowTime,

			Transform		parent,
			CsvToArray		csvToArray,
			ItemWindowBase.InitParam		initParam,
			int[]			idList,
			int				idNum)
		{
			m_SpriteInitBase = spriteInitBase;
			m_SpriteInitNumberDiscipline = spriteInitNumberDiscipline;
			m_SpriteInitMeterDiscipline = spriteInitMeterDiscipline;
			m_SpriteInitIconGrowUp = spriteInitIconGrowUp;
			m_NowTime = nowTime;

			m_Parent	= parent;
			m_CsvToArray	= csvToArray;
			m_InitParam		= initParam;
			m_IDList		= idList;
			m_IDNum			= idNum;
		}
	}

	//Number,Meter,Icon等、他に制御するクラス情報とそれらのSpriteInit保存用クラス
	protected GameSpriteMan.SpriteInit[]		m_SpriteInitNumberDiscipline;			//ゲーム表示：各データ個別で使うNumber
	protected GameSpriteMan.SpriteInit[]		m_SpriteInitMeterDiscipline;			//ゲーム表示：各データ個別で使うGaugeMeter
	protected GameSpriteMan.SpriteInit[]		m_SpriteInitIconGrowUp;					//各データ個別で使うGrowUpIcon
	protected GameFont[]	m_ItemParamSkillName;
	protected GameFont[]	m_ItemParamSkillLevel;
	protected GameFont[]	m_ItemParamSkillDamage;
	protected GameFont[]	m_ItemParamSkillDiscipline;
	protected GameFont[]	m_ItemParamSkillUse;
	protected GameSprite2D[]	m_ItemParamSkillTypeSprite;				//Type01　タイプ01（攻撃属性：物理）
	protected GameSprite2D[]	m_ItemParamSkillRegulationSprite;			//Regulation使用可否
	protected GameSprite2D[]	m_ItemParamSkillVinculumSprite;
	protected NumberBase[]		m_ItemParamSkillDisciplineNow;
	protected GaugeMeterBase[]	m_ItemParamSkillDisciplineMeter;
	protected IconBase[]		m_ItemParamSkillGrowUp;		//成長直線

	/// <summary>
	/// One entry per slot, indexed like m_SpriteItem. InitSprite and RecycleItem write these flags,
	/// and SetVisible reads them so hidden parts stay hidden when the whole window is shown again.
	/// </summary>
	protected bool[]	m_ItemParamSkillRegulationFlag;			//Regulation使用可否
	protected bool[]	m_ItemParamSkillDisciplineMaxFlag;		//鍛錬レベルがMAXか?
	protected bool[]	m_ItemParamSkillGrowUpFlag;				//成長直線フラグが立っているか?
	/// <summary>
	/// Passed to BattleConst.Get_Training_LimitedUp to decide whether each slot shows the grow-up
	/// icon.
	/// </summary>
	protected System.DateTime	m_NowTime;




	//==========================================================================================================================================
	//基本処理
	private void Awake()
	{
		// Awake runs inside AddComponent in Initialize, before SetNowTime. This default time is
		// therefore replaced whenever the window is built through Initialize.
		Clear();
		m_SpriteLayer = GameSpriteMan.eLayer.WINDOW_1;
		m_NowTime = new System.DateTime();
	}

	private void Update()
	{
		// While the game is paused, neither input nor scroll recycling is processed.
		if (MonoSingleton<GlobalScriptMan>.instance.IsPause()) {
			return;
		}
		UpdateInput();
		UpdateRecycle();
	}

	//初期設定
	public static ItemWindowTrainingSkill Initialize(CreateParam createParam)
	{
		GameObject		obj = null;
		ItemWindowTrainingSkill		itemWindow = null;

		// The GameObject takes the base sprite's name. It is left at the scene root when no parent
		// is given.
		obj = new GameObject(createParam.m_SpriteInitBase.m_Name);						//GameObject生成
		if (createParam.m_Parent != null) {
			obj.transform.parent = createParam.m_Parent;									//親の設置
		}

		itemWindow = obj.AddComponent<ItemWindowTrainingSkill>();//GameObjectに必要なScriptを追加

		// The time must be stored before InitSprite runs, because InitSprite evaluates the grow-up
		// limit for every slot.
		itemWindow.SetNowTime( createParam.m_NowTime );

		itemWindow.InitCsv(createParam.m_CsvToArray);
		itemWindow.InitDispParam( createParam.m_InitParam );
		itemWindow.InitSpriteFix( createParam.m_SpriteInitNumberDiscipline, createParam.m_SpriteInitMeterDiscipline, createParam.m_SpriteInitIconGrowUp );
		itemWindow.InitItem( createParam.m_IDList, createParam.m_IDNum );
		itemWindow.InitSprite( createParam.m_SpriteInitBase );
		// The Rect's x and y are treated as the centre, so half the size is subtracted. For
		// example, x=400 and width=200 give a left edge of 300.
		itemWindow.SetPosition( createParam.m_SpriteInitBase.m_Rect.x-createParam.m_SpriteInitBase.m_Rect.width*0.5f, createParam.m_SpriteInitBase.m_Rect.y-createParam.m_SpriteInitBase.m_Rect.height*0.5f, createParam.m_SpriteInitBase.m_Depth);

		return itemWindow;
	}



	//==========================================================================================================================================
	// 初期化
	public override void InitSprite( GameSpriteMan.SpriteInit spriteInitBase )
	{
		// Keeps a copy of the base init. Later slot, font, number and meter creation all read from
		// m_SpriteInitBase.
		m_SpriteInitBase = new GameSpriteMan.SpriteInit(spriteInitBase);

		//親オブジェクト作成
		m_SpriteParent = new GameObject("SpriteParent");
		m_SpriteParent.transform.parent = transform;

		//各スプライト作成
		m_SpriteItemNum = m_ItemMax.num;	//有効な表示する数

		m_SpriteItem = new GameSprite2D[m_SpriteItemNum];	//全てのデータを用意しとく
		m_ElementDataIndexX = new int[MenuCommon.ArraySize(m_ElementNum.num)];
		m_ElementDataIndexY = new int[MenuCommon.ArraySize(m_ElementNum.num)];
		m_DisableItem = new bool[m_SpriteItemNum];	//全部
		m_ItemParamSkillName = new GameFont[m_SpriteItemNum];
		m_ItemParamSkillLevel = new GameFont[m_SpriteItemNum];
		m_ItemParamSkillDamage = new GameFont[m_SpriteItemNum];
		m_ItemParamSkillDiscipline = new GameFont[m_SpriteItemNum];
		m_ItemParamSkillUse = new GameFont[m_SpriteItemNum];
		m_ItemParamSkillTypeSprite = new GameSprite2D[m_SpriteItemNum];
		m_ItemParamSkillRegulationSprite = new GameSprite2D[m_SpriteItemNum];
		m_ItemParamSkillVinculumSprite = new GameSprite2D[m_SpriteItemNum];
		m_ItemParamSkillDisciplineNow = new NumberBase[m_SpriteItemNum];
		m_ItemParamSkillDisciplineMeter = new GaugeMeterBase[m_SpriteItemNum];
		m_ItemParamSkillGrowUp = new IconBase[m_SpriteItemNum];

		m_ItemParamSkillRegulationFlag = new bool[m_SpriteItemNum];
		m_ItemParamSkillDisciplineMaxFlag = new bool[m_SpriteItemNum];
		m_ItemParamSkillGrowUpFlag = new bool[m_SpriteItemNum];

		//タイプ
		int	ind = 0;
		for (int y = 0; y < m_ItemMax.y; ++y)	//表示上のデータ
		{
			for (int x = 0; x < m_ItemMax.x; ++x)	//表示上のデータ
			{
				// Maps a grid cell to a data index. With m_ItemLineMax=3, cell x=1, y=2 gives
				// 1*3+2=5 under horizontal scrolling and 2*3+1=7 otherwise.
				int itemIndex = m_ScrollDir == eScrollDir.H ? x*m_ItemLineMax + y : y*m_ItemLineMax + x;
				// Cells past the end of the element list get element 0. Any ID below 1 yields a
				// null skillInfo, and every field below then falls back to a fixed default.
				int element = itemIndex < m_ElementNum.num ? m_ElementList[itemIndex] : 0;

				int HaveSkillID		= element;									//応急		※テスト用に出しているクエストで存在しないスキルが存在しているので、そのデータも「所持」と処理している
				SkillInfoData skillInfo = HaveSkillID>=1 ? MonoSingleton<SkillInfo>.instance.GetData(HaveSkillID) : null;
				bool begin			= skillInfo!=null ? skillInfo.HaveFlag : false;	//初めから習得して所有みたいなスキルデータ

				//X,Y生成
				GameSprite2D sprite = CreateSprite( ind, element, x, y );
				m_ItemIndexList[ind] = itemIndex;	//Scroll用にItem番号保存
				m_DisableItem[ind] = false;

				// Only the first m_ItemNum slots are drawn. With m_ItemNum=4, slots 0–3 are
				// visible and slot 4 onward is hidden.
				bool visible = (ind+1) > m_ItemNum ? false : true;
				sprite.transform.GetComponent<Renderer>().enabled = visible;

				// Offsets are fractions of m_ItemSize, in the order that element_ind steps
				// through. With m_ItemSize.x=400, the name sits at x=-132. Negative z values place
				// the parts in front of the slot sprite.
				const int max = 10;	//パラメータの数
				Vector3[]	sintei_font = new Vector3[max]{
					new Vector3( m_ItemSize.x*-0.33f, m_ItemSize.y*-0.35f, -1f ),	//Name
					new Vector3( m_ItemSize.x*-0.33f, m_ItemSize.y* 0f, -1f ),		//射程レベル
					new Vector3( m_ItemSize.x*-0.22f, m_ItemSize.y* 0f, -1f ),		//攻撃力
					new Vector3( m_ItemSize.x*-0.02f, m_ItemSize.y* 0f, -1f ),		//鍛錬レベル
					new Vector3( m_ItemSize.x* 0.2f,  m_ItemSize.y* 0f, -1f ),		//使用回数
					new Vector3( m_ItemSize.x*-0.4f, m_ItemSize.y*-0.02f, -1f ),	//アイコンタイプ
					new Vector3( m_ItemSize.x* 0.81f,  m_ItemSize.y* 0.24f, -1f ),	//使用回数Vinculum
					new Vector3( m_ItemSize.x* 0.76f,  m_ItemSize.y* 0.23f, -1f ),	//鍛錬メモリ（数値）
					new Vector3( m_ItemSize.x* 0.68f, m_ItemSize.y*-0.12f, -1f ),	//鍛錬メモリ（ゲージ）
					new Vector3( m_ItemSize.x* 0.65f, m_ItemSize.y*-0.2f,  -2f ),	//成長直線
				};	

				//Font作成 Rect.x=位置 Rect.y=サイズ
				Transform parent = m_SpriteItem[ind].transform;
				float		scale	= 0.55f;
				int			element_ind	= 0;
				string 		Name		= skillInfo!=null ? skillInfo.SkillShortName : "DisableData";		//応急
				m_ItemParamSkillName[ind] = CreateFont(Name,	parent, sintei_font[element_ind].x, sintei_font[element_ind].y, sintei_font[element_ind].z, scale, (int)m_SpriteLayer, visible);

				//射程
				++element_ind;																//射程は直に表示
				int SkillRange = skillInfo!=null ? skillInfo.SkillRange : 1;				//応急
				string level = MonoSingleton<ProgramTextMan>.instance.GetText( ProgramTextMan.eTarget.COMMON_PARAM_SKILL_LEVEL, SkillRange );
				m_ItemParamSkillLevel[ind] = CreateFont(level,				parent, sintei_font[element_ind].x, sintei_font[element_ind].y, sintei_font[element_ind].z, scale, (int)m_SpriteLayer, visible);

				//攻撃力
				++element_ind;
				int SkillPower = skillInfo!=null ? skillInfo.RealPower : 1;					//応急
				string power = MonoSingleton<ProgramTextMan>.instance.GetText( ProgramTextMan.eTarget.COMMON_PARAM_SKILL_DAMAGE, SkillPower );
				m_ItemParamSkillDamage[ind] = CreateFont(power,				parent, sintei_font[element_ind].x, sintei_font[element_ind].y, sintei_font[element_ind].z, scale, (int)m_SpriteLayer, visible);

				//鍛錬レベル
				++element_ind;
				// MAX means Discipline has reached MaxEnhanceLevel. This flag also hides the count
				// mark, the number and the gauge further down.
				m_ItemParamSkillDisciplineMaxFlag[ind] = (skillInfo!=null && skillInfo.Discipline>=skillInfo.MaxEnhanceLevel) ? true : false;	//鍛錬MAXか?
				int discipline = skillInfo!=null ? skillInfo.Discipline : 0;													//応急
				string str2		= m_ItemParamSkillDisciplineMaxFlag[ind] ? "<color=#ff2222ff>MAX</color>" : discipline.ToString();
				// Skills whose HaveFlag is false show an empty discipline text.
				string t_discipline		= begin ? MonoSingleton<ProgramTextMan>.instance.GetText( ProgramTextMan.eTarget.COMMON_PARAM_SKILL_DISCIPLINE_STRING, str2 ) : string.Empty;
				m_ItemParamSkillDiscipline[ind] = CreateFont(t_discipline,	parent, sintei_font[element_ind].x, sintei_font[element_ind].y, sintei_font[element_ind].z, scale, (int)m_SpriteLayer, visible);

				//使用回数
				++element_ind;
				int defCount = skillInfo!=null ? skillInfo.DefaultCount : 1;					//応急
				int baseCount = skillInfo!=null ? skillInfo.BaseAddCount : 0;					//応急
				// The bonus part is added only when AddCount is 1 or more.
				string str = skillInfo!=null && skillInfo.AddCount>=1 ? "＋"+skillInfo.AddCount : string.Empty;	//追加回数(0以上 以下テキスト表示)
				// The two ints are added before the string is appended. DefaultCount 3,
				// BaseAddCount 2 and AddCount 1 therefore give "5＋1", not "32＋1".
				string count = MonoSingleton<ProgramTextMan>.instance.GetText( ProgramTextMan.eTarget.COMMON_PARAM_SKILL_USE_COUNT_STRING, defCount + baseCount + str);
				//Kindred
				if( skillInfo!=null && skillInfo.TwoPlatoonsFlag )
				{
					int mistake = MonoSingleton<SkillInfo>.instance.GetMistakePercent(HaveSkillID);
					count	= MonoSingleton<ProgramTextMan>.instance.GetText( ProgramTextMan.eTarget.COMMON_PARAM_SKILL_MISTAKE, mistake );
				}
				m_ItemParamSkillUse[ind] = CreateFont(count,					parent, sintei_font[element_ind].x, sintei_font[element_ind].y, sintei_font[element_ind].z, scale, (int)m_SpriteLayer, visible);

				//アイコン　タイプ
				++element_ind;
				// The attribute's integer value is added to TYPE_01 to pick the type icon. A null
				// skill uses STRIKE.
				int type = (int)(skillInfo!=null ? skillInfo.AttackAttribute : BattleConst.eAttackAttribute.STRIKE);			//反抗
				int kind = (int)eIcon.TYPE_01 + type;
				GameSpriteMan.SpriteInit	spriteInit = GetSpriteInitIcon( kind );
				m_ItemParamSkillTypeSprite[ind] = CreateSprite( spriteInit, parent, sintei_font[element_ind].x, sintei_font[element_ind].y, sintei_font[element_ind].z, 1.0f, (int)m_SpriteLayer, visible );

				//Regulation使用可否
				{
					int kind2 = (int)eIcon.MARK_REGULATION_USE;
					bool flag = MonoSingleton<RegulationBattleInfo>.instance.IsContainConditionSkill( HaveSkillID );
					m_ItemParamSkillRegulationFlag[ind] = flag;

					GameSpriteMan.SpriteInit	spriteInit2 = GetSpriteInitIcon( kind2 );
					// This mark uses fixed offsets rather than the table. Its visibility then
					// follows IsContainConditionSkill for the skill ID.
					m_ItemParamSkillRegulationSprite[ind] = CreateSprite( spriteInit2, parent, 142,-20,-2.7f, 1.0f, (int)m_SpriteLayer, visible );
					m_ItemParamSkillRegulationSprite[ind].transform.parent = parent;
					m_ItemParamSkillRegulationSprite[ind].SetVisible( m_ItemParamSkillRegulationFlag[ind] ? true : false );
				}

				//回数Vinculum(記号)
				++element_ind;																		//回数Vinculum(記号)
				int kind3 = (int)eIcon.MARK_COUNT_VINCULUM;
				GameSpriteMan.SpriteInit	spriteInit3 = GetSpriteInitIcon( kind3 );
				m_ItemParamSkillVinculumSprite[ind] = CreateSprite( spriteInit3, parent, sintei_font[element_ind].x, sintei_font[element_ind].y, sintei_font[element_ind].z, 1.0f, (int)m_SpriteLayer, visible );

				//鍛錬メモリ（数値）
				++element_ind;
				// Starts the number at DisciplinePoint, or 0 for a null skill, right-aligned with
				// three digits.
				NumberBase.InitParam[] ip01 = {
					new NumberBase.InitParam(	skillInfo!=null ? (int)skillInfo.DisciplinePoint : 0,
						3,									// 表示桁数
						NumberBase.ePivot.RIGHT,				// 表示基準点
						false,								// 半角文字にするか？
						false,
						false,
						14f,	// 分母t&スラッシュ（１分の1表示）に使う、スラッシュの横幅
						14f),	// 分母t&スラッシュ（１分の1表示）に使う、スラッシュの横幅
					new NumberBase.InitParam(	100,
						3,
						NumberBase.ePivot.RIGHT,
						false,
						false,
						false,
						14f,
						14f)
				};
				m_ItemParamSkillDisciplineNow[ind] = NumberBase.Initialize( m_SpriteInitBase, parent, m_SpriteInitNumberDiscipline, ip01[0] );
				// Table offsets are converted with GetDistance2D before being used as local
				// positions, because these objects are positioned directly rather than through
				// CreateSprite.
				Vector3 pos1 = MonoSingleton<GameScreenMan>.instance.GetDistance2D( sintei_font[element_ind].x, sintei_font[element_ind].y, sintei_font[element_ind].z );
				m_ItemParamSkillDisciplineNow[ind].transform.localPosition = pos1;
				m_ItemParamSkillDisciplineNow[ind].SetLayer( (int)m_SpriteLayer );

				//鍛錬メモリ（ゲージ）
				++element_ind;
				// The gauge starts at DisciplinePoint out of a maximum of 100, the same maximum
				// that RecycleItem passes to ChangeDisp.
				GaugeMeterBase.InitParam[] ip02 = {
					new GaugeMeterBase.InitParam(	skillInfo!=null ? (float)skillInfo.DisciplinePoint : 0f,	// スタートゲージ量
						100f,	// MAXゲージ量（スタートもこれ）
						GaugeMeterBase.ePivot.LEFT,		// 表示基準点
						false,							// ﾒｰﾀｰは指定に合わせて回転するだけにするか
						-1	)	// 自動進捗：量
				};
				m_ItemParamSkillDisciplineMeter[ind] = GaugeMeterBase.Initialize( m_SpriteInitBase, parent, m_SpriteInitMeterDiscipline, ip02[0] );
				Vector3 pos2 = MonoSingleton<GameScreenMan>.instance.GetDistance2D( sintei_font[element_ind].x, sintei_font[element_ind].y, sintei_font[element_ind].z );
				m_ItemParamSkillDisciplineMeter[ind].transform.localPosition = pos2;
				m_ItemParamSkillDisciplineMeter[ind].SetLayer( (int)m_SpriteLayer );

				//訓練制時の、成長直線アイコン
				++element_ind;
				// A returned limit of 1.0 or less leaves the flag off. Only a value above 1.0
				// shows the grow-up icon.
				float limitTime = BattleConst.Get_Training_LimitedUp(true, HaveSkillID, m_NowTime);
				m_ItemParamSkillGrowUpFlag[ind] = limitTime > 1.0 ? true : false;	//1は無制限、それより大きいとLimit

				m_ItemParamSkillGrowUp[ind]	= IconBase.Initialize(m_SpriteInitBase, parent, m_SpriteInitIconGrowUp, 0 );	//ツメト各パーティクルみたいなアニメするアイコン
				// The icon is shown only when the slot is within m_ItemNum and the flag is set.
				bool _visible = visible && (m_ItemParamSkillGrowUpFlag[ind] ? true:false);
				m_ItemParamSkillGrowUp[ind].SetVisible( _visible );
				Vector3 pos3 = MonoSingleton<GameScreenMan>.instance.GetDistance2D( sintei_font[element_ind].x, sintei_font[element_ind].y, sintei_font[element_ind].z );
				m_ItemParamSkillGrowUp[ind].transform.localPosition = pos3;
				m_ItemParamSkillGrowUp[ind].SetLayer( (int)m_SpriteLayer );
				float[] anim = { 1.0f, 0.1f, 0.1f, 0.1f,  0.1f, 0.1f };
				m_ItemParamSkillGrowUp[ind].StartAnime(anim);


				//個別で作ったFlagで制御
				if( m_ItemParamSkillDisciplineMaxFlag[ind] )	//鍛錬レベルがMAXのとき
				{
					m_ItemParamSkillVinculumSprite[ind].SetVisible(false);
					m_ItemParamSkillDisciplineNow[ind].SetVisible(false);
					m_ItemParamSkillDisciplineMeter[ind].SetVisible(false);
				}


				++ind;
				// Forcing x and y to their limits ends both loops once every slot is filled, even
				// if the grid has cells left over.
				if (ind >= m_ItemMax.num) {
					x = m_ItemMax.x;
					y = m_ItemMax.y;
					break;
				}
			}
		}

		// Runs once all slots and m_ItemIndexList entries exist.
		InitElementIndex();
	}

	//SpriteInitはデータ依存しない=変更されないものを事前にセットしとければ良い
	public void InitSpriteFix( GameSpriteMan.SpriteInit[] spriteInitNumberDiscipline, GameSpriteMan.SpriteInit[] spriteInitMeterDiscipline, GameSpriteMan.SpriteInit[] spriteInitIconGrowUp ) {
		// Only stores the arrays, which InitSprite later hands to every slot's number, meter and
		// icon.
		m_SpriteInitNumberDiscipline = spriteInitNumberDiscipline;
		m_SpriteInitMeterDiscipline = spriteInitMeterDiscipline;
		m_SpriteInitIconGrowUp = spriteInitIconGrowUp;
	}

	//スプライトInitを作る
	protected override GameSpriteMan.SpriteInit GetSpriteInit( int element, int iItemH, int iItemV ) {
		// The size, texture, UV and rotation come from the base init, and the position comes from
		// the slot's grid cell. The name puts the vertical index before the horizontal one.
		GameSpriteMan.SpriteInit spriteInit = new GameSpriteMan.SpriteInit();
		Vector3 tblPos = GetSpritePos( iItemH, iItemV );
		spriteInit.m_Rect = m_SpriteInitBase.m_Rect;
		spriteInit.m_Rect.x = tblPos.x;
		spriteInit.m_Rect.y = tblPos.y;
		spriteInit.m_Depth = 0.0f;
		spriteInit.m_Tex = m_SpriteInitBase.m_Tex;
		spriteInit.m_TexUv = m_SpriteInitBase.m_TexUv;
		spriteInit.m_Rot = m_SpriteInitBase.m_Rot;
		spriteInit.m_Name = "SpriteItem_" + iItemV + "_" + iItemH;

		return spriteInit;
	}

	//TypeIcon
	protected virtual GameSpriteMan.SpriteInit GetSpriteInitIcon( int kind ) {
		GameSpriteMan.SpriteInit spriteInit = new GameSpriteMan.SpriteInit();
		// Every icon is given the position of cell (0,0). The caller's CreateSprite offsets then
		// place it relative to the slot.
		Vector3 tblPos = GetSpritePos( 0, 0 );

		spriteInit.m_Rect = m_SpriteParam[kind].m_Rect;
		spriteInit.m_Rect.x = tblPos.x;
		spriteInit.m_Rect.y = tblPos.y;
		spriteInit.m_Depth = 0.0f;
		spriteInit.m_Tex = MonoSingleton<GameDataMan>.instance.LoadTexture( m_SpriteParam[kind].m_TexPath );
		// Packed textures use the stored UV rectangle. Otherwise the full texture size is used.
		if (m_SpriteParam[kind].m_TexPack) {
			spriteInit.m_TexUv = m_SpriteParam[kind].m_TexUv;
		} else {
			spriteInit.m_TexUv = new Rect(0f, 0f, spriteInit.m_Tex.width, spriteInit.m_Tex.height);
		}
		spriteInit.m_Rot = m_SpriteParam[kind].m_Rot;
		spriteInit.m_Name = "SpriteItem_Icon";

		return spriteInit;
	}

	//スクロールに合わせて再表示
	protected override GameSprite2D RecycleItem( int elementIndex, int iIndex, int element, int iItemH, int iItemV ) {
		// Rewrites the existing objects of slot iIndex for a new element without creating any. The
		// same null fallbacks as in InitSprite apply.
		int HaveSkillID		= element;									//応急		※テスト用に出しているクエストで存在しないスキルが存在しているので、そのデータも「所持」と処理している

		SkillInfoData skillInfo = HaveSkillID>=1 ? MonoSingleton<SkillInfo>.instance.GetData(HaveSkillID) : null;
		bool begin			= skillInfo!=null ? skillInfo.HaveFlag : false;	//初めから習得して所有みたいなスキルデータ

		GameSprite2D sprite = ChangeSprite( iIndex, element, iItemH, iItemV );

		//鍛錬レベルがMAXか?
		m_ItemParamSkillDisciplineMaxFlag[iIndex] = (skillInfo!=null && skillInfo.Discipline>=skillInfo.MaxEnhanceLevel) ? true : false;	//鍛錬MAXか?

		//値
		string Name				= skillInfo!=null ? skillInfo.SkillShortName : "DisableData";		//応急
		int SkillRange			= skillInfo!=null ? skillInfo.SkillRange : 1;						//応急
		int SkillPower			= skillInfo!=null ? skillInfo.RealPower : 1;						//応急
		int discipline_ind		= skillInfo!=null ? skillInfo.Discipline : 0;	//応急
		int add_defCount		= skillInfo!=null ? skillInfo.DefaultCount : 1;						//応急
		int add_baseCount		= skillInfo!=null ? skillInfo.BaseAddCount : 0;						//応急
		string add_add			= skillInfo!=null && skillInfo.AddCount>=1 ? "＋"+skillInfo.AddCount : string.Empty;	//追加回数(0以上 以下テキスト表示)

		//Font値更新
		string str2					= m_ItemParamSkillDisciplineMaxFlag[iIndex] ? "<color=#ff2222ff>MAX</color>" : discipline_ind.ToString();
		string level				= MonoSingleton<ProgramTextMan>.instance.GetText( ProgramTextMan.eTarget.COMMON_PARAM_SKILL_LEVEL, SkillRange );
		string power				= MonoSingleton<ProgramTextMan>.instance.GetText( ProgramTextMan.eTarget.COMMON_PARAM_SKILL_DAMAGE, SkillPower );
		string t_discipline			= begin ? MonoSingleton<ProgramTextMan>.instance.GetText( ProgramTextMan.eTarget.COMMON_PARAM_SKILL_DISCIPLINE_STRING, str2 ) : string.Empty;
		string count				= MonoSingleton<ProgramTextMan>.instance.GetText( ProgramTextMan.eTarget.COMMON_PARAM_SKILL_USE_COUNT_STRING, add_defCount + add_baseCount + add_add );
		if( skillInfo!=null && skillInfo.TwoPlatoonsFlag )
		{
			int mistake = MonoSingleton<SkillInfo>.instance.GetMistakePercent(HaveSkillID);
			count	= MonoSingleton<ProgramTextMan>.instance.GetText( ProgramTextMan.eTarget.COMMON_PARAM_SKILL_MISTAKE, mistake );
		}

		//Font作成
		int nameWidth = 25;
		if (Name.Length <= nameWidth) {
			m_ItemParamSkillName[iIndex].transform.localScale = Vector3.one;
		} else {
			float nameScaleRate = 1f - (Name.Length - nameWidth) * 0.035f;
			m_ItemParamSkillName[iIndex].transform.localScale = new Vector3(nameScaleRate, 1f, 1f);
		}

		m_ItemParamSkillName[iIndex].SetText( Name );
		m_ItemParamSkillLevel[iIndex].SetText( level );
		m_ItemParamSkillDamage[iIndex].SetText( power );
		m_ItemParamSkillDiscipline[iIndex].SetText( t_discipline );
		m_ItemParamSkillUse[iIndex].SetText( count );

		//Type
		int type = (int)(skillInfo!=null ? skillInfo.AttackAttribute : BattleConst.eAttackAttribute.STRIKE);		//反抗
		int kind = (int)eIcon.TYPE_01 + type;
		GameSpriteMan.SpriteInit	spriteInit = GetSpriteInitIcon( kind );
		// Only the texture is swapped. The type sprite object is reused.
		m_ItemParamSkillTypeSprite[iIndex].ChangeSpriteTexture( spriteInit );

		//Regulation使用可否
		{
			bool flag = MonoSingleton<RegulationBattleInfo>.instance.IsContainConditionSkill( HaveSkillID );
			m_ItemParamSkillRegulationFlag[iIndex] = flag;						
			// The mark object stays, and only its visibility changes with the skill's regulation
			// status.
			m_ItemParamSkillRegulationSprite[iIndex].SetVisible( (m_ItemParamSkillRegulationFlag[iIndex] ? true : false) );
		}

		//鍛錬メモリ
		int discipline_pot = skillInfo != null ? (int)skillInfo.DisciplinePoint : 0;
		m_ItemParamSkillDisciplineNow[iIndex].ChangeDisp( discipline_pot );		//鍛錬メモリ（数値）
		// Updates both the number and the gauge to the same point value, on the 0–100 scale set in
		// InitSprite.
		m_ItemParamSkillDisciplineMeter[iIndex].ChangeDisp( discipline_pot, 100 );	//鍛錬メモリ（ゲージ）

		//個別のFlagで非表示設定
		if( m_ItemParamSkillDisciplineMaxFlag[iIndex] )	//鍛錬レベルがMAXのとき
		{
			m_ItemParamSkillVinculumSprite[iIndex].SetVisible(false);
			m_ItemParamSkillDisciplineNow[iIndex].SetVisible(false);
			m_ItemParamSkillDisciplineMeter[iIndex].SetVisible(false);
		}
		else
		{
			m_ItemParamSkillVinculumSprite[iIndex].SetVisible(true);
			m_ItemParamSkillDisciplineNow[iIndex].SetVisible(true);
			m_ItemParamSkillDisciplineMeter[iIndex].SetVisible(true);
		}

		//訓練制時のみの、成長直線アイコン
		float limitTime = BattleConst.Get_Training_LimitedUp(true, HaveSkillID, m_NowTime);
		m_ItemParamSkillGrowUpFlag[iIndex] = limitTime > 1.0 ? true : false;		//1は無制限、それより大きいとLimit

		// Here visibility depends on the flag alone. InitSprite also required the slot to be
		// within m_ItemNum.
		bool visible = (m_ItemParamSkillGrowUpFlag[iIndex] ? true : false);
		m_ItemParamSkillGrowUp[iIndex].SetVisible( visible );		//スクロールに合わせて変更が必要


		return sprite;
	}



	//==========================================================================================================================================
	// 配置データ更新
	public override void ChangeSprite()
	{
		//描画番号クリア
		m_ElementDataIndexX = new int[MenuCommon.ArraySize(m_ElementNum.num)];
		// Fresh index arrays are allocated before InitElementIndex rebuilds them below.
		m_ElementDataIndexY = new int[MenuCommon.ArraySize(m_ElementNum.num)];


		int	ind = 0;
		for (int y = 0; y < m_ItemMax.y; ++y)	//表示上のデータ
		{
			for (int x = 0; x < m_ItemMax.x; ++x)	//表示上のデータ
			{
				// Uses the same layout as InitSprite: column-major with horizontal scrolling,
				// otherwise row-major.
				int itemIndex = m_ScrollDir == eScrollDir.H ? x*m_ItemLineMax + y : y*m_ItemLineMax + x;
				int element = itemIndex < m_ElementNum.num ? m_ElementList[itemIndex] : 0;

				GameSprite2D sprite = RecycleItem( itemIndex, ind, element, x, y );
				m_ItemIndexList[ind] = itemIndex;	//Scroll用にItem番号保存

				++ind;
				// ind has already been incremented, so ind > m_ItemNum hides the same slots as the
				// visibility rule in InitSprite.
				sprite.transform.GetComponent<Renderer>().enabled = ind > m_ItemNum ? false : true;	//Spriteサイズをデータ依存で0にしているので普通有効に

				if (ind >= m_ItemMax.num) {	//これ以上は表示しないのでfor抜ける
					x = m_ItemMax.x;
					y = m_ItemMax.y;
					break;
				}
			}
		}

		InitElementIndex();
	}

	//========================================
	//ウィンドウを表示するかどうか
	public override void SetVisible(bool visible)
	{
		//表示数より実際に表示しているデータ数が多いときは、それも考慮して表示/非表示
		if (m_SpriteItemNum > m_ItemNum) {	//全9個作り、表示は6個とか
			for (int ind = 0; ind < m_SpriteItemNum; ++ind) {	//同じ個数表示させる
				bool visible2 = (ind < m_ItemNum ? visible : false);				//表示プレイヤー数内だったらVisibleで表示／非表示
				m_SpriteItem[ind].transform.GetComponent<Renderer>().enabled = visible2;

				Transform parent = m_SpriteItem[ind].transform;
				foreach (Transform ins in parent) {
					//子オブジェクトに他のSpriteがあれば表示非表示を自動で子オブジェクトに適用する
					if (ins.GetComponent<Renderer>()) { ins.GetComponent<Renderer>().enabled = visible2; continue; }

					//子オブジェクトに他のScriptがあれば直接制御する****************************
					{
						// Only IconBase children whose name contains "GrowUp" are changed, and
						// they also need the grow-up flag. Other IconBase children are left as
						// they are.
						IconBase growUpIcon = ins.gameObject.GetComponent<IconBase>();
						if (growUpIcon != null) {				// IconBaseを持っているか
							if (ins.transform.name.Contains("GrowUp")) {// 該当オブジェクトが指定の名前か
								bool visible3 = visible2 & (m_ItemParamSkillGrowUpFlag[ind]);			//成長直線フラグ
								growUpIcon.SetVisible(visible3);
							}
						} else {
							//ターン制時、非表示にする対象 鍛錬メモリ（数値・ゲージ）と数値下につける棒 ↓
							DispObject disp = ins.gameObject.GetComponent<DispObject>();
							if (disp != null) {
								bool visible3 = visible2 & (m_ItemParamSkillDisciplineMaxFlag[ind]==true ? false : true);	//ターン静の鍛錬差表示／非表示用フラグ
								disp.SetVisible( visible3 );
							}
						}
					}
				}
			}
		} else {							//数が全部一致しているとき
			for (int ind = 0; ind < m_SpriteItemNum; ++ind) {	//同じ個数表示させる
				bool visible2 = (ind < m_ItemNum ? visible : false);				//表示プレイヤー数内だったらVisibleで表示／非表示
				m_SpriteItem[ind].transform.GetComponent<Renderer>().enabled = visible2;

				Transform parent = m_SpriteItem[ind].transform;
				foreach (Transform ins in parent) {
					//子オブジェクトに他のSpriteがあれば表示非表示を自動で子オブジェクトに適用する
					if (ins.GetComponent<Renderer>()) { ins.GetComponent<Renderer>().enabled = visible2; continue; }

					//子オブジェクトに他のScriptがあれば直接制御する****************************
					{
						IconBase growUpIcon = ins.gameObject.GetComponent<IconBase>();
						if (growUpIcon != null) {				// IconBaseを持っているか
							if (ins.transform.name.Contains("GrowUp")) {// 該当オブジェクトが指定の名前か
								bool visible3 = visible2 & (m_ItemParamSkillGrowUpFlag[ind]);			//成長直線フラグ
								growUpIcon.SetVisible(visible3);
							}
						} else {
							//ターン制時、非表示にする対象 鍛錬メモリ（数値・ゲージ）と数値下につける棒 ↓
							DispObject disp = ins.gameObject.GetComponent<DispObject>();
							if (disp != null) {
								bool visible3 = visible2 & (m_ItemParamSkillDisciplineMaxFlag[ind]==true ? false : true);	//ターン静の鍛錬差表示／非表示用フラグ
								disp.SetVisible( visible3 );
							}
						}
					}
				}
			}
		}

		// Showing the window places the cursor again. Hiding it only disables the cursor renderer,
		// if a cursor exists.
		if( visible )
		{
			SetCursor( m_SelectCursor );
		}
		else
		{
			if(m_SpriteCursor)
			{
				m_SpriteCursor.transform.GetComponent<Renderer>().enabled = false;
			}
		}

		m_Visible = visible;
	}



	//==========================================================================================================================================
	// 特有の処理も
	public void SetNowTime(System.DateTime time)
	{
		// Stored for the grow-up checks in InitSprite and RecycleItem. A change takes effect only
		// the next time those run.
		m_NowTime = time;
	}

	//==========================================================================================================================================
	// キーボード操作の時のカーソル文字設定
	public override string GetCursorText()
	{
		// With the cursor disabled, no text is returned.
		if (!m_EnableCursor) {
			return string.Empty;
		}

		//入手済みデバイスをチェック
		for (int i = 0; i < m_ItemMax.num; ++i)
		{
			// m_ItemIndexList maps each slot back to its data index. Here m_SelectCursor is
			// compared against the skill ID in that slot.
			int ind = m_ItemIndexList[i];	//表示元データ番号
			int element = ind < m_ElementNum.num ? m_ElementList[ind] : 0;

			int HaveSkillID = element;
			if (m_SelectCursor == HaveSkillID) {
				// Returns the name text currently shown in the first slot whose skill ID matches
				// the cursor.
				return m_ItemParamSkillName[i].GetText();
			}
		}

		// Empty when no visible slot holds the selected skill ID.
		return string.Empty;
	}
}
