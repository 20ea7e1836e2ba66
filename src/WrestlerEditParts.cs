/*
 * Builds a wrestler's in-game model from edit parts. It reads part data as JSON text assets,
 * places prefabs under five body nodes (hair, head, bust, leg and a second hair node), adds
 * accessories and spring bones, and sets colours and textures through shader properties. Each of
 * the 17 part slots is recorded twice: a committed record (id, filename, colour) and a temporary
 * one (filename, colour). A PartsInfo with PartsId -1 routes every setter to the temporary record;
 * any other id routes it to the committed one. setEditParts applies each section in a fixed order.
 * Replacing a node discards the materials that earlier parts had written to, so the head, bust,
 * leg, mask, elbow and knee setters re-apply the dependent parts from whichever record is active.
 * Awake must run before any other member, because it allocates every array and table used here.
 */
using System.Collections.Generic;
using UnityEngine;
using BattleParameter;
using LitJson;

/// <summary>
/// レスラー編集用パーツ制御クラス
/// </summary>
public class WrestlerEditParts : MonoBehaviour {

	//--------------------------------------------------------
	/// <summary>
	/// レスラー編集集パーツ情報
	/// </summary>
	public class EditPartsSetInfo {
		/// <summary>
		/// Shape name of a set file. SetEditParts(string) passes it to SetShapeName and SetShape
		/// after all of the set's parts are applied.
		/// </summary>
		public string ShapeName;									/// <summary>シェイプ</summary>
		/// <summary>
		/// Maps each part filename in the set to the colour variation used for it.
		/// SetEditParts(string) applies the entries in enumeration order through the temporary
		/// record.
		/// </summary>
		public Dictionary<string, int> PartsList;					/// <summary>パーツリスト</summary>
	}

	//--------------------------------------------------------
	/// <summary>
	/// レスラー編集ID情報
	/// </summary>
	public class EditPartsIdInfo {
		/// <summary>
		/// Part ids indexed by eEditPartsType. SetEditPartsSaveData reads the first 17 entries, and
		/// an id of 0 means the slot is empty.
		/// </summary>
		public int[] PartsId;										/// <summary>パーツリスト</summary>
		/// <summary>
		/// Colour variation for each slot, at the same indices as PartsId.
		/// </summary>
		public int[] ColorNum;										/// <summary>色リスト</summary>
	}

	//--------------------------------------------------------
	/// <summary>
	/// パーツ情報
	/// </summary>
	public class PartsInfo {
		/// <summary>
		/// An id of -1 selects the temporary record in every setter. An id of 0 marks an empty
		/// slot, and any other value is a real part id that is written to the committed record.
		/// </summary>
		public int PartsId;											/// <summary>パーツID</summary>
		/// <summary>
		/// Colour variation index passed to the GetColor calls of the part's colour data.
		/// </summary>
		public int ColorNum;										/// <summary>色</summary>
		/// <summary>
		/// Part file name under Data/EditPartsData/, or "NULL" for an empty slot.
		/// </summary>
		public string Filename;										/// <summary>ファイル名</summary>

		public PartsInfo(int id, int col, string filename) {
			PartsId = id;
			ColorNum = col;
			Filename = filename;
		}
	};

	//--------------------------------------------------------
	/// <summary>
	/// スキン情報
	/// </summary>
	public class SkinInfo {
		/// <summary>
		/// Skin colour taken from the head section of a set file. setEditPartsSkin uses it in place
		/// of the skin part's own colour while Enable is true.
		/// </summary>
		public Color Color;											/// <summary>色</summary>
		/// <summary>
		/// Index into the skin part's bust, hand and leg texture name arrays in setEditPartsSkin.
		/// SetEditParts(int, int) resets it to 0 when a DRARIREN outfit is removed.
		/// </summary>
		public int ColorType;										/// <summary>選択色</summary>
		/// <summary>
		/// Set by SetEditParts(string) when a head part in the set enables skin colour. Cleared at
		/// the start of each SetEditParts call and by SetSkinInfoEnable.
		/// </summary>
		public bool Enable;											/// <summary>有効状態</summary>

		public SkinInfo() {
			Color = new Color();
			ColorType = 0;
			Enable = false;
		}
	};

	/// <summary>
	/// 表情カインド
	/// </summary>
	public enum eFaceKind : int
	{
		/// <summary>
		/// The names are used as JSON keys through ToString in GetEditPartsExpression, so renaming
		/// a member breaks lookup in the mimic data files.
		/// </summary>
		e0m0 = 0,
		e0m1,
		e0m2,
		e1m0,
		e1m1,
		e1m2,
		e2m3,
		/// <summary>
		/// MAX gives the length of the expression arrays, so members must stay contiguous from 0.
		/// </summary>
		MAX,
	}
	/// <summary>
	/// 表情用ボーン
	/// </summary>
	private enum eFaceBone : int
	{
		/// <summary>
		/// Each name is both a transform name searched for in changeFaceMoveBone and
		/// changeHigeMoveBone and a key inside each expression's "bone" object. Renaming one breaks
		/// both lookups.
		/// </summary>
		eyebrow = 0,
		nose = 1,
		jaw = 2,
		jaw2 = 3,
		t_lip = 4,
		b_lip = 5,
		l_eyelid = 6,
		l_eyebag = 7,
		l_lip = 8,
		r_eyelid = 9,
		r_eyebag = 10,
		r_lip = 11,
		/// <summary>
		/// MAX sizes the Position and Rotation arrays of EditPartsExpressionInfo.
		/// </summary>
		MAX = 12,
	}

	/// <summary>
	/// 表情情報
	/// </summary>
	public class EditPartsExpressionInfo
	{
		/// <summary>
		/// Pose for one expression, indexed by eFaceBone. A bone missing from the data keeps the
		/// zero position and identity rotation set in the constructor.
		/// </summary>
		public Vector3[] Position = null;
		public Quaternion[] Rotation = null;
		/// <summary>
		/// Quadrant index 0 to 3 into the face atlas offset table in changeFaceMoveBone.
		/// </summary>
		public int FaceTextureNo = 0;
		/// <summary>
		/// Multiplied by 0.5 to give the vertical UV offset of the eye material in
		/// changeFaceMoveBone.
		/// </summary>
		public int EyeTextureNo = 0;

		public EditPartsExpressionInfo()
		{
			// Both arrays are filled even when the JSON names only a few bones. changeFaceMoveBone
			// writes every listed bone, so unlisted bones return to the zero pose.
			Position = new Vector3[(int)eFaceBone.MAX];
			Rotation = new Quaternion[(int)eFaceBone.MAX];
			for (int i = 0; i < (int)eFaceBone.MAX; i++)
			{
				Position[i] = Vector3.zero;
				// Quaternion.Euler of a zero vector is the identity rotation.
				Rotation[i] = Quaternion.Euler(Vector3.zero);
			}
			FaceTextureNo = 0;
			EyeTextureNo = 0;
		}
	}

	//--------------------------------------------------------
	// 変数
	//--------------------------------------------------------
	private GameObject[] m_PartsNode = null;																/// <summary>パーツ取得用</summary>
	/// <summary>
	/// Four accessory groups indexed by eAcceParts, filled by setEditPartsAcce. A null entry means
	/// the group has nothing attached.
	/// </summary>
	private GameObject[][] m_Accessory = null;																/// <summary>アクセ取得用</summary>
	/// <summary>
	/// Seventeen extra accessory groups from acce2 lists. The shown code fills group 0 (from hair,
	/// or from a bust call whose category is neither BUST nor ARM) and the BUST and ARM type
	/// indices.
	/// </summary>
	private GameObject[][] m_Accessory2 = null;																/// <summary>アクセリスト取得用</summary>
	private WrestlerController m_WrestlerController;														/// <summary>WrestlerController取得用</summary>
	/// <summary>
	/// Maps a combined model name to the model that is actually loaded. getSubstitute returns the
	/// name unchanged when it is not a key.
	/// </summary>
	private Dictionary<string, string> m_Substitute;														/// <summary>代替パーツハッシュテーブル</summary>
	private string m_ShapeName;																				/// <summary>シェイプ名</summary>
	/// <summary>
	/// Committed slot ids indexed by eEditPartsType. The setters check a slot for 0 before
	/// reloading its part data.
	/// </summary>
	private int[] m_EditPartsId;																			/// <summary>設定パーツ管理用ID</summary>
	/// <summary>
	/// Committed slot filenames. GetEditPartsSaveData turns these, not m_EditPartsId, back into
	/// ids.
	/// </summary>
	private string[] m_EditPartsFilename;																	/// <summary>設定パーツ管理用ファイル名</summary>
	private int[] m_EditPartsColorNum;																		/// <summary>設定パーツ管理用色ID</summary>
	/// <summary>
	/// Temporary slot filenames, filled while a set file is applied. "NULL" is the empty marker
	/// that the temporary branches test for.
	/// </summary>
	private string[] m_EditPartsTempFilename;																/// <summary>設定パーツ(一時用)</summary>
	private int[] m_EditPartsTempColorNum;																	/// <summary>設定パーツ(一時用)</summary>
	/// <summary>
	/// Pivot positions keyed by "mot_" plus a bone name. SetShape rebuilds it and UpdateShapePivot
	/// applies it.
	/// </summary>
	private Dictionary<string, Vector3> m_EditPartsShapePivot;												/// <summary>設定パーツ(Pivot)</summary>
	/// <summary>
	/// Seven default colours. The elbow and knee setters read only indices 2 to 6, one for each of
	/// _Color2 to _Color6.
	/// </summary>
	private Color[] m_DefaultMaterialColor;																	/// <summary>デフォルトマテリアルカラー</summary>
	private GameObject m_ChampionBelt = null;																/// <summary>チャンピオンベルト</summary>
	/// <summary>
	/// Holds the part id while SetEditParts(int, int) or SetEditPartsSaveData runs, and -1
	/// otherwise. The elbow and knee setters use it to detect a DRARIREN set.
	/// </summary>
	private int m_SetFileId = -1;																				/// <summary>ファイルID(-1時はDataManager)</summary>
	/// <summary>
	/// Last filename given to SetEditParts(string). TakeOffSupporter and TakeOnSupporter compare
	/// against it.
	/// </summary>
	private string m_SetFilename = "NULL";																		/// <summary>ファイル名(データセット時)</summary>
	/// <summary>
	/// Texture loaded once in Awake and written to _AlphaTex by TakeOffSupporter.
	/// </summary>
	private Texture m_NoneTex;																				/// <summary>サポーター脱着用texture</summary>
	private const string WRESTLER_PARTS_BUST_NAME = "bust_";												/// <summary>ボディパーツ名</summary>
	private const string WRESTLER_PARTS_HAIR_NAME = "hair_";												/// <summary>髪パーツ名</summary>
	private const string WRESTLER_PARTS_HEAD_NAME = "head_";												/// <summary>頭パーツ名</summary>
	private const string WRESTLER_PARTS_LEG_NAME = "leg_";													/// <summary>レッグパーツ名</summary>
	/// <summary>
	/// Bust part model name recorded by setEditPartsBust before any combination with the glove
	/// name, so it can differ from the model that was loaded.
	/// </summary>
	private string m_BustModelName;																			/// <summary>ビュストモデル名</summary>
	private string m_ArmModelName;																			/// <summary>アームモデル名</summary>
	private SkinInfo m_SkinInfo = null;																		/// <summary>肌情報</summary>
	/// <summary>
	/// Expressions from the head's mimic file, indexed by eFaceKind. The whole array is null when
	/// the head has none.
	/// </summary>
	private EditPartsExpressionInfo[] m_EditPartsExpressionInfo = null;										/// <summary>表情の情報</summary>
	/// <summary>
	/// Expressions from the beard part's mimic file, used by changeHigeMoveBone.
	/// </summary>
	private EditPartsExpressionInfo[] m_EditPartsExpressionInfo2 = null;									/// <summary>表情の情報(2)</summary>
	/// <summary>
	/// When true, SetEditParts(int, int) skips UserData.SetEditPartsId, but it still calls
	/// UserData.Save.
	/// </summary>
	bool m_DisableUpdateUserData = false;																	/// <summary>ユーザーデータ更新無効</summary>

	//--------------------------------------------------------
	/// <summary>
	/// アウェイク
	/// </summary>
	void Awake() {
		// Controller保存
		m_WrestlerController = gameObject.GetComponent<WrestlerController>();
		// Node order is hair 0, head 1, bust 2, leg 3, second hair 4. Several methods index 1 and
		// 4 directly as head and second hair.
		m_PartsNode = new GameObject[5];
		m_PartsNode[0] = null;		// 髪
		m_PartsNode[2] = null;		// 体
		m_PartsNode[1] = null;		// 頭
		m_PartsNode[3] = null;		// 足
		m_PartsNode[4] = null;		// 髪その2
		// Four groups, matching the indices that setEditPartsAcce derives from eAcceParts.
		m_Accessory = new GameObject[4][];
		for(int i = 0; i < 4; i++) {
			m_Accessory[i] = null;
		}
		// Seventeen groups, one per edit slot index.
		m_Accessory2 = new GameObject[17][];
		for(int i = 0; i < 17; i++) {
			m_Accessory2[i] = null;
		}
		// データ本体
		m_ShapeName = "NULL";
		// Every slot array has 17 entries and is indexed by eEditPartsType. Id 0 and filename
		// "NULL" mean empty.
		m_EditPartsId = new int[17];
		for(int i = 0; i < 17; i++) {	// 配列数は"EditPartsEditor ComboBox_Parts List"と合わせる
			m_EditPartsId[i] = 0;
		}
		m_EditPartsFilename = new string[17];
		for(int i = 0; i < 17; i++) {
			m_EditPartsFilename[i] = "NULL";
		}
		m_EditPartsColorNum = new int[17];
		for(int i = 0; i < 17; i++) {
			m_EditPartsColorNum[i] = 0;
		}
		m_EditPartsTempFilename = new string[17];
		for(int i = 0; i < 17; i++) {
			m_EditPartsTempFilename[i] = "NULL";
		}
		// Temporary colours start at 0, which is also what SetEditParts(string) resets them to
		// before applying a set.
		m_EditPartsTempColorNum = new int[17];
		for (int i = 0; i < 17; i++) {
			m_EditPartsTempColorNum[i] = 0;
		}
		// Starts empty. Only SetShape fills it.
		m_EditPartsShapePivot = new Dictionary<string, Vector3>();

		// アームカラー関連
		m_DefaultMaterialColor = new Color[7];
		// Index 0 and 1 are never read by the reset loops, which start at _Color2.
		m_DefaultMaterialColor[0] = new Color(0.5f, 0.5f, 0.5f);		// Not
		m_DefaultMaterialColor[1] = new Color(0.5f, 0.0f, 0.0f);		// R
		m_DefaultMaterialColor[2] = new Color(0.0f, 0.5f, 0.0f);		// G
		m_DefaultMaterialColor[3] = new Color(0.0f, 0.0f, 0.5f);		// B
		m_DefaultMaterialColor[4] = new Color(0.125f, 0.125f, 0.125f);	// Alpha
		m_DefaultMaterialColor[5] = new Color(0.5f, 0.0f, 0.5f);		// RB
		m_DefaultMaterialColor[6] = new Color(0.5f, 0.5f, 0.0f);		// RG

		// 代替パーツ管理
		m_Substitute = new Dictionary<string, string>();
		// Flat list of key and replacement pairs: even indices are combined model names and odd
		// indices are the models to load. For example, "bust_judo_cover3" loads
		// "bust_judo_cover2".
		string[] substitute =	{ "bust_judo_cover3", "bust_judo_cover2",
								"bust_judo_cover4", "bust_judo_cover2",
								"bust_judo_cover5", "bust_judo_cover2",
								"bust_judo_band1", "bust_judo_bare",
								"bust_judo_band2", "bust_judo_bare",
								"bust_judo_band3", "bust_judo_bare",
								"bust_parka_cover2", "bust_parka_cover1",
								"bust_parka_cover3", "bust_parka_cover1",
								"bust_parka_cover4", "bust_parka_cover1",
								"bust_parka_cover5", "bust_parka_cover1",
								"bust_parka_band1", "bust_parka_bare",
								"bust_parka_band2", "bust_parka_bare",
								"bust_parka_band3", "bust_parka_bare",
								"bust_jersey_cover2", "bust_jersey_cover1",
								"bust_jersey_cover3", "bust_jersey_cover1",
								"bust_jersey_cover4", "bust_jersey_cover1",
								"bust_jersey_cover5", "bust_jersey_cover1",
								"bust_jersey_band1", "bust_jersey_bare",
								"bust_jersey_band2", "bust_jersey_bare",
								"bust_jersey_band3", "bust_jersey_bare",
								"bust_tshirtout3c_band1", "bust_tshirtout3c_bare",
								"bust_tshirtout3c_band2", "bust_tshirtout3c_bare",
								"bust_tshirtout3c_band3", "bust_tshirtout3c_bare",
								"bust_tshirtout7c_cover3", "bust_tshirtout7c_cover2",
								"bust_tshirtout7c_cover4", "bust_tshirtout7c_cover2",
								"bust_tshirtout7c_cover5", "bust_tshirtout7c_cover2",
								"bust_tshirtout7c_band1", "bust_tshirtout7c_bare",
								"bust_tshirtout7c_band2", "bust_tshirtout7c_bare",
								"bust_tshirtout7c_band3", "bust_tshirtout7c_bare",
								"bust_tshirtout9c_cover2", "bust_tshirtout9c_cover1",
								"bust_tshirtout9c_cover3", "bust_tshirtout9c_cover1",
								"bust_tshirtout9c_cover4", "bust_tshirtout9c_cover1",
								"bust_tshirtout9c_cover5", "bust_tshirtout9c_cover1",
								"bust_tshirtout9c_band1", "bust_tshirtout9c_bare",
								"bust_tshirtout9c_band2", "bust_tshirtout9c_bare",
								"bust_tshirtout9c_band3", "bust_tshirtout9c_bare",
								"bust_tshirt9_cover2", "bust_tshirt9_cover1",
								"bust_tshirt9_cover3", "bust_tshirt9_cover1",
								"bust_tshirt9_cover4", "bust_tshirt9_cover1",
								"bust_tshirt9_cover5", "bust_tshirt9_cover1",
								"bust_tshirt9_band1", "bust_tshirt9_bare",
								"bust_tshirt9_band2", "bust_tshirt9_bare",
								"bust_tshirt9_band3", "bust_tshirt9_bare",
								"bust_tshirt9in_cover5", "bust_tshirt3_cover5",
								"bust_jacket_cover1", "bust_jacket_bare",
								"bust_jacket_cover2", "bust_jacket_bare",
								"bust_jacket_cover3", "bust_jacket_bare",
								"bust_jacket_cover4", "bust_jacket_bare",
								"bust_jacket_cover5", "bust_jacket_bare",
								"bust_jacket_band1", "bust_jacket_bare",
								"bust_jacket_band2", "bust_jacket_bare",
								"bust_jacket_band3", "bust_jacket_bare",

								"leg_skinny9_boots3", "leg_skinny9_boots2",
								"leg_skinny9_boots4", "leg_skinny9_boots2",
								"leg_skinny9_boots5", "leg_skinny9_boots2",
								"leg_skinny9_shoes2", "leg_skinny9_shoes1",
								"leg_skinny9_shoes3", "leg_skinny9_shoes1",
								"leg_skinny9_shoes4", "leg_skinny9_shoes1",
								"leg_skinny9_shoes5", "leg_skinny9_shoes1",
								"leg_skinny9_tabi3", "leg_skinny9_tabi2",
								"leg_tights_boots2", "leg_spats9_boots2",
								"leg_tights_boots3", "leg_spats9_boots3",
								"leg_tights_boots4", "leg_spats9_boots4",
								"leg_tights_boots5", "leg_spats9_boots5",
								"leg_tights_legguards", "leg_spats9_legguards",
								"leg_tights_shoes2", "leg_spats9_shoes2",
								"leg_tights_shoes3", "leg_spats9_shoes3",
								"leg_tights_shoes4", "leg_spats9_shoes4",
								"leg_tights_shoes5", "leg_spats9_shoes5",
								"leg_tights_tabi2", "leg_spats9_tabi2",
								"leg_tights_tabi3", "leg_spats9_tabi3",
								"leg_widepants9_boots3", "leg_widepants9_boots2",
								"leg_widepants9_boots4", "leg_widepants9_boots2",
								"leg_widepants9_boots5", "leg_widepants9_boots2",
								"leg_widepants9_shoes2", "leg_widepants9_shoes1",
								"leg_widepants9_shoes3", "leg_widepants9_shoes1",
								"leg_widepants9_shoes4", "leg_widepants9_shoes1",
								"leg_widepants9_shoes5", "leg_widepants9_shoes1",
								"leg_widepants9_tabi3", "leg_widepants9_tabi2",
								"leg_zubon8_boots3", "leg_zubon8_boots2",
								"leg_zubon8_boots4", "leg_zubon8_boots2",
								"leg_zubon8_boots5", "leg_zubon8_boots2",
								"leg_zubon8_shoes3", "leg_zubon8_shoes2",
								"leg_zubon8_shoes4", "leg_zubon8_shoes2",
								"leg_zubon8_shoes5", "leg_zubon8_shoes2",
								"leg_zubon8_tabi3", "leg_zubon8_tabi2",
								"leg_zubon9_boots3", "leg_zubon9_boots2",
								"leg_zubon9_boots4", "leg_zubon9_boots2",
								"leg_zubon9_boots5", "leg_zubon9_boots2",
								"leg_zubon9_shoes2", "leg_zubon9_shoes1",
								"leg_zubon9_shoes3", "leg_zubon9_shoes1",
								"leg_zubon9_shoes4", "leg_zubon9_shoes1",
								"leg_zubon9_shoes5", "leg_zubon9_shoes1",
								"leg_zubon9_tabi3", "leg_zubon9_tabi2",
								"leg_zubon9c_boots3", "leg_zubon9c_boots2",
								"leg_zubon9c_boots4", "leg_zubon9c_boots2",
								"leg_zubon9c_boots5", "leg_zubon9c_boots2",
								"leg_zubon9c_shoes2", "leg_zubon9c_shoes1",
								"leg_zubon9c_shoes3", "leg_zubon9c_shoes1",
								"leg_zubon9c_shoes4", "leg_zubon9c_shoes1",
								"leg_zubon9c_shoes5", "leg_zubon9c_shoes1",
								"leg_zubon9c_tabi3", "leg_zubon9c_tabi2",

								"leg_jeans9in_ankle2", "leg_spats9_ankle2",
								"leg_jeans9in_bare", "leg_skinny9_bare",
								"leg_jeans9in_boots2", "leg_spats9_boots2",
								"leg_jeans9in_boots3", "leg_spats9_boots3",
								"leg_jeans9in_boots4", "leg_spats9_boots4",
								"leg_jeans9in_boots5", "leg_spats9_boots5",
								"leg_jeans9in_legguards", "leg_spats9_legguards",
								"leg_jeans9in_shoes1", "leg_skinny9_shoes1",
								"leg_jeans9in_shoes2", "leg_spats9_shoes2",
								"leg_jeans9in_shoes3", "leg_spats9_shoes3",
								"leg_jeans9in_shoes4", "leg_spats9_shoes4",
								"leg_jeans9in_shoes5", "leg_spats9_shoes5",
								"leg_jeans9in_tabi2", "leg_spats9_tabi2",
								"leg_jeans9in_tabi3", "leg_spats9_tabi3",

								"leg_l0k0_alpha", "none",
								"leg_l0k1_alpha", "leg_kneeleft_alpha",
								"leg_l0k2_alpha", "leg_kneeright_alpha",
								"leg_l0k3_alpha", "leg_knee_alpha",
								"leg_l9k0_alpha", "leg_all_alpha",
								"leg_l9k1_alpha", "leg_all_alpha",
								"leg_l9k2_alpha", "leg_all_alpha",
								"leg_l9k3_alpha", "leg_all_alpha" };
		// Length / 2 gives the pair count. A key that appears twice keeps its later value because
		// the indexer overwrites.
		for (int i = 0; i < (substitute.Length / 2); i++) {
			m_Substitute[substitute[i * 2]] = substitute[(i * 2) + 1];
		}
		// サポーターテキスチャ
		m_NoneTex = MonoSingleton<GameDataMan>.instance.LoadModelTexture("Textures/none");

		// その他
		m_BustModelName = string.Empty;
		// Stays empty until setEditPartsBust runs.
		m_ArmModelName = string.Empty;
		// Skin override starts disabled with ColorType 0, so skin textures use index 0 of each
		// name array.
		m_SkinInfo = new SkinInfo();
	}

	//--------------------------------------------------------
	/// <summary>
	/// デストロイ
	/// </summary>
	void OnDestroy() {
	}

	//--------------------------------------------------------
	/// <summary>
	/// 指定のパーツノードを取得
	/// </summary>
	/// <param name="node">ノード</param>
	public GameObject GetPartsNodeTop(BattleConst.ePartsNode node) {
		// No range check is made, so node must be one of the five indices allocated in Awake.
		return m_PartsNode[(int)node];
	}

	//--------------------------------------------------------
	/// <summary>
	/// 指定のパーツノードのアニメーションを取得
	/// </summary>
	/// <param name="node">ノード</param>
	public Animation GetPartsNodeAnimation(BattleConst.ePartsNode node) {
		// Returns null when the node is empty. Otherwise returns the Animation component of the
		// node's root object, which is null if it has none.
		if(m_PartsNode[(int)node] == null) {
			return null;
		}
		return m_PartsNode[(int)node].GetComponent<Animation>();
	}

	//--------------------------------------------------------
	/// <summary>
	/// 全ノードから指定した名前のノードを取る
	/// </summary>
	/// <param name="node_name">ノード名</param>
	public Transform GetAllNode(string node_name) {
		// Searches the head, then the bust, then the leg subtree, and returns the first match. The
		// hair nodes are never searched, and null is returned when no node matches.
		Transform findNode = null;
		// The name is trimmed so that stray spaces in part data parent names still match.
		string check_name = node_name.Trim();
		// GetComponentsInChildren without includeInactive skips inactive transforms, so a bone
		// under a disabled object is not found.
		if(m_PartsNode[(int)BattleConst.ePartsNode.HEAD] != null) {
			List<Transform> trans_list = new List<Transform>(m_PartsNode[(int)BattleConst.ePartsNode.HEAD].GetComponentsInChildren<Transform>());
			foreach(Transform trans in trans_list) {
				if(trans.name == check_name) {
					findNode = trans;
					break;
				}
			}
		}
		if(findNode == null && m_PartsNode[(int)BattleConst.ePartsNode.BUST] != null) {
			List<Transform> trans_list = new List<Transform>(m_PartsNode[(int)BattleConst.ePartsNode.BUST].GetComponentsInChildren<Transform>());
			foreach(Transform trans in trans_list) {
				if(trans.name == check_name) {
					findNode = trans;
					break;
				}
			}
		}
		if(findNode == null && m_PartsNode[(int)BattleConst.ePartsNode.LEG] != null) {
			List<Transform> trans_list = new List<Transform>(m_PartsNode[(int)BattleConst.ePartsNode.LEG].GetComponentsInChildren<Transform>());
			foreach(Transform trans in trans_list) {
				if(trans.name == check_name) {
					findNode = trans;
					break;
				}
			}
		}
		// Callers assign this straight to transform.parent. A null result leaves the accessory or
		// belt at the scene root.
		return findNode;
	}

	//--------------------------------------------------------
	/// <summary>
	/// パーツをセット
	/// </summary>
	/// <param name="node">ノード</param>
	/// <param name="parts">GameObject</param>
	public void SetParts(BattleConst.ePartsNode node, GameObject parts) {
		// 既に存在するパーツを削除
		if(m_PartsNode[(int)node] != null) {
			// The controller is told before Destroy so it can drop its references. Unity's Destroy
			// is deferred to the end of the frame.
			m_WrestlerController.RemoveCommonAnimParts(node);
			Destroy(m_PartsNode[(int)node]);
			// Clearing the slot at once lets a null parts argument act as plain removal.
			m_PartsNode[(int)node] = null;
		}
		// 渡されたパーツを格納
		if(parts != null) {
			// The part is reparented to this object and reset to a local origin, because prefabs
			// are authored relative to it.
			parts.transform.parent		= gameObject.transform;
			m_PartsNode[(int)node]		= parts;
			m_PartsNode[(int)node].transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
			m_PartsNode[(int)node].transform.localRotation = Quaternion.identity;

			// レスラー本体の位置を調整
			m_WrestlerController.AddCommonAnimParts(node);

			// 顔
			if(node == BattleConst.ePartsNode.HEAD) {
				// A new head brings new face renderers, and a new bust brings new hand renderers,
				// so the controller re-collects them.
				m_WrestlerController.SetFaceMeshRenderer();
			}
			// 体
			if(node == BattleConst.ePartsNode.BUST) {
				m_WrestlerController.SetHandMeshRenderer();
			}
		}
	}

	//--------------------------------------------------------
	/// <summary>
	/// SetEditParts
	/// </summary>
	/// <param name="filename">filename</param>
	/// <param name="player">プレイヤーフラグ</param>
	/// <param name="acce">アクセフラグ</param>
	public void SetEditParts(string filename, bool player=false, bool acce=false) {
		// Recorded even when player is false, so the supporter pose methods react to the last set
		// applied.
		m_SetFilename = filename;
		// Reads Data/EditPartsSetData/<filename> into the shape name and part list.
		EditPartsSetInfo setInfo = GetEditPartsSetInfo(filename);

		// Setデータの更新
		for(int i = 0 ; i < 17 ; i++){
			// Every temporary slot is reset first, so parts left from a previous set cannot be
			// re-applied by the head, mask or bust setters.
			m_EditPartsTempFilename[i] = "NULL";
			m_EditPartsTempColorNum[i] = 0;
		}

		// Cleared before the loop, so only a head in this set can enable the skin colour override.
		this.m_SkinInfo.Enable = false;
		foreach( KeyValuePair<string, int> partsList in setInfo.PartsList) {
			// For example, an entry "hair_x": 2 applies hair_x with colour variation 2, with
			// PartsId -1 so that only the temporary record is written.
			int colNum = partsList.Value;
			PartsSaveData saveData = getPartsSaveData(partsList.Key);
			PartsInfo info = new PartsInfo(-1, colNum, partsList.Key);
			setEditParts(saveData, info);
			// Only head data can enable the override. If several heads enable it, the last one in
			// enumeration order wins.
			if(saveData.head != null) {
				if (saveData.head.IsEnableSkinColor()) {
					this.m_SkinInfo.Color = saveData.head.GetSkinColor();
					this.m_SkinInfo.ColorType = saveData.head.skin_color_type;
					this.m_SkinInfo.Enable = true;
				}
			}
		}
		// シェイプの変更
		SetShapeName(setInfo.ShapeName);
		// The shape is applied after all parts, because SetShape scales bones in the nodes that
		// exist at that moment.
		SetShape();
		// セット用のデータを本データに変更
		if(player) {
			// For the player, the filenames and colours become the committed record. m_EditPartsId
			// is not copied, so ids in that record keep their previous values.
			for(int i = 0 ; i < 17 ; i++){
				m_EditPartsFilename[i] = m_EditPartsTempFilename[i];
				m_EditPartsColorNum[i] = m_EditPartsTempColorNum[i];
			}
		}
	}
	//--------------------------------------------------------
	/// <summary>
	/// SetEditParts
	/// </summary>
	/// <param name="partsIdArray">パーツIDの配列</param>
	/// <param name="colorNumArray">色番号の配列</param>
	public void SetEditPartsArray(int[] partsIdArray, int[] colorNumArray) {

		//プロレスパーツがある場合は他のパーツは無視してプロレスパーツのみを適用する
		if (partsIdArray[(int)BattleConst.eEditPartsType.DRARIREN] != 0) {
			// A non-zero DRARIREN slot makes every other slot in the array be ignored.
			SetEditParts(partsIdArray[(int)BattleConst.eEditPartsType.DRARIREN], colorNumArray[(int)BattleConst.eEditPartsType.DRARIREN]);
		}
		else {
			// Each non-zero slot is applied in index order, and every call saves user data.
			for (int i = 0; i < 17; i++) {
				if (partsIdArray[i] != 0) {
					SetEditParts(partsIdArray[i], colorNumArray[i]);
				}
			}
		}
	}
	//--------------------------------------------------------
	/// <summary>
	/// SetEditParts
	/// </summary>
	/// <param name="partsId">パーツID</param>
	/// <param name="colorNum">色番号</param>
	public void SetEditParts(int partsId, int colorNum) {

		//色タイプは初期化
		m_SkinInfo.Enable = false;

		// Held while this call runs so that setEditPartsElbow and setEditPartsKnee can check
		// whether the part being applied is a DRARIREN set.
		m_SetFileId = partsId;
		//プロレス
		if (MonoSingleton<EditPartsInfo>.instance.GetData(partsId).Category == (int)BattleConst.eEditPartsCategory.DRARIREN) {

			// DRARIREN ids name a set file, so the whole outfit is built through the temporary
			// record. The committed slots of the normal parts are left unchanged for a later
			// rebuild.
			SetEditParts(MonoSingleton<EditPartsInfo>.instance.GetData(partsId).FileName);
			// Only the DRARIREN slot is committed, with colour 0 and the set's filename.
			savePartsInfo(BattleConst.eEditPartsType.DRARIREN, new PartsInfo(partsId, 0, MonoSingleton<EditPartsInfo>.instance.GetData(partsId).FileName));

			//ユーザデータ更新有効の場合のみ更新する
			if (!m_DisableUpdateUserData) {
				MonoSingleton<UserData>.instance.SetEditPartsId(BattleConst.eEditPartsType.DRARIREN, partsId, 0);
			}

		}
		//プロレス以外
		else {
			// If a DRARIREN outfit is worn, the normal parts must be rebuilt from the committed
			// record before the new part is added.
			PartsInfo drarirenInfo = getPartsInfo(BattleConst.eEditPartsType.DRARIREN);
			//プロレスパーツが装備されている場合プロレスパーツを初期化する
			if (drarirenInfo.PartsId != 0) {
				// The outfit may have set a skin colour type, so it is reset before the committed
				// parts are re-applied.
				m_SkinInfo.ColorType = 0;
				// Each committed slot with a non-zero id is re-applied in index order.
				for (int i = 0; i < 17; i++) {
					PartsInfo info = getPartsInfo((BattleConst.eEditPartsType)i);
					if (info.PartsId != 0) {
						PartsSaveData saveData = getPartsSaveData(info.PartsId);
						setEditParts(saveData, info);
					}
				}

				// シェイプの変更
				SetShapeName(MonoSingleton<UserData>.instance.ShapeName);
				SetShape();
				SetSkinTex();

				// Clearing the DRARIREN slot makes later calls skip this rebuild.
				savePartsInfo(BattleConst.eEditPartsType.DRARIREN, new PartsInfo(0, 0, "NULL"));

				//ユーザデータ更新有効の場合のみ更新する
				if (!m_DisableUpdateUserData) {
					MonoSingleton<UserData>.instance.SetEditPartsId(BattleConst.eEditPartsType.DRARIREN, 0, 0); // プロレス衣装に関連するユーザーデータの削除
				}
				// Saved at once, so removal of the outfit persists even if applying the new part
				// fails later.
				MonoSingleton<UserData>.instance.Save();
			}

			// getPartsSaveData chooses the folder from the part's category.
			PartsSaveData saveData2 = getPartsSaveData(partsId);
			PartsInfo info2 = new PartsInfo(partsId, colorNum, MonoSingleton<EditPartsInfo>.instance.GetData(partsId).FileName);
			setEditParts(saveData2, info2);

			// シェイプの変更
			SetShapeName(MonoSingleton<UserData>.instance.ShapeName);
			// Shape and skin textures are re-applied because setEditParts may have replaced the
			// bust or leg node, which resets bone scales and materials.
			SetShape();
			SetSkinTex();
		}

		// 保存
		MonoSingleton<UserData>.instance.Save();

		// Reset to -1, so elbow and knee updates made outside this call use the normal colour
		// rule.
		m_SetFileId = -1;
	}

	//--------------------------------------------------------
	/// <summary>
	/// セーブデータからパーツセット
	/// </summary>
	/// <param name="json">json</param>
	/// <param name="shapeName">シェイプ名</param>
	public void SetEditPartsSaveData(string json, string shapeName) {
		// Expects JSON with PartsId and ColorNum arrays of at least 17 entries.
		EditPartsIdInfo idInfo = JsonMapper.ToObject<EditPartsIdInfo>(json);
		// Ids and colours are committed before any part is built. Setters that check other slots,
		// such as the mask test in the hair and head setters, therefore see the saved values
		// whatever the build order.
		for(int i = 0 ; i < 17 ; i++){
			m_EditPartsId[i] = idInfo.PartsId[i];
			m_EditPartsColorNum[i] = idInfo.ColorNum[i];
		}

		// プロレスパーツの判別
		if(idInfo.PartsId[(int)BattleConst.eEditPartsType.DRARIREN] != 0) {
			// Held so that the elbow and knee setters apply colour 0 to the outfit's layered
			// sleeves and knees.
			m_SetFileId = idInfo.PartsId[(int)BattleConst.eEditPartsType.DRARIREN]; // プロレス
			// Builds the outfit from its set file through the temporary record.
			SetEditParts(MonoSingleton<EditPartsInfo>.instance.GetData(idInfo.PartsId[(int)BattleConst.eEditPartsType.DRARIREN]).FileName);
			savePartsInfo(BattleConst.eEditPartsType.DRARIREN, new PartsInfo(idInfo.PartsId[(int)BattleConst.eEditPartsType.DRARIREN], 0, MonoSingleton<EditPartsInfo>.instance.GetData(idInfo.PartsId[(int)BattleConst.eEditPartsType.DRARIREN]).FileName));

			// For a DRARIREN outfit the other slots are only recorded, not built, so they can be
			// rebuilt when the outfit is removed.
			for(int i = 0 ; i < 17 ; i++){
				if(idInfo.PartsId[i] != 0) {
					PartsInfo info = new PartsInfo(idInfo.PartsId[i], idInfo.ColorNum[i], MonoSingleton<EditPartsInfo>.instance.GetData(idInfo.PartsId[i]).FileName);
					savePartsInfo((BattleConst.eEditPartsType)i, info);
				}
				else {
					PartsInfo info = new PartsInfo(0, 0, "NULL");
					savePartsInfo((BattleConst.eEditPartsType)i, info);
				}
			}
		}
		else {
			// A previous set's skin colour override must not tint parts loaded from save data.
			this.SetSkinInfoEnable(false);
			// Slots are built in index order. m_SetFileId follows the part being built, so the
			// DRARIREN colour check sees each part's own category.
			for(int i = 0 ; i < 17 ; i++){
				if(idInfo.PartsId[i] != 0) {
					m_SetFileId = idInfo.PartsId[i];
					PartsSaveData saveData = getPartsSaveData(idInfo.PartsId[i]);
					PartsInfo info = new PartsInfo(idInfo.PartsId[i], idInfo.ColorNum[i], MonoSingleton<EditPartsInfo>.instance.GetData(idInfo.PartsId[i]).FileName);
					setEditParts(saveData, info);
				}
				else {
					m_EditPartsId[i] = 0;
					m_EditPartsColorNum[i] = 0;
					m_EditPartsFilename[i] = "NULL";
				}
			}
			// シェイプの変更
			SetShapeName(shapeName);
			SetShape();
			SetSkinTex();
		}

		// Saved whichever branch ran, and every call saves.
		MonoSingleton<UserData>.instance.Save();

		// Reset to -1 so later elbow and knee updates do not see this load's id.
		m_SetFileId = -1;

	}

	//--------------------------------------------------------
	/// <summary>
	/// 編集データの取得
	/// </summary>
	public string GetEditPartsSaveData() {
		// Produces plain LitJson output, such as {"PartsId":[...],"ColorNum":[...]} with 17
		// entries each.
		EditPartsIdInfo idInfo = new EditPartsIdInfo();
		idInfo.PartsId = new int[17];
		idInfo.ColorNum = new int[17];
		for(int i = 0 ; i < 17 ; i++){
			// The id is looked up from the committed filename, not read from m_EditPartsId.
			idInfo.PartsId[i] = MonoSingleton<EditPartsInfo>.instance.GetId(m_EditPartsFilename[i]);
			idInfo.ColorNum[i] = m_EditPartsColorNum[i];
		}
		string json = LitJson.JsonMapper.ToJson(idInfo);
		return json;
	}
	//--------------------------------------------------------
	/// <summary>
	/// 編集データの取得(拡張)
	/// </summary>
	public string GetEditPartsSaveDataEx() {
		// Same 17 ids and colours as GetEditPartsSaveData, built by hand.
		EditPartsIdInfo idInfo = new EditPartsIdInfo();
		idInfo.PartsId = new int[17];
		idInfo.ColorNum = new int[17];
		for (int i = 0; i < 17; i++) {
			idInfo.PartsId[i] = MonoSingleton<EditPartsInfo>.instance.GetId(m_EditPartsFilename[i]);
			idInfo.ColorNum[i] = m_EditPartsColorNum[i];
		}
		string json = "{";
		// Each key quote is written as a backslash followed by a quote. For example, the output is
		// {\"PartsId\":[12,0,...],\"ColorNum\":[1,0,...]}, with no spaces.
		json += "\\\"PartsId\\\":[";
		for (int i = 0; i < 17; i++) {
			json += idInfo.PartsId[i].ToString();
			// A comma is written after every value except the 17th.
			if (i + 1 < 17) {
				json += ",";
			}
		}
		json += "],";
		json += "\\\"ColorNum\\\":[";
		for (int i = 0; i < 17; i++) {
			json += idInfo.ColorNum[i].ToString();
			if (i + 1 < 17) {
				json += ",";
			}
		}
		json += "]";
		json += "}";

		return json;
	}

	//--------------------------------------------------------
	/// <summary>
	/// 編集データのノイズ部分の修正
	/// </summary>
	public void ClearNoUseEditPartsName() {
		// Only the filename and colour are cleared. The ACCE_FOOT entry of m_EditPartsId keeps its
		// value.
		m_EditPartsFilename[(int)BattleConst.eEditPartsType.ACCE_FOOT] = "NULL";
		m_EditPartsColorNum[(int)BattleConst.eEditPartsType.ACCE_FOOT] = 0;
	}

	//--------------------------------------------------------
	/// <summary>
	/// セット用のEditPartsSetInfoを取得
	/// </summary>
	/// <param name="filename">filename</param>
	private EditPartsSetInfo GetEditPartsSetInfo(string filename) {
		// Set files are read from this folder. The same folder holds DRARIREN part files, as
		// getPartsSaveData(int) shows.
		string path = "Data/EditPartsSetData/";
		// The loaded asset is cast to TextAsset and its text is parsed.
		TextAsset bytes = (TextAsset)MonoSingleton<GameDataMan>.instance.LoadTextAsset(path + filename);
		EditPartsSetInfo setInfo = JsonMapper.ToObject<EditPartsSetInfo>(bytes.text);
		return setInfo;
	}
	//--------------------------------------------------------
	/// <summary>
	/// 必要なパーツのPartsSaveDataを取得
	/// </summary>
	/// <param name="partsId">パーツID</param>
	private PartsSaveData getPartsSaveData(int partsId) {
		// 格納先の選定
		string path = string.Empty;
		// A DRARIREN id names a set file, so its data comes from the set folder. All other
		// categories come from the part folder.
		if(MonoSingleton<EditPartsInfo>.instance.GetData(partsId).Category == (int)BattleConst.eEditPartsCategory.DRARIREN) {
			path = "Data/EditPartsSetData/";
		} else {
			path = "Data/EditPartsData/";
		}
		// The path is the folder plus the part's registered filename.
		TextAsset bytes = (TextAsset)MonoSingleton<GameDataMan>.instance.LoadTextAsset(path + MonoSingleton<EditPartsInfo>.instance.GetData(partsId).FileName);
		PartsSaveData saveData = JsonMapper.ToObject<PartsSaveData>( bytes.text );
		return saveData;
	}
	//--------------------------------------------------------
	/// <summary>
	/// 必要なパーツのPartsSaveDataを取得
	/// </summary>
	/// <param name="filename">filename</param>
	private PartsSaveData getPartsSaveData(string filename) {
		// This overload always reads the part folder. The temporary branches use it with filenames
		// from the temporary record.
		string path = "Data/EditPartsData/";
		TextAsset bytes = (TextAsset)MonoSingleton<GameDataMan>.instance.LoadTextAsset(path + filename);
		PartsSaveData saveData = JsonMapper.ToObject<PartsSaveData>( bytes.text );
		return saveData;
	}


	//--------------------------------------------------------
	/// <summary>
	/// パーツをセット
	/// </summary>
	/// <param name="data">PartsSaveData</param>
	/// <param name="info">PartsInfo</param>
	private void setEditParts(PartsSaveData data, PartsInfo info) {
		// アクセがヘッド、胴体、足いずれかに付ている為、先に付けて上書きさせる
		setEditPartsHair(data, info);
		// Each setter returns at once when its section is missing, so one PartsSaveData can change
		// several sections in a single pass.
		setEditPartsHead(data, info);
		setEditPartsMask(data, info);
		setEditPartsHige(data, info);
		setEditPartsPaint(data, info);
		setEditPartsBust(data, info);
		setEditPartsElbow(data, info);
		setEditPartsLeg(data, info);
		setEditPartsKnee(data, info);
		setEditPartsSkin(data, info);
		setEditPartsAcce(data, info);
		// The belt is re-parented last, because the bust setter may have replaced the node that
		// holds the "spine" bone.
		setEditPartsChampoinBelt();
	}

	//--------------------------------------------------------
	/// <summary>
	/// setEditPartsHair
	/// </summary>
	/// <param name="partsSaveData">PartsSaveData</param>
	/// <param name="info">編集パーツ情報</param>
	private void setEditPartsHair(PartsSaveData partsSaveData, PartsInfo info) {
		// Data with no hair section leaves hair untouched.
		if(partsSaveData.hair == null) {
			return;
		}

		// 保存確認
		int setpartsId = info.PartsId;
		// Committed path: a MASK id other than 0 or 233 hides the hair. The hair is still recorded
		// so it returns when the mask is removed.
		if(setpartsId != -1) {
			//mask合成で隠していたらかぶせないように
			if (m_EditPartsId[(int)BattleConst.eEditPartsType.MASK] != 0 && m_EditPartsId[(int)BattleConst.eEditPartsType.MASK] != 233) {	// mask
				savePartsInfo(BattleConst.eEditPartsType.HAIR, info);
				return;
			}
		}
		else {
			//mask合成で隠していたらかぶせないように
			if (m_EditPartsTempFilename[(int)BattleConst.eEditPartsType.MASK] != "NULL" && m_EditPartsTempFilename[(int)BattleConst.eEditPartsType.MASK] != "up000_000_mask") {	// mask
				// Temporary path: a masked set returns without recording the hair at all.
				return;
			}
		}

		GameObject prefab = null;
		// A model name of "none" leaves prefab null, and SetParts then removes any existing hair
		// node.
		if(partsSaveData.hair.model_name != "none") {
			// The prefab is prepared with setMaterial before SetParts attaches it.
			prefab = MonoSingleton<GameDataMan>.instance.LoadInstanceModelOrigin("Parts/hair/" + partsSaveData.hair.model_name);
			setMaterial(prefab, partsSaveData.hair.is_bone4);
		}

		// パーツを使用してる全パーツの色設定
		SetParts(BattleConst.ePartsNode.HAIR, prefab);
		if(partsSaveData.hair.model_name != "none") {
			SkinnedMeshRenderer[] hair_mesh_list = m_PartsNode[(int)BattleConst.ePartsNode.HAIR].GetComponentsInChildren<SkinnedMeshRenderer>();
			MeshRenderer[] hair_meshrender_list = m_PartsNode[(int)BattleConst.ePartsNode.HAIR].GetComponentsInChildren<MeshRenderer>(true);
			// Hair colour layer n goes to _Color(n+1) on every hair material, using colour
			// variation 0. For example, two layers set _Color1 and _Color2.
			int cnt = partsSaveData.hair.hair.GetColorLayerCount();
			for(int color_layer = 0; color_layer < cnt; color_layer++) {
				Color setColor = partsSaveData.hair.hair.GetColor(0, color_layer);
				for(int i = 0; i < hair_mesh_list.Length; i++) {
					Material[] mats = hair_mesh_list[i].materials;
					for(int j = 0; j < mats.Length; j++) {
						mats[j].SetColor("_Color" + (color_layer + 1), setColor);
					}
				}
				for (int i = 0; i < hair_meshrender_list.Length; i++) {
					Material[] mats = hair_meshrender_list[i].materials;
					for (int j = 0; j < mats.Length; j++) {
						mats[j].SetColor("_Color" + (color_layer + 1), setColor);
					}
				}
			}
		}
		// パーツを使用してる全パーツの色設定
		if( m_PartsNode[(int)BattleConst.ePartsNode.HEAD] != null ) {
			// The head materials take the hair2 colours at _Color(n+2) together with the hair
			// texture, so hair colour is also shown on the head's own mesh.
			Texture hairTex = (Texture)MonoSingleton<GameDataMan>.instance.LoadModelTexture("Textures/" + partsSaveData.hair.hair2.texture_name);
			SkinnedMeshRenderer[] body_mesh_list = m_PartsNode[1].GetComponentsInChildren<SkinnedMeshRenderer>();
			MeshRenderer[] body_meshrender_list = m_PartsNode[1].GetComponentsInChildren<MeshRenderer>(true);
			int cnt = partsSaveData.hair.hair2.GetColorLayerCount();
			for(int color_layer = 0; color_layer < cnt; color_layer++) {
				Color setColor = partsSaveData.hair.hair2.GetColor(0, color_layer);
				for(int i = 0; i < body_mesh_list.Length; i++) {
					Material[] mats = body_mesh_list[i].materials;
					for(int j = 0; j < mats.Length; j++) {
						mats[j].SetColor("_Color" + (color_layer + 2), setColor);
						mats[j].SetTexture("_HairTex", hairTex);
					}
				}
			}

			// Mesh renderers get at most two layers, _Color2 and _Color3, while skinned renderers
			// get all of them. For example, 3 layers write _Color2 to _Color4 on skinned renderers
			// but only _Color2 and _Color3 on mesh renderers.
			cnt = (cnt >= 3) ? 2 : cnt;
			for (int color_layer = 0; color_layer < cnt; color_layer++) {
				Color setColor = partsSaveData.hair.hair2.GetColor(0, color_layer);
				for (int i = 0; i < body_meshrender_list.Length; i++) {
					Material[] mats = body_meshrender_list[i].materials;
					for (int j = 0; j < mats.Length; j++) {
						// Materials whose name contains "acce_" are skipped, so accessory colours
						// on the head are not overwritten.
						if (!mats[j].name.Contains("acce_")) {
							mats[j].SetColor("_Color" + (color_layer + 2), setColor);
							mats[j].SetTexture("_HairTex", hairTex);
						}
					}
				}
			}
		}
		//アクセサリがある場合読み込む
		if (setpartsId != -1) {
			// Extra hair accessories use m_Accessory2 group 0 and are built only on the committed
			// path.
			int ATOMU = 0;
			int accCategory = 0;
			// Objects from the previous hair's list are destroyed before the new list is built.
			if(m_Accessory2[ATOMU] != null) {
				for(int j = 0; j < m_Accessory2[ATOMU].Length; j++) {
					Destroy(m_Accessory2[ATOMU][j]);
				}
				m_Accessory2[ATOMU] = null;
			}
			// A missing or empty acce2 list leaves the group null.
			int accListCnt = (partsSaveData.acce2 != null) ? partsSaveData.acce2.Length : 0;
			if(accListCnt >= 1) {
				m_Accessory2[ATOMU] = new GameObject[accListCnt];
				for(int j = 0; j < accListCnt; j++) {
					// Each accessory is placed under the bone named by parent_name, searched
					// across the head, bust and leg nodes, with transform values from variation 0.
					m_Accessory2[ATOMU][j] = MonoSingleton<GameDataMan>.instance.LoadInstanceModelOrigin("Acce/" + partsSaveData.acce2[j].model_name);
					m_Accessory2[ATOMU][j].transform.parent			= GetAllNode(partsSaveData.acce2[j].parent_name);
					m_Accessory2[ATOMU][j].transform.localPosition	= partsSaveData.acce2[j].GetPosition(0);
					m_Accessory2[ATOMU][j].transform.localRotation	= Quaternion.Euler(partsSaveData.acce2[j].GetRotation(0));
					m_Accessory2[ATOMU][j].transform.localScale		= partsSaveData.acce2[j].GetScale(0);

					Texture mainTex = (Texture)MonoSingleton<GameDataMan>.instance.LoadModelTexture("Textures/" + partsSaveData.acce2[j].material.main_texture_name);
					Texture layerTex = (Texture)MonoSingleton<GameDataMan>.instance.LoadModelTexture("Textures/" + partsSaveData.acce2[j].material.layer_texture_name);
					MeshRenderer[] rendererList2 = m_Accessory2[ATOMU][j].GetComponentsInChildren<MeshRenderer>(true);
					if(rendererList2 != null) {
						for(int k = 0; k < rendererList2.Length; k++) {
							Material[] mats = rendererList2[k].materials;
							for(int l = 0; l < mats.Length; l++) {
								// Each material's shader is replaced by the one Shader.Find
								// returns for the same name.
								mats[l].shader  = Shader.Find(mats[l].shader.name);
							}
						}
					}
					for(int color_layer = 0; color_layer < partsSaveData.acce2[j].material.GetColorLayerCount(); color_layer++) {
						// accCategory is 0 here, so hair accessories always use colour variation
						// 0.
						Color setColor = partsSaveData.acce2[j].material.GetColor(accCategory, color_layer);
						for(int k = 0; k < rendererList2.Length; k++) {
							Material[] mats = rendererList2[k].materials;
							for(int l = 0; l < mats.Length; l++) {
								if(mats[l].name.Contains("acce_")) {
									mats[l].SetColor("_Color" + (color_layer + 1), setColor);
									mats[l].SetTexture("_MainTex", mainTex);
									mats[l].SetTexture("_SubTex", layerTex);
								}
							}
						}
					}
				}
			}
		}
		// Spring bones are built on the new hair prefab from its flex file. buildSpringBones
		// returns at once for a null, empty or "none" flex name.
		buildSpringBones(prefab, partsSaveData.hair.flex_name);
		// 保存
		if(setpartsId != -1) {
			// Saved after the accessories, so a re-entrant call from the head setter reads the
			// current slot.
			savePartsInfo(BattleConst.eEditPartsType.HAIR, info);
		}
		else {
			savePartsInfoTemp(BattleConst.eEditPartsType.HAIR, info);
		}
	}

	//--------------------------------------------------------
	/// <summary>
	/// setEditPartsHead
	/// </summary>
	/// <param name="partsSaveData">PartsSaveData</param>
	/// <param name="info">編集パーツ情報</param>
	private void setEditPartsHead(PartsSaveData partsSaveData, PartsInfo info) {
		// Data with no head section leaves the head untouched.
		if(partsSaveData.head == null) {
			return;
		}

		// 保存確認
		int setpartsId = info.PartsId;

		//表情用のパラメータを設定
		this.setMoveFaceBoneParam(partsSaveData.head.mimic_name);

		// The expression file is loaded before the mask check, so the mimic data follows the head
		// part even while a mask hides it.
		if(setpartsId != -1) {
			//mask合成で隠していたらかぶせないように
			if (m_EditPartsId[(int)BattleConst.eEditPartsType.MASK] != 0 && m_EditPartsId[(int)BattleConst.eEditPartsType.MASK] != 233) {
				savePartsInfo(BattleConst.eEditPartsType.HEAD, info);
				return;
			}
		}
		else {
			//mask合成で隠していたらかぶせないように
			if (m_EditPartsTempFilename[(int)BattleConst.eEditPartsType.MASK] != "NULL" && m_EditPartsTempFilename[(int)BattleConst.eEditPartsType.MASK] != "up000_000_mask") {
				return;
			}
		}

		//既に付いているアクセを削除する
		if (m_Accessory[0] != null) {
			for (int j = 0; j < m_Accessory[0].Length; j++) {
				Destroy(m_Accessory[0][j]);
			}
			m_Accessory[0] = null;
		}

		// The head model is loaded unconditionally. There is no "none" case here.
		GameObject prefab = MonoSingleton<GameDataMan>.instance.LoadInstanceModelOrigin("Parts/head/" + partsSaveData.head.model_name);

		// SetParts destroys the old head node. Group 0 was cleared just above, so it holds no
		// destroyed accessories.
		SetParts(BattleConst.ePartsNode.HEAD, prefab);

		// Unlike the hair setter, setMaterial runs after the prefab is attached.
		setMaterial(prefab, partsSaveData.head.is_bone4);

		Texture skinTex = (Texture)MonoSingleton<GameDataMan>.instance.LoadModelTexture("Textures/" + partsSaveData.head.main_texture_name);

		// Skinned renderers get the skin texture only on materials whose name contains "skin_".
		// Mesh renderers get it on every material.
		SkinnedMeshRenderer[] mesh_list = m_PartsNode[1].GetComponentsInChildren<SkinnedMeshRenderer>();
		MeshRenderer[] mesh_list2 = m_PartsNode[1].GetComponentsInChildren<MeshRenderer>(true);
		for(int i = 0 ; i < mesh_list.Length ; i++){
			Material[] mats = mesh_list[i].materials;
			for(int j = 0 ; j < mats.Length ; j++){
				if(mats[j].name.Contains("skin_")){
					mats[j].SetTexture("_MainTex", skinTex);
				}
			}
		}
		for(int i = 0 ; i < mesh_list2.Length ; i++){
			Material[] mats = mesh_list2[i].materials;
			for(int j = 0 ; j < mats.Length ; j++){
				mats[j].SetTexture("_MainTex", skinTex);
			}
		}

		// 髪を付け直す
		PartsSaveData hairsaveData = null;
		// The new head has fresh materials that no longer carry the hair colours, so the hair is
		// re-applied from whichever record is active.
		if(setpartsId != -1) {
			if(m_EditPartsId[(int)BattleConst.eEditPartsType.HAIR] != 0) {
				hairsaveData = getPartsSaveData(m_EditPartsId[(int)BattleConst.eEditPartsType.HAIR]); // 髪
				setEditPartsHair(hairsaveData, getPartsInfo(BattleConst.eEditPartsType.HAIR));
			}
		}
		else {
			if(m_EditPartsTempFilename[(int)BattleConst.eEditPartsType.HAIR] != "NULL") {
				hairsaveData = getPartsSaveData(m_EditPartsTempFilename[(int)BattleConst.eEditPartsType.HAIR]); // 髪
				setEditPartsHair(hairsaveData, getPartsInfoTemp(BattleConst.eEditPartsType.HAIR));
			}
		}

		// パーツを使用してる全パーツの色設定
		if(m_PartsNode[1] != null && hairsaveData != null) {
			// This second pass writes every hair2 layer to every head material, for both renderer
			// types, with no two-layer cap and no "acce_" filter.
			Texture hairTex = (Texture)MonoSingleton<GameDataMan>.instance.LoadModelTexture("Textures/" + hairsaveData.hair.hair2.texture_name);
			SkinnedMeshRenderer[] mesh_body_list = m_PartsNode[1].GetComponentsInChildren<SkinnedMeshRenderer>();
			MeshRenderer[] meshrender_body_list = m_PartsNode[1].GetComponentsInChildren<MeshRenderer>(true);
			int cnt = hairsaveData.hair.hair2.GetColorLayerCount();
			for(int color_layer = 0; color_layer < cnt; color_layer++) {
				Color setColor = hairsaveData.hair.hair2.GetColor(0, color_layer);
				for(int i = 0; i < mesh_body_list.Length; i++) {
					Material[] mats = mesh_body_list[i].materials;
					for(int j = 0; j < mats.Length; j++) {
						mats[j].SetColor("_Color" + (color_layer + 2), setColor);
						mats[j].SetTexture("_HairTex", hairTex);
					}
				}
				for(int i = 0; i < meshrender_body_list.Length; i++) {
					Material[] mats = meshrender_body_list[i].materials;
					for(int j = 0; j < mats.Length; j++) {
						mats[j].SetColor("_Color" + (color_layer + 2), setColor);
						mats[j].SetTexture("_HairTex", hairTex);
					}
				}
			}
		}
		// Head accessories, beard, paint and skin all write onto head materials, so each is
		// re-applied in that order after the head is replaced.
		if (setpartsId != -1) {
			// Each re-applied slot reloads its part data from disk.
			if(m_EditPartsId[(int)BattleConst.eEditPartsType.ACCE_HEAD] != 0) {
				PartsSaveData headSaveData = getPartsSaveData(m_EditPartsId[(int)BattleConst.eEditPartsType.ACCE_HEAD]);// 頭付き
				setEditPartsAcce(headSaveData, getPartsInfo(BattleConst.eEditPartsType.ACCE_HEAD));
			}
			if(m_EditPartsId[(int)BattleConst.eEditPartsType.HIGE] != 0) {
				PartsSaveData headSaveData = getPartsSaveData(m_EditPartsId[(int)BattleConst.eEditPartsType.HIGE]);// 頭付き
				setEditPartsHige(headSaveData, getPartsInfo(BattleConst.eEditPartsType.HIGE));
			}
			// 体のペイントが頭にも重なるようにする。体と顔で別々ににつけてしまっているので・・
			if(m_EditPartsId[(int)BattleConst.eEditPartsType.PAINT] != 0) {
				PartsSaveData headSaveData = getPartsSaveData(m_EditPartsId[(int)BattleConst.eEditPartsType.PAINT]); // 頭付き
				setEditPartsPaint(headSaveData, getPartsInfo(BattleConst.eEditPartsType.PAINT));
			}
			if(m_EditPartsId[(int)BattleConst.eEditPartsType.SKIN] != 0) {
				PartsSaveData headSaveData = getPartsSaveData(m_EditPartsId[(int)BattleConst.eEditPartsType.SKIN]); // 頭付き
				setEditPartsSkin(headSaveData, getPartsInfo(BattleConst.eEditPartsType.SKIN));
			}
			// 保存
			savePartsInfo(BattleConst.eEditPartsType.HEAD, info);
		}
		else {
			// The temporary branch re-applies the same parts from the temporary filenames and
			// records the head only in the temporary record.
			if(m_EditPartsTempFilename[(int)BattleConst.eEditPartsType.ACCE_HEAD] != "NULL") {
				PartsSaveData headSaveData = getPartsSaveData(m_EditPartsTempFilename[(int)BattleConst.eEditPartsType.ACCE_HEAD]); // 頭付き
				setEditPartsAcce(headSaveData, getPartsInfoTemp(BattleConst.eEditPartsType.ACCE_HEAD));
			}
			if(m_EditPartsTempFilename[(int)BattleConst.eEditPartsType.HIGE] != "NULL") {
				PartsSaveData headSaveData = getPartsSaveData(m_EditPartsTempFilename[(int)BattleConst.eEditPartsType.HIGE]); // 頭付き
				setEditPartsHige(headSaveData, getPartsInfoTemp(BattleConst.eEditPartsType.HIGE));
			}
			if(m_EditPartsTempFilename[(int)BattleConst.eEditPartsType.PAINT] != "NULL") {
				PartsSaveData headSaveData = getPartsSaveData(m_EditPartsTempFilename[(int)BattleConst.eEditPartsType.PAINT]); // 頭付き
				setEditPartsPaint(headSaveData, getPartsInfoTemp(BattleConst.eEditPartsType.PAINT));
			}
			if(m_EditPartsTempFilename[(int)BattleConst.eEditPartsType.SKIN] != "NULL") {
				PartsSaveData headSaveData = getPartsSaveData(m_EditPartsTempFilename[(int)BattleConst.eEditPartsType.SKIN]); // 頭付き
				setEditPartsSkin(headSaveData, getPartsInfoTemp(BattleConst.eEditPartsType.SKIN));
			}
			// 保存
			savePartsInfoTemp(BattleConst.eEditPartsType.HEAD, info);
		}

	}
	//--------------------------------------------------------
	/// <summary>
	/// setEditPartsMask
	/// </summary>
	/// <param name="partsSaveData">PartsSaveData</param>
	/// <param name="info">編集パーツ情報</param>
	private void setEditPartsMask(PartsSaveData partsSaveData, PartsInfo info) {
		// Data with no mask section leaves the mask untouched.
		if (partsSaveData.mask == null) {
			return;
		}

		// 保存確認
		int setpartsId = info.PartsId;

		// Head accessories hang from the old head node, so group 0 is destroyed before the head
		// node changes.
		if (m_Accessory[0] != null) {
			for (int j = 0; j < m_Accessory[0].Length; j++) {
				Destroy(m_Accessory[0][j]);
			}
			m_Accessory[0] = null;
		}

		// マスクなしは例外処理として初期状態に戻す
		if(partsSaveData.mask.model_name == "none") {
			// Choosing "none" removes the mask. The slot is cleared first, so the head setter's
			// mask check passes and the head is rebuilt from its slot.
			if (setpartsId != -1) {
				// The committed record gets id 0.
				savePartsInfo(BattleConst.eEditPartsType.MASK, new PartsInfo(0, 0, "NULL"));
				if (m_EditPartsId[(int)BattleConst.eEditPartsType.HEAD] != 0) {	// Head
					PartsSaveData HeadsaveData = getPartsSaveData( m_EditPartsId[(int)BattleConst.eEditPartsType.HEAD]); // Head
					setEditPartsHead(HeadsaveData, getPartsInfo(BattleConst.eEditPartsType.HEAD));
				}
			}
			else {
				// The temporary record gets filename "NULL", which is what the temporary mask
				// checks test for.
				savePartsInfoTemp(BattleConst.eEditPartsType.MASK, new PartsInfo(-1, 0, "NULL"));
				if (m_EditPartsTempFilename[(int)BattleConst.eEditPartsType.HEAD] != "NULL") {	// Head
					PartsSaveData HeadsaveData = getPartsSaveData(m_EditPartsTempFilename[(int)BattleConst.eEditPartsType.HEAD]); // Head
					setEditPartsHead(HeadsaveData, getPartsInfoTemp(BattleConst.eEditPartsType.HEAD));
				}

			}
		}
		// マスクありの工程
		else {
			// hair非表示(!always_visible)なら隠す
			if(m_PartsNode[(int)BattleConst.ePartsNode.HAIR] != null) {
				// Hair stays only when this same data carries a hair section with always_visible
				// set. Otherwise the hair node is removed.
				if(partsSaveData.hair == null || !partsSaveData.hair.always_visible) {
					SetParts(BattleConst.ePartsNode.HAIR, null);
				}
			}
			// The second hair node is always removed under a mask.
			if(m_PartsNode[(int)BattleConst.ePartsNode.HAIR_2] != null) {
				SetParts(BattleConst.ePartsNode.HAIR_2, null);
			}
			// The mask model replaces the head node itself and is loaded from the head folder.
			GameObject prefab = MonoSingleton<GameDataMan>.instance.LoadInstanceModelOrigin("Parts/head/" + partsSaveData.mask.model_name);

			SetParts(BattleConst.ePartsNode.HEAD, prefab);
			// Masks always use two-bone skin quality.
			setMaterial(prefab, false);

			// Mask colouring is skipped when the section carries no material data.
			if(partsSaveData.mask.mask != null) {

				Texture mainTex = (Texture)MonoSingleton<GameDataMan>.instance.LoadModelTexture("Textures/" + partsSaveData.mask.mask.main_texture_name);
				Texture layerTex = (Texture)MonoSingleton<GameDataMan>.instance.LoadModelTexture("Textures/" + partsSaveData.mask.mask.layer_texture_name);

				SkinnedMeshRenderer[] mesh_list = m_PartsNode[1].GetComponentsInChildren<SkinnedMeshRenderer>();
				MeshRenderer[] meshrender_list = m_PartsNode[1].GetComponentsInChildren<MeshRenderer>(true);
				int cnt = partsSaveData.mask.mask.GetColorLayerCount();
				for(int color_layer = 0; color_layer < cnt; color_layer++) {
					// The mask uses the chosen colour variation. Only materials named "head_mask_"
					// change, so skin materials inside the mask model keep their values.
					Color setColor = partsSaveData.mask.mask.GetColor(info.ColorNum, color_layer);
					for(int i = 0; i < mesh_list.Length; i++) {
						Material[] mats = mesh_list[i].materials;
						for(int j = 0; j < mats.Length; j++) {
							// Each mask layer n sets _Color(n+1) and the main and layer textures
							// on matching materials.
							if (mats[j].name.Contains("head_mask_")) {
								mats[j].SetColor("_Color" + (color_layer + 1), setColor);
								mats[j].SetTexture("_MainTex", mainTex);
								mats[j].SetTexture("_SubTex", layerTex);
							}
						}
					}
					for(int i = 0; i < meshrender_list.Length; i++) {
						Material[] mats = meshrender_list[i].materials;
						for(int j = 0; j < mats.Length; j++) {
							if(mats[j].name.Contains("head_mask_")) {
								mats[j].SetColor("_Color" + (color_layer + 1), setColor);
								mats[j].SetTexture("_MainTex", mainTex);
								mats[j].SetTexture("_SubTex", layerTex);
							}
						}
					}
				}
			}

			// ヘッドの肌テクスチャを適用
			PartsSaveData head_saveData = null;
			// The skin texture of the current head part is copied onto the mask's "head_skin_"
			// materials, so any exposed skin matches that head.
			if(setpartsId != -1) {
				if (m_EditPartsId[(int)BattleConst.eEditPartsType.HEAD] != 0) {	// Head
					head_saveData = getPartsSaveData(m_EditPartsId[(int)BattleConst.eEditPartsType.HEAD]); // Head
				}
			}
			else {
				if(m_EditPartsTempFilename[(int)BattleConst.eEditPartsType.HEAD] != "NULL") {
					head_saveData = getPartsSaveData(m_EditPartsTempFilename[(int)BattleConst.eEditPartsType.HEAD]); // Head
				}
			}
			// Without a recorded head part, the mask's skin materials keep the texture from the
			// prefab.
			if(head_saveData != null) {
				// Only the head part's main texture is read here. Its colours are not applied.
				Texture skinTex = (Texture)MonoSingleton<GameDataMan>.instance.LoadModelTexture("Textures/" + head_saveData.head.main_texture_name);
				SkinnedMeshRenderer[] mesh_list = m_PartsNode[1].GetComponentsInChildren<SkinnedMeshRenderer>();
				MeshRenderer[] meshrender_list = m_PartsNode[1].GetComponentsInChildren<MeshRenderer>(true);
				for(int i = 0; i < mesh_list.Length; i++) {
					Material[] mats = mesh_list[i].materials;
					for (int j = 0; j < mats.Length; j++) {
						if (mats[j].name.Contains("head_skin_")) {
							mats[j].SetTexture("_MainTex", skinTex);
						}
					}
				}
				for(int i = 0; i < meshrender_list.Length; i++) {
					Material[] mats = meshrender_list[i].materials;
					for(int j = 0; j < mats.Length; j++) {
						if(mats[j].name.Contains("head_skin_")) {
							mats[j].SetTexture("_MainTex", skinTex);
						}
					}
				}
			}
		}

		// マスクとともに同時着用
		if (setpartsId != -1) {
			// Accessories, paint and skin are re-applied on top of the mask, in that order.
			if(m_EditPartsId[(int)BattleConst.eEditPartsType.ACCE_HEAD] != 0) {
				PartsSaveData headSaveData = getPartsSaveData(m_EditPartsId[(int)BattleConst.eEditPartsType.ACCE_HEAD]); // 頭付き
				setEditPartsAcce(headSaveData, getPartsInfo(BattleConst.eEditPartsType.ACCE_HEAD));
			}
			// 体のペイントが頭にも重なるようにする。体と顔で別々ににつけてしまっているので・・
			if(m_EditPartsId[(int)BattleConst.eEditPartsType.PAINT] != 0) {
				PartsSaveData headSaveData = getPartsSaveData(m_EditPartsId[(int)BattleConst.eEditPartsType.PAINT]); // 頭付き
				setEditPartsPaint(headSaveData, getPartsInfo(BattleConst.eEditPartsType.PAINT));
			}
			if(m_EditPartsId[(int)BattleConst.eEditPartsType.SKIN] != 0) {
				PartsSaveData headSaveData = getPartsSaveData(m_EditPartsId[(int)BattleConst.eEditPartsType.SKIN]); // 頭付き
				setEditPartsSkin(headSaveData, getPartsInfo(BattleConst.eEditPartsType.SKIN));
			}
			// 保存
			savePartsInfo(BattleConst.eEditPartsType.MASK, info);

			// The mask is recorded before the beard is re-applied, so setEditPartsHige sees the
			// new mask id and removes the second hair node.
			if(m_EditPartsId[(int)BattleConst.eEditPartsType.HIGE] != 0) {
				PartsSaveData headSaveData = getPartsSaveData(m_EditPartsId[(int)BattleConst.eEditPartsType.HIGE]); // 頭付き
				setEditPartsHige(headSaveData, getPartsInfo(BattleConst.eEditPartsType.HIGE));
			}
		}
		else {
			// The temporary branch follows the same order: accessory, paint, skin, record the
			// mask, then the beard.
			if(m_EditPartsTempFilename[(int)BattleConst.eEditPartsType.ACCE_HEAD] != "NULL") {
				PartsSaveData headSaveData = getPartsSaveData(m_EditPartsTempFilename[(int)BattleConst.eEditPartsType.ACCE_HEAD]); // 頭付き
				setEditPartsAcce(headSaveData, getPartsInfoTemp(BattleConst.eEditPartsType.ACCE_HEAD));
			}
			// 体のペイントが頭にも重なるようにする。体と顔で別々ににつけてしまっているので・・
			if(m_EditPartsTempFilename[(int)BattleConst.eEditPartsType.PAINT] != "NULL") {
				PartsSaveData headSaveData = getPartsSaveData(m_EditPartsTempFilename[(int)BattleConst.eEditPartsType.PAINT]); // 頭付き
				setEditPartsPaint(headSaveData, getPartsInfoTemp(BattleConst.eEditPartsType.PAINT));
			}
			if(m_EditPartsTempFilename[(int)BattleConst.eEditPartsType.SKIN] != "NULL") {
				PartsSaveData headSaveData = getPartsSaveData(m_EditPartsTempFilename[(int)BattleConst.eEditPartsType.SKIN]); // 頭付き
				setEditPartsSkin(headSaveData, getPartsInfoTemp(BattleConst.eEditPartsType.SKIN));
			}
			// 保存
			savePartsInfoTemp(BattleConst.eEditPartsType.MASK, info);

			// ヒゲ(パーツの2)
			if(m_EditPartsTempFilename[(int)BattleConst.eEditPartsType.HIGE] != "NULL") {
				PartsSaveData headSaveData = getPartsSaveData(m_EditPartsTempFilename[(int)BattleConst.eEditPartsType.HIGE]); // 頭付き
				setEditPartsHige(headSaveData, getPartsInfoTemp(BattleConst.eEditPartsType.HIGE));
			}
		}
	}

	//--------------------------------------------------------
	/// <summary>
	/// setEditPartsHige
	/// </summary>
	/// <param name="partsSaveData">PartsSaveData</param>
	/// <param name="info">編集パーツ情報</param>
	private void setEditPartsHige(PartsSaveData partsSaveData, PartsInfo info) {
		// Beard data needs a head node, because it colours the head's skin materials.
		if(partsSaveData.hige == null) {
			return;
		} else if(m_PartsNode[(int)BattleConst.ePartsNode.HEAD] == null) {
			return;
		}

		// 保存確認
		int setpartsId = info.PartsId;

		// 既に付けられているアクセサリーを消す
		if(m_Accessory[1] != null) {
			// Old beard accessories are destroyed and the ACCE_HIGE slot is cleared in the active
			// record.
			for(int j = 0; j < m_Accessory[1].Length; j++) {
				Destroy(m_Accessory[1][j]);
			}
			m_Accessory[1] = null;
			// On the committed path the slot gets id 0. On the temporary path its filename becomes
			// "NULL".
			if(setpartsId != -1) {
				savePartsInfo(BattleConst.eEditPartsType.ACCE_HIGE, new PartsInfo(0, 0, "NULL"));
			}
			else {
				savePartsInfoTemp(BattleConst.eEditPartsType.ACCE_HIGE, new PartsInfo(0, 0, "NULL"));
			}
		}
		// This loop runs exactly once. Each break jumps past the beard model build to the face
		// colouring below.
		do {
			//maskは付けない
			if(setpartsId != -1) {
				//mask合成で隠していたらかぶせないように
				if (m_EditPartsId[(int)BattleConst.eEditPartsType.MASK] != 0 && m_EditPartsId[(int)BattleConst.eEditPartsType.MASK] != 233) {	// mask
					// Committed path: a MASK id other than 0 or 233 removes the second hair node.
					SetParts(BattleConst.ePartsNode.HAIR_2, null);
					break;
				}
			}
			else {
				//mask合成で隠していたらかぶせないように
				if (m_EditPartsTempFilename[(int)BattleConst.eEditPartsType.MASK] != "NULL" && m_EditPartsTempFilename[(int)BattleConst.eEditPartsType.MASK] != "up000_000_mask") {	// mask
					// Temporary path: the node is removed only when the temporary mask is set and
					// this data's own mask section names a real model, that is, not empty, "none"
					// or "NULL".
					if (partsSaveData.mask != null) {
						if (partsSaveData.mask.model_name != string.Empty && partsSaveData.mask.model_name != "none" && partsSaveData.mask.model_name != "NULL") {
							SetParts(BattleConst.ePartsNode.HAIR_2, null);
							break;
						}
					}
				}
			}

			GameObject prefab = null;
			// An empty or null model name leaves prefab null, and SetParts removes the second hair
			// node.
			if(partsSaveData.hige.model_name != null && partsSaveData.hige.model_name != string.Empty) {
				// Beard models are loaded from the hair2 folder.
				prefab = MonoSingleton<GameDataMan>.instance.LoadInstanceModelOrigin("Parts/hair2/" + partsSaveData.hige.model_name);
				setMaterial(prefab, partsSaveData.hige.is_bone4);
			}
			// The second hair node is replaced whether or not a prefab was loaded.
			SetParts(BattleConst.ePartsNode.HAIR_2, prefab);

			// パーツの2は単独でつけることが出来るので、相手が何であれ、着用可能。
			setMoveHigeBoneParam(partsSaveData.hige.mimic_name);

			// パーツを使用してる全パーツの色設定
			if (m_PartsNode[(int)BattleConst.ePartsNode.HAIR_2] != null) {
				// hige2 colour layer n goes to _Color(n+2), with both textures, on every material
				// of the beard model.
				Texture hairTex = (Texture)MonoSingleton<GameDataMan>.instance.LoadModelTexture("Textures/" + partsSaveData.hige.hige2.main_texture_name);
				Texture hairTex2 = (Texture)MonoSingleton<GameDataMan>.instance.LoadModelTexture("Textures/" + partsSaveData.hige.hige2.layer_texture_name);
				SkinnedMeshRenderer[] body_mesh_list = m_PartsNode[(int)BattleConst.ePartsNode.HAIR_2].GetComponentsInChildren<SkinnedMeshRenderer>();
				int cnt = partsSaveData.hige.hige2.GetColorLayerCount();
				for(int color_layer = 0; color_layer < cnt; color_layer++) {
					Color setColor = partsSaveData.hige.hige2.GetColor(0, color_layer);
					for(int i = 0; i < body_mesh_list.Length; i++) {
						Material[] mats = body_mesh_list[i].materials;
						for(int j = 0; j < mats.Length; j++) {
							mats[j].SetColor("_Color" + (color_layer + 2), setColor);
							mats[j].SetTexture("_MainTex", hairTex);
							mats[j].SetTexture("_SubTex", hairTex2);
						}
					}
				}
			}

			// Spring bones follow the beard model's flex file.
			buildSpringBones(prefab, partsSaveData.hige.flex_name);

			// 保存できたら終了
			break;
		}
		while (true) ;

		// 顔の"mesh_head"の色設定、5がhigeの色で、4は恐らく、ひげの影の色だろう
		SkinnedMeshRenderer[] faceSkinMesh = m_PartsNode[(int)BattleConst.ePartsNode.HEAD].GetComponentsInChildren<SkinnedMeshRenderer>();
		// This runs even when a mask skipped the model. The beard colour is painted into the
		// head's own "head_skin_" materials.
		MeshRenderer[] faceMesh = m_PartsNode[(int)BattleConst.ePartsNode.HEAD].GetComponentsInChildren<MeshRenderer>(true);
		// The beard's face texture is loaded from the hige section itself, not from hige2.
		Texture higeTex = (Texture)MonoSingleton<GameDataMan>.instance.LoadModelTexture("Textures/" + partsSaveData.hige.hige.texture_name);
		// Variation 0, layer 0 becomes _Color5.
		Color col = partsSaveData.hige.hige.GetColor(0, 0);
		for(int i = 0; i < faceSkinMesh.Length; i++) {
			Material[] mats = faceSkinMesh[i].materials;
			for (int j = 0; j < mats.Length; j++) {
				if (mats[j].name.Contains("head_skin_")) {
					mats[j].SetColor("_Color5", col);
					mats[j].SetTexture("_HigeTex", higeTex);
				}
			}
		}
		for(int i = 0; i < faceMesh.Length; i++) {
			Material[] mats = faceMesh[i].materials;
			for(int j = 0; j < mats.Length; j++) {
				if(mats[j].name.Contains("head_skin_")) {
					mats[j].SetColor("_Color5", col);
					mats[j].SetTexture("_HigeTex", higeTex);
				}
			}
		}

		// 2色以上なら2色目を影の色にする
		int color_cnt = partsSaveData.hige.hige.GetColorLayerCount();
		// With two or more layers, layer 1 goes to _Color4 and layer 0 stays in _Color5. For
		// example, layers (black, grey) give _Color5 black and _Color4 grey.
		if(color_cnt >= 2) {
			// col2 reads the same layer 0 as col, so _Color5 is rewritten with the same value.
			Color col2 = partsSaveData.hige.hige.GetColor(0, 0);
			Color col1 = partsSaveData.hige.hige.GetColor(0, 1);
			for(int i = 0; i < faceSkinMesh.Length; i++) {
				Material[] mats = faceSkinMesh[i].materials;
				for (int j = 0; j < mats.Length; j++) {
					if (mats[j].name.Contains("head_skin_")) {
						mats[j].SetColor("_Color4", col1);
						mats[j].SetColor("_Color5", col2);
					}
				}
			}
			for(int i = 0; i < faceMesh.Length; i++) {
				Material[] mats = faceMesh[i].materials;
				for(int j = 0; j < mats.Length; j++) {
					if(mats[j].name.Contains("head_skin_")) {
						mats[j].SetColor("_Color4", col1);
						mats[j].SetColor("_Color5", col2);
					}
				}
			}
		}
		else {
			// With one layer, _Color4 also receives layer 0, so both slots carry one colour.
			for(int i = 0; i < faceSkinMesh.Length; i++) {
				Material[] mats = faceSkinMesh[i].materials;
				for (int j = 0; j < mats.Length; j++) {
					if (mats[j].name.Contains("head_skin_")) {
						mats[j].SetColor("_Color4", col);
					}
				}
			}
			for(int i = 0; i < faceMesh.Length; i++) {
				Material[] mats = faceMesh[i].materials;
				for(int j = 0; j < mats.Length; j++) {
					if(mats[j].name.Contains("head_skin_")) {
						mats[j].SetColor("_Color4", col);
					}
				}
			}
		}
		// 保存
		if(setpartsId != -1) {
			// Recorded even when a mask stopped the model from being built, so the beard returns
			// when the mask is removed.
			savePartsInfo(BattleConst.eEditPartsType.HIGE, info);
		}
		else {
			savePartsInfoTemp(BattleConst.eEditPartsType.HIGE, info);
		}
	}

	//--------------------------------------------------------
	/// <summary>
	/// setEditPartsPaint
	/// </summary>
	/// <param name="partsSaveData">PartsSaveData</param>
	/// <param name="info">編集パーツ情報</param>
	private void setEditPartsPaint(PartsSaveData partsSaveData, PartsInfo info) {
		// Data with no paint section leaves the head untouched.
		if(partsSaveData.paint == null) {
			return;
		}

		// 保存確認
		int setpartsId = info.PartsId;

		// The paint colour is taken from the chosen variation, layer 0.
		int colorNum = info.ColorNum;

		// Only head materials are painted. Without a head node the paint is still recorded.
		if (m_PartsNode[(int)BattleConst.ePartsNode.HEAD] != null) {
			Texture hairTex = (Texture)MonoSingleton<GameDataMan>.instance.LoadModelTexture("Textures/" + partsSaveData.paint.paint.texture_name);
			SkinnedMeshRenderer[] mesh_list = m_PartsNode[(int)BattleConst.ePartsNode.HEAD].GetComponentsInChildren<SkinnedMeshRenderer>();
			MeshRenderer[] meshrender_list = m_PartsNode[(int)BattleConst.ePartsNode.HEAD].GetComponentsInChildren<MeshRenderer>(true);
			Color setColor = partsSaveData.paint.paint.GetColor(colorNum, 0);
			for(int i = 0; i < mesh_list.Length; i++) {
				Material[] mats = mesh_list[i].materials;
				for(int j = 0; j < mats.Length; j++) {
					// Every material whose name contains "skin" gets _Color6 and the paint texture
					// in _SubTex.
					if (mats[j].name.Contains("skin")) {
						mats[j].SetColor("_Color6", setColor);
						mats[j].SetTexture("_SubTex", hairTex);
					}
				}
			}
			for(int i = 0; i < meshrender_list.Length; i++) {
				Material[] mats = meshrender_list[i].materials;
				for(int j = 0; j < mats.Length; j++) {
					if (mats[j].name.Contains("skin")) {
						mats[j].SetColor("_Color6", setColor);
						mats[j].SetTexture("_SubTex", hairTex);
					}
				}
			}
		}

		// 保存
		if(setpartsId != -1) {
			savePartsInfo(BattleConst.eEditPartsType.PAINT, info);
		}
		else {
			savePartsInfoTemp(BattleConst.eEditPartsType.PAINT, info);
		}
	}

	//--------------------------------------------------------
	/// <summary>
	/// setEditPartsBust
	/// </summary>
	/// <param name="partsSaveData">PartsSaveData</param>
	/// <param name="info">編集パーツ情報</param>
	private void setEditPartsBust(PartsSaveData partsSaveData, PartsInfo info) {
		// Body and arm parts share one combined bust model, so either section triggers a rebuild.
		if (partsSaveData.bust == null && partsSaveData.arm == null) {
			return;
		}

		PartsSaveData.BustPartsInfo setBust = null;
		PartsSaveData.Bust2PartsInfo setBust2 = null;
		PartsSaveData.GlovePartsInfo setGlove = null;
		// The colours default to the active record's BUST and ARM slots and are replaced below
		// only for the section this data carries.
		int bustColor = 0;
		int gloveColor = 0;

		// -1 selects the temporary record for every lookup and save in this method.
		int setpartsId = info.PartsId;
		PartsSaveData.AcceInfo[] setGloveAcce = null;

		if(setpartsId != -1) {
			bustColor = m_EditPartsColorNum[(int)BattleConst.eEditPartsType.BUST];
			gloveColor = m_EditPartsColorNum[(int)BattleConst.eEditPartsType.ARM];
		}
		else {
			bustColor = m_EditPartsTempColorNum[(int)BattleConst.eEditPartsType.BUST];
			gloveColor = m_EditPartsTempColorNum[(int)BattleConst.eEditPartsType.ARM];
		}


		// With no bust section, the body comes from the BUST slot. If that slot is empty, setBust
		// stays null.
		if(partsSaveData.bust == null) {
			if(setpartsId != -1) {
				if (m_EditPartsId[(int)BattleConst.eEditPartsType.BUST] != 0) {
					PartsSaveData bustsaveData = getPartsSaveData(m_EditPartsId[(int)BattleConst.eEditPartsType.BUST]);
					setBust = bustsaveData.bust;
				}
			}
			else {
				if (m_EditPartsTempFilename[(int)BattleConst.eEditPartsType.BUST] != "NULL") {
					PartsSaveData bustsaveData = getPartsSaveData(m_EditPartsTempFilename[(int)BattleConst.eEditPartsType.BUST]);
					setBust = bustsaveData.bust;
				}
			}
		}
		else {
			// A bust section replaces the body and is recorded in the BUST slot with its own
			// colour.
			setBust = partsSaveData.bust;
			bustColor = info.ColorNum;

			// 保存
			if(setpartsId != -1) {
				savePartsInfo(BattleConst.eEditPartsType.BUST, info);
			}
			else {
				savePartsInfoTemp(BattleConst.eEditPartsType.BUST, info);
			}
		}

		// With no arm section, the glove comes from the ARM slot. Only the committed path also
		// takes that part's acce2 list.
		if(partsSaveData.arm == null) {
			if(setpartsId != -1) {
				if (m_EditPartsId[(int)BattleConst.eEditPartsType.ARM] != 0) {
					PartsSaveData armsaveData = getPartsSaveData(m_EditPartsId[(int)BattleConst.eEditPartsType.ARM]);
					setGlove = armsaveData.arm;
					setGloveAcce = armsaveData.acce2;
				}
			}
			else {
				if (m_EditPartsTempFilename[(int)BattleConst.eEditPartsType.ARM] != "NULL") {
					PartsSaveData armsaveData = getPartsSaveData(m_EditPartsTempFilename[(int)BattleConst.eEditPartsType.ARM]);
					setGlove = armsaveData.arm;
				}
			}
		}
		else {
			// An arm section replaces the glove and is recorded in the ARM slot.
			setGlove = partsSaveData.arm;
			gloveColor = info.ColorNum;

			// 保存
			if(setpartsId != -1) {
				savePartsInfo(BattleConst.eEditPartsType.ARM, info);
			}
			else {
				savePartsInfoTemp(BattleConst.eEditPartsType.ARM, info);
			}
		}

		// The elbow slot's bust2 layer competes with this data's bust2 layer for the sleeve
		// overlay.
		PartsSaveData elbowsaveData = null;
		if(setpartsId != -1) {
			if(m_EditPartsId[(int)BattleConst.eEditPartsType.ELBOW] != 0) {
				elbowsaveData = getPartsSaveData(m_EditPartsId[(int)BattleConst.eEditPartsType.ELBOW]); // 肘
			}
		}
		else {
			if(m_EditPartsTempFilename[(int)BattleConst.eEditPartsType.ELBOW] != "NULL") {
				elbowsaveData = getPartsSaveData(m_EditPartsTempFilename[(int)BattleConst.eEditPartsType.ELBOW]); // 肘
			}
		}
		if(elbowsaveData != null) {
			if(elbowsaveData.bust2 != null) {
				if(partsSaveData.bust2 != null) {
					// 優先度で比較
					if(elbowsaveData.bust2.priority >= partsSaveData.bust2.priority) {
						// On equal priority the elbow's layer wins.
						setBust2 = elbowsaveData.bust2;
					}
					else {
						setBust2 = partsSaveData.bust2;
					}
				}
			}
			else if(partsSaveData.bust2 != null) {
				// An elbow part without bust2 lets this data's layer through. When the elbow has
				// bust2 and this data has none, setBust2 stays null.
				setBust2 = partsSaveData.bust2;
			}
		}
		else if(partsSaveData.bust2 != null) {
			// Without an elbow part, this data's bust2 layer is used directly.
			setBust2 = partsSaveData.bust2;
		}
		SkinnedMeshRenderer[] mesh_body_list = null;
		MeshRenderer[] meshrender_body_list = null;

		// モデルの読み込み
		string bustModelFilename = string.Empty;
		// A set part, or a body with no glove, loads the body model by its own name. Otherwise the
		// name is combined from the body and glove models.
		if(setBust.is_setparts || setGlove == null) {
			bustModelFilename = setBust.model_name;
		} else {
			string[] tmp = setBust.model_name.Split('_');
			string[] tmp2 = setGlove.model_name.Split('_');
			// The second '_' token of the body name and the third token of the glove name are
			// joined. For example, body "bust_judo_..." with glove third token "cover3" gives
			// "bust_judo_cover3".
			bustModelFilename = WRESTLER_PARTS_BUST_NAME + tmp[1] + "_" + tmp2[2];
			// The combined name may not exist as a model. Here "bust_judo_cover3" is replaced by
			// "bust_judo_cover2" from the substitute table.
			bustModelFilename = getSubstitute(bustModelFilename);
		}
		GameObject prefab = MonoSingleton<GameDataMan>.instance.LoadInstanceModelOrigin("Parts/bust/" + bustModelFilename);
		// The recorded names are the part models, not the combined model that was loaded.
		m_BustModelName = (setBust == null) ? string.Empty : setBust.model_name;
		m_ArmModelName = (setGlove == null) ? string.Empty : setGlove.model_name;

		SetParts(BattleConst.ePartsNode.BUST, prefab);
		// The hand meshes belong to the new bust model, so they are registered with the controller
		// after it is attached.
		m_WrestlerController.AddHandMesh();

		// Skin quality follows the body part's flag, even when the glove supplies part of the
		// combined model.
		setMaterial(prefab, setBust.is_bone4);

		// Renderers are read from the new node. All material passes below target this model.
		mesh_body_list = m_PartsNode[(int)BattleConst.ePartsNode.BUST].GetComponentsInChildren<SkinnedMeshRenderer>();
		meshrender_body_list = m_PartsNode[(int)BattleConst.ePartsNode.BUST].GetComponentsInChildren<MeshRenderer>(true);

		// 必要であれば着衣してるサポーター類を着せる
		if(setBust.wear != null) {
			// The body wear colours use bustColor and go to "bust_wear_" materials, layer n to
			// _Color(n+1).
			Texture mainTex = (Texture)MonoSingleton<GameDataMan>.instance.LoadModelTexture("Textures/" + setBust.wear.main_texture_name);
			Texture layerTex = (Texture)MonoSingleton<GameDataMan>.instance.LoadModelTexture("Textures/" + setBust.wear.layer_texture_name);
			for(int color_layer = 0; color_layer < setBust.wear.GetColorLayerCount(); color_layer++) {
				Color setColor = setBust.wear.GetColor(bustColor, color_layer);
				for(int i = 0; i < mesh_body_list.Length; i++) {
					Material[] mats = mesh_body_list[i].materials;
					for (int j = 0; j < mats.Length; j++) {
						if (mats[j].name.Contains("bust_wear_")) {
							mats[j].SetColor("_Color" + (color_layer + 1), setColor);
							mats[j].SetTexture("_MainTex", mainTex);
							mats[j].SetTexture("_SubTex", layerTex);
						}
					}
				}
			}
		}
		Texture bustAnpha = null;
		Texture bustTex = null;
		//胴体のバッドを着ているのでは無く付けている設定にする
		if (setBust.suit_alpha_texture_name != null && setBust.suit_alpha_texture_name != string.Empty) {
			// The suit alpha texture is loaded only when a name is given. The suit texture falls
			// back to the "none" texture.
			bustAnpha = (Texture)MonoSingleton<GameDataMan>.instance.LoadModelTexture("Textures/" + setBust.suit_alpha_texture_name);
		}
		if (setBust.suit_texture_name != null && setBust.suit_texture_name != string.Empty) {
			bustTex = (Texture)MonoSingleton<GameDataMan>.instance.LoadModelTexture("Textures/" + setBust.suit_texture_name);
		}
		else {
			bustTex = (Texture)MonoSingleton<GameDataMan>.instance.LoadModelTexture("Textures/none");
		}
		if (bustAnpha != null || bustTex != null) {
			// suit_colors is a flat RGB list, so its length divided by 3 gives the colour count.
			// For example, [1,0,0, 0,1,0] gives 2.
			int cnt = (setBust.suit_colors != null) ? (setBust.suit_colors.Length / 3) : 0;
			for (int i = 0; i < mesh_body_list.Length; i++) {
				Material[] mats = mesh_body_list[i].materials;
				for (int j = 0; j < mats.Length; j++) {
					if (mats[j].name.Contains("bust_skin")) {
						for (int color_layer = 0; color_layer < cnt; color_layer++) {
							int id = color_layer * 3;
							// The triplet at index 3n is turned into a colour.
							Color setColor = new Color(setBust.suit_colors[id], setBust.suit_colors[id + 1], setBust.suit_colors[id + 2]);
							mats[j].SetColor("_Color" + (color_layer + 2), setColor);
							// This test is always true, so only the first suit colour is written,
							// to _Color2. In the example above only (1,0,0) is used.
							if (color_layer >= 0) {
								break;	// 先に5色になったので、暫定色設定
							}
						}
						if(bustAnpha != null) {
							mats[j].SetTexture("_AlphaTex", bustAnpha);
						}
						if(bustTex != null) {
							mats[j].SetTexture("_SuitTex", bustTex);
						}
					}
				}
			}
		}
		// 必要であれば着衣してるサポーター類を着せる
		if(setBust2 != null) {
			// The chosen sleeve layer overwrites _Color2 and up and the suit, sub and alpha
			// textures on "bust_skin" materials. It is coloured with the body colour.
			Texture bustTex2 = (Texture)MonoSingleton<GameDataMan>.instance.LoadModelTexture("Textures/" + setBust2.wear.suit_texture_name);
			Texture mainTex2 = (Texture)MonoSingleton<GameDataMan>.instance.LoadModelTexture("Textures/" + setBust2.wear.layer_texture_name);
			Texture anpha2 = (Texture)MonoSingleton<GameDataMan>.instance.LoadModelTexture("Textures/" + setBust2.wear.alpha_texture_name);
			for(int color_layer = 0; color_layer < setBust2.wear.GetColorLayerCount(); color_layer++) {
				Color setColor = setBust2.wear.GetColor(bustColor, color_layer);
				for(int i = 0; i < mesh_body_list.Length; i++) {
					Material[] mats = mesh_body_list[i].materials;
					for(int j = 0; j < mats.Length; j++) {
						if (mats[j].name.Contains("bust_skin")) {
							mats[j].SetColor("_Color" + (color_layer + 2), setColor);
							mats[j].SetTexture("_SuitTex", bustTex2);
							mats[j].SetTexture("_SubTex", mainTex2);
							mats[j].SetTexture("_AlphaTex", anpha2);
						}
					}
				}
			}
		}
		// 素体が腕まで行ってしまっているので、必要があれば消す
		// 現在は手の甲の装飾品になってしまっている。
		if(setGlove != null) {
			// Glove layers go to "glove_wear_" materials on both renderer types, layer n to
			// _Color(n+1), using the glove colour.
			Texture gloveTex = (Texture)MonoSingleton<GameDataMan>.instance.LoadModelTexture("Textures/" + setGlove.glove.main_texture_name);
			Texture layerTex = (Texture)MonoSingleton<GameDataMan>.instance.LoadModelTexture("Textures/" + setGlove.glove.layer_texture_name);
			for(int color_layer = 0; color_layer < setGlove.glove.GetColorLayerCount(); color_layer++) {
				Color setColor = setGlove.glove.GetColor(gloveColor, color_layer);
				for(int i = 0; i < mesh_body_list.Length; i++) {
					Material[] mats = mesh_body_list[i].materials;
					for(int j = 0; j < mats.Length; j++) {
						if(mats[j].name.Contains("glove_wear_")) {
							mats[j].SetColor("_Color" + (color_layer + 1), setColor);
							mats[j].SetTexture("_MainTex", gloveTex);
							mats[j].SetTexture("_SubTex", layerTex);
						}
					}
				}
			}
			for(int color_layer = 0; color_layer < setGlove.glove.GetColorLayerCount(); color_layer++) {
				Color setColor = setGlove.glove.GetColor(gloveColor, color_layer);
				for(int i = 0; i < meshrender_body_list.Length; i++) {
					Material[] mats = meshrender_body_list[i].materials;
					for(int j = 0; j < mats.Length; j++) {
						if(mats[j].name.Contains("glove_wear_")) {
							mats[j].SetColor("_Color" + (color_layer + 1), setColor);
							mats[j].SetTexture("_MainTex", gloveTex);
							mats[j].SetTexture("_SubTex", layerTex);
						}
					}
				}
			}
			// The hand section writes its layers to _Color(n+2) and three textures on
			// mesh-renderer materials whose name contains "glove_".
			Texture handTex = (Texture)MonoSingleton<GameDataMan>.instance.LoadModelTexture("Textures/" + setGlove.hand.suit_texture_name);
			Texture handLayerTex = (Texture)MonoSingleton<GameDataMan>.instance.LoadModelTexture("Textures/" + setGlove.hand.layer_texture_name);
			Texture handAnphaTex = (Texture)MonoSingleton<GameDataMan>.instance.LoadModelTexture("Textures/" + setGlove.hand.alpha_texture_name);
			for(int color_layer = 0; color_layer < setGlove.hand.GetColorLayerCount(); color_layer++) {
				Color setColor = setGlove.hand.GetColor(gloveColor, color_layer);
				for(int i = 0; i < meshrender_body_list.Length; i++) {
					Material[] mats = meshrender_body_list[i].materials;
					for(int j = 0; j < mats.Length; j++) {
						if(mats[j].name.Contains("glove_")) {
							mats[j].SetColor("_Color" + (color_layer + 2), setColor);
							mats[j].SetTexture("_SuitTex", handTex);
							mats[j].SetTexture("_SubTex", handLayerTex);
							mats[j].SetTexture("_AlphaTex", handAnphaTex);
						}
					}
				}
			}
			// Arm accessories from the previous model are destroyed. A re-applied ACCE_ARM slot
			// below rebuilds them.
			int partType = (int)BattleConst.eAcceParts.ACCE_ARM;
			if(m_Accessory[partType] != null) {
				for(int j = 0; j < m_Accessory[partType].Length; j++) {
					Destroy(m_Accessory[partType][j]);
				}
				m_Accessory[partType] = null;
			}

			// With a glove worn, both elbow meshes are hidden. A re-applied elbow part can show
			// them again.
			for (int i = 0; i < mesh_body_list.Length; i++) {
				if (mesh_body_list[i].name == "mesh_elbow_right") {
					mesh_body_list[i].enabled = false;
				}
				if (mesh_body_list[i].name == "mesh_elbow_left") {
					mesh_body_list[i].enabled = false;
				}
			}

		}
		for(int i = 0; i < meshrender_body_list.Length; i++) {
			Material[] mats = meshrender_body_list[i].materials;
			for(int j = 0; j < mats.Length; j++) {
				if(mats[j].name.Contains("shadow")) {
					// Every mesh-renderer material whose name contains "shadow" is given the
					// fp/fp_A_Diffuse shader.
					mats[j].shader = Shader.Find("fp/fp_A_Diffuse");
				}
			}
		}
		// Elbow, arm accessory and skin write onto the new body materials, so each is re-applied
		// in that order.
		if(setpartsId != -1) {
			if(m_EditPartsId[(int)BattleConst.eEditPartsType.ELBOW] != 0) {
				PartsSaveData armsaveData = getPartsSaveData(m_EditPartsId[(int)BattleConst.eEditPartsType.ELBOW]);  // 肘
				setEditPartsElbow(armsaveData, getPartsInfo(BattleConst.eEditPartsType.ELBOW));
			}
			if(m_EditPartsId[(int)BattleConst.eEditPartsType.ACCE_ARM] != 0) {
				PartsSaveData armsaveData = getPartsSaveData(m_EditPartsId[(int)BattleConst.eEditPartsType.ACCE_ARM]);  // 着るアクセ
				setEditPartsAcce(armsaveData, getPartsInfo(BattleConst.eEditPartsType.ACCE_ARM));
			}
			// 肌は着衣を気にしない
			if(m_EditPartsId[(int)BattleConst.eEditPartsType.SKIN] != 0) {
				PartsSaveData armsaveData = getPartsSaveData(m_EditPartsId[(int)BattleConst.eEditPartsType.SKIN]);  // 肌
				setEditPartsSkin(armsaveData, getPartsInfo(BattleConst.eEditPartsType.SKIN));
			}
		}
		else {
			if(m_EditPartsTempFilename[(int)BattleConst.eEditPartsType.ELBOW] != "NULL") {
				PartsSaveData armsaveData = getPartsSaveData(m_EditPartsTempFilename[(int)BattleConst.eEditPartsType.ELBOW]);  // 肘
				setEditPartsElbow(armsaveData, getPartsInfoTemp(BattleConst.eEditPartsType.ELBOW));
			}
			if(m_EditPartsTempFilename[(int)BattleConst.eEditPartsType.ACCE_ARM] != "NULL") {
				PartsSaveData armsaveData = getPartsSaveData(m_EditPartsTempFilename[(int)BattleConst.eEditPartsType.ACCE_ARM]);  // 着るアクセ
				setEditPartsAcce(armsaveData, getPartsInfoTemp(BattleConst.eEditPartsType.ACCE_ARM));
			}
			if(m_EditPartsTempFilename[(int)BattleConst.eEditPartsType.SKIN] != "NULL") {
				PartsSaveData armsaveData = getPartsSaveData(m_EditPartsTempFilename[(int)BattleConst.eEditPartsType.SKIN]);  // 肌
				setEditPartsSkin(armsaveData, getPartsInfoTemp(BattleConst.eEditPartsType.SKIN));
			}
		}

		//追加アクセサリ
		if (setpartsId != -1) {
			// The group and colour for this part's acce2 list come from its category. A category
			// other than BUST or ARM uses group 0 with colour 0.
			int partType = (int)MonoSingleton<EditPartsInfo>.instance.GetData(setpartsId).Category;
			int accCategory = 0;
			int accColor = 0;
			if (partType == (int)BattleConst.eEditPartsCategory.BUST) {
				accCategory = (int)BattleConst.eEditPartsType.BUST;
				accColor = m_EditPartsColorNum[accCategory];
			}
			else if (partType == (int)BattleConst.eEditPartsCategory.ARM) {
				accCategory = (int)BattleConst.eEditPartsType.ARM;
				accColor = m_EditPartsColorNum[accCategory];
			}
			// The previous list in the chosen group is destroyed first, even when this part has no
			// acce2 list.
			if (m_Accessory2[accCategory] != null) {
				for (int j = 0; j < m_Accessory2[accCategory].Length; j++) {
					Destroy(m_Accessory2[accCategory][j]);
				}
				m_Accessory2[accCategory] = null;
			}
			int accListCnt = (partsSaveData.acce2 != null) ? partsSaveData.acce2.Length : 0;
			if (accListCnt >= 1) {
				m_Accessory2[accCategory] = new GameObject[accListCnt];
				for (int j = 0; j < accListCnt; j++) {
					// Each extra accessory is placed under its named bone with variation-0
					// transform values and coloured with the chosen variation.
					m_Accessory2[accCategory][j] = MonoSingleton<GameDataMan>.instance.LoadInstanceModelOrigin("Acce/" + partsSaveData.acce2[j].model_name);
					m_Accessory2[accCategory][j].transform.parent = GetAllNode(partsSaveData.acce2[j].parent_name);
					m_Accessory2[accCategory][j].transform.localPosition = partsSaveData.acce2[j].GetPosition(0);
					m_Accessory2[accCategory][j].transform.localRotation = Quaternion.Euler(partsSaveData.acce2[j].GetRotation(0));
					m_Accessory2[accCategory][j].transform.localScale = partsSaveData.acce2[j].GetScale(0);
					Texture mainTex = (Texture)MonoSingleton<GameDataMan>.instance.LoadModelTexture("Textures/" + partsSaveData.acce2[j].material.main_texture_name);
					Texture layerTex = (Texture)MonoSingleton<GameDataMan>.instance.LoadModelTexture("Textures/" + partsSaveData.acce2[j].material.layer_texture_name);
					MeshRenderer[] rendererList2 = m_Accessory2[accCategory][j].GetComponentsInChildren<MeshRenderer>(true);
					if (rendererList2 != null) {
						for (int k = 0; k < rendererList2.Length; k++) {
							Material[] mats = rendererList2[k].materials;
							for (int l = 0; l < mats.Length; l++) {
								mats[l].shader = Shader.Find(mats[l].shader.name);
							}
						}
					}
					for (int color_layer = 0; color_layer < partsSaveData.acce2[j].material.GetColorLayerCount(); color_layer++) {
						Color setColor = partsSaveData.acce2[j].material.GetColor(accColor, color_layer);
						for (int k = 0; k < rendererList2.Length; k++) {
							Material[] mats = rendererList2[k].materials;
							for (int l = 0; l < mats.Length; l++) {
								if (mats[l].name.Contains("acce_")) {
									mats[l].SetColor("_Color" + (color_layer + 1), setColor);
									mats[l].SetTexture("_MainTex", mainTex);
									mats[l].SetTexture("_SubTex", layerTex);
								}
							}
						}
					}
				}
			}
		}

		//追加アクセ
		if (setGloveAcce != null) {
			// Glove accessories taken from the ARM slot are rebuilt into the ARM group with the
			// committed ARM colour. This is reached only on the committed path.
			int accCategory = (int)BattleConst.eEditPartsType.ARM;
			// The colour is always read from the committed record.
			int armColor = this.m_EditPartsColorNum[accCategory];
			if (m_Accessory2[accCategory] != null) {
				for (int j = 0; j < m_Accessory2[accCategory].Length; j++) {
					Destroy(m_Accessory2[accCategory][j]);
				}
				m_Accessory2[accCategory] = null;
			}
			int accListCnt = (setGloveAcce != null) ? setGloveAcce.Length : 0;
			if (accListCnt >= 1) {
				m_Accessory2[accCategory] = new GameObject[accListCnt];
				for (int j = 0; j < accListCnt; j++) {
					m_Accessory2[accCategory][j] = MonoSingleton<GameDataMan>.instance.LoadInstanceModelOrigin("Acce/" + setGloveAcce[j].model_name);
					m_Accessory2[accCategory][j].transform.parent = GetAllNode(setGloveAcce[j].parent_name);
					m_Accessory2[accCategory][j].transform.localPosition = setGloveAcce[j].GetPosition(0);
					m_Accessory2[accCategory][j].transform.localRotation = Quaternion.Euler(setGloveAcce[j].GetRotation(0));
					m_Accessory2[accCategory][j].transform.localScale = setGloveAcce[j].GetScale(0);
					Texture mainTex = (Texture)MonoSingleton<GameDataMan>.instance.LoadModelTexture("Textures/" + setGloveAcce[j].material.main_texture_name);
					Texture layerTex = (Texture)MonoSingleton<GameDataMan>.instance.LoadModelTexture("Textures/" + setGloveAcce[j].material.layer_texture_name);
					MeshRenderer[] meshrender_list = m_Accessory2[accCategory][j].GetComponentsInChildren<MeshRenderer>(true);
					if (meshrender_list != null) {
						for (int j2 = 0; j2 < meshrender_list.Length; j2++) {
							Material[] mats = meshrender_list[j2].materials;
							for (int l = 0; l < mats.Length; l++) {
								mats[l].shader = Shader.Find(mats[l].shader.name);
							}
						}
					}
					for (int color_layer = 0; color_layer < setGloveAcce[j].material.GetColorLayerCount(); color_layer++) {
						Color setColor = setGloveAcce[j].material.GetColor(armColor, color_layer);
						for (int i = 0; i < meshrender_list.Length; i++) {
							Material[] mats = meshrender_list[i].materials;
							for (int k = 0; k < mats.Length; k++) {
								if (mats[k].name.Contains("acce_")) {
									mats[k].SetColor("_Color" + (color_layer + 1), setColor);
									mats[k].SetTexture("_MainTex", mainTex);
									mats[k].SetTexture("_SubTex", layerTex);
								}
							}
						}
					}
				}
			}

		}

		// Spring bones follow the body part's flex file, added to the new combined model.
		buildSpringBones(prefab, setBust.flex_name);
	}
	//--------------------------------------------------------
	/// <summary>
	/// setEditPartsElbow
	/// </summary>
	/// <param name="partsSaveData">PartsSaveData</param>
	/// <param name="info">編集パーツ情報</param>
	private void setEditPartsElbow(PartsSaveData partsSaveData, PartsInfo info) {
		// Data with no elbow section leaves the arms untouched.
		if (partsSaveData.elbow == null) {
			return;
		}

		int partsId = info.PartsId;
		int colorNum = info.ColorNum;

		// Elbow meshes live in the bust node, so a bust must already be attached.
		SkinnedMeshRenderer[] mesh_body_list = m_PartsNode[(int)BattleConst.ePartsNode.BUST].GetComponentsInChildren<SkinnedMeshRenderer>();
		SkinnedMeshRenderer right_elbow = null;
		SkinnedMeshRenderer left_elbow = null;
		// Each elbow mesh's visibility follows the part's right_visible and left_visible flags.
		for(int i = 0; i < mesh_body_list.Length; i++) {
			if(mesh_body_list[i].name == "mesh_elbow_right") {
				mesh_body_list[i].enabled = partsSaveData.elbow.right_visible;
				right_elbow = mesh_body_list[i];
			}
			if(mesh_body_list[i].name == "mesh_elbow_left") {
				mesh_body_list[i].enabled = partsSaveData.elbow.left_visible;
				left_elbow = mesh_body_list[i];
			}
		}
		// Each side is coloured only when its mesh exists and the part has data for it. Layer n
		// goes to _Color(n+1) on "elbow_right_" or "elbow_left_" materials.
		if(right_elbow != null && partsSaveData.elbow.right != null) {

			Texture mainTex = (Texture)MonoSingleton<GameDataMan>.instance.LoadModelTexture("Textures/" + partsSaveData.elbow.right.main_texture_name);
			Texture layerTex = (Texture)MonoSingleton<GameDataMan>.instance.LoadModelTexture("Textures/" + partsSaveData.elbow.right.layer_texture_name);

			for(int color_layer = 0; color_layer < partsSaveData.elbow.right.GetColorLayerCount(); color_layer++) {
				Color setColor = partsSaveData.elbow.right.GetColor(colorNum, color_layer);
				Material[] mats = right_elbow.materials;
				for(int j = 0; j < mats.Length; j++) {
					if(mats[j].name.Contains("elbow_right_")) {
						mats[j].SetColor("_Color" + (color_layer + 1), setColor);
						mats[j].SetTexture("_MainTex", mainTex);
						mats[j].SetTexture("_SubTex", layerTex);
					}
				}
			}
		}
		if(left_elbow != null && partsSaveData.elbow.left != null) {

			Texture mainTex = (Texture)MonoSingleton<GameDataMan>.instance.LoadModelTexture("Textures/" + partsSaveData.elbow.left.main_texture_name);
			Texture layerTex = (Texture)MonoSingleton<GameDataMan>.instance.LoadModelTexture("Textures/" + partsSaveData.elbow.left.layer_texture_name);

			for(int color_layer = 0; color_layer < partsSaveData.elbow.left.GetColorLayerCount(); color_layer++) {
				Color setColor = partsSaveData.elbow.left.GetColor(colorNum, color_layer);
				Material[] mats = left_elbow.materials;
				for(int j = 0; j < mats.Length; j++) {
					if(mats[j].name.Contains("elbow_left_")) {
						mats[j].SetColor("_Color" + (color_layer + 1), setColor);
						mats[j].SetTexture("_MainTex", mainTex);
						mats[j].SetTexture("_SubTex", layerTex);
					}
				}
			}
		}
		// 素体が持つアームカラーを着る前に初期化する
		Texture emptyTex = (Texture)MonoSingleton<GameDataMan>.instance.LoadModelTexture("Textures/none");
		// The skin materials are reset to the default colours for _Color2 to _Color6, and the
		// suit, sub and alpha textures are cleared. This removes any sleeve or suit layer set by
		// setEditPartsBust before the winning sleeve layer is written back below.
		for(int color_layer = 2; color_layer <= 6; color_layer++) {
			Color setColor = m_DefaultMaterialColor[color_layer];
			for(int i = 0; i < mesh_body_list.Length; i++) {
				Material[] mats = mesh_body_list[i].materials;
				for(int j = 0; j < mats.Length; j++) {
					if(mats[j].name.Contains("skin")) {
						mats[j].SetColor("_Color" + color_layer, setColor);
						mats[j].SetTexture("_SuitTex", emptyTex);
						mats[j].SetTexture("_SubTex", emptyTex);
						mats[j].SetTexture("_AlphaTex", emptyTex);
					}
				}
			}
		}


		// The BUST, ARM and ACCE_ARM slots may each carry a bust2 sleeve layer that competes with
		// this elbow part.
		PartsSaveData bust_partsSaveData = null;
		PartsSaveData arm_partsSaveData = null;
		PartsSaveData glove_partsSaveData = null;
		if(partsId != -1) {
			if(m_EditPartsId[(int)BattleConst.eEditPartsType.BUST] != 0) {
				bust_partsSaveData = getPartsSaveData(m_EditPartsId[(int)BattleConst.eEditPartsType.BUST]); // body
			}
			if(m_EditPartsId[(int)BattleConst.eEditPartsType.ARM] != 0) {
				arm_partsSaveData = getPartsSaveData(m_EditPartsId[(int)BattleConst.eEditPartsType.ARM]); // 腕
			}
			if(m_EditPartsId[(int)BattleConst.eEditPartsType.ACCE_ARM] != 0) {
				glove_partsSaveData = getPartsSaveData(m_EditPartsId[(int)BattleConst.eEditPartsType.ACCE_ARM]); // 腕アクセ
			}
		}
		else {
			if(m_EditPartsTempFilename[(int)BattleConst.eEditPartsType.BUST] != "NULL") {
				bust_partsSaveData = getPartsSaveData(m_EditPartsTempFilename[(int)BattleConst.eEditPartsType.BUST]); // body
			}
			if(m_EditPartsTempFilename[(int)BattleConst.eEditPartsType.ARM] != "NULL") {
				arm_partsSaveData = getPartsSaveData(m_EditPartsTempFilename[(int)BattleConst.eEditPartsType.ARM]); // 腕
			}
			if(m_EditPartsTempFilename[(int)BattleConst.eEditPartsType.ACCE_ARM] != "NULL") {
				glove_partsSaveData = getPartsSaveData(m_EditPartsTempFilename[(int)BattleConst.eEditPartsType.ACCE_ARM]); // 腕アクセ
			}
		}

		// Starts at -1, so any slot layer with priority 0 or more beats it.
		int set_priority = -1;

		//服にアームウエアがあれば優先度を判定する
		PartsSaveData targetSaveData = null;
		// Slots are compared with a strict greater-than in the order bust, arm, arm accessory, so
		// the earlier slot wins a tie.
		if(bust_partsSaveData != null && bust_partsSaveData.bust2 != null) {
			if(bust_partsSaveData.bust2.priority > set_priority) {
				targetSaveData = bust_partsSaveData;
				Debug.Log("Check priority bust2 arm : data[" + targetSaveData.bust2.priority + " > " + set_priority + "]");
				set_priority = bust_partsSaveData.bust2.priority;
			}
		}
		if(arm_partsSaveData != null && arm_partsSaveData.bust2 != null) {
			if(arm_partsSaveData.bust2.priority > set_priority) {
				targetSaveData = arm_partsSaveData;
				Debug.Log("Check priority bust2 arm : data[" + targetSaveData.bust2.priority + " > " + set_priority + "]");
				set_priority = arm_partsSaveData.bust2.priority;
			}
		}
		if(glove_partsSaveData != null && glove_partsSaveData.bust2 != null) {
			if(glove_partsSaveData.bust2.priority > set_priority) {
				targetSaveData = glove_partsSaveData;
				Debug.Log("Check priority bust2 arm : data[" + targetSaveData.bust2.priority + " > " + set_priority + "]");
				set_priority = glove_partsSaveData.bust2.priority;
			}
		}

		// The colour used depends on which side wins.
		PartsSaveData.Bust2PartsInfo setBust2 = null;
		int setBust2Color = 0;

		// With no slot layer, this part's own layer is used with its own colour.
		if(targetSaveData == null) {
			if(partsSaveData.bust2 != null) {
				setBust2 = partsSaveData.bust2;
				setBust2Color = colorNum;
			}
		}
		else {
			if(targetSaveData.bust2 != null) {
				if(partsSaveData.bust2 != null) {
					Debug.Log("Check priority bust2 : data[" + targetSaveData.bust2.priority + " >= " + partsSaveData.bust2.priority + "]");
					// The slot's layer wins a tie and is coloured with the committed BUST colour,
					// even when it came from the arm slot. For example, slot priority 3 against
					// elbow priority 3 uses the slot's layer.
					if(targetSaveData.bust2.priority >= partsSaveData.bust2.priority) {
						setBust2 = targetSaveData.bust2;
						// The committed record is read here even on the temporary path.
						setBust2Color = this.m_EditPartsColorNum[(int)BattleConst.eEditPartsType.BUST];
					}
					else {
						setBust2 = partsSaveData.bust2;
						setBust2Color = colorNum;
					}
				}
				else {
					setBust2 = targetSaveData.bust2;
					setBust2Color = this.m_EditPartsColorNum[(int)BattleConst.eEditPartsType.BUST];
				}
			}
			else {
				setBust2 = partsSaveData.bust2;
				setBust2Color = colorNum;
			}
		}

		// m_SetFileId is set only while SetEditParts(int, int) or SetEditPartsSaveData runs, and
		// is -1 at other times. When the part set being applied is a DRARIREN set, its sleeve uses
		// colour 0.
		if(this.m_SetFileId >= 1) {
			// The category of the part currently being applied is checked. It is looked up only
			// when m_SetFileId is 1 or more.
			int partType = (int)MonoSingleton<EditPartsInfo>.instance.GetData(this.m_SetFileId).Category;
			if (partType == (int)BattleConst.eEditPartsCategory.DRARIREN) {
				setBust2Color = 0;
			}
		}

		// The winning layer goes to every material whose name contains "skin", not only
		// "bust_skin". Layer n is written to _Color(n+2).
		if(setBust2 != null) {
			Texture bustTex2 = (Texture)MonoSingleton<GameDataMan>.instance.LoadModelTexture("Textures/" + setBust2.wear.suit_texture_name);
			Texture layerTex = (Texture)MonoSingleton<GameDataMan>.instance.LoadModelTexture("Textures/" + setBust2.wear.layer_texture_name);
			Texture anpha2 = (Texture)MonoSingleton<GameDataMan>.instance.LoadModelTexture("Textures/" + setBust2.wear.alpha_texture_name);
			for (int color_layer = 0; color_layer < setBust2.wear.GetColorLayerCount(); color_layer++) {
				Color setColor = setBust2.wear.GetColor(setBust2Color, color_layer);
				for(int i = 0; i < mesh_body_list.Length; i++) {
					Material[] mats = mesh_body_list[i].materials;
					for(int j = 0; j < mats.Length; j++) {
						if(mats[j].name.Contains("skin")) {
							mats[j].SetColor("_Color" + (color_layer + 2), setColor);
							mats[j].SetTexture("_SuitTex", bustTex2);
							mats[j].SetTexture("_SubTex", layerTex);
							mats[j].SetTexture("_AlphaTex", anpha2);
						}
					}
				}
			}
		}
		// Skin is re-applied after the reset above, and then the elbow is recorded.
		if(partsId != -1) {
			// 肌は着衣を気にしない
			if(m_EditPartsId[(int)BattleConst.eEditPartsType.SKIN] != 0) {
				PartsSaveData legsaveData = getPartsSaveData(m_EditPartsId[(int)BattleConst.eEditPartsType.SKIN]); // 肌
				setEditPartsSkin(legsaveData, getPartsInfo(BattleConst.eEditPartsType.SKIN));
			}
			// 保存
			savePartsInfo(BattleConst.eEditPartsType.ELBOW, info);
		}
		else {
			// 肌は着衣を気にしない
			if(m_EditPartsTempFilename[(int)BattleConst.eEditPartsType.SKIN] != "NULL") {
				PartsSaveData legsaveData = getPartsSaveData(m_EditPartsTempFilename[(int)BattleConst.eEditPartsType.SKIN]); // 肌
				setEditPartsSkin(legsaveData, getPartsInfoTemp(BattleConst.eEditPartsType.SKIN));
			}
			// 保存
			savePartsInfoTemp(BattleConst.eEditPartsType.ELBOW, info);
		}

	}


	//--------------------------------------------------------
	/// <summary>
	/// setEditPartsLeg
	/// </summary>
	/// <param name="partsSaveData">PartsSaveData</param>
	/// <param name="info">編集パーツ情報</param>
	private void setEditPartsLeg(PartsSaveData partsSaveData, PartsInfo info) {
		// Leg and foot parts share one combined leg model, so either section triggers a rebuild.
		if(partsSaveData.leg == null && partsSaveData.foot == null) {
			return;
		}

		// setFoot keeps the whole PartsSaveData of the foot part, because its accessories are
		// re-applied later.
		PartsSaveData.LegPartsInfo setLeg = null;
		PartsSaveData.Leg2PartsInfo setLeg2 = null;
		PartsSaveData.BootsPartsInfo setBoots = null;
		PartsSaveData setFoot = null;
		int legColor = 0;
		int bootsColor = 0;

		// -1 routes every slot lookup and save to the temporary record.
		int setpartsId = info.PartsId;

		// Without a leg section, the leg comes from the LEG slot and the colour from that slot.
		// Otherwise legColor stays 0.
		if(partsSaveData.leg == null) {
			if(setpartsId != -1) {
				if (m_EditPartsId[(int)BattleConst.eEditPartsType.LEG] != 0) {
					legColor = m_EditPartsColorNum[(int)BattleConst.eEditPartsType.LEG];
					PartsSaveData legsaveData = getPartsSaveData(m_EditPartsId[(int)BattleConst.eEditPartsType.LEG]);
					setLeg = legsaveData.leg;
				}
			}
			else {
				if (m_EditPartsTempFilename[(int)BattleConst.eEditPartsType.LEG] != "NULL") {
					legColor = m_EditPartsTempColorNum[(int)BattleConst.eEditPartsType.LEG];
					PartsSaveData legsaveData = getPartsSaveData(m_EditPartsTempFilename[(int)BattleConst.eEditPartsType.LEG]);
					setLeg = legsaveData.leg;
				}
			}
		}
		else {
			setLeg = partsSaveData.leg;
			legColor = info.ColorNum;

			// 保存
			if(setpartsId != -1) {
				savePartsInfo(BattleConst.eEditPartsType.LEG, info);
			}
			else {
				savePartsInfoTemp(BattleConst.eEditPartsType.LEG, info);
			}
		}

		// Without a foot section, boots come from the FOOT slot together with that slot's colour
		// and data.
		if(partsSaveData.foot == null) {
			if(setpartsId != -1) {
				if(m_EditPartsId[(int)BattleConst.eEditPartsType.FOOT] != 0) {
					bootsColor = m_EditPartsColorNum[(int)BattleConst.eEditPartsType.FOOT];
					PartsSaveData bootsaveData = getPartsSaveData(m_EditPartsId[(int)BattleConst.eEditPartsType.FOOT]);
					setBoots = bootsaveData.foot;
					setFoot = bootsaveData;
				}
			}
			else {
				if(m_EditPartsTempFilename[(int)BattleConst.eEditPartsType.FOOT] != "NULL") {
					bootsColor = m_EditPartsTempColorNum[(int)BattleConst.eEditPartsType.FOOT];
					PartsSaveData bootsaveData = getPartsSaveData(m_EditPartsTempFilename[(int)BattleConst.eEditPartsType.FOOT]);
					setBoots = bootsaveData.foot;
					setFoot = bootsaveData;
				}
			}
		}
		else {
			setBoots = partsSaveData.foot;
			bootsColor = info.ColorNum;
			setFoot = partsSaveData;

			// 保存
			if(setpartsId != -1) {
				savePartsInfo(BattleConst.eEditPartsType.FOOT, info);
			}
			else {
				savePartsInfoTemp(BattleConst.eEditPartsType.FOOT, info);
			}
		}

		// The knee slot's leg2 layer competes with this data's leg2 layer.
		PartsSaveData knee_saveData = null;
		if(setpartsId != -1) {
			if(m_EditPartsId[(int)BattleConst.eEditPartsType.KNEE] != 0) {
				knee_saveData = getPartsSaveData(m_EditPartsId[(int)BattleConst.eEditPartsType.KNEE]); // 膝
			}
		}
		else {
			if(m_EditPartsTempFilename[(int)BattleConst.eEditPartsType.KNEE] != "NULL") {
				knee_saveData = getPartsSaveData(m_EditPartsTempFilename[(int)BattleConst.eEditPartsType.KNEE]); // 膝
			}
		}
		// With no knee part, setLeg2 stays null, so a leg2 layer in this data is not applied here.
		if(knee_saveData != null) {
			// partsにleg2があれば
			if(knee_saveData.leg2 != null) {
				if(partsSaveData.leg2 != null) {
					// 優先度で比較
					if(knee_saveData.leg2.priority >= partsSaveData.leg2.priority) {
						setLeg2 = knee_saveData.leg2;
					}
					else {
						setLeg2 = partsSaveData.leg2;
					}
				}
			}
			else if(partsSaveData.leg2 != null) {
				setLeg2 = partsSaveData.leg2;
			}
		}

		// A set part, or a leg without boots, loads the leg model by its own name. Otherwise the
		// name is combined like the bust.
		SkinnedMeshRenderer[] mesh_leg_list = null;
		string legModelFilename = string.Empty;
		if(setLeg.is_setparts || setBoots == null) {
			legModelFilename = setLeg.model_name;
		} else {
			// The second token of the leg name and the third token of the boots name are joined.
			// For example, a leg "leg_tights_..." with boots third token "boots2" gives
			// "leg_tights_boots2", which the table replaces with "leg_spats9_boots2".
			string[] tmp = setLeg.model_name.Split('_');
			string[] tmp2 = setBoots.model_name.Split('_');
			legModelFilename = WRESTLER_PARTS_LEG_NAME + tmp[1] + "_" + tmp2[2];
			legModelFilename = getSubstitute(legModelFilename);
		}
		// The combined leg model is loaded and attached in place of the old leg node.
		GameObject prefab = MonoSingleton<GameDataMan>.instance.LoadInstanceModelOrigin("Parts/leg/" + legModelFilename);

		SetParts(BattleConst.ePartsNode.LEG, prefab);

		setMaterial(prefab, setLeg.is_bone4);

		// Renderers are read from the prefab just attached, which is now the leg node.
		mesh_leg_list = prefab.GetComponentsInChildren<SkinnedMeshRenderer>();
		// 必要であれば着衣してるサポーター類を着せる
		if(setLeg.wear != null) {
			Texture mainTex = (Texture)MonoSingleton<GameDataMan>.instance.LoadModelTexture("Textures/" + setLeg.wear.main_texture_name);
			Texture layerTex = (Texture)MonoSingleton<GameDataMan>.instance.LoadModelTexture("Textures/" + setLeg.wear.layer_texture_name);
			for(int color_layer = 0; color_layer < setLeg.wear.GetColorLayerCount(); color_layer++) {
				Color setColor = setLeg.wear.GetColor(legColor, color_layer);
				for(int i = 0; i < mesh_leg_list.Length; i++) {
					Material[] mats = mesh_leg_list[i].materials;
					for (int j = 0; j < mats.Length; j++) {
						if (mats[j].name.Contains("leg_wear_")) {
							mats[j].SetColor("_Color" + (color_layer + 1), setColor);
							mats[j].SetTexture("_MainTex", mainTex);
							mats[j].SetTexture("_SubTex", layerTex);
						}
					}
				}
			}
		}
		// Leg suit handling mirrors the bust. An empty suit texture name falls back to the "none"
		// texture, and only the first suit colour reaches _Color2.
		Texture legAnpha = null;
		Texture legTex = null;
		//足のバッドを着ているのでは無く付けている設定にする
		if (setLeg.suit_alpha_texture_name != null && setLeg.suit_alpha_texture_name != string.Empty) {
			legAnpha = (Texture)MonoSingleton<GameDataMan>.instance.LoadModelTexture("Textures/" + setLeg.suit_alpha_texture_name);
		}
		if (setLeg.suit_texture_name != null && setLeg.suit_texture_name != string.Empty) {
			legTex = (Texture)MonoSingleton<GameDataMan>.instance.LoadModelTexture("Textures/" + setLeg.suit_texture_name);
		}
		else {
			legTex = (Texture)MonoSingleton<GameDataMan>.instance.LoadModelTexture("Textures/none");
		}
		if (legAnpha != null || legTex != null) {
			// Each RGB triplet in suit_colors counts as one colour.
			int cnt = (setLeg.suit_colors != null) ? (setLeg.suit_colors.Length / 3) : 0;
			for (int i = 0; i < mesh_leg_list.Length; i++) {
				Material[] mats = mesh_leg_list[i].materials;
				for (int j = 0; j < mats.Length; j++) {
					if (mats[j].name.Contains("leg_skin")) {
						for (int color_layer = 0; color_layer < cnt; color_layer++) {
							int id = color_layer * 3;
							Color setColor = new Color(setLeg.suit_colors[id], setLeg.suit_colors[id + 1], setLeg.suit_colors[id + 2]);
							mats[j].SetColor("_Color" + (color_layer + 2), setColor);
							// This test is always true, so the loop stops after the first triplet.
							if (color_layer >= 0) {
								break;	// 先に5色になったので、暫定色設定
							}
						}
						if (legAnpha != null) {
							mats[j].SetTexture("_AlphaTex", legAnpha);
						}
						if (legTex != null) {
							mats[j].SetTexture("_SuitTex", legTex);
						}
					}
				}
			}
		}

		// 必要であれば着衣してるサポーター類を着せる
		if(setLeg2 != null) {
			// The knee's leg2 layer is coloured with the leg colour, on "leg_skin" materials.
			Texture bustTex2 = (Texture)MonoSingleton<GameDataMan>.instance.LoadModelTexture("Textures/" + setLeg2.wear.suit_texture_name);
			Texture mainTex2 = (Texture)MonoSingleton<GameDataMan>.instance.LoadModelTexture("Textures/" + setLeg2.wear.layer_texture_name);
			Texture anpha2 = (Texture)MonoSingleton<GameDataMan>.instance.LoadModelTexture("Textures/" + setLeg2.wear.alpha_texture_name);
			for (int color_layer = 0; color_layer < setLeg2.wear.GetColorLayerCount(); color_layer++) {
				Color setColor = setLeg2.wear.GetColor(legColor, color_layer);
				for(int i = 0; i < mesh_leg_list.Length; i++) {
					Material[] mats = mesh_leg_list[i].materials;
					for(int j = 0; j < mats.Length; j++) {
						if(mats[j].name.Contains("leg_skin")) {
							mats[j].SetColor("_Color" + (color_layer + 2), setColor);
							mats[j].SetTexture("_SuitTex", bustTex2);
							mats[j].SetTexture("_SubTex", mainTex2);
							mats[j].SetTexture("_AlphaTex", anpha2);
						}
					}
				}
			}
		}



		// Each boot side is coloured and textured only on materials named "boots_right_" or
		// "boots_left_", with layer n at _Color(n+1).
		if(setBoots != null) {
			if(setBoots.right != null) {
				Texture bootsTex = (Texture)MonoSingleton<GameDataMan>.instance.LoadModelTexture("Textures/" + setBoots.right.main_texture_name);
				Texture layerTex = (Texture)MonoSingleton<GameDataMan>.instance.LoadModelTexture("Textures/" + setBoots.right.layer_texture_name);
				for(int i = 0; i < mesh_leg_list.Length; i++) {
					Material[] mats = mesh_leg_list[i].materials;
					for(int j = 0; j < mats.Length; j++) {
						if(mats[j].name.Contains("boots_right_")) {
							// The colour loop runs inside the material test, so each matching
							// material gets every layer before its textures are set.
							for(int color_layer = 0; color_layer < setBoots.right.GetColorLayerCount(); color_layer++) {
								Color setColor = setBoots.right.GetColor(bootsColor, color_layer);
								mats[j].SetColor("_Color" + (color_layer + 1), setColor);
							}
							mats[j].SetTexture("_MainTex", bootsTex);
							mats[j].SetTexture("_SubTex", layerTex);
						}
					}
				}
			}
			if(setBoots.left != null) {
				Texture bootsTex = (Texture)MonoSingleton<GameDataMan>.instance.LoadModelTexture("Textures/" + setBoots.left.main_texture_name);
				Texture layerTex = (Texture)MonoSingleton<GameDataMan>.instance.LoadModelTexture("Textures/" + setBoots.left.layer_texture_name);
				for(int i = 0; i < mesh_leg_list.Length; i++) {
					Material[] mats = mesh_leg_list[i].materials;
					for(int j = 0; j < mats.Length; j++) {
						if(mats[j].name.Contains("boots_left_")) {
							for(int color_layer = 0; color_layer < setBoots.left.GetColorLayerCount(); color_layer++) {
								Color setColor = setBoots.left.GetColor(bootsColor, color_layer);
								mats[j].SetColor("_Color" + (color_layer + 1), setColor);
							}
							mats[j].SetTexture("_MainTex", bootsTex);
							mats[j].SetTexture("_SubTex", layerTex);
						}
					}
				}
			}
		}
		// 足のアクセを削除する
		int partType = (int)BattleConst.eAcceParts.ACCE_FOOT;
		// Foot accessories from the previous model are destroyed and the ACCE_FOOT slot is
		// cleared. On the temporary path the cleared entry gets filename "NULL".
		if(m_Accessory[partType] != null) {
			for(int j = 0; j < m_Accessory[partType].Length; j++) {
				Destroy(m_Accessory[partType][j]);
			}
			m_Accessory[partType] = null;
			if(setpartsId != -1) {
				savePartsInfo(BattleConst.eEditPartsType.ACCE_FOOT, new PartsInfo(0, 0, "NULL"));
			}
			else {
				savePartsInfoTemp(BattleConst.eEditPartsType.ACCE_FOOT, new PartsInfo(-1, 0, "NULL"));
			}
		}

		// ブーツアクセが設定されている可能性がある
		if(setFoot != null) {
			// The foot part's accessories are coloured with the boots colour. This PartsInfo keeps
			// the id and filename of the part passed in, not those of the foot slot.
			PartsInfo acce_info = new PartsInfo(info.PartsId, bootsColor, info.Filename);
			setEditPartsAcce(setFoot, acce_info);

		}
		// Knee and skin write onto the new leg materials, so each is re-applied in that order.
		if(setpartsId != -1) {
			if(m_EditPartsId[(int)BattleConst.eEditPartsType.KNEE] != 0) {
				PartsSaveData bootSaveData = getPartsSaveData(m_EditPartsId[(int)BattleConst.eEditPartsType.KNEE]);  // 膝
				setEditPartsKnee(bootSaveData, getPartsInfo(BattleConst.eEditPartsType.KNEE));
			}
			// 肌は着衣を気にしない
			if(m_EditPartsId[(int)BattleConst.eEditPartsType.SKIN] != 0) {
				PartsSaveData legsaveData = getPartsSaveData(m_EditPartsId[(int)BattleConst.eEditPartsType.SKIN]); // 肌
				setEditPartsSkin(legsaveData, getPartsInfo(BattleConst.eEditPartsType.SKIN));
			}
		}
		else {
			if(m_EditPartsTempFilename[(int)BattleConst.eEditPartsType.KNEE] != "NULL") {
				PartsSaveData bootSaveData = getPartsSaveData(m_EditPartsTempFilename[(int)BattleConst.eEditPartsType.KNEE]);  // 膝
				setEditPartsKnee(bootSaveData, getPartsInfoTemp(BattleConst.eEditPartsType.KNEE));
			}
			// 肌は着衣を気にしない
			if(m_EditPartsTempFilename[(int)BattleConst.eEditPartsType.SKIN] != "NULL") {
				PartsSaveData legsaveData = getPartsSaveData(m_EditPartsTempFilename[(int)BattleConst.eEditPartsType.SKIN]); // 肌
				setEditPartsSkin(legsaveData, getPartsInfoTemp(BattleConst.eEditPartsType.SKIN));
			}
		}
		// Spring bones follow the leg part's flex file.
		buildSpringBones(prefab, setLeg.flex_name);
	}

	//--------------------------------------------------------
	/// <summary>
	/// setEditPartsKnee
	/// </summary>
	/// <param name="partsSaveData">PartsSaveData</param>
	/// <param name="info">編集パーツ情報</param>
	private void setEditPartsKnee(PartsSaveData partsSaveData, PartsInfo info) {
		// Data with no knee section leaves the legs untouched.
		if (partsSaveData.knee == null) {
			return;
		}

		// Knee meshes live in the leg node, so a leg must already be attached.
		SkinnedMeshRenderer[] mesh_leg_list = m_PartsNode[(int)BattleConst.ePartsNode.LEG].GetComponentsInChildren<SkinnedMeshRenderer>();
		int setpartsId = info.PartsId;
		int colorNum = info.ColorNum;
		// Each knee mesh's visibility follows the part's right_visible and left_visible flags.
		for(int i = 0; i < mesh_leg_list.Length; i++) {
			if(mesh_leg_list[i].name == "mesh_knee_right") {
				mesh_leg_list[i].enabled = partsSaveData.knee.right_visible;
			}
			if(mesh_leg_list[i].name == "mesh_knee_left") {
				mesh_leg_list[i].enabled = partsSaveData.knee.left_visible;
			}
		}

		// Both sides are coloured with the part's colour. Layer n goes to _Color(n+1) on
		// "knee_right_" and "knee_left_" materials.
		Texture mainTex = (Texture)MonoSingleton<GameDataMan>.instance.LoadModelTexture("Textures/" + partsSaveData.knee.right.main_texture_name);
		Texture layerTex = (Texture)MonoSingleton<GameDataMan>.instance.LoadModelTexture("Textures/" + partsSaveData.knee.right.layer_texture_name);
		for(int color_layer = 0; color_layer < partsSaveData.knee.right.GetColorLayerCount(); color_layer++) {
			Color setColor = partsSaveData.knee.right.GetColor(colorNum, color_layer);
			for(int i = 0; i < mesh_leg_list.Length; i++) {
				Material[] mats = mesh_leg_list[i].materials;
				for(int j = 0; j < mats.Length; j++) {
					if(mats[j].name.Contains("knee_right_")) {
						mats[j].SetColor("_Color" + (color_layer + 1), setColor);
						mats[j].SetTexture("_MainTex", mainTex);
						mats[j].SetTexture("_SubTex", layerTex);
					}
				}
			}
		}

		Texture mainTex2 = (Texture)MonoSingleton<GameDataMan>.instance.LoadModelTexture("Textures/" + partsSaveData.knee.left.main_texture_name);
		Texture layerTex2 = (Texture)MonoSingleton<GameDataMan>.instance.LoadModelTexture("Textures/" + partsSaveData.knee.left.layer_texture_name);
		for(int color_layer = 0; color_layer < partsSaveData.knee.left.GetColorLayerCount(); color_layer++) {
			Color setColor = partsSaveData.knee.left.GetColor(colorNum, color_layer);
			for(int i = 0; i < mesh_leg_list.Length; i++) {
				Material[] mats = mesh_leg_list[i].materials;
				for(int j = 0; j < mats.Length; j++) {
					if(mats[j].name.Contains("knee_left_")) {
						mats[j].SetColor("_Color" + (color_layer + 1), setColor);
						mats[j].SetTexture("_MainTex", mainTex2);
						mats[j].SetTexture("_SubTex", layerTex2);
					}
				}
			}
		}
		// 素体が持つアームカラーを着る前に初期化する
		Texture emptyTex = (Texture)MonoSingleton<GameDataMan>.instance.LoadModelTexture("Textures/none");
		// As with the elbow, _Color2 to _Color6 on the leg skin materials are reset to the
		// defaults and the suit textures are cleared, so only the winning leg2 layer remains.
		for(int color_layer = 2; color_layer <= 6; color_layer++) {
			Color setColor = m_DefaultMaterialColor[color_layer];
			for(int i = 0; i < mesh_leg_list.Length; i++) {
				Material[] mats = mesh_leg_list[i].materials;
				for(int j = 0; j < mats.Length; j++) {
					if(mats[j].name.Contains("skin")) {
						mats[j].SetColor("_Color" + color_layer, setColor);
						mats[j].SetTexture("_SuitTex", emptyTex);
						mats[j].SetTexture("_SubTex", emptyTex);
						mats[j].SetTexture("_AlphaTex", emptyTex);
					}
				}
			}
		}

		// Only the LEG slot competes with the knee for the leg2 layer.
		PartsSaveData leg_saveData = null;
		if(setpartsId != -1) {
			if(m_EditPartsId[(int)BattleConst.eEditPartsType.LEG] != 0) {
				leg_saveData = getPartsSaveData(m_EditPartsId[(int)BattleConst.eEditPartsType.LEG]); // レグ
			}
		}
		else {
			if(m_EditPartsTempFilename[(int)BattleConst.eEditPartsType.LEG] != "NULL") {
				leg_saveData = getPartsSaveData(m_EditPartsTempFilename[(int)BattleConst.eEditPartsType.LEG]); // レグ
			}
		}

		PartsSaveData.Leg2PartsInfo setLeg2 = null;
		int setLeg2Color = 0;

		// With no leg part, the knee's own leg2 is used with the knee colour.
		if(leg_saveData == null) {
			if(partsSaveData.leg2 != null) {
				setLeg2 = partsSaveData.leg2;
				setLeg2Color = colorNum;
			}
		}
		else {
			if(leg_saveData.leg2 != null) {
				if(partsSaveData.leg2 != null) {
					// The leg's layer wins a tie and uses the committed LEG colour. For example,
					// leg priority 2 against knee priority 1 keeps the leg's layer.
					if(leg_saveData.leg2.priority >= partsSaveData.leg2.priority) {
						setLeg2 = leg_saveData.leg2;
						setLeg2Color = this.m_EditPartsColorNum[(int)BattleConst.eEditPartsType.LEG];
					}
					else {
						setLeg2 = partsSaveData.leg2;
						setLeg2Color = colorNum;
					}
				}
				else {
					setLeg2 = leg_saveData.leg2;
					setLeg2Color = this.m_EditPartsColorNum[(int)BattleConst.eEditPartsType.LEG];
				}
			}
			else {
				setLeg2 = partsSaveData.leg2;
				setLeg2Color = colorNum;
			}
		}

		// This is the same rule as for elbows: knee layering from a DRARIREN set is always
		// coloured with variation 0.
		if(this.m_SetFileId >= 1) {
			// When the part being applied is a DRARIREN set, the knee overlay colour is forced to
			// 0.
			int partType = (int)MonoSingleton<EditPartsInfo>.instance.GetData(this.m_SetFileId).Category;
			if (partType == (int)BattleConst.eEditPartsCategory.DRARIREN) {
				setLeg2Color = 0;
			}
		}

		// The winning layer goes to every material whose name contains "skin", layer n to
		// _Color(n+2).
		if(setLeg2 != null) {
			Texture bustTex2 = (Texture)MonoSingleton<GameDataMan>.instance.LoadModelTexture("Textures/" + setLeg2.wear.suit_texture_name);
			Texture layerTex3 = (Texture)MonoSingleton<GameDataMan>.instance.LoadModelTexture("Textures/" + setLeg2.wear.layer_texture_name);
			Texture anpha3 = (Texture)MonoSingleton<GameDataMan>.instance.LoadModelTexture("Textures/" + setLeg2.wear.alpha_texture_name);
			for (int color_layer = 0; color_layer < setLeg2.wear.GetColorLayerCount(); color_layer++) {
				Color setColor = setLeg2.wear.GetColor(setLeg2Color, color_layer);
				for(int i = 0; i < mesh_leg_list.Length; i++) {
					Material[] mats = mesh_leg_list[i].materials;
					for(int j = 0; j < mats.Length; j++) {
						if(mats[j].name.Contains("skin")) {
							mats[j].SetColor("_Color" + (color_layer + 2), setColor);
							mats[j].SetTexture("_SuitTex", bustTex2);
							mats[j].SetTexture("_SubTex", layerTex3);
							mats[j].SetTexture("_AlphaTex", anpha3);
						}
					}
				}
			}
		}
		// 保存
		if(setpartsId != -1) {
			savePartsInfo(BattleConst.eEditPartsType.KNEE, info);
		}
		else {
			savePartsInfoTemp(BattleConst.eEditPartsType.KNEE, info);
		}
	}

	//--------------------------------------------------------
	/// <summary>
	/// setEditPartsSkin
	/// </summary>
	/// <param name="partsSaveData">PartsSaveData</param>
	/// <param name="info">編集パーツ情報</param>
	private void setEditPartsSkin(PartsSaveData partsSaveData, PartsInfo info) {
		// Data with no skin section changes no skin.
		if(partsSaveData.skin == null) {
			return;
		}

		// 保存確認
		SkinnedMeshRenderer[] mesh_list = null;
		MeshRenderer[] meshrender_list = null;

		int setpartsId = info.PartsId;

		// Variation 0, layer 0 of the skin part is the default colour. An enabled set-file
		// override replaces it.
		Color setColor = partsSaveData.skin.skin_colors.GetColor(0, 0);
		// The override comes from a set file's head data, through SetEditParts(string).
		if(this.m_SkinInfo.Enable) {
			setColor = this.m_SkinInfo.Color;
		}

		// 3体共通カラー変更変更ができるタイプ
		if(m_PartsNode[(int)BattleConst.ePartsNode.HEAD] != null) {
			// On the head, only the colour changes. The head texture is left as set by the head
			// part.
			mesh_list = m_PartsNode[(int)BattleConst.ePartsNode.HEAD].GetComponentsInChildren<SkinnedMeshRenderer>();
			meshrender_list = m_PartsNode[(int)BattleConst.ePartsNode.HEAD].GetComponentsInChildren<MeshRenderer>(true);
			for(int i = 0; i < mesh_list.Length; i++) {
				Material[] mats = mesh_list[i].materials;
				for(int j = 0; j < mats.Length; j++) {
					if(mats[j].name.Contains("head_skin")) {
						mats[j].SetColor("_Color1", setColor);
					}
				}
			}
			for(int i = 0; i < meshrender_list.Length; i++) {
				Material[] mats = meshrender_list[i].materials;
				for(int j = 0; j < mats.Length; j++) {
					if(mats[j].name.Contains("head_skin")) {
						mats[j].SetColor("_Color1", setColor);
					}
				}
			}
		}
		// On the bust, only the renderer named "mesh_bust" is changed. Its "bust_skin" materials
		// take the texture, and every material containing "skin" takes the colour.
		if(m_PartsNode[(int)BattleConst.ePartsNode.BUST] != null) {
			mesh_list = m_PartsNode[(int)BattleConst.ePartsNode.BUST].GetComponentsInChildren<SkinnedMeshRenderer>();
			meshrender_list = m_PartsNode[(int)BattleConst.ePartsNode.BUST].GetComponentsInChildren<MeshRenderer>(true);

			// ColorType indexes the skin part's texture name arrays. For example, ColorType 1 uses
			// the second bust and hand texture names.
			Texture bustTex = (Texture)MonoSingleton<GameDataMan>.instance.LoadModelTexture("Textures/" + partsSaveData.skin.bust_skin_texture_name[this.m_SkinInfo.ColorType]);
			Texture handTex = (Texture)MonoSingleton<GameDataMan>.instance.LoadModelTexture("Textures/" + partsSaveData.skin.hand_skin_texture_name[this.m_SkinInfo.ColorType]);
			for(int i = 0; i < mesh_list.Length; i++) {
				if(mesh_list[i].name == "mesh_bust") {
					Material[] mats = mesh_list[i].materials;
					for(int j = 0; j < mats.Length; j++) {
						if(mats[j].name.Contains("bust_skin")) {
							mats[j].SetTexture("_MainTex", bustTex);
						}
						if(mats[j].name.Contains("skin")) {
							mats[j].SetColor("_Color1", setColor);
						}
					}
				}
			}
			for(int i = 0; i < meshrender_list.Length; i++) {
				// Hand meshes are matched by renderer name and get both the hand texture and the
				// colour.
				if(meshrender_list[i].name.Contains("mesh_hand_")) {
					Material[] mats = meshrender_list[i].materials;
					for(int j = 0; j < mats.Length; j++) {
						if(mats[j].name.Contains("skin")) {
							mats[j].SetTexture("_MainTex", handTex);
							mats[j].SetColor("_Color1", setColor);
						}
					}
				}
			}
		}
		// On the leg, only the renderer named "mesh_leg" changes, using the leg texture at the
		// same ColorType.
		if(m_PartsNode[(int)BattleConst.ePartsNode.LEG] != null) {
			mesh_list = m_PartsNode[(int)BattleConst.ePartsNode.LEG].GetComponentsInChildren<SkinnedMeshRenderer>();
			meshrender_list = m_PartsNode[(int)BattleConst.ePartsNode.LEG].GetComponentsInChildren<MeshRenderer>(true);

			Texture legTex = (Texture)MonoSingleton<GameDataMan>.instance.LoadModelTexture("Textures/" + partsSaveData.skin.leg_skin_texture_name[this.m_SkinInfo.ColorType]);
			for(int i = 0; i < mesh_list.Length; i++) {
				if(mesh_list[i].name == "mesh_leg") {
					Material[] mats = mesh_list[i].materials;
					for(int j = 0; j < mats.Length; j++) {
						if(mats[j].name.Contains("leg_skin")) {
							mats[j].SetTexture("_MainTex", legTex);
						}
						if(mats[j].name.Contains("leg_skin")) {
							mats[j].SetColor("_Color1", setColor);
						}
					}
				}
			}
		}

		// 保存
		if(setpartsId != -1) {
			savePartsInfo(BattleConst.eEditPartsType.SKIN, info);
		}
		else {
			savePartsInfoTemp(BattleConst.eEditPartsType.SKIN, info);
		}
	}

	//--------------------------------------------------------
	/// <summary>
	/// setEditPartsAcce
	/// </summary>
	/// <param name="partsSaveData">PartsSaveData</param>
	/// <param name="info">編集パーツ情報</param>
	private void setEditPartsAcce(PartsSaveData partsSaveData, PartsInfo info) {
		// Data with no acce list changes no accessories.
		if(partsSaveData.acce == null) {
			return;
		}
		// パーツの振り分け
		int partType = 0;
		// -1 selects the temporary record for all saves below.
		int partsId = info.PartsId;
		// The group is chosen from the first accessory only. Its parent bone name decides head,
		// beard, arm or foot. A name matching none of these leaves partType 0.
		if(partsSaveData.acce[0].parent_name.Contains("head")) {
			if(partsSaveData.acce[0].model_name.Contains("hige")) {
				partType = (int)BattleConst.eAcceParts.ACCE_HIGE;
			}
			else {
				partType = (int)BattleConst.eAcceParts.ACCE_HEAD;
			}
		}
		else if(partsSaveData.acce[0].parent_name.Contains("forearm") || partsSaveData.acce[0].parent_name.Contains("hand")) {
			partType = (int)BattleConst.eAcceParts.ACCE_ARM;
		}
		else if(partsSaveData.acce[0].parent_name.Contains("calf") || partsSaveData.acce[0].parent_name.Contains("toe")) {
			partType = (int)BattleConst.eAcceParts.ACCE_FOOT;
		}

		// This first switch resets the slot the new accessory will occupy. The second switch below
		// records it once it is built.
		switch((BattleConst.eAcceParts)partType) {
			// ヘッドパーツ
			case BattleConst.eAcceParts.ACCE_HEAD: {
				//ヘッドをデフォルトに戻す
				string bytes = MonoSingleton<EditPartsInfo>.instance.GetDataEditPartsJson(243);
				// Part 243's data is applied as the head, which rebuilds the head node that head
				// accessories hang from.
				PartsSaveData saveData = JsonMapper.ToObject<PartsSaveData>(bytes);
				if(partsId != -1) {
					this.setEditPartsHead(saveData, new PartsInfo(243, 0, MonoSingleton<EditPartsInfo>.instance.GetData(243).FileName));
					// The slot is cleared after the head rebuild. It is set again at the end if
					// the accessory is built.
					this.savePartsInfo(BattleConst.eEditPartsType.ACCE_HEAD, new PartsInfo(0, 0, "NULL"));
				}
				else {
					this.setEditPartsHead(saveData, new PartsInfo(-1, 0, MonoSingleton<EditPartsInfo>.instance.GetData(243).FileName));
					this.savePartsInfoTemp(BattleConst.eEditPartsType.ACCE_HEAD, new PartsInfo(0, 0, "NULL"));
				}
			}
			break;
			// ヒゲパーツ
			case BattleConst.eAcceParts.ACCE_HIGE: {
				//ひげをデフォルトに戻す
				string bytes = MonoSingleton<EditPartsInfo>.instance.GetDataEditPartsJson(142);
				// Part 142's data is applied as the beard before the beard accessory is attached.
				PartsSaveData saveData = JsonMapper.ToObject<PartsSaveData>(bytes);
				if(partsId != -1) {
					this.setEditPartsHige(saveData, new PartsInfo(142, 0,MonoSingleton<EditPartsInfo>.instance.GetData(142).FileName));
					this.savePartsInfo(BattleConst.eEditPartsType.ACCE_HIGE, new PartsInfo(0, 0, "NULL"));
				}
				else {
					this.setEditPartsHige(saveData, new PartsInfo(-1, 0, MonoSingleton<EditPartsInfo>.instance.GetData(142).FileName));
					this.savePartsInfoTemp(BattleConst.eEditPartsType.ACCE_HIGE, new PartsInfo(0, 0, "NULL"));
				}
			}
			break;
			// Armパーツ
			case BattleConst.eAcceParts.ACCE_ARM: {
				// On the committed path an arm accessory is recorded at once. The temporary path
				// clears the slot first.
				if(partsId != -1) {
					savePartsInfo(BattleConst.eEditPartsType.ACCE_ARM, info);
				}
				else {
					savePartsInfoTemp(BattleConst.eEditPartsType.ACCE_ARM, new PartsInfo(0, 0, "NULL"));
				}
			}
			break;
			// Footパーツ
			case BattleConst.eAcceParts.ACCE_FOOT: {
				// Foot accessories are cleared in both records until they are rebuilt below.
				if(partsId != -1) {
					savePartsInfo(BattleConst.eEditPartsType.ACCE_FOOT, new PartsInfo(0, 0, "NULL"));
				}
				else {
					savePartsInfoTemp(BattleConst.eEditPartsType.ACCE_FOOT, new PartsInfo(0, 0, "NULL"));
				}
			}
			break;
		}
		// 既に付けられているアクセサリーを消す
		if(m_Accessory[partType] != null) {
			// The previous objects of this group are destroyed whether or not a new model follows.
			for(int j = 0; j < m_Accessory[partType].Length; j++) {
				Destroy(m_Accessory[partType][j]);
			}
			m_Accessory[partType] = null;
		}

		// A first model named "none" removes the accessory. Its slot stays cleared, as set by the
		// first switch.
		if(partsSaveData.acce[0].model_name == "none") {
			return;
		}
		// One object is created for each entry in the list.
		m_Accessory[partType] = new GameObject[partsSaveData.acce.Length];
		for(int i = 0; i < partsSaveData.acce.Length; i++) {
			m_Accessory[partType][i] = MonoSingleton<GameDataMan>.instance.LoadInstanceModelOrigin("Acce/" + partsSaveData.acce[i].model_name);
			// Each accessory is placed under its named bone, searched across the head, bust and
			// leg nodes.
			m_Accessory[partType][i].transform.parent			= GetAllNode(partsSaveData.acce[i].parent_name);
			// Position, rotation as Euler angles, and scale all come from variation 0 of the
			// entry.
			m_Accessory[partType][i].transform.localPosition	= partsSaveData.acce[i].GetPosition(0);
			m_Accessory[partType][i].transform.localRotation	= Quaternion.Euler(partsSaveData.acce[i].GetRotation(0));
			m_Accessory[partType][i].transform.localScale		= partsSaveData.acce[i].GetScale(0);

			Texture mainTex = (Texture)MonoSingleton<GameDataMan>.instance.LoadModelTexture("Textures/" + partsSaveData.acce[i].material.main_texture_name);
			Texture layerTex = (Texture)MonoSingleton<GameDataMan>.instance.LoadModelTexture("Textures/" + partsSaveData.acce[i].material.layer_texture_name);
			MeshRenderer[] rendererList = m_Accessory[partType][i].GetComponentsInChildren<MeshRenderer>(true);
			if(rendererList != null) {
				for(int j = 0; j < rendererList.Length; j++) {
					Material[] mats = rendererList[j].materials;
					for (int k = 0; k < mats.Length; k++) {
						// Each material's shader is replaced with the result of Shader.Find for
						// the same name.
						mats[k].shader = Shader.Find(mats[k].shader.name);
					}
				}
			}
			for(int color_layer = 0; color_layer < partsSaveData.acce[i].material.GetColorLayerCount(); color_layer++) {
				// Colours use the part's chosen variation. Only "acce_" materials change, each
				// with _Color(n+1) and both textures.
				Color setColor = partsSaveData.acce[i].material.GetColor(info.ColorNum, color_layer);
				for(int j = 0; j < rendererList.Length; j++) {
					Material[] mats = rendererList[j].materials;
					for(int k = 0; k < mats.Length; k++) {
						if(mats[k].name.Contains("acce_")) {
							mats[k].SetColor("_Color" + (color_layer + 1), setColor);
							mats[k].SetTexture("_MainTex", mainTex);
							mats[k].SetTexture("_SubTex", layerTex);
						}
					}
				}
			}
		}
		// Once the accessories are built, the part is recorded in the slot for its group.
		switch((BattleConst.eAcceParts)partType) {
			// ヘッドパーツ
			case BattleConst.eAcceParts.ACCE_HEAD: {
				if(partsId != -1) {
					savePartsInfo(BattleConst.eEditPartsType.ACCE_HEAD, info);
				}
				else {
					savePartsInfoTemp(BattleConst.eEditPartsType.ACCE_HEAD, info);
				}
			}
			break;
			// ヒゲパーツ
			case BattleConst.eAcceParts.ACCE_HIGE: {
				if(partsId != -1) {
					savePartsInfo(BattleConst.eEditPartsType.ACCE_HIGE, info);
				}
				else {
					savePartsInfoTemp(BattleConst.eEditPartsType.ACCE_HIGE, info);
				}
			}
			break;
			// Armパーツ
			case BattleConst.eAcceParts.ACCE_ARM: {
				if(partsId != -1){
						savePartsInfo(BattleConst.eEditPartsType.ACCE_ARM, info);
				} else {
					savePartsInfoTemp(BattleConst.eEditPartsType.ACCE_ARM, info);
				}
			}
			break;
			// Footパーツ
			case BattleConst.eAcceParts.ACCE_FOOT: {
				if(partsId != -1) {
					savePartsInfo(BattleConst.eEditPartsType.ACCE_FOOT, info);
				}
				else {
					savePartsInfoTemp(BattleConst.eEditPartsType.ACCE_FOOT, info);
				}
			}
			break;
		}
	}

	//--------------------------------------------------------
	/// <summary>
	/// setEditPartsChampoinBelt
	/// </summary>
	private void setEditPartsChampoinBelt() {
		// Nothing is done when no belt has been loaded. A destroyed belt also compares equal to
		// null under Unity's overloaded equality.
		if(m_ChampionBelt != null) {
			m_ChampionBelt.transform.parent		= GetAllNode("spine");
			m_ChampionBelt.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
			m_ChampionBelt.transform.localRotation = Quaternion.identity;
			m_ChampionBelt.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		}
	}

	//--------------------------------------------------------
	/// <summary>
	/// getSubstitute
	/// </summary>
	/// <param name="modelFilename">モデル名</param>
	private string getSubstitute(string modelFilename) {
		// Names not in the table are returned unchanged and loaded as they are.
		if(m_Substitute.ContainsKey(modelFilename)) {
			return m_Substitute[modelFilename];
		}
		return modelFilename;
	}

	//--------------------------------------------------------
	/// <summary>
	/// 指定のノードを検索する
	/// </summary>
	/// <param name="topNode">GameObject</param>
	/// <param name="node_name">検索ノード名</param>
	private Transform getNode(GameObject topNode, string node_name) {
		// Used by SetShape and UpdateShapePivot to find bones within a single node.
		Transform findNode = null;
		// Search is depth-first in hierarchy order and stops at the first match. Inactive
		// transforms are skipped.
		List<Transform> trans_list = new List<Transform>(topNode.GetComponentsInChildren<Transform>());
		foreach(Transform trans in trans_list) {
			if(trans.name == node_name) {
				findNode = trans;
				break;
			}
		}
		return findNode;
	}

	//--------------------------------------------------------
	/// <summary>
	/// 素体テクスチャ変更
	/// </summary>
	public void SetSkinTex() {
		// The bust and leg skin textures are chosen from the shape name.
		SkinnedMeshRenderer[] mesh_list = null;
		MeshRenderer[] meshrender_list = null;

		Texture bust_tex = null;
		Texture leg_tex = null;

		// "jr", "heavy" and "macho" share skin set 1, "super_heavy" uses set 2 and "sumou" uses
		// set 3. Any other shape name leaves both textures null, and that null is what gets
		// assigned.
		if(m_ShapeName == "jr") {
			bust_tex = (Texture)MonoSingleton<GameDataMan>.instance.LoadModelTexture("Textures/bust_skin1_color");
			leg_tex = (Texture)MonoSingleton<GameDataMan>.instance.LoadModelTexture("Textures/leg_skin1_color");
		}
		else if(m_ShapeName == "heavy") {
			bust_tex = (Texture)MonoSingleton<GameDataMan>.instance.LoadModelTexture("Textures/bust_skin1_color");
			leg_tex = (Texture)MonoSingleton<GameDataMan>.instance.LoadModelTexture("Textures/leg_skin1_color");
		}
		else if(m_ShapeName == "super_heavy") {
			bust_tex = (Texture)MonoSingleton<GameDataMan>.instance.LoadModelTexture("Textures/bust_skin2_color");
			leg_tex = (Texture)MonoSingleton<GameDataMan>.instance.LoadModelTexture("Textures/leg_skin2_color");
		}
		else if(m_ShapeName == "sumou") {
			bust_tex = (Texture)MonoSingleton<GameDataMan>.instance.LoadModelTexture("Textures/bust_skin3_color");
			leg_tex = (Texture)MonoSingleton<GameDataMan>.instance.LoadModelTexture("Textures/leg_skin3_color");
		}
		else if(m_ShapeName == "macho") {
			bust_tex = (Texture)MonoSingleton<GameDataMan>.instance.LoadModelTexture("Textures/bust_skin1_color");
			leg_tex = (Texture)MonoSingleton<GameDataMan>.instance.LoadModelTexture("Textures/leg_skin1_color");
		}
		// Every bust material whose name contains "skin" gets the texture, except glove skin
		// materials.
		if(m_PartsNode[(int)BattleConst.ePartsNode.BUST] != null) {
			mesh_list = m_PartsNode[(int)BattleConst.ePartsNode.BUST].GetComponentsInChildren<SkinnedMeshRenderer>();
			meshrender_list = m_PartsNode[(int)BattleConst.ePartsNode.BUST].GetComponentsInChildren<MeshRenderer>(true);
			for(int i = 0; i < mesh_list.Length; i++) {
				Material[] mats = mesh_list[i].materials;
				for(int j = 0; j < mats.Length; j++) {
					if(!mats[j].name.Contains("glove_skin")) {
						if(mats[j].name.Contains("skin")) {
							mats[j].SetTexture("_MainTex", bust_tex);
						}
					}
				}
			}
			for(int i = 0; i < meshrender_list.Length; i++) {
				Material[] mats = meshrender_list[i].materials;
				for(int j = 0; j < mats.Length; j++) {
					if(!mats[j].name.Contains("glove_skin")) {
						if(mats[j].name.Contains("skin")) {
							mats[j].SetTexture("_MainTex", bust_tex);
						}
					}
				}
			}
		}
		// On the leg, only "leg_skin" materials on skinned renderers are updated.
		if(m_PartsNode[(int)BattleConst.ePartsNode.LEG] != null) {
			mesh_list = m_PartsNode[(int)BattleConst.ePartsNode.LEG].GetComponentsInChildren<SkinnedMeshRenderer>();
			meshrender_list = m_PartsNode[(int)BattleConst.ePartsNode.LEG].GetComponentsInChildren<MeshRenderer>(true);
			for(int i = 0; i < mesh_list.Length; i++) {
				Material[] mats = mesh_list[i].materials;
				for(int j = 0; j < mats.Length; j++) {
					if(mats[j].name.Contains("leg_skin")) {
						mats[j].SetTexture("_MainTex", leg_tex);
					}
				}
			}
		}
	}

	//--------------------------------------------------------
	/// <summary>
	/// シェイプ名設定
	/// </summary>
	/// <param name="shapeName">shapeName</param>
	public void SetShapeName(string shapeName) {
		// Only stores the name. SetShape and SetSkinTex must be called afterwards for it to take
		// effect.
		m_ShapeName = shapeName;
	}

	//--------------------------------------------------------
	/// <summary>
	/// シェイプ設定
	/// </summary>
	public void SetShape() {
		// Pivots from the previous shape are dropped, so UpdateShapePivot applies only the current
		// shape's entries.
		this.m_EditPartsShapePivot.Clear();
		// Each of the five nodes that exists is scaled from the same CSV, which is loaded again
		// for every node.
		for(int bikou = 0; bikou < 5; bikou++) {
			// 存在する場合にセットする
			if(m_PartsNode[bikou] != null) {
				string shape_name = "NULL";
				// Names containing '+' or '-' map to file-safe names. For example, "heavy-1" loads
				// "heavy_minus_1". Other names are used as they are.
				if(m_ShapeName == "metabo+1") {
					shape_name = "metabo_plus_1";
				}
				else if(m_ShapeName == "heavy-1") {
					shape_name = "heavy_minus_1";
				}
				else if(m_ShapeName == "heavy+1") {
					shape_name = "heavy_plus_1";
				}
				else {
					shape_name = m_ShapeName;
				}

				// 選択したシェイプを適応させる
				TextAsset bytes = (TextAsset)MonoSingleton<GameDataMan>.instance.LoadTextAsset("Data/WrestlerShapeScale/" + shape_name);
				// Each CSV line holds a bone name and three scale values, optionally followed by
				// three pivot values.
				CsvToArray shapeCsv = new CsvToArray( bytes );
				for (int i = 0; i < (shapeCsv.GetLineCount()); i++) {
					string[] line = shapeCsv.GetArray(i);
					// A bone missing from this node is skipped, so one CSV can cover bones spread
					// across several nodes.
					Transform trans = getNode(m_PartsNode[bikou], line[0]);
					if(null != trans){
						// For example, the line "spine,1.1,1.0,1.0" scales the spine bone to (1.1,
						// 1, 1).
						trans.localScale = new Vector3(float.Parse(line[1]), float.Parse(line[2]), float.Parse(line[3]));
						// With seven or more fields, the pivot is recorded under "mot_" plus the
						// bone name, provided that transform exists in the same node.
						if(line.Length >= 7) {
							string pivot_key_name = "mot_" + line[0];
							Transform pivot_trans = getNode(m_PartsNode[bikou], pivot_key_name);
							if(null != pivot_trans){
								Vector3 pos = new Vector3(float.Parse(line[4]), float.Parse(line[5]), float.Parse(line[6]));
								// For example, "spine,1,1,1,0,0.05,0" stores (0, 0.05, 0) under
								// "mot_spine". A later node with the same key overwrites it.
								m_EditPartsShapePivot[pivot_key_name] = pos;
							}
						}
					}
				}
			}
		}
	}
	//--------------------------------------------------------
	/// <summary>
	/// マテリアル設定
	/// </summary>
	/// <param name="go">GameObject</param>
	/// <param name="bone4">4ボーン品質フラグ</param>
	private void setMaterial(GameObject go, bool bone4 = false) {
		SkinnedMeshRenderer[] meshList = null;
		MeshRenderer[] meshrenderList = null;

		// Skin quality defaults to two bones per vertex. Only skinned renderers have the quality
		// setting.
		SkinQuality qua = SkinQuality.Bone2;
		if (bone4) {
			qua = SkinQuality.Bone4;
		}

		meshList = go.GetComponentsInChildren<SkinnedMeshRenderer>();
		if(meshList != null) {
			for(int i = 0; i < meshList.Length; i++) {
				meshList[i].quality = qua;
				Material[] mats = meshList[i].materials;
				for(int j = 0; j < mats.Length; j++) {
					// Each material's shader is replaced by the one Shader.Find returns for its
					// own name.
					mats[j].shader = Shader.Find(mats[j].shader.name);
				}
			}
		}
		// Mesh renderers are included even when inactive, because includeInactive is true here.
		meshrenderList = go.GetComponentsInChildren<MeshRenderer>(true);
		if(meshrenderList != null) {
			for(int i = 0; i < meshrenderList.Length; i++) {
				{
					Material[] mats = meshrenderList[i].materials;
					for(int j = 0; j < mats.Length; j++) {
						mats[j].shader = Shader.Find(mats[j].shader.name);
					}
				}
			}
		}
	}

	//--------------------------------------------------------
	/// <summary>
	/// ゆれ物を構築する
	/// </summary>
	/// <param name="obj">GameObject</param>
	/// <param name="flex_file">ファイル名</param>
	private bool buildSpringBones(GameObject obj, string flex_file) {
		// A null, empty or "none" flex name means the part has no spring bones.
		if(flex_file == null || flex_file == string.Empty || flex_file == "none") {
			return false;
		}
		// Reads Data/EditPartsFlexData/<flex_file>, which holds the parent name, a collider list,
		// bone paths and spring parameters.
		EditPartsFlexInfo flex_info = GetEditPartsFlex(flex_file);

		Transform[] baseTransList = obj.GetComponentsInChildren<Transform>();
		List<Transform> transList = new List<Transform>();

		// colliders is a flat list alternating a transform name and a radius.
		object[] colliders = flex_info.colliders;
		string parent_obj_name = flex_info.parent;
		SpringManager springManager = null;
		// SpringManager is added to the first transform named by parent. Without one, nothing is
		// built and false is returned.
		foreach(Transform trans in baseTransList) {
			if(trans.name.Equals(parent_obj_name)) {
				springManager = trans.gameObject.AddComponent<SpringManager> ();
				break;
			}
		}
		if(springManager == null) {
			Debug.LogWarning("Not find spring manager object[" + parent_obj_name + "] flex[" + flex_file + "]");
			return false;
		}
		// Each name and radius pair is one collider, so an array of 6 entries gives 3 colliders.
		int col_cnt = colliders.Length / 2;
		int col_count = 0;
		// Colliders are stored in the order they are found. A name that matches no transform
		// leaves a null at the end of the array and shifts the later indices down.
		SpringCollider[] spring_colliders = new SpringCollider[col_cnt];

		for(int i = 0; i < col_cnt; i++) {
			foreach(Transform trans in baseTransList) {
				int v = i * 2;
				// Even indices are names. The radius is at the next odd index.
				string col_name = (string)colliders[v];
				if(trans.name.Equals(col_name)) {
					SpringCollider col = trans.gameObject.AddComponent<SpringCollider>();
					spring_colliders[col_count] = col;
					// The radius is unboxed as a double before it is narrowed to float.
					col.radius = (float)((double)colliders[v+1]);
					col_count++;
					break;
				}
			}
		}

		// Each bone path such as "a/b/c" adds its root and each child found by Transform.Find to
		// transList. It contributes count-1 springs, because the last transform is only a child
		// target.
		int total_bone_length = 0;
		foreach(string bone in flex_info.bones) {
			string[] boneNames = bone.Split ('/');
			int count = boneNames.Length;
			foreach(Transform trans in baseTransList) {
				if(trans.name.Equals (boneNames[0])) {
					transList.Add (trans);
					Transform tmpTrans = trans;
					for(int d = 1; d < count; d++) {
						// Transform.Find looks up a direct child by name, so each path segment
						// must be a child of the previous one.
						tmpTrans = tmpTrans.Find (boneNames[d]);
						transList.Add (tmpTrans);
					}
				}
			}
			// For example, the paths "a/b/c" and "d/e" give a total of 2 + 1 = 3 spring bones.
			total_bone_length += (count - 1);
		}
		springManager.springBones = new SpringBone[total_bone_length];

		// new_bone_loop walks transList, and it takes an extra step after each chain to skip the
		// chain's last transform.
		int new_bone_loop = 0;
		int count_springs = flex_info.bones.Length;
		for(int i = 0; i < count_springs; i++) {
			string[] flex_bones = flex_info.bones[i].Split ('/');
			int count_flex = flex_bones.Length;
			for(int j = 0; j < ( count_flex - 1 ); j++) {
				// A spring is added to each transform except the last in its chain, and its child
				// is the next transform in the list.
				SpringBone spring = transList[new_bone_loop].gameObject.AddComponent<SpringBone>();
				// Parameters are read at the transform index, so springs includes positions for
				// the skipped chain ends.
				SpringParameter parameter = flex_info.springs[new_bone_loop];

				int count_spring_c = parameter.c.Length;
				spring.child = transList[new_bone_loop + 1];
				spring.radius = (float)parameter.r;
				// Every spring uses -X as its bone axis. Gravity is applied along Y from parameter
				// g.
				spring.boneAxis = new Vector3(-1, 0, 0);
				spring.stiffnessForce = (float)parameter.s;
				spring.dragForce = (float)parameter.d;
				spring.springForce = new Vector3(0,(float)parameter.g,0);
				spring.colliders = new SpringCollider[count_spring_c];
				for(int k = 0; k < count_spring_c; k++) {
					// Each index in the parameter's c list selects a collider from the
					// found-collider array.
					spring.colliders[k] = spring_colliders[parameter.c[k]];
				}
				// Subtracting the chain number removes the skipped chain ends from the count. For
				// "a/b/c" and "d/e", the transform indices 0, 1 and 3 fill slots 0, 1 and 2.
				springManager.springBones[new_bone_loop - i] = spring;
				new_bone_loop++;
			}
			// This step skips the last transform of the chain that just finished.
			new_bone_loop++;
		}
		return true;
	}

	//--------------------------------------------------------
	/// <summary>
	/// ゆれ物情報を取得
	/// </summary>
	/// <param name="filename">ファイル名</param>
	private EditPartsFlexInfo GetEditPartsFlex(string filename) {
		// Flex data is read from this folder as JSON.
		string path = "Data/EditPartsFlexData/";
		TextAsset bytes = (TextAsset)MonoSingleton<GameDataMan>.instance.LoadTextAsset(path + filename);
		EditPartsFlexInfo flex_info = JsonMapper.ToObject<EditPartsFlexInfo>(bytes.text);
		return flex_info;
	}

	//--------------------------------------------------------
	/// <summary>
	/// SpringManager活性/非活性
	/// </summary>
	/// <param name="active">active</param>
	public void SetActiveSpring(bool active) {
		// Every SpringManager under this object is enabled or disabled. Inactive children are
		// skipped because includeInactive is not passed.
		Transform[] baseTransList = this.gameObject.GetComponentsInChildren<Transform>();
		foreach(Transform trans in baseTransList) {
			SpringManager springManager = trans.gameObject.GetComponent<SpringManager>();
			if(springManager == null) {
				continue;
			}
			springManager.enabled = active;
		}
	}

	//--------------------------------------------------------
	/// <summary>
	/// 表情用のパラメータを設定
	/// </summary>
	/// <param name="expression_file">ファイル名</param>
	private bool setMoveFaceBoneParam(string expression_file){
		// The data is cleared first, so a head without a mimic file leaves no earlier expressions
		// behind.
		this.m_EditPartsExpressionInfo = null;
		// A null, empty or "none" name means no expression data.
		if(expression_file == null || expression_file == string.Empty || expression_file == "none") {
			return false;
		}
		this.m_EditPartsExpressionInfo = GetEditPartsExpression(expression_file);
		return true;
	}

	//--------------------------------------------------------
	/// <summary>
	/// 表情用のパラメータを設定(2)
	/// </summary>
	/// <param name="expression_file">ファイル名</param>
	private bool setMoveHigeBoneParam(string expression_file){
		// Same rule as for the head, but for the beard's expressions.
		this.m_EditPartsExpressionInfo2 = null;
		if(expression_file == null || expression_file == string.Empty || expression_file == "none") {
			return false;
		}
		this.m_EditPartsExpressionInfo2 = GetEditPartsExpression(expression_file);
		return true;
	}

	//--------------------------------------------------------
	/// <summary>
	/// 表情情報を取得
	/// </summary>
	/// <param name="filename">filename</param>
	private EditPartsExpressionInfo[] GetEditPartsExpression(string filename) {
		// Reads Data/EditPartsMimicData/<filename> as untyped JSON, keyed by expression name.
		string path = "Data/EditPartsMimicData/";
		TextAsset bytes = (TextAsset)MonoSingleton<GameDataMan>.instance.LoadTextAsset(path + filename);
		LitJson.JsonData data = LitJson.JsonMapper.ToObject(bytes.text);
		EditPartsExpressionInfo[] flex_info = null;

		// An empty top-level object returns null, and changeFaceMoveBone then does nothing.
		int cnt = data.Count;
		if(cnt <= 0) {
			return flex_info;
		}
		// The array has one entry per eFaceKind, in enum order.
		flex_info = new EditPartsExpressionInfo[(int)eFaceKind.MAX];

		string bone_key = "bone";
		string texture_key = "texture";
		for(int i = 0; i < (int)eFaceKind.MAX; i++) {
			// An expression missing from the data, or with no "bone" object, stays null.
			string key = ((eFaceKind)i).ToString();
			if(!MenuCommon.IsJsonDataContainsKey(data, key)) {
				flex_info[i] = null;
				continue;
			}
			if(!MenuCommon.IsJsonDataContainsKey(data[key], bone_key)) {
				flex_info[i] = null;
				continue;
			}
			// Bones missing from the "bone" object keep the zero position and identity rotation
			// set by the constructor.
			flex_info[i] = new EditPartsExpressionInfo();
			for(int j = 0; j < (int)eFaceBone.MAX; j++) {
				string boneKey = ((eFaceBone)j).ToString();
				if(!MenuCommon.IsJsonDataContainsKey(data[key][bone_key], boneKey)) {
					continue;
				}
				// Each bone holds seven numbers: position x, y, z, then quaternion x, y, z, w. For
				// example, "jaw":[0,0.01,0,0,0,0,1] gives position (0, 0.01, 0) and the identity
				// rotation.
				float x1 = (float)((double)data[key][bone_key][boneKey][0]);
				float y1 = (float)((double)data[key][bone_key][boneKey][1]);
				float z1 = (float)((double)data[key][bone_key][boneKey][2]);
				flex_info[i].Position[j] = new Vector3(x1, y1, z1);

				// The values are read as doubles, so JSON numbers written without a decimal point
				// would not unbox here.
				float x2 = (float)((double)data[key][bone_key][boneKey][3]);
				float y2 = (float)((double)data[key][bone_key][boneKey][4]);
				float z2 = (float)((double)data[key][bone_key][boneKey][5]);
				float w2 = (float)((double)data[key][bone_key][boneKey][6]);
				flex_info[i].Rotation[j] = new Quaternion(x2, y2, z2, w2);
			}
			// The optional "texture" object sets the face atlas quadrant and the eye row. For
			// example, {"face":2} leaves EyeTextureNo at 0.
			if(MenuCommon.IsJsonDataContainsKey(data[key], texture_key)) {
				string faceKey = "face";
				if(MenuCommon.IsJsonDataContainsKey(data[key][texture_key], faceKey)) {
					flex_info[i].FaceTextureNo = (int)(data[key][texture_key][faceKey]);
				}
				string eyeKey = "eye";
				if(MenuCommon.IsJsonDataContainsKey(data[key][texture_key], eyeKey)) {
					flex_info[i].EyeTextureNo = (int)(data[key][texture_key][eyeKey]);
				}
			}
		}

		// The result is null only when the top-level data is empty. Otherwise it has MAX entries,
		// some of which may be null.
		return flex_info;
	}

	//--------------------------------------------------------
	/// <summary>
	/// コマンドからの表情
	/// </summary>
	public void changeFaceMoveBone(int type) {
		// Node 1 is the head node.
		if(m_PartsNode[1] == null) {
			return;
		}
		if(this.m_EditPartsExpressionInfo == null || this.m_EditPartsExpressionInfo[type] == null) {
			return;
		}
		// The head's transforms are searched once, and every bone lookup below scans this list.
		Transform[] allTrans = m_PartsNode[1].GetComponentsInChildren<Transform>();
		Transform jawTrans = null;
		// A head with no "jaw" transform is left unchanged.
		foreach(Transform trans in allTrans) {
			if(trans.name.Equals("jaw")) {
				jawTrans = trans;
				break;
			}
		}
		if(jawTrans == null) {
			return;
		}
		// Every eFaceBone found in the head takes the stored position and rotation, including the
		// defaults for bones the data did not list.
		for(int i = 0; i < (int)eFaceBone.MAX; i++) {
			eFaceBone bone = (eFaceBone)i;
			string boneName = bone.ToString();
			Transform boneTrans = null;
			foreach(Transform trans in allTrans) {
				if(trans.name.Equals(boneName)) {
					boneTrans = trans;
					break;
				}
			}
			if(boneTrans == null) {
				continue;
			}
			// type indexes the array of eFaceKind.MAX entries. An entry is null when that
			// expression key or its "bone" key is missing from the data, and the whole array is
			// null when the head has no mimic file; those cases return early above.
			boneTrans.localPosition = this.m_EditPartsExpressionInfo[type].Position[i];
			// The stored quaternion is applied as it is.
			boneTrans.localRotation = this.m_EditPartsExpressionInfo[type].Rotation[i];
		}
		// A 2x2 atlas table. Combined with a texture scale of 0.5, quadrant 0 is top-left, 1 is
		// top-right, 2 is bottom-left and 3 is bottom-right.
		Vector2[] so = new Vector2[4] { new Vector2(0.0f, 0.5f), new Vector2(0.5f, 0.5f), new Vector2(0.0f, 0.0f), new Vector2(0.5f, 0.0f) };
		// Only the transform named "mesh_head" is retextured, through its Renderer's materials.
		foreach(Transform trans in allTrans) {
			if(trans.name.Equals("mesh_head")) {
				Material[] mats = trans.gameObject.GetComponent<Renderer>().materials;
				foreach(Material mat in mats) {
					if(mat.name.StartsWith("head_skin")) {
						int texNo = this.m_EditPartsExpressionInfo[type].FaceTextureNo;
						mat.SetTextureScale("_MainTex", new Vector2(0.5f, 0.5f));
						// For example, FaceTextureNo 1 selects offset (0.5, 0.5), the top-right
						// quarter.
						mat.SetTextureOffset("_MainTex", so[texNo]);
					}
					else if(mat.name.StartsWith("head_em")) {
						int texNo = this.m_EditPartsExpressionInfo[type].EyeTextureNo;
						// The eye texture scrolls vertically in half steps, so EyeTextureNo 1
						// gives offset (0, 0.5). The eye texture scale is left unchanged.
						mat.SetTextureOffset("_MainTex", new Vector2(0.0f, 0.5f * texNo));
					}
				}
				break;
			}
		}
	}

	//--------------------------------------------------------
	/// <summary>
	/// コマンドからの表情(2)
	/// </summary>
	public void changeHigeMoveBone(int type) {
		// 存在する場合にセットする
		if(m_PartsNode[4] == null) {
			// Node 4 is the second hair node.
			return;
		}
		// A beard without a mimic file changes no bones.
		if(this.m_EditPartsExpressionInfo2 == null) {
			return;
		}
		// The beard model must contain a "jaw" transform, or nothing happens.
		Transform[] allTrans = m_PartsNode[4].GetComponentsInChildren<Transform>();
		Transform jawTrans = null;
		foreach(Transform trans in allTrans) {
			if(trans.name.Equals("jaw")) {
				jawTrans = trans;
				break;
			}
		}
		if(jawTrans == null) {
			return;
		}
		for(int i = 0; i < (int)eFaceBone.MAX; i++) {
			eFaceBone bone = (eFaceBone)i;
			string boneName = bone.ToString();
			Transform boneTrans = null;
			foreach(Transform trans in allTrans) {
				if(trans.name.Equals(boneName)) {
					boneTrans = trans;
					break;
				}
			}
			if(boneTrans == null) {
				continue;
			}
			if(this.m_EditPartsExpressionInfo2[type] == null) {
				continue;
			}
			// The stored x, y and z are passed to Quaternion.Euler, so for beard data they are
			// read as Euler angles in degrees and w is ignored.
			Quaternion rot = this.m_EditPartsExpressionInfo2[type].Rotation[i];
			// Only rotations change. Beard bone positions are left as they are.
			boneTrans.localRotation = Quaternion.Euler(rot.x, rot.y, rot.z);
		}
	}

	//--------------------------------------------------------
	/// <summary>
	/// ブレンドシェイプによるモミアゲ動作
	/// </summary>
	public void changeHigeMoveBlendMesh(int type) {
		// 存在する場合にセットする
		if(m_PartsNode[4] == null) {
			return;
		}
		// Only meshes with exactly one blend shape react.
		SkinnedMeshRenderer[] mesh_list = m_PartsNode[4].GetComponentsInChildren<SkinnedMeshRenderer>();
		foreach(SkinnedMeshRenderer mesh in mesh_list) {
			if(mesh.sharedMesh.blendShapeCount == 1) {
				// A type of 0, 3 or 6 sets the weight to 0, 1 or 4 sets it to 50, and 2 or 5 sets
				// it to 100. Other values leave the weight unchanged.
				if(type == 0 || type == 3 || type == 6) {
					mesh.SetBlendShapeWeight(0, 0.0f);
				}
				else if(type == 1 || type == 4) {
					mesh.SetBlendShapeWeight(0, 50.0f);
				}
				else if(type == 2 || type == 5) {
					mesh.SetBlendShapeWeight(0, 100.0f);
				}
			}
		}
	}

	//--------------------------------------------------------
	/// <summary>
	/// PartsSaveDataを保存
	/// </summary>
	/// <param name="type">種類</param>
	/// <param name="info">編集パーツ情報</param>
	private void savePartsInfoTemp(BattleConst.eEditPartsType type, PartsInfo info) {
		// The temporary record keeps no id. Its filename is the key that getPartsSaveData(string)
		// reloads.
		m_EditPartsTempColorNum[(int)type] = info.ColorNum;
		m_EditPartsTempFilename[(int)type] = info.Filename;
	}

	//--------------------------------------------------------
	/// <summary>
	/// PartsSaveDataを取得
	/// </summary>
	/// <param name="type">種類</param>
	private PartsInfo getPartsInfoTemp(BattleConst.eEditPartsType type) {
		// The returned id is always -1, so passing this to a setter keeps it on the temporary
		// path.
		return new PartsInfo(-1, m_EditPartsTempColorNum[(int)type], m_EditPartsTempFilename[(int)type]);
	}

	//--------------------------------------------------------
	/// <summary>
	/// PartsSaveDataを保存
	/// </summary>
	/// <param name="type">種類</param>
	/// <param name="info">編集パーツ情報</param>
	private void savePartsInfo(BattleConst.eEditPartsType type, PartsInfo info) {
		// Writes id, colour and filename to the committed record. An id of 0 with "NULL" marks the
		// slot empty.
		m_EditPartsId[(int)type] = info.PartsId;
		m_EditPartsColorNum[(int)type] = info.ColorNum;
		m_EditPartsFilename[(int)type] = info.Filename;
	}

	//--------------------------------------------------------
	/// <summary>
	/// PartsSaveDataを取得
	/// </summary>
	/// <param name="type">種類</param>
	private PartsInfo getPartsInfo(BattleConst.eEditPartsType type) {
		// Rebuilds a PartsInfo from the committed record, for re-applying a slot after a node is
		// replaced.
		return new PartsInfo(m_EditPartsId[(int)type], m_EditPartsColorNum[(int)type], m_EditPartsFilename[(int)type]);
	}

	//--------------------------------------------------------
	/// <summary>
	/// チャンピオンベルト設定
	/// </summary>
	/// <param name="belt">ベルトの種類</param>
	public void SetChampionBelt(BattleConst.eChampionBelt belt) {
		// Each belt type loads its own model. For a type not listed, m_ChampionBelt keeps its
		// previous value.
		switch(belt) {
			case BattleConst.eChampionBelt.JR_HEAVY_WEIGHT:
				{
					m_ChampionBelt = MonoSingleton<GameDataMan>.instance.LoadInstanceModelOrigin("ChampionBelt/belt02_jr");
				}
				break;
			case BattleConst.eChampionBelt.NEVER:
				{
					m_ChampionBelt = MonoSingleton<GameDataMan>.instance.LoadInstanceModelOrigin("ChampionBelt/belt03_never");
				}
				break;
			case BattleConst.eChampionBelt.ITCL:
				{
					m_ChampionBelt = MonoSingleton<GameDataMan>.instance.LoadInstanceModelOrigin("ChampionBelt/belt01_itcl");
				}
				break;
			case BattleConst.eChampionBelt.HEAVY_WEIGHT:
				{
					m_ChampionBelt = MonoSingleton<GameDataMan>.instance.LoadInstanceModelOrigin("ChampionBelt/belt00_iwgp");
				}
				break;
			case BattleConst.eChampionBelt.YAROUZE_OPEN_WEIGHT:
				{
					m_ChampionBelt = MonoSingleton<GameDataMan>.instance.LoadInstanceModelOrigin("ChampionBelt/belt04_heavy");
				}
				break;
			case BattleConst.eChampionBelt.DAILY_CHAMPION:
				{
					m_ChampionBelt = MonoSingleton<GameDataMan>.instance.LoadInstanceModelOrigin("ChampionBelt/belt05_daily");
				}
				break;
			case BattleConst.eChampionBelt.YAROUZE_TAG_OPEN_WEIGHT:
				{
					m_ChampionBelt = MonoSingleton<GameDataMan>.instance.LoadInstanceModelOrigin("ChampionBelt/belt06_tag");
				}
				break;
		}
		// Two-bone quality and re-found shaders, as for parts.
		setMaterial(m_ChampionBelt);
		// Attached at the origin of the "spine" bone, found across the head, bust and leg nodes.
		// setEditPartsChampoinBelt re-attaches it after parts change.
		m_ChampionBelt.transform.parent		= GetAllNode("spine");
		m_ChampionBelt.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
		m_ChampionBelt.transform.localRotation = Quaternion.identity;
		m_ChampionBelt.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
	}
	//--------------------------------------------------------
	/// <summary>
	/// チャンピオンベルト削除
	/// </summary>
	public void RemoveChampionBelt() {
		// The field is not cleared. Unity's overloaded equality reports the destroyed belt as
		// null, so later null checks skip it.
		if(m_ChampionBelt != null) {
			Destroy(m_ChampionBelt);
		}
	}

	//--------------------------------------------------------
	/// <summary>
	/// チャンピオンベルトの見え方を調整
	/// </summary>
	/// <param name="visible">表示フラグ</param>
	public void ChampionBeltVisible(bool visible) {
		// Shows or hides the belt without destroying it.
		if(m_ChampionBelt != null) {
			m_ChampionBelt.SetActive(visible);
		}
	}
	//--------------------------------------------------------
	/// <summary>
	/// ポーズ処理　サポーターを外す
	///		体側のTakeOnSupporter参照
	/// </summary>
	public void TakeOffSupporter() {
		// Only the set file "cp014_000" has this supporter swap. The check uses the last filename
		// given to SetEditParts(string).
		if(m_SetFilename == "cp014_000") {
			SkinnedMeshRenderer[] mesh_body_list = m_PartsNode[(int)BattleConst.ePartsNode.BUST].GetComponentsInChildren<SkinnedMeshRenderer>();
			for(int i = 0; i < mesh_body_list.Length; i++) {
				Material[] mats = mesh_body_list[i].materials;
				for(int j = 0; j < mats.Length; j++) {
					if(mats[j].name.Contains("bust_skin")) {
						mats[j].SetTexture("_AlphaTex", m_NoneTex);
					}
				}
			}
		}
	}
	//--------------------------------------------------------
	/// <summary>
	/// ポーズ処理　サポーターを付ける
	///		体側のTakeOffSupporter参照
	/// </summary>
	public void TakeOnSupporter() {
		if(m_SetFilename == "cp014_000") {
			// Restores the elbow alpha texture on "bust_skin" materials, undoing TakeOffSupporter.
			Texture tmpTex = (Texture)MonoSingleton<GameDataMan>.instance.LoadModelTexture("Textures/bust_elbowright_alpha");
			SkinnedMeshRenderer[] mesh_body_list = m_PartsNode[(int)BattleConst.ePartsNode.BUST].GetComponentsInChildren<SkinnedMeshRenderer>();
			for(int i = 0; i < mesh_body_list.Length; i++) {
				Material[] mats = mesh_body_list[i].materials;
				for(int j = 0; j < mats.Length; j++) {
					if(mats[j].name.Contains("bust_skin")) {
						mats[j].SetTexture("_AlphaTex", tmpTex);
					}
				}
			}
		}
	}
	//--------------------------------------------------------
	/// <summary>
	/// ボクシンググローブ確認
	/// </summary>
	/// <return>trueがボクシンググローブで、falseがグローブ</return>
	public bool IsBoxingGlove() {
		// The result is false whenever any DRARIREN outfit is recorded in the committed slot.
		bool flag = false;
		// An arm accessory with ID 322 counts as boxing gloves only while no DRARIREN outfit is
		// worn.
		if(m_EditPartsId[(int)BattleConst.eEditPartsType.DRARIREN] == 0) {// プロレス防止
			if(m_EditPartsId[(int)BattleConst.eEditPartsType.ACCE_ARM] == 322) {
				flag = true;
			}
		}
		return flag;
	}

	//--------------------------------------------------------
	/// <summary>
	/// ビュストモデル名を取得
	/// </summary>
	public string GetBustModelName() {
		// Empty until setEditPartsBust runs, and empty when no body part was found.
		return m_BustModelName;
	}

	//--------------------------------------------------------
	/// <summary>
	/// アームモデル名を取得
	/// </summary>
	public string GetArmModelName() {
		// Empty when no glove is worn.
		return m_ArmModelName;
	}

	//--------------------------------------------------------
	/// <summary>
	/// njpwで削除する処理をスキップするか
	/// </summary>
	/// <param name="type">パーツタイプ</param>
	public bool IsRemoveDrarirenParts(BattleConst.eEditPartsType type) {
		// Head and beard accessories are kept when a DRARIREN outfit is applied. Every other type
		// is removed.
		if (type == BattleConst.eEditPartsType.ACCE_HEAD ||
			type == BattleConst.eEditPartsType.ACCE_HIGE) {
			return false;
		}
		return true;
	}

	//--------------------------------------------------------
	/// <summary>
	/// njpwで削除する処理をスキップするか
	/// </summary>
	/// <param name="category">パーツタイプ</param>
	public bool IsRemoveDrarirenParts(BattleConst.eEditPartsCategory category) {
		// The category overload keeps only ACCE_HEAD. Beard accessories are removed, unlike in the
		// type overload.
		if(category == BattleConst.eEditPartsCategory.ACCE_HEAD) {
			return false;
		}
		return true;
	}

	//--------------------------------------------------------
	/// <summary>
	/// スキン情報の有効
	/// </summary>
	/// <param name="flag">flag</param>
	public void SetSkinInfoEnable(bool flag) {
		// SetEditPartsSaveData and both SetEditParts overloads also clear this flag themselves.
		this.m_SkinInfo.Enable = flag;
	}

	//--------------------------------------------------------
	/// <summary>
	/// ユーザーデータ更新無効の設定
	/// </summary>
	/// <param name="flag">flag</param>
	public void SetDisableUpdateUserData(bool flag){
		// Affects only the SetEditPartsId calls in SetEditParts(int, int). UserData.Save is still
		// called.
		this.m_DisableUpdateUserData = flag;
	}

	//--------------------------------------------------------
	/// <summary>
	/// ShapePivotを更新する
	/// </summary>
	public void UpdateShapePivot() {
		// Applies the pivots gathered by the last SetShape call, so it has no effect before
		// SetShape runs.
		foreach(KeyValuePair<string, Vector3> pair in this.m_EditPartsShapePivot) {
			string pivot_key_name = pair.Key;
			Vector3 pos = pair.Value;
			// Each pivot is written to every node that contains a transform with that name.
			for(int register_now = 0; register_now < 5; register_now++) {
				// 存在する場合にセットする
				if(m_PartsNode[register_now] != null) {
					Transform pivot_trans = getNode(m_PartsNode[register_now], pivot_key_name);
					if(null != pivot_trans){
						// Only the local position is set. Rotation and scale keep their current
						// values.
						pivot_trans.localPosition = pos;
					}
				}
			}
		}
	}
}
