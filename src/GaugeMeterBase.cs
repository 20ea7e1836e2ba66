//
//  GaugeMeterBase.cs
//  Gauge system of meter
//

using UnityEngine;

/// <summary>
/// クラス定義：メーター・ゲージ
/// </summary>
public class GaugeMeterBase : DispObject {
	//=====================
	// クラス定義
	//=====================
	// 初期デフォルトパラメータ定義
	public struct InitParam {
		// コンストラクタ
		public InitParam(
			float		param,		// ゲージ表示量
			float		max,		// 最大のゲージ量
			ePivot		pivot,		// 描画方向中心設定
			bool		scale,		// 空フレームのスケール設定
			float		maxFrame=-1	// フレーム最大表示サイズ
		) {
			this.m_Param			= param;
			this.m_Max				= max;
			this.m_Pivot			= pivot;
			this.m_EmptyFrameScale	= scale;
			this.m_MaxFrame			= maxFrame;
		}

		public float	m_Param;			// ゲージ表示量
		public float	m_Max;				// 最大のゲージ量
		public ePivot	m_Pivot;			// 描画方向中心設定
		public bool		m_EmptyFrameScale;	// 空フレームのスケール設定
		/// <summary>
		/// InitDispParam raises any value not above the clamped max to that max, so the default of
		/// -1 makes the frame exactly as long as the max.
		/// </summary>
		public float	m_MaxFrame;			// フレーム最大表示サイズ
	}

	// 描画方向中心設定
	public enum ePivot	{
		/// <summary>
		/// Rows of the tables in SetScaleSprite follow this order. MAX only counts the directions.
		/// </summary>
		LEFT = 0,
		RIGHT,
		TOP,
		BOTTOM,
		MAX,
	}

	// 設定タイプ
	public enum eSetting	{
        /// <summary>
        /// These four values index the atlas array, m_Sprite, both size arrays and the percent
        /// table in SetScaleSprite, so SetTextureAtlas needs exactly four entries in this order.
        /// </summary>
        FRAME = 0,      // フレーム
        GAUGE,          // ゲージ
        REVISION_ADD,   // 修正量
        REVISION_SUB,   // 修正量
        MAX,            // 設定数
    }

	//=====================
	// 変数宣言
	//=====================
	// スプライト（画像）
	protected GameSpriteMan.SpriteInit	m_SpriteInitBase;	// 画像の初期化用の共通情報
	protected GameSprite2D[]			m_Sprite;			// メーター画像
	// 基本情報
	protected float						m_Max;				// ゲージの最大値
	protected ePivot					m_Pivot;			// 描画方向中心設定
	protected bool						m_EmptyFrameScale;	// 空のフレームのスケールを設定する
	/// <summary>
	/// Pixel size taken from each atlas rect, used to size the sprite through SetVertices.
	/// </summary>
	protected Vector2[]					m_MeterSize;		// ゲージのサイズ
	/// <summary>
	/// The same size converted by the screen manager, used for the position offsets in
	/// SetScaleSprite.
	/// </summary>
	protected Vector2[]					m_MeterSizeWorld;	// ゲージのワールド座標サイズ
	// ゲージ情報
	protected float						m_MaxFrame;			// ゲージフレームの最大値
	/// <summary>
	/// m_Max divided by m_MaxFrame, for example 100 / 200 = 0.5. It scales every percent, so a full
	/// gauge covers only that share of the frame.
	/// </summary>
	protected float						m_FramePercent;		// フレーム比率
	protected float						m_Param;			// ゲージ表示量のゲージ
	protected float						m_Percent;			// ゲージ表示比率（比率は0～1）
	/// <summary>
	/// Target value the gauge display compares against. Its difference from m_Param becomes either
	/// the add part or the sub part, never both.
	/// </summary>
	protected float						m_Revision;			// 修正量（比率計算はゲージ比率に合わせて比率算出）
	protected float						m_RevisionAdd;		// 修正量
	protected float						m_RevisionAddPercent;	// 修正量比率
	protected float						m_RevisionSub;		// 修正量
	protected float						m_RevisionSubPercent;	// 修正量比率

	// アトラスUV情報
	protected GameSpriteMan.SpriteInit[]	m_SpriteParam;


	/// <summary>
	/// 処理：更新前
	/// </summary>
	void Awake() {
		// 変数初期化
		m_Visible			= true;
		m_ScreenPos			= Vector3.zero;
		m_Position			= Vector3.zero;
		m_Rot				= Vector3.zero;
		m_Scale				= Vector2.one;
		m_Sprite			= null;
		m_Max				= 0;
		m_Pivot				= ePivot.LEFT;
		m_EmptyFrameScale	= false;
		m_MeterSize			= new Vector2[(int)eSetting.MAX];
		m_MeterSizeWorld	= new Vector2[(int)eSetting.MAX];
		m_MaxFrame			= 0;
		m_FramePercent		= 0;
		m_Param				= 0;
		m_Percent			= 0;
		// m_Param is already 0 here, so the revision matches it and both revision parts are zero.
		m_Revision			= m_Param;	// 初期化直後は必ず修正量は0になる
		m_RevisionAdd		= 0;
		m_RevisionAddPercent= 0;
		m_RevisionSub		= 0;
		m_RevisionSubPercent= 0;
		// Allocated here because AddComponent runs Awake before Initialize calls SetTextureAtlas,
		// which fills this array and both size arrays.
		m_SpriteParam		= new GameSpriteMan.SpriteInit[(int)eSetting.MAX];
	}

	/// <summary>
	/// 処理：更新
	/// </summary>
	private void Update() {
	}

	/// <summary>
	/// 処理：破棄時
	/// </summary>
	private void OnDestroy() {
	}

	/// <summary>
	/// 初期化
	/// </summary>
	public static GaugeMeterBase Initialize(
		GameSpriteMan.SpriteInit spriteInitBase,		// 画像情報
		Transform parent,								// 親オブジェクト
		GameSpriteMan.SpriteInit[] spriteInit,			// テクスチャ情報の配列
		GaugeMeterBase.InitParam initParam				// 初期パラメータ
		) {
		// オブジェクトの作成
		GameObject parentObj	= null;
		GaugeMeterBase gge		= null;
		string strName = spriteInitBase.m_Name;

		parentObj = new GameObject(strName);
		if ( parent != null ) {
			// Unlike the mark gauge, the local position is not reset after parenting.
			parentObj.transform.parent			= parent;
		}
		gge = parentObj.AddComponent<GaugeMeterBase>();
		// 画像イメージの貼り付け
		gge.SetTextureAtlas(spriteInit);

		// 内部初期化
		gge.InitDispParam(initParam);		// 表示用のパラメータ初期化
		// InitSprite needs the atlas data and sizes from SetTextureAtlas and the percents computed
		// by InitDispParam, so it must come last of the three.
		gge.InitSprite(spriteInitBase);		// スプライトの初期化

		// 位置調整
		gge.SetPosition(
			spriteInitBase.m_Rect.x,
			spriteInitBase.m_Rect.y,
			spriteInitBase.m_Depth
		);
		
		return gge;
	}

	/// <summary>
	/// テクスチャアトラス情報
	/// </summary>
	public void SetTextureAtlas(
		GameSpriteMan.SpriteInit[] spriteInit) {
		// A count other than four logs an error and stores nothing.
		if (spriteInit.Length != (int)eSetting.MAX) {
			Debug.LogError("Error : Use atlas data count, Need count difference. (" + spriteInit.Length + " != " + (int)eSetting.MAX + ") object:" + transform.name);
			return;
		}

		for (int iii = 0; iii < (int)eSetting.MAX; ++iii) {
			// UV座標情報の保存
			m_SpriteParam[iii] = new GameSpriteMan.SpriteInit(spriteInit[iii]);
			m_MeterSize[iii] = new Vector2(
				spriteInit[iii].m_Rect.width,
				spriteInit[iii].m_Rect.height);
			// ワールド座標サイズ
			Vector3 distance = MonoSingleton<GameScreenMan>.instance.GetDistance2D(
				spriteInit[iii].m_Rect.width,
				spriteInit[iii].m_Rect.height,
				// 奥行は比率計算のみなので、何を入れても問題はない
				0);
			// World sizes are kept per part, so each part's offsets in SetScaleSprite use its own
			// size.
			m_MeterSizeWorld[iii] = new Vector2(
				distance.x,
				distance.y);
		}
	}

	/// <summary>
	/// 表示用のパラメータを初期化
	/// </summary>
	public void  InitDispParam(
		GaugeMeterBase.InitParam init) {
		// 基本情報
		m_Max			= (init.m_Max < 1) ? 1 : init.m_Max;
		m_Pivot			= init.m_Pivot;
		m_EmptyFrameScale	= init.m_EmptyFrameScale;
		// ゲージフレームの最大値
		m_MaxFrame		= (init.m_MaxFrame <= m_Max) ? m_Max : init.m_MaxFrame;
		// For a max of 100 and a maxFrame of 200 this is 0.5. When maxFrame equals max it is 1,
		// and a full gauge fills the frame.
		m_FramePercent	= m_Max / m_MaxFrame;

		// 置き換えられるゲージパラメータ
		SetParam(init.m_Param);
		// Called with no argument, so the revision equals the param and both revision parts start
		// at zero.
		SetRevision();
	}

	/// <summary>
	/// スプライト初期化
	/// </summary>
	public void InitSprite(GameSpriteMan.SpriteInit spriteInitBase) {
		// 表示するマークの画像ベース情報保存
		m_SpriteInitBase	= new GameSpriteMan.SpriteInit(spriteInitBase);

		// スプライトの生成
		m_Sprite = new GameSprite2D[(int)eSetting.MAX];
		for (int iii = 0; iii < (int)eSetting.MAX; ++iii) {
			// 画像情報
			GameSpriteMan.SpriteInit spriteInit = GetSpriteInit(iii);
			
			// スプライトの作成
			m_Sprite[iii] = MonoSingleton<GameSpriteMan>.instance.Create(
				spriteInit,
				GameSpriteMan.eOriginMode.CENTER,
				transform
			);
			// ポジション調整
			SetScaleSprite(
				iii,
				spriteInit.m_Rect.x,
				spriteInit.m_Rect.y,
				spriteInit.m_Depth);

			// スプライトをセットしない場合は非表示にする.
			bool visible = (m_SpriteParam[iii].m_Tex == null) ? false : true;
			// Only a missing texture hides a part. A zero percent keeps the part visible but gives
			// it a width or height factor of zero in SetScaleSprite.
			m_Sprite[iii].SetVisible(visible);
		}
	}

	/// <summary>
	/// 表示の変更(ゲージ量の変更)
	/// </summary>
	public void ChangeDisp(
		float	param		= -1,		// パラメータ
		float	revision	= -1		// 修正値
	) {
		// 表示値の設定
		SetParam(param);
		// The two defaults behave differently: a param of -1 keeps the current value, but a
		// revision of -1 resets the revision to the param. So ChangeDisp(50) also clears any
		// pending add or sub part.
		SetRevision(revision);

		// 表示状態の変更
		for (int iii = 0; iii < (int)eSetting.MAX; ++iii) {
			// Positions are rebuilt from the atlas data each time, so the pivot offsets added in
			// SetScaleSprite never pile up.
			Vector3 vec2 = GetSpritePos(iii);
			SetScaleSprite(iii,vec2.x, vec2.y, vec2.z);
		}
	}
	/// <summary>
	/// 表示の変更（最大値の変更）
	/// </summary>
	public void ChangeDispMax(float max, float param=-1) {
		// 最大値の変更
		m_Max			= (max < 1) ? 1 : max;
		// ゲージフレームの最大値
		m_MaxFrame		= (m_MaxFrame <= m_Max) ? m_Max : m_MaxFrame;
		// m_MaxFrame can only grow here. With a maxFrame of 200, a new max of 250 gives a maxFrame
		// of 250 and a share of 1, while a new max of 50 keeps 200 and gives 0.25.
		m_FramePercent	= m_Max / m_MaxFrame;

		// 表示値の設定
		SetParam((param < 0) ? m_Param : param);
		// The param is clamped again against the new max, and the revision is reset to it,
		// clearing both revision parts.
		SetRevision();

		// 表示状態の変更
		for (int iii = 0; iii < (int)eSetting.MAX; ++iii) {
			Vector3 vec2 = GetSpritePos(iii);
			SetScaleSprite(iii,vec2.x, vec2.y, vec2.z);
		}
	}


	/// <summary>
	/// 各パーツの画像セッティング
	/// </summary>
	protected GameSpriteMan.SpriteInit GetSpriteInit(int setting) {
		GameSpriteMan.SpriteInit sit = new GameSpriteMan.SpriteInit();
		Vector3 pos = GetSpritePos(setting);

		sit.m_Rect		= m_SpriteParam[setting].m_Rect;
		sit.m_Rect.x	= pos.x;
		sit.m_Rect.y	= pos.y;
		sit.m_Depth		= pos.z;

		sit.m_TexUv		= m_SpriteParam[setting].m_TexUv;
		sit.m_Rot		= m_SpriteParam[setting].m_Rot;
		sit.m_Tex		= m_SpriteParam[setting].m_Tex;
		// Unlike the mark gauge, the name carries no index, since each part has a single sprite.
		sit.m_Name		= m_SpriteParam[setting].m_Name;	// ゲージから名前作成
		return sit;
	}


	/// <summary>
	/// 各パーツのポジション算出
	/// </summary>
	protected Vector3 GetSpritePos(int setting) {
		// ベース位置を計算
		Vector3 vec = Vector3.zero;
		vec.x += 480;
		vec.y += 320;
		// アトラスUV情報からポジションを取得
		vec.x += m_SpriteParam[setting].m_Rect.x;
		vec.y += m_SpriteParam[setting].m_Rect.y;
		vec.z += m_SpriteParam[setting].m_Depth;
		// No pivot step is applied here. SetScaleSprite adds the pivot offset when the part is
		// scaled.
		return vec;
	}


	/// <summary>
	/// パラメータのセット
	/// </summary>
	protected void SetParam(
		float param = -1
	) {
		// 表示値の設定
		m_Param		= (param < 0)	? m_Param : (param > m_Max ? m_Max : param);
		// With a max of 100, a share of 0.5 and a param of 40, this gives 40 / 100 * 0.5 = 0.2,
		// which equals 40 / 200, the param over the frame maximum.
		m_Percent	= m_Param / m_Max * m_FramePercent;
	}


	/// <summary>
	/// 修正のセット
	/// </summary>
	protected void SetRevision(
		float revision = -1
	) {
		// 表示値の設定
		m_Revision	= (revision < 0)	? m_Param : (m_Max < revision ? m_Max : revision);
		// 修正量の計算
		float calcRev		= m_Revision;
		// For a param of 40, a max of 100 and a share of 0.5, a revision of 70 gives an add part
		// of 30 and 0.15. A revision of 20 gives a sub part of 20 and 0.1.
		calcRev				-= m_Param;	// 足されている分を引くと必要量が分かる
		if (calcRev > 0) {
			// 追加修正タイプ
			m_RevisionAdd			= calcRev;
			m_RevisionAddPercent	= m_RevisionAdd / m_Max * m_FramePercent;
			m_RevisionSub			= 0;
			m_RevisionSubPercent	= 0;
		} else if (calcRev < 0) {
			// 減少修正タイプ
			calcRev					*= -1;	// マイナスを反転する
			m_RevisionAdd			= 0;
			m_RevisionAddPercent	= 0;
			m_RevisionSub			= calcRev;
			m_RevisionSubPercent	= m_RevisionSub / m_Max * m_FramePercent;
		} else {
			// 修正はしない
			m_RevisionAdd			= 0;
			m_RevisionAddPercent	= 0;
			m_RevisionSub			= 0;
			m_RevisionSubPercent	= 0;
		}
	}

	/// <summary>
	/// 表示のセット
	/// </summary>
	protected void SetScaleSprite(int setting, float x, float y, float depth) {
		// ポジションセット
		Vector3 vec1 = MonoSingleton<GameScreenMan>.instance.GetPosition2D(x, y, depth);
		// スケールセット
		// 空フレーム設定の場合はスケールを設定しない
		if (setting == (int)eSetting.FRAME && !m_EmptyFrameScale) {
			// ポジション設定だけする
		} else {
			// 各設定に合わせてスケール、ポジション再設定
			float percent = 0;
			// Entries follow eSetting, so the FRAME part scales by the frame share and the others
			// by their own percent.
			float[] pcs ={
				m_FramePercent,
				m_Percent,
				m_RevisionAddPercent,
				m_RevisionSubPercent,
			};
			// The center table below moves the part's centre and sets its size factors. With LEFT
			// and a percent of 0.2, the centre moves by -0.4 of the full world width and the width
			// factor is 0.2. With the centred origin the sprites were created with, the bar spans
			// -0.5 to -0.3, so its left edge stays at the full rect's left end.
			percent = pcs[setting];
			// MEMO:描画方向中心設定毎の計算比率
			float[,] center ={// ePivot, x minus, y minus, width , height, x plus , y plus
				{ -0.5f+percent*0.5f,      0,     percent, 1          ,       0, 0           }, // LEFT
				{  0.5f-percent*0.5f,      0,     percent, 1          , 1-percent, 0           }, // RIGHT
				{      0, -0.5f+percent*0.5f,           1, percent     ,       0, 0           }, // TOP
				{      0,  0.5f-percent*0.5f,           1, percent     ,       0, 1-percent   }, // BOTTOM
			};
			// MEMO:pivota表示計算は修正量の時は修正位置へ動かす
			Vector2 vecWorldRev = new Vector2(
				// 描画計算
				m_MeterSizeWorld[setting].x * center[(int)m_Pivot, 0],
				m_MeterSizeWorld[setting].y * center[(int)m_Pivot, 1]);
			// The add part is pushed along by the gauge's own percent so it starts where the gauge
			// ends. With LEFT, a gauge of 0.2 and an add of 0.15, its centre lands at -0.5 + 0.075
			// + 0.2 = -0.225, spanning -0.3 to -0.15 of the full width.
			if (setting == (int)eSetting.REVISION_ADD) {
				// 位置増減計算
				float[,] add ={// ePivot, XY方向
					{  m_Percent, 0               }, // LEFT
					{ -m_Percent, 0               }, // RIGHT
					{      0, m_Percent           }, // TOP
					{      0, -m_Percent          }, // BOTTOM
				};
				vecWorldRev.x += m_MeterSizeWorld[setting].x * add[(int)m_Pivot, 0];
				vecWorldRev.y += m_MeterSizeWorld[setting].y * add[(int)m_Pivot, 1];
			} else if (setting == (int)eSetting.REVISION_SUB) {
				float[,] add ={// ePivot, XY方向
					{  m_Percent, 0               }, // LEFT
					{ -m_Percent, 0               }, // RIGHT
					{      0, m_Percent           }, // TOP
					{      0, -m_Percent          }, // BOTTOM
				};
				vecWorldRev.x += m_MeterSizeWorld[setting].x * add[(int)m_Pivot, 0];
				vecWorldRev.y += m_MeterSizeWorld[setting].y * add[(int)m_Pivot, 1];

				float[,] minus ={// ePivot, XY方向
					{  percent, 0                 }, // LEFT
					{ -percent, 0                 }, // RIGHT
					{      0, percent             }, // TOP
					{      0, -percent            }, // BOTTOM
				};
				// The sub part is pushed by the gauge percent and then back by its own, so it
				// covers the tail of the gauge. A gauge of 0.2 and a sub of 0.1 centre it at -0.5
				// + 0.05 + 0.2 - 0.1 = -0.35, spanning -0.4 to -0.3.
				vecWorldRev.x -= m_MeterSizeWorld[setting].x * minus[(int)m_Pivot, 0];
				vecWorldRev.y -= m_MeterSizeWorld[setting].y * minus[(int)m_Pivot, 1];
			}

			// 出力位置計算
			vec1.x += vecWorldRev.x;
			// The world offset is added to the converted position. The size set below uses the
			// pixel size times the width and height factors of the pivot row, and a FRAME part
			// reaches this branch only when m_EmptyFrameScale is set.
			vec1.y += vecWorldRev.y;

			// 大きさの設定 SetVertices 現在は厳密な高さ幅の指定はしない
			m_Sprite[setting].SetVertices(
				m_MeterSize[setting].x * center[(int)m_Pivot, 2],
				m_MeterSize[setting].y * center[(int)m_Pivot, 3],
				true
			);
		}
		// 位置修正
		m_Sprite[setting].transform.localPosition = vec1;
	}

}	// class GaugeMeterBase
