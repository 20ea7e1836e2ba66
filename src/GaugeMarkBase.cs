//
//  GaugeMarkBase.cs
//  Gauge system of mark object
//

using UnityEngine;

/// <summary>
/// クラス定義：マーク・ゲージ
/// </summary>
public class GaugeMarkBase : DispObject {
	//=====================
	// クラス定義
	//=====================
	// 初期デフォルトパラメータ定義
	public struct InitParam {
		// コンストラクタ
		public InitParam(
			int			param,		// ゲージ表示量のマークの数（表示するゲージインデックス）
			int			max,		// 最大のマークの数
			ePivot		pivot,		// 描画方向中心設定
			float		wid,		// マークの幅
			float		hei,		// マークの高さ
			bool		empty,		// フレームの表示オフ
			int			frame=-1	// 表示フレーム（-1で最大値と同じにする）
		) {
			this.m_Param		= param;
			this.m_Max			= max;
			this.m_Pivot		= pivot;
			this.m_MarkWidth	= wid;
			this.m_MarkHeight	= hei;
			this.m_EmptyFrameOff= empty;
			this.m_Frame		= frame;
		}

		public int		m_Param;		// ゲージ表示量のマークの数（表示するゲージインデックス）
		public int		m_Max;			// 最大のマークの数
		public ePivot	m_Pivot;		// 描画方向中心設定
		public float	m_MarkWidth;	// マークの幅
		public float	m_MarkHeight;	// マークの高さ
		public bool		m_EmptyFrameOff;// フレームの表示オフ
		/// <summary>
		/// InitDispParam turns -1, or any value not below the clamped max, into that max. With a
		/// max of 5, a value of -1 or 9 gives 5 frame slots, while 3 gives 3.
		/// </summary>
		public int		m_Frame;		// 表示フレーム（-1で最大値と同じにする）
	}

	// 描画方向中心設定
	public enum ePivot	{
		/// <summary>
		/// The first four values index the rows of the step table in GetSpritePos, so their order
		/// must match it. MAX only counts them and has no row.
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
        /// FRAME and MARK are the first index of m_Sprite and the index into the atlas array, so
        /// SetTextureAtlas needs exactly MAX entries in this order.
        /// </summary>
        FRAME = 0,      // フレーム
        MARK,           // マーク
        MAX,            // 設定数
    }

	//=====================
	// 変数宣言
	//=====================
	// スプライト（画像）
	protected GameSpriteMan.SpriteInit	m_SpriteInitBase;	// 画像の初期化用の共通情報
	/// <summary>
	/// Indexed as [setting, mark]. InitSprite fills it with m_SpriteNum columns per setting, each
	/// sprite created under this object's transform.
	/// </summary>
	protected GameSprite2D[,]			m_Sprite;			// マーク画像
	protected int						m_SpriteNum;		// 画像数
	// 基本情報
	protected int						m_Max;				// ゲージ表示マークの最大の数（ゲージフレームの数）
	protected ePivot					m_Pivot;			// 描画方向中心設定
	protected float						m_MarkWidth;		// マークの幅
	protected float						m_MarkHeight;		// マークの高さ
	protected bool						m_EmptyFrameOff;	// 空のフレームを表示を見えなくする
	// ゲージ情報
	protected int						m_Param;			// ゲージ表示量のマークの数（表示するゲージインデックス）
	/// <summary>
	/// Frame slots at an index equal to or above this value are hidden. ChangeDisp may set it above
	/// m_Max, which then shows every slot.
	/// </summary>
	protected int						m_Frame;			// 表示フレーム

	// アトラスUV情報
	protected GameSpriteMan.SpriteInit[]	m_SpriteParam;


	/// <summary>
	/// 処理：更新前
	/// </summary>
	private void Awake() {
		// 変数初期化
		m_Visible			= true;
		m_ScreenPos			= Vector3.zero;
		m_Position			= Vector3.zero;
		m_Rot				= Vector3.zero;
		m_Scale				= Vector2.one;
		m_Sprite			= null;
		m_SpriteNum			= 0;
		m_Max				= 0;
		m_Pivot				= ePivot.LEFT;
		m_MarkWidth			= 0;
		m_MarkHeight		= 0;
		m_EmptyFrameOff		= false;
		m_Param				= 0;
		m_Frame				= 0;
		// Allocated here because AddComponent runs Awake at once, before Initialize calls
		// SetTextureAtlas to fill it.
		m_SpriteParam		= new GameSpriteMan.SpriteInit[(int)eSetting.MAX];
	}

	/// <summary>
	/// 処理：更新
	/// </summary>
	void Update() {
	}

	/// <summary>
	/// 処理：破棄時
	/// </summary>
	private void OnDestroy() {
	}

	/// <summary>
	/// 初期化
	/// </summary>
	public static GaugeMarkBase Initialize(
		GameSpriteMan.SpriteInit spriteInitBase,		// 画像情報
		Transform parent,								// 親オブジェクト
		GameSpriteMan.SpriteInit[] spriteInit,			// テクスチャ情報の配列
		GaugeMarkBase.InitParam initParam				// 初期パラメータ
		) {
		// オブジェクトの作成
		GameObject parentObj	= null;
		GaugeMarkBase gge		= null;
		string strName = spriteInitBase.m_Name;
		parentObj = new GameObject(strName);
		if ( parent != null ) {
			parentObj.transform.parent			= parent;
			// The local position is reset only when a parent is given.
			parentObj.transform.localPosition	= Vector3.zero;
		}
		gge = parentObj.AddComponent<GaugeMarkBase>();
		// 画像イメージの貼り付け
		gge.SetTextureAtlas(spriteInit);

		// 内部初期化
		gge.InitDispParam(initParam);		// 表示用のパラメータ初期化
		// The order matters: GetSpriteInit reads m_SpriteParam from SetTextureAtlas, and the
		// sprite count and visibility read m_Max, m_Param and m_Frame from InitDispParam.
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
		// A wrong count logs an error and stores nothing, so the atlas entries stay as Awake left
		// them.
		if (spriteInit.Length != (int)eSetting.MAX) {
			Debug.LogError("Error : Use atlas data count, Need count difference. (" + spriteInit.Length + " != " + (int)eSetting.MAX + ") object:" + transform.name);
			return;
		}

		for (int iii = 0; iii < (int)eSetting.MAX; ++iii) {
			// UV座標情報の保存
			m_SpriteParam[iii] = new GameSpriteMan.SpriteInit(spriteInit[iii]);
		}
	}

	/// <summary>
	/// 表示用のパラメータを初期化
	/// </summary>
	public void  InitDispParam(
		GaugeMarkBase.InitParam init) {
		// 基本情報
		m_Max				= (init.m_Max < 1) ? 1 : init.m_Max;
		m_Pivot				= init.m_Pivot;
		m_MarkWidth			= init.m_MarkWidth;
		m_MarkHeight		= init.m_MarkHeight;
		m_EmptyFrameOff		= init.m_EmptyFrameOff;
		// 置き換えられるゲージパラメータ
		SetParam(init.m_Param);
		// Runs after SetParam, and both rely on m_Max already being clamped to at least 1. For a
		// max of 5, a frame of 0 to 4 is kept, while -1 or 5 and up become 5.
		m_Frame				= (init.m_Frame >= 0 && init.m_Frame < m_Max) ? init.m_Frame : m_Max;
	}

	/// <summary>
	/// マーク用 スプライト初期化
	/// </summary>
	public void InitSprite(GameSpriteMan.SpriteInit spriteInitBase) {
		// 表示するマークの画像ベース情報保存
		m_SpriteInitBase	= new GameSpriteMan.SpriteInit(spriteInitBase);
		// マークの長さ初期化
		m_SpriteNum			= m_Max;

		// スプライトの生成
		m_Sprite = new GameSprite2D[(int)eSetting.MAX, m_SpriteNum];
		// Creates one sprite per setting and mark, so a max of 5 makes 10 sprites, each placed
		// from its GetSpritePos result and shown or hidden at once.
		for (int sct = 0; sct < (int)eSetting.MAX; ++sct) {
			for (int iii = 0; iii < m_SpriteNum; ++iii) {
				// 画像情報
				GameSpriteMan.SpriteInit spriteInit = GetSpriteInit(sct, iii);

				// スプライトの作成
				m_Sprite[sct, iii] = MonoSingleton<GameSpriteMan>.instance.Create(
					spriteInit,
					GameSpriteMan.eOriginMode.CENTER,
					transform
				);
				// ポジション調整
				m_Sprite[sct, iii].transform.localPosition = MonoSingleton<GameScreenMan>.instance.GetPosition2D(
					spriteInit.m_Rect.x,
					spriteInit.m_Rect.y,
					spriteInit.m_Depth);
				// 表示設定調整
				SetVisibleSprite(sct, iii);
			}
		}
	}

	/// <summary>
	/// 表示の変更(ゲージ量の変更)
	/// </summary>
	public void ChangeDisp(
		int	param,				// パラメータ
		int	frame	= -1		// フレーム
	) {
		// 表示値の設定
		if (frame >= 0 && frame >= param) {
			// The frame changes only for a non-negative value at least as large as param, so
			// ChangeDisp(3, 2) keeps the old frame, and so does ChangeDisp(3) through the default
			// of -1.
			m_Frame = frame;
		}
		SetParam(param);

		// 表示状態の変更
		for (int sct = 0; sct < (int)eSetting.MAX; ++sct) {
			// Every sprite is refreshed because a new param or frame can flip the visibility of
			// any index.
			for (int iii = 0; iii < m_SpriteNum; ++iii) {
				SetVisibleSprite(sct, iii);
			}
		}
	}


	/// <summary>
	/// 各パーツの画像セッティング
	/// </summary>
	protected GameSpriteMan.SpriteInit GetSpriteInit(int setting, int index) {
		GameSpriteMan.SpriteInit sit = new GameSpriteMan.SpriteInit();
		Vector3 pos = GetSpritePos(setting, index);

		sit.m_Rect		= m_SpriteParam[setting].m_Rect;
		sit.m_Rect.x	= pos.x;
		sit.m_Rect.y	= pos.y;
		sit.m_Depth		= pos.z;

		sit.m_TexUv		= m_SpriteParam[setting].m_TexUv;
		sit.m_Rot		= m_SpriteParam[setting].m_Rot;
		sit.m_Tex		= m_SpriteParam[setting].m_Tex;
		// Each mark gets a distinct name from the atlas name plus its index, such as a suffix of
		// _2 for the third mark. Size, UV, rotation and texture are shared.
		sit.m_Name		= m_SpriteParam[setting].m_Name +"_"+ index;	// 名前＋マークインデックス
		return sit;
	}


	/// <summary>
	/// 各パーツのポジション算出
	/// </summary>
	protected Vector3 GetSpritePos(int setting, int index) {
		// ベース位置を計算
		Vector3 vec = Vector3.zero;
		vec.x += 480;
		// This fixed offset is added to every part before the atlas position, and InitSprite then
		// converts the sum through the screen manager.
		vec.y += 320;
		// アトラスUV情報からポジションを取得
		vec.x += m_SpriteParam[setting].m_Rect.x;
		vec.y += m_SpriteParam[setting].m_Rect.y;
		vec.z += m_SpriteParam[setting].m_Depth;
		// Rows follow ePivot: LEFT steps each mark towards +x, RIGHT towards -x, TOP towards +y
		// and BOTTOM towards -y.
		float[,] center ={// 描画方向中心設定毎の計算比率 ePivot, XY方向
			{  1, 0 },	// LEFT
			{ -1, 0 },	// RIGHT
			{  0, 1 },	// TOP
			{  0,-1 },	// BOTTOM
		};
		vec.x += m_MarkWidth	* index * center[(int)m_Pivot, 0];
		// With a mark width of 20 and LEFT, mark 3 lands 60 to the right of mark 0. The other axis
		// is multiplied by 0 and stays put.
		vec.y += m_MarkHeight	* index * center[(int)m_Pivot, 1];
		return vec;
	}


	/// <summary>
	/// パラメータのセット
	/// </summary>
	protected void SetParam(int param) {
		// 表示値の設定
		m_Param = (param < 0) ? 0 : (param > m_Max ? m_Max : param);
	}


	/// <summary>
	/// 表示・非表示のセット
	/// </summary>
	protected bool SetVisibleSprite(int setting, int index) {
		// With param 2 and frame 5, marks 0 and 1 and frames 0 to 4 are visible. Any part whose
		// atlas texture is null stays hidden whatever the counts.
		bool visible = false;
		// 設定に合わせて表示のセット
		switch (setting) {
		  case (int)eSetting.FRAME:
			// falseにする条件、index以上、EmptyFrameOff状態、テクスチャ無しの場合
			visible = (index >= m_Frame || m_EmptyFrameOff) ? false : true;
			visible = (m_SpriteParam[setting].m_Tex == null) ? false : visible;
			break;
		  case (int)eSetting.MARK:
			// 表示量に合わせて表示を変更する
			// falseにする条件、index以上、テクスチャ無しの場合
			visible = (index >= m_Param) ? false : true;
			visible = (m_SpriteParam[setting].m_Tex == null) ? false : visible;
			break;
		}
		// Any setting other than FRAME or MARK reaches here with visible still false.
		m_Sprite[setting, index].SetVisible(visible);
		return visible;
	}

}	// class GaugeMarkBase
