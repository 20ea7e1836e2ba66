/*
 * Builds the whole skill-edit tag screen in one pass. Init first resets every state field, then
 * creates sprites, buttons, number readouts, gauges, icons, four scrolling item windows with
 * scroll bars, text labels, popup windows and swipe inputs. Almost every widget takes its
 * placement from one shared sprite-init array, m_SpriteInit, in fixed index ranges: 0–37 sprites,
 * 38–53 numbers, 54–57 gauges, 58–68 icons, and 69–84 item windows, cursors and scroll bars. Those
 * ranges must stay in step with the layout data. After creation the widgets are regrouped under
 * panel sprites, and the cameras and clip rectangles are sized from the item windows' final
 * positions, so later blocks depend on earlier ones having run.
 */
using UnityEngine;

public partial class TabSkillEditTag : MonoBehaviour
{
	/// <summary>
	/// The widget arrays used by the rest of the class are allocated only here. Calling Init again
	/// builds a second GUI and BTN tree and a fresh set of widgets; it does not reuse the previous
	/// ones.
	/// </summary>
	public void Init()
	{
		//パラメータ初期化
		m_MaxPower = GetMaxDamage();
		m_TwoPlatoonsMaxPower = GetMaxTwoPlatoonsDamage();
		m_EquipPower = 0;
		m_SelectPower = 0;
		m_AddPower = 0;
		m_TotalPower = 0;
		m_RegulationMaxPower = 0;
		m_SelectDiscipline = 0;
		m_SelectDisciplinePoint = 0.0f;
		//開発メモ上必要だけどいらない
		m_PowerUpTotal = 0;
		m_PowerUpParts = 0;
		m_PowerUpLevel = 0;
		m_PowerUpCondition = 0;
		m_PowerUpSkillType = 0;
		m_SelectSkillType = 0;
		m_PowerUpDisciplineUp = 0;
		m_PowerUpDiscipline = 0;
		m_PowerUpCombo = 0;
		m_LastTotalCalcSkillID = 0;
		m_CompleteCombo = false;
		// m_ComboID starts at -1 rather than 0. The touch IDs, m_TypeDisciplineMax and the three
		// sort button layouts below also start at -1, while the counters around them start at 0.
		m_ComboID = -1;
		m_EnableRegulation = false;

		//作成パラメータ初期化
		m_Type = eType.NORMAL;
		m_TypeLevel = 0;
		m_TypeDisciplineMax = -1;
		// 99 is also written into every entry of the two per-kind limit arrays below. Of the limit
		// values, m_TypeDisciplineMax alone starts at -1.
		m_TypeMaxSkillCount = 99;
		//種類別装備制限 初期値は上限まで装備可
		m_TypeMaxSkillAttributeCount = new int[3];
		for( int i=0;i < 3 ; i++ )
		{
			m_TypeMaxSkillAttributeCount[i] = 99;
		}
		m_TypeMaxSkillLevelCount = new int[6];
		for( int i=0;i < 6 ; i++ )
		{
			m_TypeMaxSkillLevelCount[i] = 99;
		}

		//メニュー間で共有するパラメータ初期化
		m_SelectSlot = 0;
		// One entry per slot, all 0. The skill and two-platoons windows read
		// m_SelectItem[m_SelectSlot] for their first cursor position, so this reset must come
		// before those window blocks; at that point the value is entry 0, which is 0.
		m_SelectItem = new int[6];
		for( int i=0;i < 6 ; i++ )
		{
			m_SelectItem[i] = 0;
		}
		m_TempSelectItem = 0;
		m_TouchSkillID = -1;
		m_TouchPerformanceID = -1;
		m_TouchVoiceID = -1;
		m_InputEnable = false;
		// Both clip rects and all four per-kind rects start as the full 960×640 area. Near the end
		// of Init, m_ClipRect[0] and every m_ClipRectKind entry are overwritten from the item
		// windows' positions. m_ClipRect[1] keeps this value and is handed to the WINDOW_2 camera.
		m_ClipRect = new Rect[2];
		for( int i=0;i < 2 ; i++ )
		{
			m_ClipRect[i] = new Rect(0.0f,0.0f,960.0f,640.0f);
		}
		m_ClipRectKind = new Rect[4];
		for( int i=0;i < 4 ; i++ )
		{
			m_ClipRectKind[i] = new Rect(0.0f,0.0f,960.0f,640.0f);
		}

		//初回ロードパラメータ初期化
		m_SkillMax = 0;
		m_PerformanceMax = 0;
		m_VoiceMax = 0;
		m_TwoPlatoonsMax = 0;
		m_SortHavePerformanceFlag = false;
		m_SortHaveVoiceFlag = false;
		m_SortHaveTwoPlatoonsFlag = false;
		m_SortHavePerformanceOnTimingFlag = false;
		m_SortHaveVoiceOnTimingFlag = false;
		m_SortHaveTwoPlatoonsOnTimingFlag = false;
		// These -1 values are replaced in the button loop by the start offsets of buttons 16, 22
		// and 28 in m_BtnSpriteInit.
		m_SortHavePerformanceButtonLayout = -1;
		m_SortHaveVoiceButtonLayout = -1;
		m_SortHaveTwoPlatoonsButtonLayout = -1;
		m_EnableBuy = false;
		m_DisableInput = false;
		m_EnableSelectDeckL = false;
		m_EnableSelectDeckR = false;
		m_SortSkillType = 0;
		m_SortSkillLevel = 6;
		m_SortSkillWrestler = 0;
		m_SortLimitedFlag = new bool[2];
		for( int i=0;i<2;i++ )
		{
			m_SortLimitedFlag[i] = false;
		}

		//メッセージシステム
		m_MessageTask = eMessageTask.WAIT;
		m_MessageText = string.Empty;
		m_RequestCloseMessage = false;

		//タブ変えたら見た目思えの装備効果外す判定
		m_OnceBootChangeRegulationFlag = false;

		m_BuyTwoPlatoonsSkillFlag = false;

		//技タブがタップされたときのアニメーション
		m_SkillTabTimer = 0.0f;
		m_SkillTabAnime = -1;

		//技タブアニメーション中に攻撃アイコンをフェードさせたくないので割り込み禁止タグ設定
		m_SkillAttackFade = false;
		//アニメーション中に変えられると不正な状態になるので禁止にする
		m_SkillAttackFadeAlpha = 0.0f;
		m_SkillAttackFadeAdd = 0.0f;
		m_SkillAttackRequestDisable = false;

		//シリーズイベント連動用のパラメータ
		m_SeriesEventCategory = 0;
		m_SeriesEventTagFlag = false;

		//フェイズ管理初期化
		m_Process = eProcess.NULL;
		m_NextProcess = eProcess.NULL;
		// One cancel flag per entry, 16 in all, every one cleared. The current and next process
		// both start at NULL.
		m_CancelProcessFlag = new bool[16];
		for( int i=0;i < 16;i++ )
		{
			m_CancelProcessFlag[i] = false;
		}
		m_InitProcess = false;
		m_ProcessTimer = 0.0f;
		m_ProcessPlayAnimeStart = true;
		m_ProcessPlayAnimeEnd = true;
		m_ProcessClearDraw = true;

		//強制引数で取れないパラメータの初期化
		m_Scroll = new float[2];
		for(int i=0;i<2;i++ )
		{
			m_Scroll[i] = 0.0f;
		}

		m_Connect = new ConnectData();

		//-------------------------

		m_Gui = new GameObject("GUI");
		m_Gui.transform.parent = transform;

		m_Btn = new GameObject("BTN");
		m_Btn.transform.parent = transform;
		// The count of 85 covers indices 0 through 84. Index 84 is the highest record read below,
		// by the last scroll button.
		m_SpriteInit = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_SpriteLayout,85);
		
		// Only the first 38 records become plain sprites. Each one is put on FRONT first, and the
		// list that follows moves 12–16, 19–22, 25–28 and 33–37 to WINDOW_2. Most of these become
		// explanation panels or their children near the end of Init.
		m_Sprite = new GameSprite2D[38];
		for( int i=0;i < 38;i++ )
		{
			int idx = i;
			m_Sprite[i] = MonoSingleton<GameSpriteMan>.instance.Create(m_SpriteInit[idx],GameSpriteMan.eOriginMode.CENTER,m_Gui.transform);
			//デフォルト設定
			m_Sprite[i].SetLayer(GameSpriteMan.eLayer.FRONT);
		}
		m_Sprite[6].SetAlpha(0.0f);	//非表示に変更
		m_Sprite[12].SetLayer(GameSpriteMan.eLayer.WINDOW_2);					//レイヤー変更
		m_Sprite[13].SetLayer(GameSpriteMan.eLayer.WINDOW_2);					//レイヤー変更
		m_Sprite[14].SetLayer(GameSpriteMan.eLayer.WINDOW_2);					//レイヤー変更
		m_Sprite[15].SetLayer(GameSpriteMan.eLayer.WINDOW_2);					//レイヤー変更
		m_Sprite[16].SetLayer(GameSpriteMan.eLayer.WINDOW_2);					//レイヤー変更
		m_Sprite[19].SetLayer(GameSpriteMan.eLayer.WINDOW_2);					//レイヤー変更
		m_Sprite[20].SetLayer(GameSpriteMan.eLayer.WINDOW_2);					//レイヤー変更
		m_Sprite[21].SetLayer(GameSpriteMan.eLayer.WINDOW_2);					//レイヤー変更
		m_Sprite[22].SetLayer(GameSpriteMan.eLayer.WINDOW_2);					//レイヤー変更
		m_Sprite[25].SetLayer(GameSpriteMan.eLayer.WINDOW_2);					//レイヤー変更
		m_Sprite[26].SetLayer(GameSpriteMan.eLayer.WINDOW_2);					//レイヤー変更
		m_Sprite[27].SetLayer(GameSpriteMan.eLayer.WINDOW_2);					//レイヤー変更
		m_Sprite[28].SetLayer(GameSpriteMan.eLayer.WINDOW_2);					//レイヤー変更
		m_Sprite[33].SetLayer(GameSpriteMan.eLayer.WINDOW_2);					//レイヤー変更
		m_Sprite[34].SetLayer(GameSpriteMan.eLayer.WINDOW_2);					//レイヤー変更
		m_Sprite[35].SetLayer(GameSpriteMan.eLayer.WINDOW_2);					//レイヤー変更
		m_Sprite[36].SetLayer(GameSpriteMan.eLayer.WINDOW_2);					//レイヤー変更
		m_Sprite[37].SetLayer(GameSpriteMan.eLayer.WINDOW_2);					//レイヤー変更

		//SkillLocus生成時にパーティクルがきれるので非表示で作るように変更
		m_Sprite[3].SetVisible( false );

		m_BtnSpriteInit = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_BtnSpriteLayout,-1);
		// One entry per button, 34 in all. Button i is built from buttonSpriteNum[i]+1 consecutive
		// records of m_BtnSpriteInit, beginning at the running offset layout.
		int[] buttonSpriteNum	=
		{
			1,1,1,1,1,1,1,1,1,1,1,
			2,2,2,2,
			1,1,1,
			2,2,2,
			1,1,1,
			2,2,2,
			1,1,1,
			2,2,2,2
		};

		// Worked offsets: buttons 0–10 take 2 records each, so button i starts at 2*i and button
		// 11 starts at 22. Buttons 11–14 take 3 each, so button 15 starts at 34 and button 16 at
		// 36. Counting on the same way, button 22 starts at 51 and button 28 at 66, and the loop
		// reads records up to index 81. The slot-label code below relies on the 2*i rule for
		// buttons 0–5.
		int layout = 0;
		m_Button = new GameButton[34];
		for(int i=0;i<34;i++ )
		{
			m_Button[i] = MonoSingleton<GameButtonMan>.instance.Create(ref m_BtnSpriteInit,buttonSpriteNum[i]+1,layout,m_Btn.transform,null );
			m_Button[i].SetLayer(GameSpriteMan.eLayer.FRONT);

			// These record where buttons 16, 22 and 28 begin in m_BtnSpriteInit. The same three
			// buttons have toggle reaction switched off further down.
			if( i == 16 )
			{
				m_SortHavePerformanceButtonLayout = layout;
			}
			else if( i == 22 )
			{
				m_SortHaveVoiceButtonLayout = layout;
			}
			else if( i == 28 )
			{
				m_SortHaveTwoPlatoonsButtonLayout = layout;
			}

			// The offset advances only after the index checks, so each saved layout is that
			// button's own start offset, not the next button's.
			layout += buttonSpriteNum[i]+1;
		}

		//ウィンドウボタンのレイヤー変更
		for(int i=10;i<=14;i++ )
		{
			m_Button[i].SetLayer(GameSpriteMan.eLayer.WINDOW_2);
		}
		for(int i=17;i<=20;i++ )
		{
			m_Button[i].SetLayer(GameSpriteMan.eLayer.WINDOW_2);
		}
		for(int i=23;i<=26;i++ )
		{
			m_Button[i].SetLayer(GameSpriteMan.eLayer.WINDOW_2);
		}
		for(int i=29;i<=33;i++ )
		{
			m_Button[i].SetLayer(GameSpriteMan.eLayer.WINDOW_2);
		}

		//パフォーマンスのトグルボタンを反応しないように
		for(int i = 16; i <= 16; i++ )
		{
			m_Button[i].SetToggleReactionOff(true);
		}
		//ボイスのトグルボタンを反応しないように
		for(int i = 22; i <= 22; i++ )
		{
			m_Button[i].SetToggleReactionOff(true);
		}
		//フォーメーション2のトグルボタンを反応しないように
		for(int i = 28; i <= 28; i++ )
		{
			m_Button[i].SetToggleReactionOff(true);
		}

		// The slot value from user data is used directly as an index into m_Button, so it must
		// fall within 0–33. That button's active and inactive plates are swapped for the
		// special-skill textures.
		int nSlot = MonoSingleton<UserData>.instance.SpecialSkill_Slot;
		m_Button[nSlot].GetInActiveSprite().ChangeSpriteTexture("Ui/Textures/Equip/skill_edit", "SpecialSkill_Plate_off.png", false);
		m_Button[nSlot].GetActiveSprite().ChangeSpriteTexture("Ui/Textures/Equip/skill_edit", "SpecialSkill_Plate_on.png", false);

		// Sixteen entries, one per m_Number, in the same order as m_NumberSpriteLayout and records
		// 38–53. Values are read now, so every readout starts at zero except the first. The first
		// shows the preset as TagSkillSetId+1, so ID 0 is displayed as 1.
		NumberBase.InitParam[] numberInitParam =
		{
			new NumberBase.InitParam(MonoSingleton<UserData>.instance.TagSkillSetId+1,1,NumberBase.ePivot.RIGHT,false,false,false,20.0f,20.0f,false,0.0f),		//プリセット
			new NumberBase.InitParam(m_TotalPower,4,NumberBase.ePivot.RIGHT,false,false,false,13.0f,17.0f,false,0.0f),							//攻撃力の値
			new NumberBase.InitParam(m_RegulationMaxPower,4,NumberBase.ePivot.RIGHT,false,false,false,13.0f,17.0f,false,0.0f),						//攻撃力の値
			new NumberBase.InitParam(m_AddPower,4,NumberBase.ePivot.RIGHT,false,false,true,18.0f,18.0f,false,0.0f),							//技詳細上
			new NumberBase.InitParam(m_PowerUpTotal,4,NumberBase.ePivot.RIGHT,false,false,true,30.0f,34.0f,false,0.0f),					//技詳細合計
			new NumberBase.InitParam(m_PowerUpParts,4,NumberBase.ePivot.RIGHT,false,false,true,14.0f,18.0f,false,0.0f),				//技詳細武器
			new NumberBase.InitParam(m_PowerUpLevel,4,NumberBase.ePivot.RIGHT,false,false,true,14.0f,18.0f,false,0.0f),				//技詳細タグ
			new NumberBase.InitParam(m_PowerUpCondition,4,NumberBase.ePivot.RIGHT,false,false,true,14.0f,18.0f,false,0.0f),			//技詳細トレーニング
			new NumberBase.InitParam(m_PowerUpSkillType,4,NumberBase.ePivot.RIGHT,false,false,true,14.0f,18.0f,false,0.0f),			//技詳細技種類
			new NumberBase.InitParam(m_PowerUpDiscipline,3,NumberBase.ePivot.RIGHT,false,false,false,14.0f,18.0f,false,0.0f),		//技詳細亜種
			new NumberBase.InitParam(m_PowerUpDisciplineUp,4,NumberBase.ePivot.RIGHT,false,false,true,14.0f,18.0f,false,0.0f),		//技詳細亜種１０％アップ
			new NumberBase.InitParam(m_PowerUpCombo,4,NumberBase.ePivot.RIGHT,false,false,true,14.0f,18.0f,false,0.0f),				//技詳細コンボ
			new NumberBase.InitParam(m_TotalPower,4,NumberBase.ePivot.RIGHT,false,false,false,13.0f,17.0f,false,0.0f),						//技詳細トータル値
			new NumberBase.InitParam(m_RegulationMaxPower,4,NumberBase.ePivot.RIGHT,false,false,false,13.0f,17.0f,false,0.0f),				//技詳細トータル値
			new NumberBase.InitParam(m_SelectDiscipline,3,NumberBase.ePivot.CENTER_DISP,false,false,false,15.0f,18.0f,false,0.0f),			//技効果亜種情報数値
			new NumberBase.InitParam(m_SelectDiscipline,3,NumberBase.ePivot.CENTER_DISP,false,false,false,15.0f,18.0f,false,0.0f)			//技効果亜種情報数値
		};

		// Readout i is placed by record 38+i. Indices 1 and 12 are both fed from m_TotalPower and
		// are built with NumberAnime; all the others use plain NumberBase.
		m_Number = new NumberBase[16];
		for(int i=0;i<16;i++ )
		{
			int idx = 38+i;
			GameSpriteMan.SpriteInit[] numberSpinit = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_NumberSpriteLayout[i],-1);
			//皆一はグラデーション
			if( i == 1 || i == 12 )
			{
				m_Number[i] = NumberAnime.Initialize(m_SpriteInit[idx],m_Gui.transform,numberSpinit,numberInitParam[i],0);
			}
			else
			{
				m_Number[i] = NumberBase.Initialize(m_SpriteInit[idx],m_Gui.transform,numberSpinit,numberInitParam[i]);
			}
			//デフォルト設定
			m_Number[i].SetLayer((int)GameSpriteMan.eLayer.FRONT);
		}
		// Numbers 14 and 15 use the raw layer 26. The same layer is given to the odd gauges, icons
		// 4 and 5 and the explanation text, and all of these end up under explanation sprites 12
		// and 33.
		m_Number[14].SetLayer(26);//レイヤー変更
		m_Number[15].SetLayer(26);//レイヤー変更

		m_GaugeMeter = new GaugeMeterBase[4];
		// Gauges 0 and 2 fill from m_EquipPower (0 here) against m_MaxPower and
		// m_TwoPlatoonsMaxPower, which is why those maximums are computed first. Gauges 1 and 3
		// fill from m_SelectDisciplinePoint out of 100.
		GaugeMeterBase.InitParam[] gaugeMeterInitParam =
		{
			new GaugeMeterBase.InitParam(m_EquipPower,m_MaxPower,GaugeMeterBase.ePivot.LEFT,false,-1.0f),//攻撃力
			new GaugeMeterBase.InitParam(m_SelectDisciplinePoint,100.0f,GaugeMeterBase.ePivot.LEFT,false,-1.0f),//亜種ポイント
			new GaugeMeterBase.InitParam(m_EquipPower,m_TwoPlatoonsMaxPower,GaugeMeterBase.ePivot.LEFT,false,-1.0f),//攻撃力
			new GaugeMeterBase.InitParam(m_SelectDisciplinePoint,100.0f,GaugeMeterBase.ePivot.LEFT,false,-1.0f)//亜種ポイント
		};

		// Gauge i uses m_MeterSpriteLayout[i] and record 54+i. Gauges 0 and 2 go on FRONT. Gauges
		// 1 and 3 go on layer 26 and are parented under sprites 12 and 33 at the end.
		for( int i=0;i<=0;i++ )
		{
			GameSpriteMan.SpriteInit[] gaugeSpinit = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_MeterSpriteLayout[i],4);
			int idx = 54+i;
			m_GaugeMeter[i] = GaugeMeterBase.Initialize(m_SpriteInit[idx],m_Gui.transform,gaugeSpinit,gaugeMeterInitParam[i]);
			//デフォルト設定
			m_GaugeMeter[i].SetLayer((int)GameSpriteMan.eLayer.FRONT);
		}
		for( int i=1;i<=1;i++ )
		{
			GameSpriteMan.SpriteInit[] gaugeSpinit = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_MeterSpriteLayout[i],4);
			int idx = 54+i;
			m_GaugeMeter[i] = GaugeMeterBase.Initialize(m_SpriteInit[idx],m_Gui.transform,gaugeSpinit,gaugeMeterInitParam[i]);
			//デフォルト設定
			m_GaugeMeter[i].SetLayer(26);
		}

		for( int i=2;i<=2;i++ )
		{
			GameSpriteMan.SpriteInit[] gaugeSpinit = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_MeterSpriteLayout[i],4);
			int idx = 54+i;
			m_GaugeMeter[i] = GaugeMeterBase.Initialize(m_SpriteInit[idx],m_Gui.transform,gaugeSpinit,gaugeMeterInitParam[i]);
			//デフォルト設定
			m_GaugeMeter[i].SetLayer((int)GameSpriteMan.eLayer.FRONT);
		}
		for( int i=3;i<=3;i++ )
		{
			GameSpriteMan.SpriteInit[] gaugeSpinit = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_MeterSpriteLayout[i],4);
			int idx = 54+i;
			m_GaugeMeter[i] = GaugeMeterBase.Initialize(m_SpriteInit[idx],m_Gui.transform,gaugeSpinit,gaugeMeterInitParam[i]);
			//デフォルト設定
			m_GaugeMeter[i].SetLayer(26);
		}

		// Of the 12 slots, this method fills 0–10 from records 58–68. Icons 0–5 receive their own
		// index as the last argument, icon 6 receives 6, and icons 7–10 receive 0. Each group
		// reads a different icon layout.
		m_Icon = new IconBase[12];
		GameSpriteMan.SpriteInit[] iconSprinit = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_IconSpriteLayout,-1);
		for( int i=0;i<=5;i++ )
		{
			int idx = 58+i;
			m_Icon[i] = IconBase.Initialize(m_SpriteInit[idx],m_Gui.transform,iconSprinit,i);
			//デフォルト設定
			m_Icon[i].SetLayer((int)GameSpriteMan.eLayer.FRONT);
		}
		// Like numbers 14 and 15, these two go on layer 26 and are parented later, icon 4 under
		// sprite 12 and icon 5 under sprite 33.
		m_Icon[4].SetLayer(26);
		m_Icon[5].SetLayer(26);
		//アイコン（種別）
		GameSpriteMan.SpriteInit[] iconSprinitTypeS = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_IconSpriteLayoutTypeS,-1);
		for( int i=6;i<=6;i++ )
		{
			int idx = 58+i;
			m_Icon[i] = IconBase.Initialize(m_SpriteInit[idx],m_Gui.transform,iconSprinitTypeS,i);
			//デフォルト設定
			m_Icon[i].SetLayer((int)GameSpriteMan.eLayer.FRONT);
		}
		//アイコン（大）
		GameSpriteMan.SpriteInit[] iconSprinitPowerUpL = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_IconSpriteLayoutPowerUpL,-1);
		for( int i=7;i<=7;i++ )
		{
			int idx = 58+i;
			m_Icon[i] = IconBase.Initialize(m_SpriteInit[idx],m_Gui.transform,iconSprinitPowerUpL,0);
			//デフォルト設定
			m_Icon[i].SetLayer((int)GameSpriteMan.eLayer.FRONT);
		}
		m_Icon[7].SetVisible(false);
		//アイコン（小）
		GameSpriteMan.SpriteInit[] iconSprinitPowerUpS = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_IconSpriteLayoutPowerUpS,-1);
		for( int i=8;i<=10;i++ )
		{
			int idx = 58+i;
			m_Icon[i] = IconBase.Initialize(m_SpriteInit[idx],m_Gui.transform,iconSprinitPowerUpS,0);
			//デフォルト設定
			m_Icon[i].SetLayer((int)GameSpriteMan.eLayer.FRONT);
		}

		Rect screenRect = new Rect( 0 , 0 , Screen.width , Screen.height );
		// Both sizes are 340×338. tempV sizes the skill window and its clip rect, and tempV2 sizes
		// the other three. Each clip rect is later widened by 40 on the left.
		Vector2 tempV = new Vector2(340.0f,338.0f);
		Vector2 tempV2 = new Vector2(340.0f,338.0f);

		//ItemWindow作成
		m_ItemWindow = new ItemWindowBase[4];
		CsvToArray csvArray = new CsvToArray(m_ItemWindowSpriteLayout);
		GameSpriteMan.SpriteInit[] itemWindowSprinit		= MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_ItemWindowSpriteLayout,-1);
		GameSpriteMan.SpriteInit[] itemIconNewSprinit		= MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_IconNewSpriteLayout,-1);
		GameSpriteMan.SpriteInit[] itemIconSaleSprinit		= MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_IconSaleSpriteLayout,-1);
		GameSpriteMan.SpriteInit[] itemIconNewReleaseSprinit = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_IconNewReleaseSpriteLayout,-1);
		GameSpriteMan.SpriteInit[] itemIconNewAppearSprinit	= MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_IconNewAppearSpriteLayout,-1);

		//　技（最初の装備タブのウィンドウ）
		{
			int kind = 0;
			int idx = 69;

			// The size passed after 340×338 is the template record's width and its height plus 10.
			// For example, a 300×60 record gives 300×70.
			Vector2 pos2v = new Vector2( m_SpriteInit[idx].m_Rect.width, m_SpriteInit[idx].m_Rect.height + 10 );
			ItemWindowBase.InitParam initParam = new ItemWindowBase.InitParam(
				false,
				ItemWindowBase.eScroll.VERTICAL,
				tempV.x, tempV.y, pos2v.x, pos2v.y,
				1,
				GameSpriteMan.eLayer.WINDOW_1
				);
			// This sorts the shared SkillInfo singleton by power, a change that outlasts Init. It
			// runs before the skill ID list is built.
			MonoSingleton<SkillInfo>.instance.ListSort(SkillInfo.eSortType.POWER, false);
			int[] tempIDList = CreateSkillIDList();
			ItemWindowSkill.CreateParam itemWindowSkillCreateParam = new ItemWindowSkill.CreateParam(
				m_SpriteInit[idx],
				m_SpriteInit[77],
				itemIconNewSprinit,
				itemIconSaleSprinit,
				itemIconNewReleaseSprinit,
				itemIconNewAppearSprinit,
				m_Gui.transform,
				csvArray,
				initParam,
				tempIDList,tempIDList.Length,
				false,
				true
				);
			m_ItemWindow[kind] = ItemWindowSkill.Initialize(itemWindowSkillCreateParam);
			// The cursor starts at m_SelectItem[m_SelectSlot], which is 0 after the reset above;
			// performance and voice pass 0 directly. The same record places both the cursor and
			// the touch cursor, and each window gets its own record from 73–76.
			m_ItemWindow[kind].InitCursor(m_SpriteInit[73],m_SelectItem[m_SelectSlot],true);
			m_ItemWindow[kind].InitTouchCursor(m_SpriteInit[73]);
			m_ItemWindow[kind].SetDisableInput(true);	// 生成絵後に入力可にする
		}

		// パフォーマンス
		{
			int kind = 1;
			int idx = 70;

			Vector2 pos2v = new Vector2( m_SpriteInit[idx].m_Rect.width, m_SpriteInit[idx].m_Rect.height + 10 );
			ItemWindowBase.InitParam initParam = new ItemWindowBase.InitParam(
				false,
				ItemWindowBase.eScroll.VERTICAL,
				tempV2.x, tempV2.y, pos2v.x, pos2v.y,
				1,
				GameSpriteMan.eLayer.WINDOW_1
				);
			int[] tempIDList = CreatePerformanceIDList();
			ItemWindowPerformance.CreateParam itemWindowPerformanceCreateParam = new ItemWindowPerformance.CreateParam(
				m_SpriteInit[idx],
				m_SpriteInit[78],
				itemWindowSprinit,
				itemIconNewSprinit,
				itemIconSaleSprinit,
				itemIconNewReleaseSprinit,
				itemIconNewAppearSprinit,
				m_Gui.transform,
				null,
				initParam,
				tempIDList,tempIDList.Length
				);
			m_ItemWindow[kind] = ItemWindowPerformance.Initialize(itemWindowPerformanceCreateParam);
			m_ItemWindow[kind].InitCursor(m_SpriteInit[74],0,true);
			m_ItemWindow[kind].InitTouchCursor(m_SpriteInit[74]);
			m_ItemWindow[kind].SetDisableInput(true);	// 生成絵後に入力可にする
		}

		// ボイス
		{
			int kind = 2;
			int idx = 71;

			Vector2 pos2v = new Vector2( m_SpriteInit[idx].m_Rect.width, m_SpriteInit[idx].m_Rect.height + 10 );
			ItemWindowBase.InitParam initParam = new ItemWindowBase.InitParam(
				false,
				ItemWindowBase.eScroll.VERTICAL,
				tempV2.x, tempV2.y, pos2v.x, pos2v.y,
				1,
				GameSpriteMan.eLayer.WINDOW_1
				);
			int[] tempIDList = CreateVoiceIDList();
			ItemWindowVoice.CreateParam itemWindowVoiceCreateParam = new ItemWindowVoice.CreateParam(
				m_SpriteInit[idx],
				m_SpriteInit[79],
				itemWindowSprinit,
				itemIconNewSprinit,
				itemIconSaleSprinit,
				itemIconNewReleaseSprinit,
				itemIconNewAppearSprinit,
				m_Gui.transform,
				null,
				initParam,
				tempIDList,tempIDList.Length
				);
			m_ItemWindow[kind] = ItemWindowVoice.Initialize(itemWindowVoiceCreateParam);
			m_ItemWindow[kind].InitCursor(m_SpriteInit[75],0,true);
			m_ItemWindow[kind].InitTouchCursor(m_SpriteInit[75]);
			m_ItemWindow[kind].SetDisableInput(true);	// 生成絵後に入力可にする
		}

		// 二部隊
		{
			int kind = 3;
			int idx = 72;

			Vector2 pos2v = new Vector2( m_SpriteInit[idx].m_Rect.width, m_SpriteInit[idx].m_Rect.height + 10 );
			ItemWindowBase.InitParam initParam = new ItemWindowBase.InitParam(
				false,
				ItemWindowBase.eScroll.VERTICAL,
				tempV2.x, tempV2.y, pos2v.x, pos2v.y,
				1,
				GameSpriteMan.eLayer.WINDOW_1
				);
			int[] tempIDList = CreateTwoPlatoonsIDList();
			ItemWindowSkill.CreateParam itemWindowSkillCreateParam = new ItemWindowSkill.CreateParam(
				m_SpriteInit[idx],
				m_SpriteInit[80],
				itemIconNewSprinit,
				itemIconSaleSprinit,
				itemIconNewReleaseSprinit,
				itemIconNewAppearSprinit,
				m_Gui.transform,
				csvArray,
				initParam,
				tempIDList,tempIDList.Length,
				false,
				false
				);
			m_ItemWindow[kind] = ItemWindowSkill.Initialize(itemWindowSkillCreateParam);
			m_ItemWindow[kind].InitCursor(m_SpriteInit[76],m_SelectItem[m_SelectSlot],true);
			m_ItemWindow[kind].InitTouchCursor(m_SpriteInit[76]);
			m_ItemWindow[kind].SetDisableInput(true);	// 生成絵後に入力可にする
		}

		//ScrollButton作成
		m_ScrollButton = new ScrollButtonBase[4];
		GameSpriteMan.SpriteInit[] scrollButtonInitParam = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_ScrollButtonSpriteLayout,6);

		// 装備物
		{
			int kind = 0;
			float scrollSizeY = m_ItemWindow[0].GetWindowHeight();
			float maxSizeY = m_ItemWindow[0].GetMaxSizeY();
			ScrollButtonBase.InitParam initParam = new ScrollButtonBase.InitParam(
				ScrollButtonBase.eDir.VERTICAL,
				maxSizeY, scrollSizeY, 0.0f, true );
			int idx = 81;
			m_ScrollButton[kind] = ScrollButtonBase.Initialize(
				m_SpriteInit[idx],
				m_Gui.transform,
				scrollButtonInitParam,
				initParam
				);
			m_ScrollButton[kind].SetLayer((int)GameSpriteMan.eLayer.FRONT);
		}

		// パフォーマンス
		{
			int kind = 1;
			float scrollSizeY = m_ItemWindow[1].GetWindowHeight();
			float maxSizeY = m_ItemWindow[1].GetMaxSizeY();
			ScrollButtonBase.InitParam initParam = new ScrollButtonBase.InitParam(
				ScrollButtonBase.eDir.VERTICAL,
				maxSizeY, scrollSizeY, 0.0f, true );
			int idx = 82;

			m_ScrollButton[kind] = ScrollButtonBase.Initialize(
				m_SpriteInit[idx],
				m_Gui.transform,
				scrollButtonInitParam,
				initParam
				);
			m_ScrollButton[kind].SetLayer((int)GameSpriteMan.eLayer.FRONT);
		}

		// ボイス
		{
			int kind = 2;
			float scrollSizeY = m_ItemWindow[2].GetWindowHeight();
			float maxSizeY = m_ItemWindow[2].GetMaxSizeY();
			ScrollButtonBase.InitParam initParam = new ScrollButtonBase.InitParam(
				ScrollButtonBase.eDir.VERTICAL,
				maxSizeY, scrollSizeY, 0.0f, true );
			int idx = 83;

			m_ScrollButton[kind] = ScrollButtonBase.Initialize(
				m_SpriteInit[idx],
				m_Gui.transform,
				scrollButtonInitParam,
				initParam
				);
			m_ScrollButton[kind].SetLayer((int)GameSpriteMan.eLayer.FRONT);
		}

		// 二部隊
		{
			int kind = 3;
			float scrollSizeY = m_ItemWindow[3].GetWindowHeight();
			float maxSizeY = m_ItemWindow[3].GetMaxSizeY();
			ScrollButtonBase.InitParam initParam = new ScrollButtonBase.InitParam(
				ScrollButtonBase.eDir.VERTICAL,
				maxSizeY, scrollSizeY, 0.0f, true );
			int idx = 84;

			m_ScrollButton[kind] = ScrollButtonBase.Initialize(
				m_SpriteInit[idx],
				m_Gui.transform,
				scrollButtonInitParam,
				initParam
				);
			m_ScrollButton[kind].SetLayer((int)GameSpriteMan.eLayer.FRONT);
		}

		// Two free labels at fixed screen coordinates. Create takes only x and y, so the z value
		// from pos3v is applied separately through SetGameObjectPosZ.
		m_Text = new GameFont[2];
		//GUI用テキスト
		Vector3[] pos3v = new Vector3[2]
		{
			new Vector3(890.0f,87.0f,5.0f),		//技詳細出力先ファイル名
			new Vector3(480.0f,320.0f,5.0f),		//ぷれぜん・へるぷ
		};
		float[] sizeFont = new float[2]
		{
			0.5f,	//技詳細出力先ファイル名
			0.5f	//ぷれぜん・へるぷ
		};
		for(int i=0;i<2;i++ )
		{
			Vector2 pos2v = (Vector2)pos3v[i];
			m_Text[i] = MonoSingleton<GameFontMan>.instance.Create(GameFontMan.eFontType.JAPANESE,pos2v.x,pos2v.y,string.Empty,null);
			m_Text[i].SetSize(sizeFont[i]);
			m_Text[i].SetVisible(true);
			m_Text[i].gameObject.layer = (int)GameSpriteMan.eLayer.FRONT;
			m_Text[i].SetLineSpacing(0.7f);
			m_Text[i].transform.parent = m_Gui.transform;
			m_Text[i].transform.localScale = Vector3.one;						//念のためスケール設定しとこ

			MenuCommon.SetGameObjectPosZ(m_Text[i].transform, pos3v[i].z);
		}

		//---------------------------パフォーマンス編---------------------------//
		//選択スロット文字出力
		m_SelectSlotName = new GameFont[6];
		m_SelectSlotExplain = new GameFont[6];
		m_SelectSlotExplainDiscipline = new GameFont[6];
		m_SelectSlotExplainCount = new GameFont[6];

		// Offsets are fractions of the slot button sprite's width and height. There is one row per
		// slot and one column per label kind, in the order name, explanation, discipline, count.
		Vector3[,] InterVal = new Vector3[,]
		{
			//武器
			{
				new Vector3(-0.32f,-0.35f,0.0f),
				new Vector3(-0.32f,0.05f,0.0f),
				new Vector3(0.02f,0.05f,0.0f),
				new Vector3(0.24f,0.05f,0.0f),
			},
			//パーツ
			{
				new Vector3(-0.32f,-0.35f,0.0f),
				new Vector3(-0.32f,0.05f,0.0f),
				new Vector3(0.02f,0.05f,0.0f),
				new Vector3(0.24f,0.05f,0.0f),
			},
			//頭
			{
				new Vector3(-0.32f,-0.35f,0.0f),
				new Vector3(-0.32f,0.05f,0.0f),
				new Vector3(0.02f,0.05f,0.0f),
				new Vector3(0.24f,0.05f,0.0f),
			},
			//体
			{
				new Vector3(-0.4f,-0.15f,0.0f),
				new Vector3(0.0f,0.0f,0.0f),
				new Vector3(0.0f,0.0f,0.0f),
				new Vector3(0.0f,0.0f,0.0f),
			},
			//足
			{
				new Vector3(-0.4f,-0.15f,0.0f),
				new Vector3(-0.4f,0.05f,0.0f),
				new Vector3(0.0f,0.0f,0.0f),
				new Vector3(0.0f,0.0f,0.0f),
			},
			//タッグプレートス選択
			{
				new Vector3(-0.32f,-0.35f,0.0f),
				new Vector3(-0.32f,0.05f,0.0f),
				new Vector3(0.02f,0.05f,0.0f),
				new Vector3(0.22f,0.05f,0.0f),
			},
		};

		float[] InterValSize = new float[]
		{
			0.5f,		//武器
			0.5f,		//パーツ
			0.5f,		//頭
			0.5f,		//体
			0.5f,		//足
			0.5f,		//タッグ選択
		};
	
		// A false entry leaves that label null. For example, slot 3 gets only a name, and slot 4
		// gets a name and an explanation, so code that updates these labels has to skip nulls.
		bool[,] ActiveButton = new bool[,]
		{
			{ true,true ,true ,true  },		//武器			スロット名・所持数説明
			{ true,true ,true ,true  },		//パーツ		スロット名・所持数説明
			{ true,true ,true ,true  },		//頭			スロット名・所持数説明
			{ true,false,false,false },		//体			スロット名のみ
			{ true,true ,false,false },		//足			スロット名・装備効果説明
			{ true,true ,true ,true }		//タッグ技選択
		};

		for( int i=0 ; i<6 ; i++ )
		{
			int idx = i;
			//スロット名([0])
			int ActiveID = 0;
			if( ActiveButton[i,ActiveID] )
			{
				// Record 2*idx is the first record of button idx, following the 2-per-button rule
				// for buttons 0–10. Worked example: rect x 200, width 300 and offset -0.32 give x
				// = 104. GetPosition2D converts the result, and it is used as the label's local
				// position under the button, so the label moves with the button.
				Vector3 BtnPos = new Vector3(m_BtnSpriteInit[(idx*2)].m_Rect.x,m_BtnSpriteInit[(idx*2)].m_Rect.y,m_BtnSpriteInit[(idx*2)].m_Depth);
				BtnPos.x += m_BtnSpriteInit[(idx*2)].m_Rect.width*InterVal[i,ActiveID].x;
				BtnPos.y += m_BtnSpriteInit[(idx*2)].m_Rect.height*InterVal[i,ActiveID].y;
				BtnPos.z -= 0.1f;//テキストのDEPTH+BTN_FRONTLIVE_HIERARCHYでテキストを手前に出す(力技だけど・・・)

				Vector3 UnderPos = MonoSingleton<GameScreenMan>.instance.GetPosition2D( BtnPos.x,BtnPos.y,BtnPos.z );

				m_SelectSlotName[i] = MonoSingleton<GameFontMan>.instance.Create(GameFontMan.eFontType.JAPANESE,0.0f,0.0f,string.Empty,null);
				m_SelectSlotName[i].SetSize( InterValSize[i] );
				m_SelectSlotName[i].SetVisible(true);
				m_SelectSlotName[i].gameObject.layer = (int)GameSpriteMan.eLayer.FRONT;
				m_SelectSlotName[i].transform.parent = m_Button[idx].transform;
				m_SelectSlotName[i].transform.localPosition = UnderPos;
				m_SelectSlotName[i].transform.localScale = Vector3.one;
			}
			else
			{
				m_SelectSlotName[i] = null;
			}	

			//スロット名説明([1])
			ActiveID = 1;
			// Same placement as the name label; only the InterVal column differs. The discipline
			// and count labels below repeat it with columns 2 and 3.
			if( ActiveButton[i,ActiveID] )
			{
				Vector3 BtnPos = new Vector3(m_BtnSpriteInit[(idx*2)].m_Rect.x,m_BtnSpriteInit[(idx*2)].m_Rect.y,m_BtnSpriteInit[(idx*2)].m_Depth);
				BtnPos.x += m_BtnSpriteInit[(idx*2)].m_Rect.width*InterVal[i,ActiveID].x;
				BtnPos.y += m_BtnSpriteInit[(idx*2)].m_Rect.height*InterVal[i,ActiveID].y;
				BtnPos.z -= 0.1f;//テキストのDEPTH+BTN_FRONTLIVE_HIERARCHYでテキストを手前に出す(力技だけど・・・)

				Vector3 UnderPos = MonoSingleton<GameScreenMan>.instance.GetPosition2D( BtnPos.x,BtnPos.y,BtnPos.z );

				m_SelectSlotExplain[i] = MonoSingleton<GameFontMan>.instance.Create(GameFontMan.eFontType.JAPANESE,0.0f,0.0f,string.Empty,null);
				m_SelectSlotExplain[i].SetSize( InterValSize[i] );
				m_SelectSlotExplain[i].SetVisible(true);
				m_SelectSlotExplain[i].gameObject.layer = (int)GameSpriteMan.eLayer.FRONT;
				m_SelectSlotExplain[i].transform.parent = m_Button[idx].transform;
				m_SelectSlotExplain[i].transform.localPosition = UnderPos;
				m_SelectSlotExplain[i].transform.localScale = Vector3.one;
			}
			else
			{
				m_SelectSlotExplain[i] = null;
			}	


			//スロット名亜種説明([2])
			ActiveID = 2;
			if( ActiveButton[i,ActiveID] )
			{
				Vector3 BtnPos = new Vector3(m_BtnSpriteInit[(idx*2)].m_Rect.x,m_BtnSpriteInit[(idx*2)].m_Rect.y,m_BtnSpriteInit[(idx*2)].m_Depth);
				BtnPos.x += m_BtnSpriteInit[(idx*2)].m_Rect.width*InterVal[i,ActiveID].x;
				BtnPos.y += m_BtnSpriteInit[(idx*2)].m_Rect.height*InterVal[i,ActiveID].y;
				BtnPos.z -= 0.1f;//テキストのDEPTH+BTN_FRONTLIVE_HIERARCHYでテキストを手前に出す(力技だけど・・・)

				Vector3 UnderPos = MonoSingleton<GameScreenMan>.instance.GetPosition2D( BtnPos.x,BtnPos.y,BtnPos.z );

				m_SelectSlotExplainDiscipline[i] = MonoSingleton<GameFontMan>.instance.Create(GameFontMan.eFontType.JAPANESE,0.0f,0.0f,string.Empty,null);
				m_SelectSlotExplainDiscipline[i].SetSize( InterValSize[i] );
				m_SelectSlotExplainDiscipline[i].SetVisible(true);
				m_SelectSlotExplainDiscipline[i].gameObject.layer = (int)GameSpriteMan.eLayer.FRONT;
				m_SelectSlotExplainDiscipline[i].transform.parent = m_Button[idx].transform;
				m_SelectSlotExplainDiscipline[i].transform.localPosition = UnderPos;
				m_SelectSlotExplainDiscipline[i].transform.localScale = Vector3.one;
			}
			else
			{
				m_SelectSlotExplainDiscipline[i] = null;
			}	

			//スロット所持数説明([3])
			ActiveID = 3;
			if( ActiveButton[i,ActiveID] )
			{
				Vector3 BtnPos = new Vector3(m_BtnSpriteInit[(idx*2)].m_Rect.x,m_BtnSpriteInit[(idx*2)].m_Rect.y,m_BtnSpriteInit[(idx*2)].m_Depth);
				BtnPos.x += m_BtnSpriteInit[(idx*2)].m_Rect.width*InterVal[i,ActiveID].x;
				BtnPos.y += m_BtnSpriteInit[(idx*2)].m_Rect.height*InterVal[i,ActiveID].y;
				BtnPos.z -= 0.1f;//テキストのDEPTH+BTN_FRONTLIVE_HIERARCHYでテキストを手前に出す(力技だけど・・・)

				Vector3 UnderPos = MonoSingleton<GameScreenMan>.instance.GetPosition2D( BtnPos.x,BtnPos.y,BtnPos.z );

				m_SelectSlotExplainCount[i] = MonoSingleton<GameFontMan>.instance.Create(GameFontMan.eFontType.JAPANESE,0.0f,0.0f,string.Empty,null);
				m_SelectSlotExplainCount[i].SetSize( InterValSize[i] );
				m_SelectSlotExplainCount[i].SetVisible(true);
				m_SelectSlotExplainCount[i].gameObject.layer = (int)GameSpriteMan.eLayer.FRONT;
				m_SelectSlotExplainCount[i].transform.parent = m_Button[idx].transform;
				m_SelectSlotExplainCount[i].transform.localPosition = UnderPos;
				m_SelectSlotExplainCount[i].transform.localScale = Vector3.one;
			}
			else
			{
				m_SelectSlotExplainCount[i] = null;
			}	
		}
		//---------------------------パフォーマンス編---------------------------//

		m_SkillExplain = new GameFont[9];
		int toNumber = 12;
		Vector3[] fontVector3 = new Vector3[9]
		{
			new Vector3(m_SpriteInit[toNumber].m_Rect.width*-0.36f,m_SpriteInit[toNumber].m_Rect.height*-0.48f,-0.1f),//説明
			new Vector3(m_SpriteInit[toNumber].m_Rect.width*-0.35f,m_SpriteInit[toNumber].m_Rect.height*-0.43f,-0.1f),
			new Vector3(m_SpriteInit[toNumber].m_Rect.width*-0.21f,m_SpriteInit[toNumber].m_Rect.height*-0.43f,-0.1f),//武器
			new Vector3(m_SpriteInit[toNumber].m_Rect.width*0.0f,m_SpriteInit[toNumber].m_Rect.height*-0.43f,-0.1f),//パーツ
			new Vector3(m_SpriteInit[toNumber].m_Rect.width*0.23f,m_SpriteInit[toNumber].m_Rect.height*-0.43f,-0.1f),//タグ
			new Vector3(m_SpriteInit[toNumber].m_Rect.width*0.1f,m_SpriteInit[toNumber].m_Rect.height*-0.38f,-0.1f),//トレー
			new Vector3(m_SpriteInit[toNumber].m_Rect.width*0.33f,m_SpriteInit[toNumber].m_Rect.height*-0.38f,-0.1f),//技
			new Vector3(m_SpriteInit[toNumber].m_Rect.width*-0.46f,m_SpriteInit[toNumber].m_Rect.height*0.15f,-0.1f),//コンボ
			new Vector3(m_SpriteInit[toNumber].m_Rect.width*0.0f,m_SpriteInit[toNumber].m_Rect.height*0.22f,-0.1f),//亜種
		};
		float[] size1 = new float[]
		{
			0.57f,//説明
			0.57f,
			0.57f,//武器
			0.57f,//パーツ
			0.57f,//タグ
			0.57f,//トレー
			0.57f,//技
			0.55f,//コンボ
			0.55f//亜種
		};
		float[] spacing = new float[]
		{
			0.6f,//説明
			0.6f,
			0.6f,//武器
			0.6f,//パーツ
			0.6f,//タグ
			0.6f,//トレー
			0.6f,//技
			0.5f,//コンボ
			0.5f//亜種
		};
		for( int i=0 ; i<9 ; i++ )
		{
			Vector3 Pos = MonoSingleton<GameScreenMan>.instance.GetDistance2D(fontVector3[i].x,fontVector3[i].y,fontVector3[i].z);
			m_SkillExplain[i] = MonoSingleton<GameFontMan>.instance.Create(GameFontMan.eFontType.JAPANESE,0.0f,0.0f,"explain",null);
			m_SkillExplain[i].SetSize( size1[i] );
			m_SkillExplain[i].SetVisible(true);
			m_SkillExplain[i].gameObject.layer = 26;
			m_SkillExplain[i].SetLineSpacing( spacing[i] );
			m_SkillExplain[i].transform.parent = m_Sprite[toNumber].transform;
			m_SkillExplain[i].transform.localPosition = Pos;
			m_SkillExplain[i].transform.localScale = Vector3.one;
		}
		m_SkillExplain[8].SetAnchor(TextAnchor.MiddleCenter);//亜種のテキストが上下中央に来るようにアンカー変更
		
		// Same pattern for the performance panel, sprite 19: four labels with fixed line spacing
		// 0.6, and the last one centred.
		m_PerformanceExplain = new GameFont[4];
		int toNumber2 = 19;
		Vector3[] fontVector3_2 = new Vector3[4]
		{
			new Vector3(m_SpriteInit[toNumber2].m_Rect.width*-0.40f,m_SpriteInit[toNumber2].m_Rect.height*-0.47f,-0.1f),//説明
			new Vector3(m_SpriteInit[toNumber2].m_Rect.width*0.11f,m_SpriteInit[toNumber2].m_Rect.height*-0.31f,-0.1f),//トレー
			new Vector3(m_SpriteInit[toNumber2].m_Rect.width*0.33f,m_SpriteInit[toNumber2].m_Rect.height*-0.31f,-0.1f),//技
			new Vector3(m_SpriteInit[toNumber2].m_Rect.width*0.0f,m_SpriteInit[toNumber2].m_Rect.height*0.38f,-0.1f),//亜種
		};
		float[] size2 = new float[]
		{
			0.58f,//説明
			0.58f,//トレー
			0.58f,//技
			0.58f//亜種
		};
		for( int i=0 ; i<4 ; i++ )
		{
			Vector3 Pos = MonoSingleton<GameScreenMan>.instance.GetDistance2D(fontVector3_2[i].x,fontVector3_2[i].y,fontVector3_2[i].z);
			m_PerformanceExplain[i] = MonoSingleton<GameFontMan>.instance.Create(GameFontMan.eFontType.JAPANESE,0.0f,0.0f,"explain",null);
			m_PerformanceExplain[i].SetSize( size2[i] );
			m_PerformanceExplain[i].SetVisible(true);
			m_PerformanceExplain[i].gameObject.layer = 26;
			m_PerformanceExplain[i].SetLineSpacing( 0.6f );
			m_PerformanceExplain[i].transform.parent = m_Sprite[toNumber2].transform;
			m_PerformanceExplain[i].transform.localPosition = Pos;
			m_PerformanceExplain[i].transform.localScale = Vector3.one;
		}
		m_PerformanceExplain[3].SetAnchor(TextAnchor.MiddleCenter);//亜種のテキストが上下中央に来るようにアンカー変更

		// Voice panel, sprite 25: five labels whose initial text is "voice", with the fifth
		// centred.
		m_VoiceExplain = new GameFont[5];
		int toNumber3 = 25;
		Vector3[] fontVector3_3 = new Vector3[5]
		{
			new Vector3(m_SpriteInit[toNumber3].m_Rect.width*-0.40f,m_SpriteInit[toNumber3].m_Rect.height*-0.47f,-0.1f),//説明
			new Vector3(m_SpriteInit[toNumber3].m_Rect.width*0.11f,m_SpriteInit[toNumber3].m_Rect.height*-0.31f,-0.1f),//トレー
			new Vector3(m_SpriteInit[toNumber3].m_Rect.width*0.33f,m_SpriteInit[toNumber3].m_Rect.height*-0.31f,-0.1f),//技
			new Vector3(m_SpriteInit[toNumber3].m_Rect.width*-0.40f,m_SpriteInit[toNumber3].m_Rect.height*-0.39f,-0.1f),//タグ（表示されないので適当）
			new Vector3(m_SpriteInit[toNumber3].m_Rect.width*0.0f,m_SpriteInit[toNumber3].m_Rect.height*0.38f,-0.1f),//亜種
		};
		float[] size3 = new float[]
		{
			0.58f,//説明
			0.58f,//トレー
			0.58f,//技
			0.58f,//タグ（表示されないので適当）
			0.58f,//亜種
		};
		for( int i=0 ; i<5 ; i++ )
		{
			Vector3 Pos = MonoSingleton<GameScreenMan>.instance.GetDistance2D(fontVector3_3[i].x,fontVector3_3[i].y,fontVector3_3[i].z);
			m_VoiceExplain[i] = MonoSingleton<GameFontMan>.instance.Create(GameFontMan.eFontType.JAPANESE,0.0f,0.0f,"voice",null);
			m_VoiceExplain[i].SetSize( size3[i] );
			m_VoiceExplain[i].SetVisible(true);
			m_VoiceExplain[i].gameObject.layer = 26;
			m_VoiceExplain[i].SetLineSpacing( 0.6f );
			m_VoiceExplain[i].transform.parent = m_Sprite[toNumber3].transform;
			m_VoiceExplain[i].transform.localPosition = Pos;
			m_VoiceExplain[i].transform.localScale = Vector3.one;
		}
		m_VoiceExplain[4].SetAnchor(TextAnchor.MiddleCenter);//亜種のテキストが上下中央に来るようにアンカー変更

		// The two-platoons panel, sprite 33, reuses the skill panel's nine-label layout. Only the
		// x fractions of entries 2–4 differ.
		m_TwoPlatoonsExplain = new GameFont[9];
		int toNumber4 = 33;
		Vector3[] fontVector3_4 = new Vector3[9]
		{
			new Vector3(m_SpriteInit[toNumber4].m_Rect.width*-0.36f,m_SpriteInit[toNumber4].m_Rect.height*-0.48f,-0.1f),//説明
			new Vector3(m_SpriteInit[toNumber4].m_Rect.width*-0.35f,m_SpriteInit[toNumber4].m_Rect.height*-0.43f,-0.1f),
			new Vector3(m_SpriteInit[toNumber4].m_Rect.width*-0.23f,m_SpriteInit[toNumber4].m_Rect.height*-0.43f,-0.1f),//武器
			new Vector3(m_SpriteInit[toNumber4].m_Rect.width*-0.02f,m_SpriteInit[toNumber4].m_Rect.height*-0.43f,-0.1f),//パーツ
			new Vector3(m_SpriteInit[toNumber4].m_Rect.width*0.2f,m_SpriteInit[toNumber4].m_Rect.height*-0.43f,-0.1f),//タグ
			new Vector3(m_SpriteInit[toNumber4].m_Rect.width*0.1f,m_SpriteInit[toNumber4].m_Rect.height*-0.38f,-0.1f),//トレー
			new Vector3(m_SpriteInit[toNumber4].m_Rect.width*0.33f,m_SpriteInit[toNumber4].m_Rect.height*-0.38f,-0.1f),//技
			new Vector3(m_SpriteInit[toNumber4].m_Rect.width*-0.46f,m_SpriteInit[toNumber4].m_Rect.height*0.15f,-0.1f),//コンボ
			new Vector3(m_SpriteInit[toNumber4].m_Rect.width*0.0f,m_SpriteInit[toNumber4].m_Rect.height*0.22f,-0.1f),//亜種
		};
		float[] size4 = new float[]
		{
			0.57f,//説明
			0.57f,
			0.57f,//武器
			0.57f,//パーツ
			0.57f,//タグ
			0.57f,//トレー
			0.57f,//技
			0.55f,//コンボ
			0.55f//亜種
		};
		float[] spacing4 = new float[]
		{
			0.6f,//説明
			0.6f,
			0.6f,//武器
			0.6f,//パーツ
			0.6f,//タグ
			0.6f,//トレー
			0.6f,//技
			0.5f,//コンボ
			0.5f//亜種
		};
		for( int i=0 ; i<9 ; i++ )
		{
			Vector3 Pos = MonoSingleton<GameScreenMan>.instance.GetDistance2D(fontVector3_4[i].x,fontVector3_4[i].y,fontVector3_4[i].z);
			m_TwoPlatoonsExplain[i] = MonoSingleton<GameFontMan>.instance.Create(GameFontMan.eFontType.JAPANESE,0.0f,0.0f,"explain",null);
			m_TwoPlatoonsExplain[i].SetSize( size4[i] );
			m_TwoPlatoonsExplain[i].SetVisible(true);
			m_TwoPlatoonsExplain[i].gameObject.layer = 26;
			m_TwoPlatoonsExplain[i].SetLineSpacing( spacing4[i] );
			m_TwoPlatoonsExplain[i].transform.parent = m_Sprite[toNumber4].transform;
			m_TwoPlatoonsExplain[i].transform.localPosition = Pos;
			m_TwoPlatoonsExplain[i].transform.localScale = Vector3.one;
		}
		m_TwoPlatoonsExplain[8].SetAnchor(TextAnchor.MiddleCenter);//亜種のテキストが上下中央に来るようにアンカー変更


		// ウィンドウ
		GameObject windowConfirmSkill = (GameObject)GameObject.Instantiate( m_WindowConfirmSkillPrefab );
		m_WindowConfirmSkill = windowConfirmSkill.GetComponent<WindowConfirmSkill>();
		m_WindowConfirmSkill.transform.parent = transform;
		m_WindowConfirmSkill.Init( WindowConfirmSkill.eMode.NULL , 0 , false );


		// ウィンドウ
		GameObject windowSellSkill = (GameObject)GameObject.Instantiate( m_WindowSellSkillPrefab );
		m_WindowSellSkill = windowSellSkill.GetComponent<WindowSellSkill>();
		m_WindowSellSkill.transform.parent = transform;
		m_WindowSellSkill.Init( 0 , false );


		// ウィンドウ
		GameObject windowSortSkill = (GameObject)GameObject.Instantiate( m_WindowSortSkillPrefab );
		m_WindowSortSkill = windowSortSkill.GetComponent<WindowSortSkill>();
		m_WindowSortSkill.transform.parent = transform;
		m_WindowSortSkill.Init( GameSpriteMan.eLayer.WINDOW_2 , false , -1.0f );

		// コンポーネントに結びつけられたソートウィンドウ
		m_SortWindow = gameObject.GetComponent<SortWindow>();

		//ここからメッセージ表示系
		AnimationClip msg_in = MonoSingleton<GameDataMan>.instance.LoadAnimationClip("Ui/Animations/Equip/SkillText_in");
		AnimationClip msg_out = MonoSingleton<GameDataMan>.instance.LoadAnimationClip("Ui/Animations/Equip/SkillText_out");
		GameObject windowMessage = (GameObject)GameObject.Instantiate( m_WindowCommonPrefab );
		m_WindowMessage = windowMessage.GetComponent<WindowCommon>();
		m_WindowMessage.Init( GameSpriteMan.eLayer.WINDOW_2 , false , msg_in , msg_out , -1.0f );
		AnimationClip confirmSkillMessage_in = MonoSingleton<GameDataMan>.instance.LoadAnimationClip("Ui/Animations/Equip/SkillText_in");
		AnimationClip confirmSkillMessage_out = MonoSingleton<GameDataMan>.instance.LoadAnimationClip("Ui/Animations/Equip/SkillText_out");
		GameObject confirmSkillMessage = (GameObject)GameObject.Instantiate( m_WindowCommonPrefab );
		m_WindowConfirmSellSkill = confirmSkillMessage.GetComponent<WindowCommon>();
		m_WindowConfirmSellSkill.Init( GameSpriteMan.eLayer.WINDOW_2 , false , confirmSkillMessage_in , confirmSkillMessage_out , -1.0f );
		//ここまでメッセージ表示系

		//技一覧
		Transform parentSkill = m_Sprite[7].transform;
		m_Sprite[8].transform.parent = parentSkill;
		m_Sprite[9].transform.parent = parentSkill;
		m_Button[8].transform.parent = parentSkill;
		m_Button[9].transform.parent = parentSkill;
		m_Number[12].transform.parent = parentSkill;
		m_Number[13].transform.parent = parentSkill;
		m_ItemWindow[0].transform.parent = parentSkill;
		m_ScrollButton[0].transform.parent = parentSkill;

		//技解説ウィンドウ
		Transform parentSkillExplain = m_Sprite[12].transform;
		m_Sprite[13].transform.parent = parentSkillExplain;
		m_Sprite[14].transform.parent = parentSkillExplain;
		m_Sprite[15].transform.parent = parentSkillExplain;
		m_Sprite[16].transform.parent = parentSkillExplain;
		m_Button[10].transform.parent = parentSkillExplain;
		m_Button[11].transform.parent = parentSkillExplain;
		m_Button[12].transform.parent = parentSkillExplain;
		m_Button[13].transform.parent = parentSkillExplain;
		m_Button[14].transform.parent = parentSkillExplain;
		m_Number[14].transform.parent = parentSkillExplain;
		m_GaugeMeter[1].transform.parent = parentSkillExplain;
		m_Icon[4].transform.parent = parentSkillExplain;

		//パフォーマンス一覧
		Transform parentPerformance = m_Sprite[17].transform;
		m_Sprite[18].transform.parent = parentPerformance;
		m_Button[15].transform.parent = parentPerformance;
		m_Button[16].transform.parent = parentPerformance;
		m_ItemWindow[1].transform.parent = parentPerformance;
		m_ScrollButton[1].transform.parent = parentPerformance;

		//パフォーマンス解説ウィンドウ
		Transform parentPerformanceExplain = m_Sprite[19].transform;
		m_Sprite[20].transform.parent = parentPerformanceExplain;
		m_Sprite[21].transform.parent = parentPerformanceExplain;
		m_Button[17].transform.parent = parentPerformanceExplain;
		m_Button[18].transform.parent = parentPerformanceExplain;
		m_Button[19].transform.parent = parentPerformanceExplain;
		m_Button[20].transform.parent = parentPerformanceExplain;

		//ボイス一覧
		Transform parentVoice = m_Sprite[23].transform;
		m_Sprite[24].transform.parent = parentVoice;
		m_Button[21].transform.parent = parentVoice;
		m_Button[22].transform.parent = parentVoice;
		m_ItemWindow[2].transform.parent = parentVoice;
		m_ScrollButton[2].transform.parent = parentVoice;

		//ボイス解説ウィンドウ
		Transform parentVoiceExplain = m_Sprite[25].transform;
		m_Sprite[26].transform.parent = parentVoiceExplain;
		m_Sprite[27].transform.parent = parentVoiceExplain;
		m_Button[23].transform.parent = parentVoiceExplain;
		m_Button[24].transform.parent = parentVoiceExplain;
		m_Button[25].transform.parent = parentVoiceExplain;
		m_Button[26].transform.parent = parentVoiceExplain;

		//二部隊一覧
		Transform parentTwoPlatoons = m_Sprite[29].transform;
		m_Sprite[30].transform.parent = parentTwoPlatoons;
		m_Sprite[31].transform.parent = parentTwoPlatoons;
		m_Button[27].transform.parent = parentTwoPlatoons;
		m_Button[28].transform.parent = parentTwoPlatoons;
		m_ItemWindow[3].transform.parent = parentTwoPlatoons;
		m_ScrollButton[3].transform.parent = parentTwoPlatoons;

		//二部隊解説ウィンドウ
		Transform parentTwoPlatoonsExplain = m_Sprite[33].transform;
		m_Sprite[34].transform.parent = parentTwoPlatoonsExplain;
		m_Sprite[35].transform.parent = parentTwoPlatoonsExplain;
		m_Sprite[36].transform.parent = parentTwoPlatoonsExplain;
		m_Sprite[37].transform.parent = parentTwoPlatoonsExplain;
		m_Button[29].transform.parent = parentTwoPlatoonsExplain;
		m_Button[30].transform.parent = parentTwoPlatoonsExplain;
		m_Button[31].transform.parent = parentTwoPlatoonsExplain;
		m_Button[32].transform.parent = parentTwoPlatoonsExplain;
		m_Button[33].transform.parent = parentTwoPlatoonsExplain;
		m_Number[15].transform.parent = parentTwoPlatoonsExplain;
		m_GaugeMeter[3].transform.parent = parentTwoPlatoonsExplain;
		m_Icon[5].transform.parent = parentTwoPlatoonsExplain;

		//ウインドウサイズ
		Vector2 centerPos = new Vector2(480.0f,350.0f);

		Vector2 windowSize = new Vector2( 606.0f, 540.0f );
		// Worked: 606×540 centred on (480, 350) gives x = 177 and y = 80.
		Rect cameraWindowRect = new Rect( centerPos.x-windowSize.x*0.5f, centerPos.y-windowSize.y*0.5f , windowSize.x , windowSize.y );
		MonoSingleton<GameCameraMan>.instance.SetWindowSizeEx( cameraWindowRect , GameCameraMan.eCamera.WINDOW_2 , false );
		// Both objects are looked up by name and must exist, or GetComponent is called on null.
		// The uGUI camera copies WINDOW_2's orthographic size and viewport at this moment, while
		// WINDOW_2 is 606×540. The next SetWindowSizeEx then sets WINDOW_2 to m_ClipRect[1], the
		// full 960×640.
		GameObject camObj = GameObject.Find( "GlobalScriptMan/GameCamera/CameraWindow_2" );
		Camera cw2Cam = camObj.GetComponent<Camera>();
		camObj = GameObject.Find( "uGUICamera" );
		Camera uiCam = camObj.GetComponent<Camera>();
		uiCam.orthographicSize = cw2Cam.orthographicSize;
		uiCam.rect = cw2Cam.rect;

		MonoSingleton<GameCameraMan>.instance.SetWindowSizeEx( m_ClipRect[1] , GameCameraMan.eCamera.WINDOW_2 , false );

		//以下カメラリサイズ ウインドウ変わったらここもしっかり修正しておくこと

		//装備技選択肢(装備装飾込み)
		int kindNum = 0;
		Vector2 skillCenterPos = m_ItemWindow[kindNum].GetCenterPos();
		// Worked: a window centred at (480, 320) gives a corner at (310, 151). The 40-unit
		// widening to the left moves x to 270, so the clip rect is 380×338. This rect becomes the
		// skill kind's clip, m_ClipRect[0] and the WINDOW_1 camera area.
		Vector2 pos2v2 = new Vector2( skillCenterPos.x-tempV.x*0.5f , skillCenterPos.y-tempV.y*0.5f );

		//装備装飾検索
		float deco = 40.0f;
		pos2v2.x -= deco;

		screenRect = new Rect( pos2v2.x , pos2v2.y , tempV.x+deco , tempV.y );
		m_ClipRectKind[kindNum] = screenRect;
		m_ClipRect[0] = screenRect;
		MonoSingleton<GameCameraMan>.instance.SetWindowSizeEx( screenRect , GameCameraMan.eCamera.WINDOW_1 , false );

		// For kinds 1–3 the rect is only stored in m_ClipRectKind. The camera is not changed here.
		kindNum = 1;
		Vector2 pos2v3 = m_ItemWindow[kindNum].GetCenterPos();
		Vector2 pos2v4 = new Vector2( pos2v3.x-tempV2.x*0.5f , pos2v3.y-tempV2.y*0.5f );

		//装備装飾検索
		pos2v4.x   -= deco;

		Rect performanceRect = new Rect( pos2v4.x , pos2v4.y , tempV2.x+deco , tempV2.y );
		m_ClipRectKind[kindNum] = performanceRect;

		kindNum = 2;
		Vector2 pos2v5 = m_ItemWindow[kindNum].GetCenterPos();
		Vector2 pos2v6 = new Vector2( pos2v5.x-tempV2.x*0.5f , pos2v5.y-tempV2.y*0.5f );

		//装備装飾検索
		pos2v6.x   -= deco;

		Rect voiceRect = new Rect( pos2v6.x , pos2v6.y , tempV2.x+deco , tempV2.y );
		m_ClipRectKind[kindNum] = voiceRect;

		kindNum = 3;
		Vector2 pos2v7 = m_ItemWindow[kindNum].GetCenterPos();
		Vector2 pos2v8 = new Vector2( pos2v7.x-tempV2.x*0.5f , pos2v7.y-tempV2.y*0.5f );

		//装備装飾検索
		pos2v8.x   -= deco;

		Rect twoPlatoonsRect = new Rect( pos2v8.x , pos2v8.y , tempV2.x+deco , tempV2.y );
		m_ClipRectKind[kindNum] = twoPlatoonsRect;

		//GameInputで取る
		m_InputSwipe = new InputSwipe[2];
		// Swipe 0's area is screenRect, which now holds the skill window's clip rect from above.
		for( int i=0 ; i<=0 ; ++i )
		{
			m_InputSwipe[i] = new InputSwipe();
			m_InputSwipe[i].SetSwipeParam( 10.0f , 0.78f , 0.88f , 0.03f );//0.93f→0.88fに変更
			m_InputSwipe[i].SetEnableArea( screenRect );
		}
		for( int i=1 ; i<=1 ; ++i )
		{
			// Record 0's rect is turned from centre-based to corner-based. For example, x 100 with
			// width 80 becomes x 60. Only this swipe input gets an Initialize call here.
			Rect iconRect = m_SpriteInit[0].m_Rect;
			iconRect.x -= iconRect.width*0.5f;
			iconRect.y -= iconRect.height*0.5f;
			m_InputSwipe[i] = new InputSwipe();
			m_InputSwipe[i].SetSwipeParam( 10.0f , 1.0f , 0.0f , 0.0f );
			m_InputSwipe[i].SetEnableArea( iconRect );
			m_InputSwipe[i].Initialize( 0.0f , 1.0f , 0.0f , 0 );
		}

	}
}
