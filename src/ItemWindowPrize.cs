/*
 * Builds and refreshes a scrollable grid of achievement reward entries, each a frame sprite
 * carrying a name label and a progress label. Initialize creates the GameObject, adds the
 * component, and runs InitDispParam, InitSpriteFix, InitItem and InitSprite in that order.
 * InitSprite allocates per-slot arrays sized to m_ItemMax.num and builds sprites and labels once.
 * ChangeSprite later reuses those slots through RecycleItem, which recomputes the per-slot flags
 * and rewrites label text and tint in place. Progress comes from GetAchievementNowParam, clamped
 * to the target picked by IsAchievementMaxParamUseValue2, and GetAchievementParamText formats it.
 */
using UnityEngine;

/* INFO (チケット報酬,アイテム報酬ウィンドウ表示クラス)
*/
public class ItemWindowPrize : ItemWindowBase
{
	//=========================================================
	//
	//		宣言
	//
	//=========================================================
	public class CreateParam
	{
		/// <summary>
		/// Frame for entries that are not yet achieved; Initialize also takes the window's starting
		/// position from its rect.
		/// </summary>
		public GameSpriteMan.SpriteInit m_SpriteInitBase;
		/// <summary>
		/// Frame that GetSpriteInit swaps in for entries whose server data marks them achieved.
		/// </summary>
		public GameSpriteMan.SpriteInit m_SpriteInitAchieveFrame;
		public Transform m_Parent;
		public CsvToArray m_CsvToArray;
		public InitParam m_InitParam;
		/// <summary>
		/// Handed to InitItem together with m_IDNum, which is passed as the count instead of the
		/// array length.
		/// </summary>
		public int[] m_IDList;
		public int m_IDNum;

		/// <summary>
		/// Stores each argument as given; Initialize reads these fields and keeps none of the
		/// CreateParam itself.
		/// </summary>
		public CreateParam( GameSpriteMan.SpriteInit spriteInitBase, GameSpriteMan.SpriteInit spriteInitAchieveFrame, Transform parent, CsvToArray csvToArray, InitParam initParam, int[] idList, int idNum )
		{
			m_SpriteInitBase         = spriteInitBase;
			m_SpriteInitAchieveFrame = spriteInitAchieveFrame;
			m_Parent                = parent;
			m_CsvToArray            = csvToArray;
			m_InitParam             = initParam;
			m_IDList                = idList;
			m_IDNum                 = idNum;
		}
	}

	//-----------------------------------
	//	アイテムの表示項目
	//-----------------------------------
	enum eKind
	{
		/// <summary>
		/// NAME and COND select rows of vNameCondPos in InitSprite.
		/// </summary>
		NAME,
		COND,
		BUTTON,
		MAX,
	};

	/// <summary>
	/// Set by InitSpriteFix before InitSprite, so GetSpriteInit can choose between this and
	/// m_SpriteInitBase for each entry.
	/// </summary>
	protected GameSpriteMan.SpriteInit m_SpriteInitAchieveFrame;		// アチーブ取得時の枠

	// アイテムの追加情報
	protected GameFont[] m_ItemParamPrizeName;
	/// <summary>
	/// These per-slot arrays are indexed by sprite slot, not by element, so RecycleItem overwrites
	/// an entry whenever its slot shows a different achievement.
	/// </summary>
	protected GameFont[] m_ItemParamPrizeCond;
	protected bool[] m_ItemParamPrizeAchieveFlag;
	protected bool[] m_ItemParamPrizeFinishFlag;
	/// <summary>
	/// Kept at or below the matching complete value; for example, 12 wins against a target of 10 is
	/// stored as 10.
	/// </summary>
	protected int[] m_ItemParamPrizeNowParam;
	protected int[] m_ItemParamPrizeCompleteParam;
	/// <summary>
	/// True when the target comes from Value2; GetAchievementParamText also receives it.
	/// </summary>
	protected bool[] m_ItemParamPrizeValue2Flag;

	//=========================================================
	//
	//		ゲーム実行関連
	//
	//=========================================================
	//-----------------------------------
	//	生成
	//-----------------------------------
	void Awake()
	{
		// The base state is reset before the layer is set, so every label InitSprite creates uses
		// WINDOW_1.
		Clear();

		m_SpriteLayer = GameSpriteMan.eLayer.WINDOW_1;
	}

	//-----------------------------------
	//	更新
	//-----------------------------------
	void Update()
	{
		if( MonoSingleton<GlobalScriptMan>.instance.IsPause() )			// ポーズ中は更新しない
			return;

		UpdateInput();
		UpdateRecycle();
	}

	//-----------------------------------
	//	初期化
	//-----------------------------------
	public static ItemWindowPrize Initialize( CreateParam createParam )
	{
		// The new object is named after the base sprite init.
		var prefab = new GameObject( createParam.m_SpriteInitBase.m_Name );							// GameObjectを生成

		// With no parent, the object stays at scene root.
		if( createParam.m_Parent != null ) {
			prefab.transform.parent = createParam.m_Parent;
		}
		var itemWindow = prefab.AddComponent<ItemWindowPrize>();									// コンポーネントを追加
	    // Order matters: InitSpriteFix must store the achieved frame before InitSprite reaches
	    // GetSpriteInit, and InitItem runs before InitSprite, which reads m_ItemMax, m_ElementList
	    // and m_ElementNum.
	    itemWindow.InitDispParam(createParam.m_InitParam);
		itemWindow.InitSpriteFix( createParam.m_SpriteInitAchieveFrame );
		itemWindow.InitItem( createParam.m_IDList, createParam.m_IDNum );
		itemWindow.InitSprite( createParam.m_SpriteInitBase );
		// The rect's x and y are offset by half its width and height; for example, x 100 with
		// width 40 gives 80.
		itemWindow.SetPosition( createParam.m_SpriteInitBase.m_Rect.x - createParam.m_SpriteInitBase.m_Rect.width * 0.5f, createParam.m_SpriteInitBase.m_Rect.y - createParam.m_SpriteInitBase.m_Rect.height * 0.5f, createParam.m_SpriteInitBase.m_Depth );
        // 最初の座標を指定する

		return itemWindow;
	}

	//-----------------------------------
	//	スプライト初期化
	//-----------------------------------
	public override void InitSprite( GameSpriteMan.SpriteInit spriteInitBase )
	{
		m_SpriteInitBase = new GameSpriteMan.SpriteInit( spriteInitBase );
		// All item sprites hang under this child, and each entry's label fonts are parented to its
		// own item sprite.
		m_SpriteParent = new GameObject( "SpriteParent" );								// アイテムの親のスプライト
		m_SpriteParent.transform.parent = transform;

		//----------------------------------------
		// 取得できる最大数をもとに生成（取得できる個数分のスプライトがあればOK)
		//----------------------------------------

		m_SpriteItemNum = m_ItemMax.num;												// スプライトの生成数

		// There is one slot per grid cell, not per element; elements past the grid are shown by
		// recycling these slots.
		m_SpriteItem = new GameSprite2D[ m_SpriteItemNum ];								// スプライトインスタンスを格納できる配列生成
		m_ElementDataIndexX = new int[ MenuCommon.ArraySize( m_ElementNum.num ) ];	// 要素を表示する参照データ
		m_ElementDataIndexY = new int[ MenuCommon.ArraySize( m_ElementNum.num ) ];	// 要素を表示する参照データ

		m_DisableItem = new bool[ m_SpriteItemNum ];

		// アイテムの追加情報
		m_ItemParamPrizeName = new GameFont[ m_SpriteItemNum ];
		m_ItemParamPrizeCond = new GameFont[ m_SpriteItemNum ];
		m_ItemParamPrizeAchieveFlag = new bool[ m_SpriteItemNum ];
		m_ItemParamPrizeFinishFlag = new bool[ m_SpriteItemNum ];
		m_ItemParamPrizeNowParam = new int[ m_SpriteItemNum ];
		m_ItemParamPrizeCompleteParam = new int[ m_SpriteItemNum ];
		m_ItemParamPrizeValue2Flag = new bool[ m_SpriteItemNum ];

		// iCnt walks the slots in row-then-column grid order whatever the scroll direction; only
		// the element index follows the scroll direction.
		int iCnt = 0;
		for( int iItemV = 0; iItemV < m_ItemMax.y; iItemV ++ )
		{
			for( int iItemH = 0; iItemH < m_ItemMax.x; iItemH ++ )
			{
				int iElementIndex = 0;

				// With m_ItemLineMax 3, horizontal scroll maps column 2, row 1 to element index 7,
				// and vertical scroll maps row 1, column 2 to 5.
				if( m_ScrollDir == eMenuScrollDir.HORIZONTAL )
					iElementIndex = iItemH * m_ItemLineMax + iItemV;				// 表示する要素
				else
					iElementIndex = iItemV * m_ItemLineMax + iItemH;				// 表示する要素

				int iElement = 0;

				// Cells past the end of the element list fall back to element 0 and are still
				// built.
				if( iElementIndex < m_ElementNum.num )
					iElement = m_ElementList[ iElementIndex ];						// 配列番号から要素データ取得

				int element = iElement;
				// Static info supplies category, targets and title, while server data supplies the
				// achieved and collected flags.
				AchievementInfoData eleData = MonoSingleton<AchievementInfo>.instance.GetData(element);
				MenuServerDataMan.HaveAchievementParam currentData = MenuServerDataMan.GetComponent().GetHaveAchievementData(element);

				m_DisableItem[ iCnt ] = false;
				m_ItemParamPrizeAchieveFlag[ iCnt ] = currentData.m_Achieve;
				m_ItemParamPrizeFinishFlag[ iCnt ] = currentData.m_Get;
				// The target is Value2 for skill categories and tag stage clears, and Value
				// otherwise.
				m_ItemParamPrizeValue2Flag[ iCnt ] = IsAchievementMaxParamUseValue2( eleData.Category, eleData.Value, eleData.Value2, eleData.TagFlag );
				if( m_ItemParamPrizeValue2Flag[ iCnt ] )
				{
					m_ItemParamPrizeCompleteParam[ iCnt ] = eleData.Value2;
				}
				else
				{
					m_ItemParamPrizeCompleteParam[ iCnt ] = eleData.Value;
				}
				m_ItemParamPrizeNowParam[ iCnt ] = GetAchievementNowParam( eleData.Category, eleData.Value, eleData.Value2, eleData.TagFlag );
				// Clamping keeps the label from showing more than the target; for example, now 15
				// with target 10 reads 10/10.
				if( m_ItemParamPrizeNowParam[ iCnt ] > m_ItemParamPrizeCompleteParam[ iCnt ] )
				{
					m_ItemParamPrizeNowParam[ iCnt ] = m_ItemParamPrizeCompleteParam[ iCnt ];
				}

				GameSprite2D itemSprite = CreateSprite( iCnt, iElement, iItemH, iItemV );		// アイテムスプライトの生成
				// Links the slot back to its position in the element list.
				m_ItemIndexList[ iCnt ] = iElementIndex;									// 元の配列の番号を結び付ける

				// Slots numbered at or past m_ItemNum are created but hidden; for example,
				// m_ItemNum 5 hides iCnt 5 onward.
				bool bDisp = ( iCnt + 1 > m_ItemNum ) ? false : true;					// 表示数より多い場合非表示にする
				itemSprite.transform.GetComponent<Renderer>().enabled = bDisp;

				// Offsets are relative to the item sprite and scale with item size; only the first
				// two rows are read, by NAME and COND.
				Vector3[] vNameCondPos = {
					new Vector3( m_ItemSize.x * -0.3f, m_ItemSize.y * -0.36f, -1.0f ),
					new Vector3( m_ItemSize.x * 0.45f, m_ItemSize.y * 0.42f, -1.0f ),
					new Vector3( m_ItemSize.x * 0.22f, m_ItemSize.y * 0.2f, -1.0f )
				};

				Transform parent = m_SpriteItem[ iCnt ].transform;
				// 説明表示
				float fColor = (m_ItemParamPrizeAchieveFlag[ iCnt ]) ? 1 : 0.5f;
				// Unachieved entries drop to half brightness and half alpha, since all four
				// channels share fColor.
				Color col = new Color(fColor, fColor, fColor, fColor);
				int iName = (int)eKind.NAME;
				string prizeName = string.Empty;
				// Stage clear names use the title directly for tag entries and formatted stage
				// text otherwise; other categories format Value with the title.
				if ( eleData.Category == (int)AchievementInfoData.eCategory.STAGE_CLEAR )
				{
					if( eleData.TagFlag )
						prizeName += eleData.Title;
					else
						prizeName += MonoSingleton<ProgramTextMan>.instance.GetText( ProgramTextMan.eTarget.IWP_ACHIEVEMENT_STAGE_CLEAR, eleData.Value );
				}
				else
					prizeName += MonoSingleton<ProgramTextMan>.instance.GetText( ProgramTextMan.eTarget.IWP_ACHIEVEMENT_DEFAULT, eleData.Value, eleData.Title );
				// The label gets the same bDisp as its slot sprite, so hidden slots start with
				// hidden labels.
				m_ItemParamPrizeName[ iCnt ] = CreateFont( prizeName, parent, vNameCondPos[ iName ].x, vNameCondPos[ iName ].y, vNameCondPos[ iName ].z, 0.6f, (int)m_SpriteLayer, bDisp );
				m_ItemParamPrizeName[ iCnt ].GetComponent<Renderer>().material.color = col;
				// 改行の間隔を狭める
				m_ItemParamPrizeName[ iCnt ].SetLineSpacing( 0.75f );

				int iCond = (int)eKind.COND;
				string prizeParamText = GetAchievementParamText( eleData.Category, m_ItemParamPrizeNowParam[ iCnt ], m_ItemParamPrizeCompleteParam[ iCnt ], m_ItemParamPrizeAchieveFlag[ iCnt ], m_ItemParamPrizeValue2Flag[ iCnt ], eleData.TagFlag );
				m_ItemParamPrizeCond[ iCnt ] = CreateFont( prizeParamText, parent, vNameCondPos[ iCond ].x, vNameCondPos[ iCond ].y, vNameCondPos[ iCond ].z, 0.6f, (int)m_SpriteLayer, bDisp );
				// Anchored lower right, so the progress text extends leftward from its offset.
				m_ItemParamPrizeCond[ iCnt ].SetAnchor( TextAnchor.LowerRight );
				m_ItemParamPrizeCond[ iCnt ].GetComponent<Renderer>().material.color = col;

				iCnt ++;

				// Setting both loop counters to their limits before breaking also ends the outer
				// loop, and it stops at m_ItemMax.num even when that is below x times y.
				if( iCnt >= m_ItemMax.num )											// 最大数まで生成した場合break
				{
					iItemH = m_ItemMax.x;
					iItemV = m_ItemMax.y;
					break;
				}
			}
		}

		InitElementIndex();
	}

	//-----------------------------------
	//	スプライト初期化(固定)
	//-----------------------------------
	public void InitSpriteFix( GameSpriteMan.SpriteInit spriteInitAchieveFrame )
	{
		// Must run before InitSprite, which reads this through GetSpriteInit for achieved entries.
		m_SpriteInitAchieveFrame = spriteInitAchieveFrame;
	}

	//-----------------------------------
	//	スプライト情報取得
	//-----------------------------------
	protected override GameSpriteMan.SpriteInit GetSpriteInit( int element, int iItemH, int iItemV )
	{
		var ret      = new GameSpriteMan.SpriteInit();
		var createPos = GetSpritePos( iItemH, iItemV );				// 生成する座標
		int iElement = element;
        MenuServerDataMan.HaveAchievementParam currentData = MenuServerDataMan.GetComponent().GetHaveAchievementData(iElement);
		// The achieved flag is read fresh from server data for this element, not from the per-slot
		// arrays.
		var spriteInitBase = (currentData.m_Achieve) ? m_SpriteInitAchieveFrame : m_SpriteInitBase;

		// アイテム表示情報
		ret.m_Rect = spriteInitBase.m_Rect;	// サイズは固定
		// Size, texture, UV and rotation come from the chosen frame, while the position comes from
		// the grid cell.
		ret.m_Rect.x = createPos.x;				// 座標のみ可変
		ret.m_Rect.y = createPos.y;				// 座標のみ可変
		ret.m_Depth = 0.0f;				// デプスも固定
		ret.m_Tex = spriteInitBase.m_Tex;
		ret.m_TexUv = spriteInitBase.m_TexUv;
		ret.m_Rot = spriteInitBase.m_Rot;
		// The name puts the row before the column; for example, row 1, column 2 gives
		// SpriteItem_1_2.
		ret.m_Name = "SpriteItem_" + iItemV + "_" + iItemH;

		return ret;
	}

	//-----------------------------------
	//	要素試着
	//-----------------------------------
	protected override GameSprite2D RecycleItem( int elementIndex, int iIndex, int element, int iItemH, int iItemV )
	{
		// Every per-slot value for iIndex is recomputed here, because the slot may now show a
		// different achievement.
		int iElement = element;
		AchievementInfoData eleData = MonoSingleton<AchievementInfo>.instance.GetData(iElement);
		MenuServerDataMan.HaveAchievementParam currentData = MenuServerDataMan.GetComponent().GetHaveAchievementData(iElement);

		m_ItemParamPrizeAchieveFlag[ iIndex ] = currentData.m_Achieve;
		m_ItemParamPrizeFinishFlag[ iIndex ] = currentData.m_Get;
		m_ItemParamPrizeValue2Flag[ iIndex ] = IsAchievementMaxParamUseValue2( eleData.Category, eleData.Value, eleData.Value2, eleData.TagFlag );
		if( m_ItemParamPrizeValue2Flag[ iIndex ] )
		{
			m_ItemParamPrizeCompleteParam[ iIndex ] = eleData.Value2;
		}
		else
		{
			m_ItemParamPrizeCompleteParam[ iIndex ] = eleData.Value;
		}
		m_ItemParamPrizeNowParam[ iIndex ] = GetAchievementNowParam( eleData.Category, eleData.Value, eleData.Value2, eleData.TagFlag );
		if( m_ItemParamPrizeNowParam[ iIndex ] > m_ItemParamPrizeCompleteParam[ iIndex ] )
		{
			m_ItemParamPrizeNowParam[ iIndex ] = m_ItemParamPrizeCompleteParam[ iIndex ];
		}

		// The slot's sprite is swapped first; the existing label fonts are kept, and only their
		// text and color change.
		GameSprite2D newSprite = ChangeSprite( iIndex, iElement, iItemH, iItemV );
		float fColor = (m_ItemParamPrizeAchieveFlag[ iIndex ]) ? 1 : 0.5f;
		Color col = new Color(fColor, fColor, fColor, fColor);
		// 説明表示
		string prizeName = string.Empty;
		// Apart from stage clear, two specific title strings get their own text entries, matched
		// by exact comparison with the title.
		if ( eleData.Category == (int)AchievementInfoData.eCategory.STAGE_CLEAR )
		{
			if( eleData.TagFlag )
				prizeName += eleData.Title;
			else
				prizeName += MonoSingleton<ProgramTextMan>.instance.GetText( ProgramTextMan.eTarget.IWP_ACHIEVEMENT_STAGE_CLEAR, eleData.Value );
		}
		else if( eleData.Title == "人気ポイント" )
		{
			prizeName += MonoSingleton<ProgramTextMan>.instance.GetText( ProgramTextMan.eTarget.IWP_ACHIEVEMENT_POPULAR_POINT, eleData.Value );
		}
		else if( eleData.Title == "対戦回数" )
		{
			prizeName += MonoSingleton<ProgramTextMan>.instance.GetText( ProgramTextMan.eTarget.IWP_ACHIEVEMENT_ONLINE_BATTLE, eleData.Value );
		}
		else
			prizeName += MonoSingleton<ProgramTextMan>.instance.GetText( ProgramTextMan.eTarget.IWP_ACHIEVEMENT_DEFAULT, eleData.Value, eleData.Title );
		// VS_COUNT and VS_WIN then replace the name built above, using Value2 as the number.
		if( ( eleData.Category == (int)AchievementInfoData.eCategory.VS_COUNT ) ||
			( eleData.Category == (int)AchievementInfoData.eCategory.VS_WIN ) )
		{
			prizeName = MonoSingleton<ProgramTextMan>.instance.GetText( ProgramTextMan.eTarget.IWP_ACHIEVEMENT_DEFAULT, eleData.Value2, eleData.Title );
		}

		//　文字制限データ
		const int CharactersCnt = 23;	// 文字数
		// The first break position equals the wrap width, so the first newline lands after 23
		// characters.
		const int cCharactersIndex = CharactersCnt;	// 改行位置を通す

		// There is one break for each full 23 characters of the original length; for example,
		// length 50 gets breaks at 23 and 47, and length 46 gets its second break at 47, the new
		// end, so it ends in a newline.
		int hCount = prizeName.Length / CharactersCnt;
		int hIndex = cCharactersIndex;
		for ( int i = 0; i < hCount; i++)
		{
			prizeName = prizeName.Insert( hIndex, "\n");
			// Adding 1 steps past the inserted newline, so each line keeps 23 original characters.
			hIndex += (CharactersCnt + 1);  // 改行文字を追加したので1加算する
	  	}

		m_ItemParamPrizeName[ iIndex ].SetText( prizeName );
	    m_ItemParamPrizeName[ iIndex ].GetComponent<Renderer>().material.color = col;
		// The progress text is built from the values just recomputed for this slot.
		string prizeParamText = GetAchievementParamText( eleData.Category, m_ItemParamPrizeNowParam[ iIndex ], m_ItemParamPrizeCompleteParam[ iIndex ], m_ItemParamPrizeAchieveFlag[ iIndex ], m_ItemParamPrizeValue2Flag[ iIndex ], eleData.TagFlag );
		m_ItemParamPrizeCond[ iIndex ].SetText( prizeParamText );
	    m_ItemParamPrizeCond[ iIndex ].GetComponent<Renderer>().material.color = col;

		return newSprite;
	}

	//-----------------------------------
	//	実績対象値現在値取得
	//-----------------------------------
	protected int GetAchievementNowParam( int category, int value = 0, int value2 = 0, bool isTag = false )
	{
		// Categories not listed in the switch report 0.
		int nowValue = 0;

		switch( (AchievementInfoData.eCategory)category )
		{
			// レベルアップ
			case AchievementInfoData.eCategory.LEVEL_UP:
				if( isTag )		nowValue = MonoSingleton<UserData>.instance.TagLevel;
				else			nowValue = MonoSingleton<UserData>.instance.level;
				break;

			// ステージクリア
			case AchievementInfoData.eCategory.STAGE_CLEAR:
				// Tag entries use the tag boss retry count for stage value, capped at value2
				// (count 5 with value2 3 gives 3). Non-tag entries from stage 6 onward give value
				// if the boss retry count is at least 2, else value minus 1; below stage 6 they
				// give StageNumber minus 1, so stage 4 gives 3.
				if( isTag )
				{
					if( value2 <= 1 )		{ int iCount = MonoSingleton<UserData>.instance.GetTagBossRetryCount( value ); nowValue = ( iCount >= value2 ) ? value2 : iCount; }
					else					{ int iCount = MonoSingleton<UserData>.instance.GetTagBossRetryCount( value ); nowValue = ( iCount >= value2 ) ? value2 : iCount; }
				}
				else		{ if (MonoSingleton<UserData>.instance.StageNumber >= 6) { int iCount = MonoSingleton<UserData>.instance.GetBossRetryCount( value ); nowValue = ( iCount >= 2 ) ? value : value - 1; } else {  nowValue = MonoSingleton<UserData>.instance.StageNumber - 1; } }	// クリアしたステージ数
				break;

			// アクセス回数
			case AchievementInfoData.eCategory.ACCESS:
				nowValue = MonoSingleton<UserData>.instance.AccessCount;	// アクセス回数
				break;

			// 勝利数
			case AchievementInfoData.eCategory.WIN:
				if( isTag )		nowValue = MonoSingleton<UserData>.instance.TagWin;
				else			nowValue = MonoSingleton<UserData>.instance.WinCount;
				break;

			// 一本除け勝ち数
			case AchievementInfoData.eCategory.TECHNIC_WIN:
				if( isTag )		nowValue = MonoSingleton<UserData>.instance.TagTechnicWin;
				else			nowValue = MonoSingleton<UserData>.instance.TechnicWinCount;
				break;

			// 人気ポイント
			case AchievementInfoData.eCategory.POPULAR_POINT:	// このポイントは消費されないので一律で格納
				if( isTag )		nowValue = MonoSingleton<UserData>.instance.TagPopularPoint;
				else			nowValue = MonoSingleton<UserData>.instance.PopularCount;
				break;

			// 大逆転勝ち数
			case AchievementInfoData.eCategory.COMEBACK_WIN:
				if( isTag )		nowValue = MonoSingleton<UserData>.instance.TagCombackWin;
				else			nowValue = MonoSingleton<UserData>.instance.ComebackWinCount;
				break;

			// 総対戦回数
			case AchievementInfoData.eCategory.VS_COUNT:
				// The total is wins plus losses, from the tag or online counters.
				if( isTag )		nowValue = MonoSingleton<UserData>.instance.TagVsWin + MonoSingleton<UserData>.instance.TagVsLose;
				else			nowValue = MonoSingleton<UserData>.instance.OnlineWinCount + MonoSingleton<UserData>.instance.OnlineLoseCount;
				break;

			// 対人勝利数
			case AchievementInfoData.eCategory.VS_WIN:
				if( isTag )		nowValue = MonoSingleton<UserData>.instance.TagVsWin;
				else			nowValue = MonoSingleton<UserData>.instance.OnlineWinCount;
				break;

			// 対人負け数
			case AchievementInfoData.eCategory.VS_LOSE:
				if( isTag )		nowValue = MonoSingleton<UserData>.instance.TagVsLose;
				else			nowValue = MonoSingleton<UserData>.instance.OnlineLoseCount;
				break;

			// スキル所持
			case AchievementInfoData.eCategory.HAVE_SKILL:
				// For the skill categories, value is passed through to SkillInfo, and its result
				// is the progress value.
				nowValue = MonoSingleton<SkillInfo>.instance.GetHaveSkill( value );
				break;

			// スキル成長
			case AchievementInfoData.eCategory.ENHANCE_SKILL:
				nowValue = MonoSingleton<SkillInfo>.instance.GetEnhanceSkill( value );
				break;
		}

		return nowValue;
	}

	//-----------------------------------
	//	実績達成条件にValue2を使用するフラグ
	//-----------------------------------
	protected bool IsAchievementMaxParamUseValue2( int category, int value = 0, int value2 = 0, bool isTag = false )
	{
		// A tag stage clear returns true whatever value2 is; a non-tag stage clear breaks out and
		// returns false, as do all unlisted categories.
		switch( (AchievementInfoData.eCategory)category )
		{
			// ステージクリア
			case AchievementInfoData.eCategory.STAGE_CLEAR:
				if( isTag )
				{
					if( value2 >= 2 )		{ return true; }
					else					{ return true; }
				}
				break;

			case AchievementInfoData.eCategory.HAVE_SKILL:		// スキル所持
				return true;

			case AchievementInfoData.eCategory.ENHANCE_SKILL:	// スキル成長
				return true;
		}

		return false;
	}

	//-----------------------------------
	//	実績条件テキスト取得
	//-----------------------------------
	protected string GetAchievementParamText( int category, int now, int max, bool isAchieve, bool isValue2, bool isTag = false )
	{
		// Other categories fall to default and show now over max, such as 7/10.
		string ret = string.Empty;

		switch( (AchievementInfoData.eCategory)category )
		{
			case AchievementInfoData.eCategory.STAGE_CLEAR:		// ステージクリア
				{
					if( isTag )
					{
						if( isValue2 )
						{
							// Tag stage clears show now minus one over max, so now 3 with max 3
							// reads 2/3; once achieved, the complete text replaces it.
							ret = ( now - 1 ) + "/" + max;
							if( isAchieve )		ret =  MonoSingleton<ProgramTextMan>.instance.GetText( ProgramTextMan.eTarget.COMMON_NAME_COMPLETE );	//"完了";
						}
						else
						{
							ret = ( now - 1 ) + "/" + max;
							if( isAchieve )		ret =  MonoSingleton<ProgramTextMan>.instance.GetText( ProgramTextMan.eTarget.COMMON_NAME_COMPLETE );	//"完了";
						}
					}
					else
					{
						// Non-tag stage clears show only the complete or not-complete text, never
						// numbers.
						ret = isAchieve ? MonoSingleton<ProgramTextMan>.instance.GetText( ProgramTextMan.eTarget.COMMON_NAME_COMPLETE ) : MonoSingleton<ProgramTextMan>.instance.GetText( ProgramTextMan.eTarget.COMMON_NAME_NOT_COMPLETE );
					}
				}
				break;

			default:
				ret = now + "/" + max;
				break;
		}

		return ret;
	}

	//=========================================================
	//
	//		公開処理
	//
	//=========================================================
	//-----------------------------------
	//	スプライトの表示非表示を変更
	//-----------------------------------
	public override void SetVisible( bool visible )
	{
		// Slots at or past m_ItemNum stay hidden even when visible is true, and each child
		// renderer, such as a label, follows its sprite.
		if( m_SpriteItemNum > m_ItemNum )			// 作成したスプライト数が現在の表示数より多い場合は非表示リストで分ける
		{
			for( int i = 0; i < m_SpriteItemNum; i ++ )
			{
				bool bDisp = ( i < m_ItemNum ) ? visible : false;
				m_SpriteItem[ i ].transform.GetComponent<Renderer>().enabled = bDisp;
				foreach( Transform t in m_SpriteItem[ i ].transform )
					t.GetComponent<Renderer>().enabled = bDisp;
			}
		}
		else
		{
			for( int i = 0; i < m_SpriteItemNum; i ++ )
			{
				bool bDisp = ( i < m_ItemNum ) ? visible : false;
				m_SpriteItem[ i ].transform.GetComponent<Renderer>().enabled = bDisp;
				foreach( Transform t in m_SpriteItem[ i ].transform )
					t.GetComponent<Renderer>().enabled = bDisp;
			}
		}

		// Showing the window repositions the cursor onto the current selection.
		if( visible )
			SetCursor( m_SelectCursor );												// カーソル位置を合わせる
		else
		{
			if( m_SpriteCursor )
				m_SpriteCursor.transform.GetComponent<Renderer>().enabled = false;		// カーソルは非表示
		}

		// The flag is recorded after the renderers and the cursor have been updated.
		m_Visible = visible;
	}

	//-----------------------------------
	//	要素を変更
	//-----------------------------------
	public override void ChangeSprite()
	{
		// The index arrays are rebuilt for the current element count, and the existing slots are
		// refilled without creating new sprites.
		m_ElementDataIndexX = new int[ MenuCommon.ArraySize( m_ElementNum.num ) ];	// 要素を表示する参照データ
		m_ElementDataIndexY = new int[ MenuCommon.ArraySize( m_ElementNum.num ) ];	// 要素を表示する参照データ

		int iCnt = 0;
		for( int iItemV = 0; iItemV < m_ItemMax.y; iItemV ++ )
		{
			for( int iItemH = 0; iItemH < m_ItemMax.x; iItemH ++ )
			{
				// As in InitSprite, the index layout follows the scroll direction.
				int iElementIndex = ( m_ScrollDir == eMenuScrollDir.HORIZONTAL ) ? iItemH * m_ItemLineMax + iItemV : iItemV * m_ItemLineMax + iItemH;				// 表示する要素

				int iElement = 0;

				if( iElementIndex < m_ElementNum.num )
					iElement = m_ElementList[ iElementIndex ];						// 配列番号から要素データ取得

				// RecycleItem reuses slot iCnt in place, refreshing its frame, labels and per-slot
				// arrays.
				GameSprite2D itemSprite = RecycleItem( iElementIndex, iCnt, iElement, iItemH, iItemV );		// アイテムスプライトの生成
				m_ItemIndexList[ iCnt ] = iElementIndex;									// 元の配列の番号を結び付ける

				iCnt ++;

				// iCnt is already incremented here, so testing iCnt > m_ItemNum gives the same
				// cutoff as InitSprite's iCnt + 1 > m_ItemNum.
				itemSprite.transform.GetComponent<Renderer>().enabled = ( iCnt > m_ItemNum ) ? false : true;

				if( iCnt >= m_ItemMax.num )											// 最大数に達した場合生成終了
				{
					iItemH = m_ItemMax.x;
					iItemV = m_ItemMax.y;
					break;
				}
			}
		}

		// Runs only after every slot has been refilled and linked in m_ItemIndexList.
		InitElementIndex();
	}
}
