/*
 * Builds a scrollable results window that shows a fixed header of win/loss record, score and
 * popularity, then a list whose first rows are missions and whose remaining rows are champion
 * titles looked up by ID. Initialize sets up the component and then must call its setters in a
 * fixed order: SetRecord and SetMissionParam fill the values, InitSpriteFix stores the sprite
 * templates, InitItemEx builds the combined ID list, and InitSprite creates every sprite and text
 * from that state. The mission count in m_MissionParamNum always includes one trailing blank
 * spacer row, and row sizing, fixed-plate placement and divider visibility all depend on it. After
 * setup, Update drives the base class's input and recycling, and RecycleItem rewrites a reused row
 * slot with the texts of whichever data index scrolls into it.
 */
using UnityEngine;


/// <summary>
/// Extends ItemWindowBase, relying on its grid state (m_ItemMax, m_ElementList, m_ItemIndexList,
/// m_ItemNum) and on its CreateSprite, CreateFont and ChangeSprite helpers.
/// </summary>
public class ItemWindowResult : ItemWindowBase
{
	/// <summary>
	/// Holds every argument Initialize needs, so the window can be built in one call; the
	/// constructor only copies each value into its field.
	/// </summary>
	public class CreateParam
	{
		public CreateParam(
			GameSpriteMan.SpriteInit spriteInitBase, GameSpriteMan.SpriteInit spriteInitMission, GameSpriteMan.SpriteInit spriteInitTitle, GameSpriteMan.SpriteInit spriteInitLine, 
			Transform parent, CsvToArray csvToArray, ItemWindowBase.InitParam initParam, int[] idList, int idNum, 
			int win, int lose, int score, int popular, MissionParam[] mission)
		{
			m_SpriteInitBase = spriteInitBase;
			m_SpriteInitMission = spriteInitMission;
			m_SpriteInitTitle = spriteInitTitle;
			m_SpriteInitLine = spriteInitLine;
			m_Parent = parent;
			m_CsvToArray = csvToArray;
			m_InitParam = initParam;
			m_IDList = idList;
			m_IDNum = idNum;
			m_WinNum = win;
			m_LoseNum = lose;
			m_Score = score;
			m_Popular = popular;
			m_Mission = mission;
		}

		public GameSpriteMan.SpriteInit m_SpriteInitBase;
		public GameSpriteMan.SpriteInit m_SpriteInitMission;
		public GameSpriteMan.SpriteInit m_SpriteInitTitle;
		public GameSpriteMan.SpriteInit m_SpriteInitLine;
		public Transform m_Parent;
		public CsvToArray m_CsvToArray;
		public ItemWindowBase.InitParam m_InitParam;
		public int[] m_IDList;
		public int m_IDNum;
		public int m_WinNum;
		public int m_LoseNum;
		public int m_Score;
		public int m_Popular;

		public MissionParam[] m_Mission;
	}


	/// <summary>
	/// One mission row: a title, the current count and the count needed to clear it; a count of -1
	/// means no progress text is shown for the row.
	/// </summary>
	public class MissionParam
	{
		public MissionParam(string title, int now, int max)
		{
			m_Title = title;
			m_NowCount = now;
			m_ClearNum = max;
		}

		public string m_Title;
		public int m_NowCount;
		public int m_ClearNum;
	}



	/// <summary>
	/// Indexes the three per-row positions used in InitSprite: the left-aligned title, the
	/// right-aligned progress text and the divider line below them.
	/// </summary>
	private enum eKind
	{
		TITLE = 0,
		DECIDE,
		LINE,

		MAX,
	}

	/// <summary>
	/// Indexes m_FixSprite and the matching posFix table: two plates and two divider lines drawn
	/// once, outside the scrolling rows.
	/// </summary>
	private enum eSpriteFix
	{
		PLATE_MISSION = 0,
		PLATE_TITLE,
		RESULT_LINE_1,
		RESULT_LINE_2,

		MAX,
	}

	/// <summary>
	/// Indexes m_ResultText; entries 0–2 are labels anchored lower-left at x 5, and entries 3–5 are
	/// the matching values anchored lower-right at x 338, on the same three y rows.
	/// </summary>
	private enum eTextResult
	{
		TITLE_RESULT = 0,
		TITLE_SCORE,
		TITLE_POPULAR,
		RESULT,
		SCORE,
		POPULAR,

		MAX,
	}



	protected GameSpriteMan.SpriteInit m_SpriteInitMission = null;
	protected GameSpriteMan.SpriteInit m_SpriteInitTitle = null;
	protected GameSpriteMan.SpriteInit m_SpriteInitLine = null;
	protected GameSprite2D[] m_FixSprite = null;
	protected GameFont[] m_ResultText = null;

	protected int m_WinNum = 0;
	protected int m_LoseNum = 0;
	protected int m_Score = 0;
	protected int m_Popular = 0;

	protected GameFont[] m_ItemParamRecordTitle = null;
	protected GameFont[] m_ItemParamRecordDecide = null;
	protected GameSprite2D[] m_ItemParamRecordSprite = null;

	protected bool[]			m_ElementParamMissionFlag	= null;	// 要素がミッション(true)か技名(false)か

	/// <summary>
	/// Mission rows after SetMissionParam: the real or placeholder missions followed by one blank
	/// spacer, so m_MissionParamNum is one more than the missions shown.
	/// </summary>
	protected MissionParam[] m_MissionParam = null;
	protected int m_MissionParamNum = 0;

	protected string[] m_ChampionCategoryName = new string[] {
		"little", "VSヤングライオン", "IWGP Jrヘビー級", "NEVER無差別級",
		"インターコンチネンタル", "IWGP ヘビー級", "プロレスやろうぜ！無差別級", "プロレスやろうぜ！デイリー",
	    "プロレスやろうぜ！タッグ", string.Empty, string.Empty, string.Empty,
		string.Empty, string.Empty
	};


	/// <summary>
	/// Runs inside AddComponent, so these defaults are in place before Initialize calls any setter;
	/// selection is turned off for this window.
	/// </summary>
	void Awake()
	{
		Clear();

		m_SpriteLayer = GameSpriteMan.eLayer.WINDOW_1;
		m_DisableSelect = true;

		m_ScrollOffsetScreen = new Vector2(0f, 90f);
	}
	
	/// <summary>
	/// While the global pause is set, neither input nor row recycling advances, so scrolling
	/// freezes as well.
	/// </summary>
	void Update()
	{
		if (MonoSingleton<GlobalScriptMan>.instance.IsPause())
		{
			return;
		}

		UpdateInput();
		UpdateRecycle();
	}


	/// <summary>
	/// Hides the base Initialize with `new`; the call order below matters, because InitSprite reads
	/// the record, the mission count, the sprite templates and the element list that the earlier
	/// calls set.
	/// </summary>
	public static new ItemWindowResult Initialize(CreateParam createParam)
	{
		GameObject obj = null;
		ItemWindowResult window = null;

		obj = new GameObject(createParam.m_SpriteInitBase.m_Name);
		if (createParam.m_Parent != null)
		{
			obj.transform.parent = createParam.m_Parent;
		}

		window = obj.AddComponent<ItemWindowResult>();
		// SetMissionParam must run before InitItemEx, since the mission count decides how many
		// leading mission slots the ID list gets.
		window.InitDispParam(createParam.m_InitParam);
		window.SetRecord(createParam.m_WinNum, createParam.m_LoseNum, createParam.m_Score, createParam.m_Popular);
		window.SetMissionParam(createParam.m_Mission);
		window.InitSpriteFix(createParam.m_SpriteInitMission, createParam.m_SpriteInitTitle, createParam.m_SpriteInitLine);
		window.InitItemEx(createParam.m_IDList, createParam.m_IDNum);

		// Runs last among the setup calls because it builds the fixed plates, the header texts and
		// every row from the state gathered above.
		window.InitSprite(createParam.m_SpriteInitBase);
		// Converts the template rect from centre to corner coordinates; for example, x 400 and
		// width 300 give a position of 250.
		window.SetPosition(
			createParam.m_SpriteInitBase.m_Rect.x - createParam.m_SpriteInitBase.m_Rect.width * 0.5f,
			createParam.m_SpriteInitBase.m_Rect.y - createParam.m_SpriteInitBase.m_Rect.height * 0.5f,
			createParam.m_SpriteInitBase.m_Depth);
		
		return window;
	}

	/// <summary>
	/// Creates the sprite parent, the fixed plates and lines, the six header texts and one row
	/// object for each visible slot, each with a title text, a progress text and a divider; it then
	/// calls InitElementIndex to finish the base indexing.
	/// </summary>
	public override void InitSprite(GameSpriteMan.SpriteInit spriteInitBase)
	{
		int arraySize;


		// Stores a copy of the template, which GetSpriteInit later reads to size and texture each
		// row.
		m_SpriteInitBase = new GameSpriteMan.SpriteInit(spriteInitBase);

		m_SpriteParent = new GameObject("SpriteParent");
		m_SpriteParent.transform.parent = transform;

		arraySize = (int)eSpriteFix.MAX;
		m_FixSprite = new GameSprite2D[arraySize];

		arraySize = (int)eTextResult.MAX;
		m_ResultText = new GameFont[arraySize];


		// There is one sprite slot per visible grid cell (m_ItemMax.num), not one per data
		// element; the rows are reused through RecycleItem while scrolling.
		m_SpriteItemNum = m_ItemMax.num;
		m_SpriteItem = new GameSprite2D[m_SpriteItemNum];

		m_ElementDataIndexX = new int[MenuCommon.ArraySize(m_ElementNum.num)];
		m_ElementDataIndexY = new int[MenuCommon.ArraySize(m_ElementNum.num)];
		m_DisableItem = new bool[m_SpriteItemNum];

		m_ItemParamRecordTitle = new GameFont[m_SpriteItemNum];
		m_ItemParamRecordDecide = new GameFont[m_SpriteItemNum];
		m_ItemParamRecordSprite = new GameSprite2D[m_SpriteItemNum];

		{	// 固定スプライト
			// The title plate sits lower as missions increase: with 4 mission slots its y is 30 *
			// 4 - 6 = 114.
			Vector3[] posFix = new Vector3[(int)eSpriteFix.MAX]
				{
					new Vector3(58f, 0f, -0.5f),
					new Vector3(58f, 30f * m_MissionParamNum - 6f, -0.5f),
					new Vector3(170f, - 62f, -0.5f),
					new Vector3(170f, - 35f, -0.5f)
				};

			Transform parent = m_SpriteParent.transform;
	
			{	// 板（ミッション）
				int spriteIndex = (int)eSpriteFix.PLATE_MISSION;

				m_FixSprite[spriteIndex] = CreateSprite(m_SpriteInitMission, parent,
					posFix[spriteIndex].x, posFix[spriteIndex].y, posFix[spriteIndex].z, 1f, (int)m_SpriteLayer, true);
			}

			{	// 板（タイトル）
				int spriteIndex = (int)eSpriteFix.PLATE_TITLE;

				m_FixSprite[spriteIndex] = CreateSprite(m_SpriteInitTitle, parent,
					posFix[spriteIndex].x, posFix[spriteIndex].y, posFix[spriteIndex].z, 1f, (int)m_SpriteLayer, true);
			}

			{	// 区切り
				int spriteIndex = (int)eSpriteFix.RESULT_LINE_1;

				m_FixSprite[spriteIndex] = CreateSprite(m_SpriteInitLine, parent,
					posFix[spriteIndex].x, posFix[spriteIndex].y, posFix[spriteIndex].z, 1f, (int)m_SpriteLayer, true);

				spriteIndex = (int)eSpriteFix.RESULT_LINE_2;
				m_FixSprite[spriteIndex] = CreateSprite(m_SpriteInitLine, parent,
					posFix[spriteIndex].x, posFix[spriteIndex].y, posFix[spriteIndex].z, 1f, (int)m_SpriteLayer, true);
			}
		}


		{	// 固定テキスト
			string[] textStr = new string[(int)eTextResult.MAX] {
					MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.COMMON_NAME_RECORD),
					MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.COMMON_NAME_WRESTLER_POINT),
					MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.COMMON_NAME_POPULAR_POINT),
					MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.IWR_RECORD_TOTAL, m_WinNum, m_LoseNum),
					m_Score.ToString(),
					m_Popular.ToString()
				};
			// Each value shares its y with its label, so the record, score and popularity pairs
			// line up across the header.
			Vector3[] textPos = new Vector3[(int)eTextResult.MAX]
				{
					new Vector3(5f, -65f, -0.5f),
					new Vector3(5f, -39f, -0.5f),
					new Vector3(5f, -13f, -0.5f),
					new Vector3(338f, -65f, -0.5f),
					new Vector3(338f, -39f, -0.5f),
					new Vector3(338f, -13f, -0.5f)
				};
			TextAnchor[] textAnchor = new TextAnchor[(int)eTextResult.MAX]
				{
					TextAnchor.LowerLeft,
					TextAnchor.LowerLeft,
					TextAnchor.LowerLeft,
					TextAnchor.LowerRight,
					TextAnchor.LowerRight,
					TextAnchor.LowerRight
				};

			Transform parent = m_SpriteParent.transform;
			for (int i = 0; i < (int)eTextResult.MAX; i++)
			{
				int index = i;

				m_ResultText[index] = CreateFont(textStr[index], parent,
					textPos[index].x, textPos[index].y, textPos[index].z, 0.55f, (int)m_SpriteLayer, true);
				m_ResultText[index].SetAnchor(textAnchor[index]);
			}
		}


		{	// 要素スプライト

			// Runs over the grid in rows and columns, while elementIndex counts the sprite slots
			// created.
			int elementIndex = 0;
			for (int y = 0; y < m_ItemMax.y; y++)
			{
				for (int x = 0; x < m_ItemMax.x; x++)
				{
					// Maps the grid cell to a data index by scroll direction: with a line length
					// of 3, cell x 1, y 2 becomes index 1 * 3 + 2 = 5 for horizontal scrolling and
					// 2 * 3 + 1 = 7 otherwise.
					int indexElement = (m_ScrollDir == eItemWindowScroll.H) ? (x * m_ItemLineMax + y) : (y * m_ItemLineMax + x);

					// Cells past the end of the data get ID 0, which gives no champion lookup and
					// an empty title.
					int elementID = (indexElement < m_ElementNum.num) ? m_ElementList[indexElement] : 0;
					int form_id = elementID;
					// The champion record is read only in the non-mission branch of the title
					// below; mission rows take their title from m_MissionParam.
					MenuServerDataMan.ChampionParam championData = (form_id <= 0) ? null : MenuServerDataMan.GetComponent().GetChampionData(form_id);

					// 新規作成
					m_DisableItem[elementIndex] = false;
					GameSprite2D spriteToAdd = CreateSprite(elementIndex, elementID, x, y);

					m_ItemIndexList[elementIndex] = indexElement;

					// 有効数を持たせて非表示に
					bool visible = (elementIndex + 1) > m_ItemNum ? false : true;

					// 無効化
					spriteToAdd.gameObject.GetComponent<Renderer>().enabled = visible;
					spriteToAdd.gameObject.GetComponent<Renderer>().enabled = false;

					{	// ミッション要素
						Vector3[] pos = new Vector3[3]
						{
							new Vector3(m_ItemSize.x * -0.49f, m_ItemSize.y * -0.2f, -1f),
							new Vector3(m_ItemSize.x * 0.48f, m_ItemSize.y * -0.2f, -1f),
							new Vector3(m_ItemSize.x * 0f, m_ItemSize.y * 0.6f, -1f)
						};

						Transform parent = m_SpriteItem[elementIndex].transform;

						{	// タイトル
							int posIndex = (int)eKind.TITLE;
							string str = string.Empty;

							// The first m_MissionParamNum data indices are mission rows, matching
							// the leading slots that InitItemEx put in front of the IDs.
							if(indexElement < m_MissionParamNum)
							{
								str = m_MissionParam[indexElement].m_Title;
							}
							else
							{
								string prefix = string.Empty;
								string suffix = string.Empty;
								if (championData != null)
								{
									// Category 0 or below uses 84; otherwise the value is 84 plus
									// category minus 1, so category 3 gives 86, which is cast to a
									// text target to fetch the category name.
									int textDataID = 84 + ((championData.m_Category <= 0) ? 0 : (championData.m_Category - 1));

									string categoryName = (championData.m_Category <= 0) ?
										string.Empty :
										MonoSingleton<ProgramTextMan>.instance.GetText((ProgramTextMan.eTarget)textDataID);



									// The prefix is the first-generation text when the generation
									// is 1 or less; otherwise it is a text built with the
									// generation number.
									prefix = (championData.m_Generation <= 1) ?
										MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.IWR_FIRST_GENERATION) :
										MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.IWR_AFTER_GENERATION, championData.m_Generation);

									// Category 1 uses the champion wording; category 7 picks its
									// wording by generation, so generation 99 uses THRONE and 100
									// uses THRONE_2; every other category uses THRONE.
									if (championData.m_Category == 1)
									{	// チャンピオンタイトル
										suffix = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.IWR_TITLE_RESULT_CHAMPION,categoryName);
									}
									else if (championData.m_Category == 7)
									{	// プロレスやろうぜ無差別級
										if (championData.m_Generation <= 99)
										{	// 第1章
											suffix = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.IWR_TITLE_RESULT_THRONE, categoryName);
										}
										else
										{	// 第2章
											suffix = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.IWR_TITLE_RESULT_THRONE_2, categoryName);
										}
									}
									else
									{	// それ以外の無差別級
										suffix = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.IWR_TITLE_RESULT_THRONE, categoryName);
									}
								}

								str = prefix + suffix;
							}

							
                            
							m_ItemParamRecordTitle[elementIndex] = CreateFont(str, parent,
								pos[posIndex].x, pos[posIndex].y, pos[posIndex].z, 0.55f, (int)m_SpriteLayer, visible);
							m_ItemParamRecordTitle[elementIndex].SetAnchor(TextAnchor.UpperLeft);

							// ミッション要素は行間をつめる
							if (indexElement < m_MissionParamNum)
							{
								m_ItemParamRecordTitle[elementIndex].SetLineSpacing(0.5f);
							}
						}

						{	// 決まり手
							int posIndex = (int)eKind.DECIDE;
							string str = string.Empty;

							if (indexElement < m_MissionParamNum)
							{
								// Placeholder and spacer rows hold -1, so they fail this check and
								// leave the progress text empty.
								if (m_MissionParam[indexElement].m_NowCount >= 0 && m_MissionParam[indexElement].m_ClearNum >= 0)
								{
									// A mission at or past its target shows the completed text, so
									// 12 of 10 counts as done.
									if (m_MissionParam[indexElement].m_NowCount >= m_MissionParam[indexElement].m_ClearNum)
									{
										str = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.COMMON_NAME_COMPLETED);
									}
									else if (m_MissionParam[indexElement].m_ClearNum >= 1000)
									{
										// For targets of 1000 or more, the remaining count is
										// shown instead of a ratio: 400 of 1000 gives 600.
										int diff = m_MissionParam[indexElement].m_ClearNum - m_MissionParam[indexElement].m_NowCount;
										str = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.IWR_MISSION_PROGRESS, diff);	// 後少し（残り?回）
									}
									else
									{
										// Smaller targets show a plain ratio, so 3 of 10 reads
										// "3/10".
										str = m_MissionParam[indexElement].m_NowCount + "/" + m_MissionParam[indexElement].m_ClearNum;
									}
								}
							}

							m_ItemParamRecordDecide[elementIndex] = CreateFont(str, parent,
								pos[posIndex].x, pos[posIndex].y, pos[posIndex].z, 0.55f, (int)m_SpriteLayer, visible);
							m_ItemParamRecordDecide[elementIndex].SetAnchor(TextAnchor.UpperRight);
						}


						{	// ライン
							int posIndex = (int)eKind.LINE;

							m_ItemParamRecordSprite[elementIndex] = CreateSprite(m_SpriteInitLine, parent,
								pos[posIndex].x, pos[posIndex].y, pos[posIndex].z, 1f, (int)m_SpriteLayer, visible);
							// The spacer row, which is the last mission slot, gets no divider.
							bool isVisibleLine = (indexElement == (m_MissionParamNum - 1)) ? false : visible;
							
							m_ItemParamRecordSprite[elementIndex].gameObject.GetComponent<Renderer>().enabled = isVisibleLine;
							
							// ミッションと技名の間には罫線を表示しない
							if(indexElement == (m_MissionParamNum - 2))
							{
								// The last real mission also loses its divider, so no line
								// separates the missions from the spacer and the champion rows
								// that follow.
								m_ItemParamRecordSprite[elementIndex].gameObject.GetComponent<Renderer>().enabled = false;
							}
						}
					}

					elementIndex++;
					// Once every sprite slot exists, setting x and y to their limits and breaking
					// ends both loops, even if the grid has more cells than m_ItemMax.num.
					if (elementIndex >= m_ItemMax.num)
					{
						x = m_ItemMax.x;
						y = m_ItemMax.y;
						break;
					}
				}
			}
		}

		// 要素生成
		InitElementIndex();
	}


	/// <summary>
	/// Only stores the three templates; InitSprite reads them, so this must be called first.
	/// </summary>
	public void InitSpriteFix(
		GameSpriteMan.SpriteInit spriteInitMission, GameSpriteMan.SpriteInit spriteInitTitle, GameSpriteMan.SpriteInit spriteInitLine) 
	{
		m_SpriteInitMission = spriteInitMission;
		m_SpriteInitTitle = spriteInitTitle;
		m_SpriteInitLine = spriteInitLine;
	}

	// 要素番号
	public void InitItemEx(int[] id_list, int id_num)
	{
		// Puts m_MissionParamNum placeholder IDs of 1 in front of the given IDs: 2 IDs with 4
		// mission slots give [1, 1, 1, 1, id0, id1]. id_list must hold at least id_num entries.
		int size = id_num + m_MissionParamNum;
		m_ElementParamMissionFlag = new bool[size];
		int[] tmp_list = new int[size];

		for (int i = 0; i < size; i++)
		{
			if (i < m_MissionParamNum)
			{
				tmp_list[i] = 1;
				m_ElementParamMissionFlag[i] = true;
			}
			else
			{
				int index = i - m_MissionParamNum;
				tmp_list[i] = id_list[index];
				m_ElementParamMissionFlag[i] = false;
			}
		}
		
		InitItem(tmp_list, size);
	}

	// スプライト情報取得
	protected override GameSpriteMan.SpriteInit GetSpriteInit(int element, int iItemH, int iItemV)
	{
		GameSpriteMan.SpriteInit spriteInit;


		spriteInit = new GameSpriteMan.SpriteInit();

		// Each row copies the template's size, texture, UV and rotation at its own grid position,
		// with depth 0; the name carries the vertical index first, then the horizontal one.
		Vector3 pos = GetSpritePos(iItemH, iItemV);
		
		spriteInit.m_Rect = m_SpriteInitBase.m_Rect;
		spriteInit.m_Rect.x = pos.x;
		spriteInit.m_Rect.y = pos.y;
		spriteInit.m_Depth = 0f;
		spriteInit.m_Tex = m_SpriteInitBase.m_Tex;
		spriteInit.m_TexUv = m_SpriteInitBase.m_TexUv;
		spriteInit.m_Rot = m_SpriteInitBase.m_Rot;
		spriteInit.m_Name = "SpriteItem_" + iItemV + "_" + iItemH;


		return spriteInit;
	}


	// リサイクル（書き換えで使いまわす）
	protected override GameSprite2D RecycleItem(int elementIndex, int iIndex, int element, int iItemH, int iItemV)
	{
		// elementIndex is the data index now scrolling into view, and iIndex is the reused sprite
		// slot; the title, progress text and divider stored at iIndex are rewritten in place
		// instead of being created again.
		int form_id = element;
		MenuServerDataMan.ChampionParam championData = (form_id <= 0) ? null : MenuServerDataMan.GetComponent().GetChampionData(form_id);

		GameSprite2D spriteToAdd = ChangeSprite(iIndex, element, iItemH, iItemV);

		{	// ミッション要素
			{	// タイトル
				string str = string.Empty;

				if (elementIndex < m_MissionParamNum)
				{
					str = m_MissionParam[elementIndex].m_Title;
				}
				else
				{
					string prefix = string.Empty;
					string suffix = string.Empty;
					if (championData != null)
					{
						int textDataID = 84 + ((championData.m_Category <= 0) ? 0 : (championData.m_Category - 1));

						string categoryName = (championData.m_Category <= 0) ?
							string.Empty :
							MonoSingleton<ProgramTextMan>.instance.GetText((ProgramTextMan.eTarget)textDataID);

						prefix = (championData.m_Generation <= 1) ?
							MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.IWR_FIRST_GENERATION) :
							MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.IWR_AFTER_GENERATION, championData.m_Generation);

						if(championData.m_Category == 1)
						{	// チャンピオンタイトル
							suffix = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.IWR_TITLE_RESULT_CHAMPION, categoryName);
						}
						else if (championData.m_Category == 7)
						{	// プロレスやろうぜ無差別級
							if (championData.m_Generation <= 99)
							{	// 第1章
								suffix = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.IWR_TITLE_RESULT_THRONE, categoryName);
							}
							else
							{	// 第2章
								suffix = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.IWR_TITLE_RESULT_THRONE_2, categoryName);
							}
						}
						else
						{	// それ以外の無差別級
							suffix = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.IWR_TITLE_RESULT_THRONE, categoryName);
						}
					}

					str = prefix + suffix;
				}

				m_ItemParamRecordTitle[iIndex].SetText(str);
			}

			{	// 決まり手
				string str = string.Empty;

				if (elementIndex < m_MissionParamNum)
				{
					if (m_MissionParam[elementIndex].m_NowCount >= 0 && m_MissionParam[elementIndex].m_ClearNum >= 0)
					{
						if (m_MissionParam[elementIndex].m_NowCount >= m_MissionParam[elementIndex].m_ClearNum)
						{
							str = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.COMMON_NAME_COMPLETED);
						}
						else
						{
							// In this path a mission that is not complete always shows a now/clear
							// ratio, whatever the size of its target.
							str = m_MissionParam[elementIndex].m_NowCount + "/" + m_MissionParam[elementIndex].m_ClearNum;
						}
					}
				}

				m_ItemParamRecordDecide[iIndex].SetText(str);
			}


			{	// ライン
				// Only the spacer row's divider is hidden here; every other recycled row turns its
				// divider back on.
				bool isVisibleLine = (elementIndex == (m_MissionParamNum - 1)) ? false : true;
				m_ItemParamRecordSprite[iIndex].gameObject.GetComponent<Renderer>().enabled = isVisibleLine;
			}
		}

		return spriteToAdd;
	}


	/// <summary>
	/// A slot is shown only when it is below m_ItemNum and visible is true, and the same state is
	/// copied to the renderer of each direct child, which covers the row's texts and line.
	/// </summary>
	public override void SetVisible(bool visible)
	{
		if (m_SpriteItemNum > m_ItemNum)
		{	// 要素数に満たないものは非表示を優先する
			for (int i = 0; i < m_SpriteItemNum; i++)
			{
				bool isVisible = (i < m_ItemNum) ? visible : false;
				m_SpriteItem[i].gameObject.GetComponent<Renderer>().enabled = isVisible;

				Transform child = m_SpriteItem[i].transform;
				foreach (Transform childChild in child)
				{
					childChild.GetComponent<Renderer>().enabled = isVisible;
				}
			}
		}
		else
		{	// 要素を優先する
			for (int i = 0; i < m_SpriteItemNum; i++)
			{
				bool isVisible = (i < m_ItemNum) ? visible : false;
				m_SpriteItem[i].gameObject.GetComponent<Renderer>().enabled = isVisible;

				Transform child = m_SpriteItem[i].transform;
				foreach (Transform childChild in child)
				{
					childChild.GetComponent<Renderer>().enabled = isVisible;
				}
			}
		}



		if (visible)
		{
			// Showing the window redraws the cursor at the stored selection, and hiding it only
			// disables the cursor renderer; m_Visible records the requested state.
			SetCursor(m_SelectCursor);
		}
		else
		{
			if (m_SpriteCursor)
			{
				m_SpriteCursor.gameObject.GetComponent<Renderer>().enabled = false;
			}
		}

		m_Visible = visible;
	}


	/// <summary>
	/// Win and loss counts are clamped to 0..999999999 and the score to 0..2000000000, so -5 wins
	/// becomes 0; popularity is stored unchanged.
	/// </summary>
	public void SetRecord(int win, int lose, int score, int popular)
	{
		int recordMax = 999999999;
		int scoreMax = 2000000000;

		m_WinNum = (win < 0) ? 0 : (recordMax < win) ? recordMax : win;
		m_LoseNum = (lose < 0) ? 0 : (recordMax < lose) ? recordMax : lose;
		m_Score = (score < 0) ? 0 : (scoreMax < score) ? scoreMax : score;
		m_Popular = popular;
	}

	/// <summary>
	/// Copies the missions and adds one blank spacer at the end. With no missions, it uses one
	/// placeholder row showing the not-active text, plus the spacer.
	/// </summary>
	public void SetMissionParam(MissionParam[] param)
	{
		m_MissionParamNum = (param == null) ? 0 : param.Length;

		if(m_MissionParamNum <= 0)
		{
			// A count of 2 means one placeholder plus the spacer; the loop below fills only the
			// first m_MissionParamNum - 1 entries.
			m_MissionParamNum = 2;	// マイナス一個するの忘れないように

			string noActiveMessage = string.Empty;
			// サーバには取得できたが、該当のミッションがないとき
			noActiveMessage = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.IWR_NOT_ACTIVE_MISSION);

			m_MissionParam = new MissionParam[m_MissionParamNum];
			for (int i = 0; i < m_MissionParamNum - 1; i++)
			{
				m_MissionParam[i] = new MissionParam(noActiveMessage, -1, -1);
			}
		}
		else
		{
			// Reserves the extra spacer slot: 3 missions give 4 rows, indices 0–2 copied and 3
			// left for the spacer.
			m_MissionParamNum++;
			m_MissionParam = new MissionParam[m_MissionParamNum];
			for (int i = 0; i < m_MissionParamNum - 1; i++)
			{	// 全てのパラメータを吐き出す
				m_MissionParam[i] = new MissionParam(param[i].m_Title, param[i].m_NowCount, param[i].m_ClearNum);
			}
		}

		// Runs exactly once, for the last index, and fills the spacer with an empty title and -1
		// counts so it shows no progress.
		for (int i = m_MissionParamNum - 1; i < m_MissionParamNum; i++)
		{	// 最後の項目（スペース）
			m_MissionParam[i] = new MissionParam(string.Empty, -1, -1);
		}
	}
}
