/*
 * Builds resource path strings and computes battle values for the battle code, and holds tuning
 * values read from a JSON parameter text. The name builders join up to six parts: an optional
 * folder from a path table, a type marker, a number or a name from a name table, optional rope and
 * loop markers, and an action suffix. Each table is indexed by the int value of an enum declared
 * lower down, so the table order and the enum order must stay in step. Tuning works in two steps:
 * SetBattleParamText stores the text in m_BattleParam_Text, and then the Set_ methods parse it
 * with LitJson and overlay any keys they find on defaults or on field initializers. A Set_ method
 * called while the text is null or empty changes nothing beyond its own defaults. The damage
 * formulas, weighted random draws and Get_ helpers then read those static fields, and the random
 * rolls come from UnityEngine.Random over 0 to 99.
 */
using UnityEngine;


//---------------------------------------------------<アニメーション定数--------------------------------------------------------------

public static class BattleConst {
	//アニメーションパスリスト
	//制服状態(ツナギ)で表示ならば制服系パスが使用される
	private const string CAMERA_SKILL_ANIMATION_PATH		   = "Animations/camera/skill/";
	private const string CAMERA_GIVEUP_ANIMATION_PATH		   = "Animations/camera/giveup/";
	private const string CAMERA_ESCAPE_ANIMATION_PATH		   = "Animations/camera/escape/";
	private const string CAMERA_PERF_ANIMATION_PATH      	   = "Animations/camera/performance/";
	private const string CAMERA_GACHA_ANIMATION_PATH    	   = "Animations/camera/gacha/";
	private const string CAMERA_TRAINING_ANIMATION_PATH    	   = "Animations/camera/training/";
	
	private const string WRESTLER_COMMON_ANIMATION_PATH		   = "Animations/wrestler/common/";
	private const string WRESTLER_SKILL_ANIMATION_PATH		   = "Animations/wrestler/skill/";
	private const string WRESTLER_GIVEUP_ANIMATION_PATH		   = "Animations/wrestler/giveup/";
	private const string WRESTLER_ESCAPE_ANIMATION_PATH		   = "Animations/wrestler/escape/";
	private const string WRESTLER_PERF_ANIMATION_PATH	 	   = "Animations/wrestler/performance/";
	private const string WRESTLER_GACHA_ANIMATION_PATH	 	   = "Animations/wrestler/gacha/";
	private const string WRESTLER_TRAINING_ANIMATION_PATH	   = "Animations/wrestler/training/";
	
	private const string ROPE_ANIMATION_PATH				   = "Animations/rope/";
	
	private const string EFFECT_COMMON_ANIMATION_PATH		   = "Data/EffAnim/common/";
	private const string EFFECT_SKILL_ANIMATION_PATH		   = "Data/EffAnim/skill/";
	private const string EFFECT_GIVEUP_ANIMATION_PATH		   = "Data/EffAnim/giveup/";
	private const string EFFECT_ESCAPE_ANIMATION_PATH		   = "Data/EffAnim/escape/";
	private const string EFFECT_PERF_ANIMATION_PATH	 	 	   = "Data/EffAnim/performance/";
	private const string EFFECT_GACHA_ANIMATION_PATH	 	   = "Data/EffAnim/gacha/";
	private const string EFFECT_TRAINING_ANIMATION_PATH	 	   = "Data/EffAnim/training/";
	
	private const string FACE_HAND_COMMON_ANIMATION_PATH	   = "Data/FaceHandAnim/common/";
	private const string FACE_HAND_SKILL_ANIMATION_PATH	  	   = "Data/FaceHandAnim/skill/";
	private const string FACE_HAND_GIVEUP_ANIMATION_PATH	   = "Data/FaceHandAnim/giveup/";
	private const string FACE_HAND_ESCAPE_ANIMATION_PATH	   = "Data/FaceHandAnim/escape/";
	private const string FACE_HAND_PERF_ANIMATION_PATH     	   = "Data/FaceHandAnim/performance/";
	private const string FACE_HAND_GACHA_ANIMATION_PATH     	   = "Data/FaceHandAnim/gacha/";
	private const string FACE_HAND_TRAINING_ANIMATION_PATH     = "Data/FaceHandAnim/training/";
	
	
	//サフィックス
	private const string ANIM_SKILL				= "s_";
	/// <summary>
	/// These type markers are placed right before the number in every name builder through
	/// m_WrestlerAnimPrefixTable. GACHA and TRAINING use empty markers because their number part
	/// already comes from a name table, such as gacha13 or tra_01.
	/// </summary>
	private const string ANIM_GIVEUP			= "g_";
	private const string ANIM_ESCAPE			= "e_";
	private const string ANIM_PERFORMANCE		= "p_";
	private const string ANIM_GACHA 			= "";
	private const string ANIM_TRAINING			= "";
	
	/// <summary>
	/// r_ begins every name built by GetRopeAnimName, which does not use the type markers above.
	/// </summary>
	private const string ANIM_ROPE_PREFIX		= "r_";

	/// <summary>
	/// cam_ goes in front of the type marker only in GetCameraAnimName, which gives names such as
	/// cam_s_0012.
	/// </summary>
	private const string CAMERA_ANIM			= "cam_";

	/// <summary>
	/// fh_ is inserted before the type marker only in GetFaceHandAnimDataName, which gives names
	/// such as fh_s_0040_ATK.
	/// </summary>
	private const string FACE_HAND_ANIME_DATA	= "fh_";

	/// <summary>
	/// When both flags are set, the rope marker and then the loop marker follow the number in that
	/// order, as in s_0012_R_L_ATK.
	/// </summary>
	private const string ANIM_ROPE				= "_R";
	
	private const string ANIM_LOOP				= "_L";
	
	/// <summary>
	/// _G and _E are used only by GetRopeAnimName, for GIVEUP and ESCAPE rope names. There they
	/// replace the loop marker whatever the loop flag says.
	/// </summary>
	private const string ANIM_GIVEUP_SUFFIX		= "_G";
	
	private const string ANIM_ESCAPE_SUFFIX		= "_E";
	
	/// <summary>
	/// These four role suffixes fill m_WrestlerAnimSuffixTable in eAction order, so ATTACK gives
	/// _ATK and VICTIM gives _SP2. GetCameraAnimName and GetRopeAnimName choose _ATK or _DEF
	/// directly instead of using the table.
	/// </summary>
	private const string ANIM_NAME_ATK			= "_ATK";
	private const string ANIM_NAME_DEF			= "_DEF";
	private const string ANIM_NAME_SUP			= "_SUP";
	private const string ANIM_NAME_VIC			= "_SP2";
	
	//台詞
	private const string CRY_VOICE_PATH			= "Sound/VOICE/";
	//プレハブネームのプレフィックス
	private const string CRY_VOICE_PREFIX		= "v_s_";
	/// <summary>
	/// Both GetCryVoiceFullPathDataName overloads join CRY_VOICE_PATH, CRY_VOICE_PREFIX and a
	/// three-digit id. This count is public for callers and is not checked anywhere in this class.
	/// </summary>
	public const int CRY_VOICE_MAX				= 3;			//台詞の数 101〜にデータがあります
	
	/// <summary>
	/// Builds a wrestler animation name from up to six parts in a fixed order: the folder (only
	/// when path is true), the type marker, the number, the rope marker, the loop marker and the
	/// action suffix. Example: index 12, ATTACK, SKILL, loop true and path true give
	/// Animations/wrestler/skill/s_0012_L_ATK. Index 2 of COMMON with DEFENSE gives grap_DEF,
	/// because the COMMON marker is empty.
	/// </summary>
	public static string GetWrestlerAnimName(int index, eAction act, eAnimationType type, bool loop = false, bool path = false, bool rope = false) {
		string prefix = string.Empty;
		string number = string.Empty;
		string common = string.Empty;
		string ropeStr = string.Empty;
		string loopStr = string.Empty;
		string suffix = string.Empty;
		
		if (path) {
			// The int value of type indexes the path table, so every path table must list its
			// folders in eAnimationType order.
			prefix = m_WrestlerAnimPathTable[(int)type];
		}
		
		common = m_WrestlerAnimPrefixTable[(int)type];
		
		switch (type) {
		// COMMON, GACHA and TRAINING use index as a position in a name table. The other four types
		// format index as at least four digits with leading zeros, so 7 becomes 0007 and 12345
		// stays 12345. An index outside a name table throws IndexOutOfRangeException.
		case eAnimationType.COMMON: 		number = m_CommonAnimName[index]; 	break;
		case eAnimationType.SKILL: 
		case eAnimationType.GIVEUP: 
		case eAnimationType.ESCAPE: 
		case eAnimationType.PERFORMANCE: 	number = string.Format("{0:D4}", index); 	break;
		case eAnimationType.GACHA: 			number = m_GachaAnimName[index]; 	break;
		case eAnimationType.TRAINING: 		number = m_TrainingAnimName[index]; break;
		}
		
		if (rope) {
			ropeStr = ANIM_ROPE;
		}
		
		if (loop) {
			loopStr = ANIM_LOOP;
		}
		
		if(type != eAnimationType.PERFORMANCE) {
			// PERFORMANCE names end without an action suffix. For every other type, act indexes a
			// four-entry table, so only ATTACK through VICTIM fit; NULL (-1) and YOUNG (5) fall
			// outside it.
			suffix = m_WrestlerAnimSuffixTable[(int)act];
		}
		
		// The parts are joined in this order and never separated by anything else; every joining
		// character, such as an underscore, comes from the markers themselves.
		return prefix + common + number + ropeStr + loopStr + suffix;
	}
	
	/********************************************************************************
	 * カメラアニメーションファイル名取得
	 * 
	 * 返り値
	 *     ファイル名 : string
	 * 
	 * 引数
	 *     index   : int           : アニメーション番号
	 *     act     : eAction       : プレイヤー側アニメ
	 *     type    : eAnimationType: アニメーション種別
	 *     loop    : bool          : ループ属性
	 *     path    : bool          : パスの追加
	 * 
	 * 処理概要
	 *     カメラアニメーションファイル名を組み立てて返す
	 * 
	 ********************************************************************************/
	public static string GetCameraAnimName(int index, eAction act, eAnimationType type, bool loop, bool path) {
		// Unlike the wrestler builder, this one has no name table for COMMON. Every type except
		// GACHA and TRAINING gets the four-digit number, and the COMMON entry of the camera path
		// table is empty. Example: index 5, DEFENSE, PERFORMANCE, loop false and path true give
		// Animations/camera/performance/cam_p_0005_DEF.
		string prefix = string.Empty;
		string common = string.Empty;
		string number = string.Empty;
		string loopStr = string.Empty;
		string suffix = string.Empty;
		
		if (path) {
			prefix = m_CameraAnimPathTable[(int)type];
		}
		
		// cam_ goes before the type marker, so a skill camera name starts with cam_s_ and a GACHA
		// or TRAINING camera name starts with just cam_.
		common = CAMERA_ANIM + m_WrestlerAnimPrefixTable[(int)type];
		
		if (type == eAnimationType.GACHA) {
			number = m_GachaAnimName[index];
		}else if (type == eAnimationType.TRAINING) {
			number = m_TrainingAnimName[index];
		}else {
			number = string.Format("{0:D4}", index);
		}
		
		if (loop) {
			loopStr = ANIM_LOOP;
		}
		
		// Only performance cameras carry a role suffix. Any act other than ATTACK, including
		// SUPORT, maps to _DEF. Camera names never get a rope marker.
		if(type == eAnimationType.PERFORMANCE) {
			if (act == eAction.ATTACK) {
				suffix = ANIM_NAME_ATK;
			}else {
				suffix = ANIM_NAME_DEF;
			}
		}
		
		return prefix + common + number + loopStr + suffix;
	}
	
	/********************************************************************************
	 * エフェクトアニメーション演出ファイル名取得
	 * 
	 * 返り値
	 *     ファイル名 : string
	 * 
	 * 引数
	 *     index   : int           : アニメーション番号
	 *     act     : eAction       : プレイヤー側アニメ
	 *     type    : eAnimationType: アニメーション種別
	 *     loop    : bool          : ループ属性
	 *     path    : bool          : パスの追加
	 * 
	 * 処理概要
	 *     エフェクトアニメーションファイル名を組み立てて返す
	 * 
	 ********************************************************************************/
	public static string GetEffectAnimDataName(int index, eAction act, eAnimationType type, bool loop, bool path, bool rope = false) {
		// Builds effect-animation data names with the same layout as GetWrestlerAnimName, under
		// the Data/EffAnim folders. Example: index 3, GIVEUP, ATTACK, loop false, rope true and
		// path false give g_0003_R_ATK. The same rule on act applies: it must be 0 to 3 for every
		// type except PERFORMANCE.
		string prefix = string.Empty;
		string suffix = string.Empty;
		string common = string.Empty;
		string number = string.Empty;
		string ropeStr = string.Empty;
		string loopStr = string.Empty;
		
		if (path) {
			prefix = m_EffectAnimDataPathTable[(int)type];
		}
		
		common = m_WrestlerAnimPrefixTable[(int)type];
		
		// This if chain picks numbers exactly as the switch in GetWrestlerAnimName does. Effect
		// data and wrestler animation for the same index and type therefore share the same stem.
		if (type == eAnimationType.COMMON) {
			number = m_CommonAnimName[index];
		}else if (type == eAnimationType.GACHA) {
			number = m_GachaAnimName[index];
		}else if (type == eAnimationType.TRAINING) {
			number = m_TrainingAnimName[index];
		}else {
			number = string.Format("{0:D4}", index);
		}
		
		if (rope) {
			ropeStr = ANIM_ROPE;
		}
		
		if (loop) {
			loopStr = ANIM_LOOP;
		}
		
		if(type != eAnimationType.PERFORMANCE) {
			suffix = m_WrestlerAnimSuffixTable[(int)act];
		}
		
		return prefix + common + number + ropeStr + loopStr + suffix;
	}
	
	/********************************************************************************
	 * 表情・手の動きファイル名取得
	 * 
	 * 返り値
	 *     ファイル名 : string
	 * 
	 * 引数
	 *     index   : int           : アニメーション番号
	 *     act     : eAction       : プレイヤー側アニメ
	 *     type    : eAnimationType: アニメーション種別
	 *     loop    : bool          : ループ属性
	 *     path    : bool          : パスの追加
	 * 
	 * 処理概要
	 *     表情・手の動きファイル名を組み立てて返す
	 * 
	 ********************************************************************************/
	public static string GetFaceHandAnimDataName(int index, eAction act, eAnimationType type, bool loop, bool path, bool rope = false) {
		// Uses the same layout as GetWrestlerAnimName, with fh_ inserted after the folder and
		// before the type marker. Example: COMMON index 2 with DEFENSE and no other flags gives
		// fh_grap_DEF. SKILL index 40 with ATTACK and path true gives
		// Data/FaceHandAnim/skill/fh_s_0040_ATK.
		string prefix = string.Empty;
		string data = string.Empty;
		string suffix = string.Empty;
		string common = string.Empty;
		string number = string.Empty;
		string ropeStr = string.Empty;
		string loopStr = string.Empty;
		
		if (path) {
			prefix = m_FaceHandAnimDataPathTable[(int)type];
		}
		
		data = FACE_HAND_ANIME_DATA;
		
		common = m_WrestlerAnimPrefixTable[(int)type];
		
		switch (type) {
		case eAnimationType.COMMON: 		number = m_CommonAnimName[index]; 	break;
		case eAnimationType.SKILL: 
		case eAnimationType.GIVEUP: 
		case eAnimationType.ESCAPE: 
		case eAnimationType.PERFORMANCE: 	number = string.Format("{0:D4}", index); 	break;
		case eAnimationType.GACHA: 			number = m_GachaAnimName[index]; 	break;
		case eAnimationType.TRAINING: 		number = m_TrainingAnimName[index];	break;
		}
		
		if (rope) {
			ropeStr = ANIM_ROPE;
		}
		
		if (loop) {
			loopStr = ANIM_LOOP;
		}
		
		if(type != eAnimationType.PERFORMANCE) {
			suffix = m_WrestlerAnimSuffixTable[(int)act];
		}
		
		// data comes second, so the folder is the only part that can come before fh_.
		return prefix + data + common + number + ropeStr + loopStr + suffix;
	}
	
	
	/********************************************************************************
	 * レスラーアニメーションにTag参照フラグがついているかチェック
	 * （将来的にはエディットセットに個別にふる場合があります）
	 * 
	 * 返り値
	 *     TagTouch有無 : bool
	 * 
	 * 引数
	 *     index     : int           : アニメーション番号
	 *     type      : eAnimationType: アニメーション種別
	 * 
	 * 処理概要
	 *     TagTouch有無フラグを取ってくる。
	 * 
	 ********************************************************************************/
	public static bool IsWrestlerAnimTagData(int index, eAnimationType type) {
		// Only COMMON animations read m_CommonAnimTag, which is true at positions 13 and 14
		// (TOUCH_CUT and TOUCH_DAMAGE_CUT in eCommonAnim). Every other type returns false without
		// reading index, so the range of index matters only for COMMON.
		bool bRet = false;
		
		switch (type) {
		case eAnimationType.COMMON: 		bRet = m_CommonAnimTag[index]; 	break;
		case eAnimationType.SKILL: 
		case eAnimationType.GIVEUP: 
		case eAnimationType.ESCAPE: 
		case eAnimationType.PERFORMANCE:
		case eAnimationType.GACHA:
		case eAnimationType.TRAINING:
			bRet = false;
			break;
		}
		
		return bRet;
	}
	
	/// <summary>
	/// Both ids are formatted with at least three digits, so fileId 7 and subId 0 give cp007_000.
	/// Values of 1000 or more widen the field instead of being cut.
	/// </summary>
	public static string GetWrestlerEditDataName(int fileId, int subId=0) {
		return "cp" + string.Format("{0:D3}", fileId) + "_" + string.Format("{0:D3}", subId);
	}
	
	/// <summary>
	/// Returns the m_EffectDataName entry at position num. The table has 22 entries, matching
	/// eEffectAttachPoint.MAX, and positions 13 to 16 repeat the paths at 9 to 12. A num outside 0
	/// to 21 throws IndexOutOfRangeException.
	/// </summary>
	public static string GetEffectDataName(int num) {
		return m_EffectDataName[num];
	}
	
	/// <summary>
	/// The super effect table has only two entries, so num must be 0 or 1.
	/// </summary>
	public static string GetSuperEffectDataName(int num) {
		return m_SuperEffectDataName[num];
	}
	/********************************************************************************
	 * ロープアニメーションファイル名取得
	 * 
	 * 返り値
	 *     ファイル名 : string
	 * 
	 * 引数
	 *     index   : int           : アニメーション番号
	 *     act     : eAction       : プレイヤー側アニメ → プレイヤー側かどうかというだけの意味で全所殺すかリフトが変らないアニメではattackになる
	 *     type    : eAnimationType: アニメーション種別
	 *     loop    : bool          : ループ属性
	 *     path    : bool          : パスの追加
	 * 
	 * 処理概要
	 *     ロープアニメーションファイル名を組み立てて返す
	 * 
	 ********************************************************************************/
	public static string GetRopeAnimName(int index, eAction act, eAnimationType type, bool loop, bool path) {
		// Builds r_ names whose tail depends on type. SKILL adds _L only when loop is set, GIVEUP
		// adds _G and ESCAPE adds _E whatever loop says, and TRAINING takes its number from the
		// training name table. Types not listed, such as COMMON or PERFORMANCE, get no number at
		// all. The role comes last: ATTACK gives _ATK, DEFENSE gives _DEF and other actions give
		// nothing. Example: index 30, GIVEUP, DEFENSE and path true give
		// Animations/rope/r_0030_G_DEF.
		string prefix = string.Empty;
		string common = string.Empty;
		string number = string.Empty;
		string suffix = string.Empty;
		string role = string.Empty;

		if (path) {
			prefix = ROPE_ANIMATION_PATH;
		}
		
		common = ANIM_ROPE_PREFIX;
		
		switch (type) {
		case eAnimationType.SKILL:
			number = string.Format("{0:D4}", index);
			if (loop) {
				suffix = ANIM_LOOP;
			}
			break;
		
		case eAnimationType.GIVEUP:
			number = string.Format("{0:D4}", index);
			suffix = ANIM_GIVEUP_SUFFIX;
			break;
			
		case eAnimationType.ESCAPE:
			number = string.Format("{0:D4}", index);
			suffix = ANIM_ESCAPE_SUFFIX;
			break;
			
		case eAnimationType.TRAINING:
			number = m_TrainingAnimName[index];
			break;
		}
		
		if (act == eAction.ATTACK) {
			role = ANIM_NAME_ATK;
		}else if (act == eAction.DEFENSE) {
			role = ANIM_NAME_DEF;
		}
		
		// The rope name has no rope or loop marker of its own beyond the suffix chosen above.
		return prefix + common + number + suffix + role;
	}


	/********************************************************************************
	 * 台詞本文(フルパスで返す)
	 * 
	 * 返り値
	 *     load_path : string
	 * 
	 * 引数
	 *     cryVoice : int        
	 *     num      : int   : 台詞番号(1〜)
	 * 
	 * 処理概要
	 *     {プレフィックス}_{台詞番号} 
	 * 
	 ********************************************************************************/
	public static string GetCryVoiceFullPathDataName(int cryNum, int num)
	{
		// The voice id is cryNum shifted by num minus one, so with num counted from 1 the first
		// line uses cryNum itself. Example: cryNum 101 and num 3 give id 103 and the path
		// Sound/VOICE/v_s_103.
		int id = cryNum + num -1;
		return CRY_VOICE_PATH + CRY_VOICE_PREFIX + string.Format("{0:D3}", id);
	}
	
	/********************************************************************************
	 * 台詞本文(フルパスで返す)
	 * 
	 * 返り値
	 *     load_path : string
	 * 
	 * 引数
	 *     id       : int   : SE番号
	 * 
	 * 処理概要
	 *     {プレフィックス}_{SE番号} 
	 * 
	 ********************************************************************************/
	public static string GetCryVoiceFullPathDataName(int id) {
		// This overload takes the final id directly; id 5 gives Sound/VOICE/v_s_005 because of the
		// three-digit padding.
		return CRY_VOICE_PATH + CRY_VOICE_PREFIX + string.Format("{0:D3}", id);
	}
	
	/********************************************************************************
	 * ダメージ計算
	 * 
	 * 返り値
	 *     float : ダメージ値
	 * 
	 * 引数
	 * 	skillID		: int : 使った技
	 *  style 		: int : ファイティングスタイル
	 *  player 		: bool: プレイヤーならtrue
	 *  level 		: int : レスラーレベル
	 *  parts 		: float: 部位によるダメージ率
	 *     
	 * 処理概要
	 *      
	 * 
	 * [技属性] 
	 * 　打撃(STR) 流血(0)・昏倒(1) 
	 * 　締め(SUB) かかり(2) 
	 * 　投げ(POW) 飛距離(3) 
	 * 　特殊(RNG) 皆無(分類外) 
	 * 
	 * [戦闘スタイル] 
	 * 　ファイトスタイル[0] STR: 流血(0): 1.1f, 昏倒(1): 1.1f, かかり(2): 1.1f, 皆無(3): 1.0f 
	 * 　ファイトスタイル[1] SUB: 流血(0): 0.8f, 昏倒(1): 1.3f, かかり(2): 1.0f, 皆無(3): 1.0f 
	 * 　ファイトスタイル[2] POW: 流血(0): 1.3f, 昏倒(1): 0.8f, かかり(2): 1.0f, 皆無(3): 1.0f 
	 * 　ファイトスタイル[3] RNG: 流血(0): 1.0f, 昏倒(1): 0.8f, かかり(2): 1.3f, 皆無(3): 1.0f
	 * 
	 * ダメージをどんどん倍率でけずっていく、SKILLの値をそのまま使用せず、決まった計算方式で行う形
	 * 参考資料：バトルシステムまとめ
	 * 
	 ********************************************************************************/
	public static float GetDamage(int skillID, int style, bool player, 
		int level, float parts, int[] condSkill, int condNum, int condAttack, int hurt, int condition,
		int escape=0, int discipline=-1, eMemberType memberType=eMemberType.MAIN, int tagLevelBonus=0) {
		// Looks up the skill and returns 1.0 when it is not found. Otherwise damage starts at the
		// skill's Damage and is scaled by the style table and by 1 + 0.1 per escape; for
		// non-players the value is returned at that point. For players, 3 per level is added, and
		// then the main or partner branch applies the guts, discipline, injury and condition
		// factors. Example for a main player: Damage 100 with style 0 on a strike skill (1.10)
		// gives 110, escape 2 gives 132, level 10 adds 30 to reach 162, and parts 1.0 keeps it at
		// 162.
		SkillInfoData info  = MonoSingleton<SkillInfo>.instance.GetData(skillID);
		
		float damage = 1.0f;
		
		if(info == null)
		{
			return damage;
		}
		
		damage = info.Damage;
		
		int type = (int)info.AttackAttribute;
		// 戦闘スタイル倍率算出
		float styleRate = GetStyleSkillRate(style, type);
		
		// The skill's attack attribute selects the column, so a skill whose AttackAttribute is NON
		// (-1) would index outside the style table.
		damage *= styleRate;
		
		// 逃げ回数補正
		float escapeRate = (1.0f + (0.1f) * escape);
		// escape 0 leaves damage unchanged. Each escape adds 10 percent of the current value, so 3
		// escapes multiply by 1.3.
		damage *= escapeRate;
		
		if(player) {
			// プレイヤーの場合
			
			// レスラーレベル補正
			float levelBonus = 3 * level;
			// The level bonus is added rather than multiplied, so the guts, injury and condition
			// factors applied later scale it as well.
			damage += levelBonus;

			// 技の根性補正。
			float condBonus = 0.0f;
			float conditionRate = 0.0f;
			
			// The partner branch skips the parts multiplier and adds half of tagLevelBonus after
			// the discipline bonus. Its result is returned without the 1.0 floor that the main
			// branch applies.
			if(memberType == eMemberType.PARTNER) {
				// パートナーは部位のダメージ倍率を掛けない。
				for(int i = 0;i < condNum;i++) {
					if(condSkill[i] == skillID) {
						condBonus = condAttack;
						break;
					}
				}
				conditionRate = (float)(SKILL_DISCIPLINE_MAX + condBonus) / (float)SKILL_DISCIPLINE_MAX;
				damage *= conditionRate;
				
				// 鍛練度補正。
				discipline = (0 <= discipline) ? discipline : info.Discipline;
				float disciplineBonus = m_SkillDisciplineUp_Num * discipline;
				damage += disciplineBonus;
				
				// For example, tagLevelBonus 4 adds 2.0 here, before the injury or condition
				// factor.
				damage += (tagLevelBonus * 0.5f);
				
				var hurtPowerRate = GetHurtPowerRate(hurt);
				if(hurtPowerRate < 0.98f) {
					damage *= hurtPowerRate;
				}
				if(hurt <= (int)eHurtCategory.HURT_NULL) {
					var tempConditionRate = GetConditionPowerRate(condition);
					damage *= tempConditionRate;
				}
			} else {
				// ダメージ増加部位補正
				damage *= parts;
				
				// 技の根性補正。達成してる場合は効果をUPさせる
				for(int i=0; i<condNum; i++) {
					// Only the first condNum entries of condSkill are scanned for skillID, so
					// condNum must not exceed the array length. On a match, condAttack becomes the
					// bonus. Continuing the example, condAttack 20 gives a rate of (100 + 20) /
					// 100 = 1.2, and 162 becomes 194.4.
					if(condSkill[i] == skillID) {
						condBonus = condAttack;
						break;
					}
				}
				conditionRate = (float)(SKILL_DISCIPLINE_MAX + condBonus) / (float)SKILL_DISCIPLINE_MAX;
				damage *= conditionRate;
				
				// 鍛練度補正。
				discipline = (0 <= discipline) ? discipline : info.Discipline;
				
				// A negative discipline argument, such as the default -1, falls back to the
				// skill's own Discipline. With Discipline 5 and m_SkillDisciplineUp_Num at its
				// initial 3, this adds 15, for 209.4.
				float disciplineBonus = m_SkillDisciplineUp_Num * discipline;
				damage += disciplineBonus;
				
				// ダメージ補正
				var hurtPowerRate = GetHurtPowerRate(hurt);
				// Injury and condition are applied one at a time, never both. Hurt values 2 to 4
				// give rates below 0.98 and multiply damage. Hurt 0 or 1 (HURT_NULL) skip that
				// step and use the condition table instead. With hurt 1 and condition 3 the rate
				// is 1.00, so the example ends at 209.4.
				if(hurtPowerRate < 0.98f) {
					damage *= hurtPowerRate;
				}
				if(hurt <= (int)eHurtCategory.HURT_NULL) {
					var tempConditionRate = GetConditionPowerRate(condition);
					damage *= tempConditionRate;
				}
				
				// Damage for a main player never drops below 1.0.
				damage = (damage < 1.0f) ? 1.0f : damage;
			}
		}
		
		return damage;
	}
	
	/********************************************************************************
	 * 合体技のダメージ計算
	 * 
	 * 返り値
	 *     float : ダメージ値
	 * 
	 ********************************************************************************/
	public static float GetTwoPlatoonsDamage(
		int skillID, int style, bool player, 
		int level, float parts, int[] condSkill, int condNum, int condAttack, int hurt, int condition,
		int escape=0, int discipline=-1, eMemberType memberType=eMemberType.MAIN, int tagLevelBonus=0,
		int partnerLevel=0, int partnerEscape=0, int tagLevelBonusTP=0
		) {
		// Damage for a combined skill follows the main-player path of GetDamage with both
		// wrestlers pooled. The escapes and levels of the user and the partner are summed before
		// use, the parts multiplier always applies, and tagLevelBonusTP adds 3 per point after
		// discipline. Non-players again get only the style and escape scaling, and an unknown
		// skill gives 1.0.
		var info  = MonoSingleton<SkillInfo>.instance.GetData(skillID);
		float damage = 1.0f;
		if(info == null)
		{
			return damage;
		}
		
		damage = info.Damage;
		var type = (int)info.AttackAttribute;
		// 戦闘スタイル倍率算出
		var styleRate = GetStyleSkillRate(style, type);
		
		damage *= styleRate;
		
		// 逃げ回数補正
		var escapeTotal = escape + partnerEscape;
		// With escape 1 and partnerEscape 2, the total of 3 gives a rate of 1.3.
		var escapeRate = (1.0f + (0.1f) * escapeTotal);
		damage *= escapeRate;
		
		if(player) {
			// プレイヤーの場合
			
			// レスラーレベル補正
			var levelTotal = level + partnerLevel;
			// Levels 10 and 6 sum to 16, which adds 48.
			var levelBonus = 3 * levelTotal;
			damage += levelBonus;
			// ダメージ増加部位補正
			damage *= parts;
			
			var condBonus = 0.0f;
			for(var i = 0;i < condNum;i++) {
				if(condSkill[i] == skillID) {
					condBonus = condAttack;
					break;
				}
			}
			var conditionRate = (float)(SKILL_DISCIPLINE_MAX + condBonus) / (float)SKILL_DISCIPLINE_MAX;
			damage *= conditionRate;

			// 鍛練度補正。
			discipline = (0 <= discipline) ? discipline : info.Discipline;
			
			var disciplineBonus = m_SkillDisciplineUp_Num * discipline;
			damage += disciplineBonus;
			
			// tagLevelBonusTP 2 adds 6 here, before the injury or condition factor is applied.
			var tagLevelBonusForTwoPlatoons = tagLevelBonusTP * 3;
			damage += tagLevelBonusForTwoPlatoons;
			
			var hurtPowerRate = GetHurtPowerRate(hurt);
			if(hurtPowerRate < 0.98f) {
				damage *= hurtPowerRate;
			}
			if(hurt <= (int)eHurtCategory.HURT_NULL) {
				var tempConditionRate = GetConditionPowerRate(condition);
				damage *= tempConditionRate;
			}
			
			// The combined result is floored at 1.0, as in the main branch of GetDamage.
			damage = (damage < 1.0f) ? 1.0f : damage;
		}
		
		return damage;
	}
	
	/********************************************************************************
	 * スキルによる増加ダメージ計算
	 * 
	 * 返り値
	 *     int : ダメージ増加値
	 * 
	 * 引数
	 *    skillID : int  : 技ID
	 *    level   : bool : レベル効果を含めるか
	 * 
	 * 処理概要
	 *     UserDataの値を使用
	 *     攻撃力を参照する際は攻撃力とスキル攻撃力増加量を足す
	 *     
	 * 
	 ********************************************************************************/
	public static int GetUserSkillDamage(int skillID, bool level = false) {
		// Shortcut for the user's main wrestler. It passes the stored Style, never adds the
		// discipline bonus, and uses the MAIN level bonus when level is true.
		return GetWrestlerSkillDamage(skillID, MonoSingleton<UserData>.instance.Style, level,false,eMemberType.MAIN);
	}
	
	/********************************************************************************
	 * スキルによる増加ダメージ計算(レスラー)
	 * 
	 * 返り値
	 *     int : ダメージ増加値
	 * 
	 * 引数
	 *    skillID : int  : 技ID
	 *    style   : int  : レスラースタイル
	 *    level   : bool : レベル効果を含めるか
	 * 
	 ********************************************************************************/
	public static int GetWrestlerSkillDamage(int skillID, int style, bool level = false, bool discipline = false, eMemberType memberType = eMemberType.MAIN) {
		// Unlike GetDamage, this returns an int and ignores escapes, parts, guts and injury. A
		// skill id of zero or less, or an unknown skill, gives 0. The style-scaled base is
		// truncated before any bonus is added: Damage 95 at a style rate of 1.30 gives 123.5, kept
		// as 123.
		if (skillID <= 0) {
			return 0;
		}
		
		SkillInfoData info = MonoSingleton<SkillInfo>.instance.GetData(skillID);
		if (info == null) {
			return 0;
		}
		var baseDamage = info.Damage;
		
		// 戦闘スタイル倍率算出
		var styleRate = GetStyleSkillRate(style, (int)info.AttackAttribute);
		var tempSkillDamege = (baseDamage * styleRate);
		var skillDamage = (int)tempSkillDamege;
		
		// With level set, MAIN adds 3 per user level and PARTNER adds 3 per TagLevel, both read
		// from UserData. Other member types add nothing.
		if(level) {
			int add = 0;
			if(eMemberType.MAIN == memberType) {
				add = 3 * MonoSingleton<UserData>.instance.level;
			} else if(eMemberType.PARTNER == memberType) {
				add = 3 * MonoSingleton<UserData>.instance.TagLevel;
			}
			skillDamage += add;
		}
		
		if(discipline) {
			var disciplineBonus = 0;
			if(discipline) {
				// In this method the discipline always comes from the skill data and is multiplied
				// by m_SkillDisciplineUp_Num.
				disciplineBonus = m_SkillDisciplineUp_Num * info.Discipline;
				skillDamage += disciplineBonus;
			}
		}
		
		// Partners get half of TagBonusTechnicPoint, truncated, whether or not level or discipline
		// is set; 7 points add 3.
		if(memberType == eMemberType.PARTNER) {
			var bonusTechinicPoint = (int)((float)MonoSingleton<UserData>.instance.TagBonusTechnicPoint * 0.5f);
			skillDamage += bonusTechinicPoint;
		}		
		
		return skillDamage;
	}
	
	// 戦闘スタイルに合わせた技ダメージ倍率
	public static float GetStyleSkillRate(int fightStyle, int skillType) {
		// Rows are fighting styles 0 to 3, and columns are attack attributes in eAttackAttribute
		// order (STRIKE, CHOKE, FLIP, JUMP). The fourth column is 1.00 for every style. Example:
		// style 1 with a CHOKE skill gives 1.30, and style 2 with the same skill gives 0.80.
		// Either index outside 0 to 3 throws IndexOutOfRangeException. The array is rebuilt on
		// each call.
		float[,] styleRate = {
			{1.10f, 1.10f, 1.10f, 1.00f},
			{0.80f, 1.30f, 1.00f, 1.00f},
			{1.30f, 0.80f, 1.00f, 1.00f},
			{1.00f, 0.80f, 1.30f, 1.00f},
		};
		
		return styleRate[fightStyle, skillType];
	}
	
	// 根性レベルに合わせたダメージ倍率
	public static float GetConditionPowerRate(int condition) {
		
		// Index 0 gives the largest rate, 1.06. Index 3 is neutral at 1.00, and 10 drops to 0.01.
		// Only 0 to 10 are valid. GetDamage calls this only when hurt is 1 or less.
		float[] powerRate = {
			1.06f,
			1.04f,
			1.02f,
			1.00f,
			0.95f,
			0.80f,
			0.50f,
			0.30f,
			0.20f,
			0.10f,
			0.01f,
		};
		
		return powerRate[condition];
	}
	
	// 負傷レベルに合わせたダメージ倍率
	public static float GetHurtPowerRate(int hurt) {
		
		// The raw hurt value is the index, and eHurtCategory values start at 1. HURT_NULL (1)
		// gives 1.00, HURT_SMALL 0.80, HURT_MIDDLE 0.50 and HURT_LARGE 0.10, while 5 gives 0.01.
		// Index 0 also gives 1.00, so the 0.98 test in the damage methods ignores both 0 and 1.
		float[] powerRate = {
			1.00f,
			1.00f,
			0.80f,
			0.50f,
			0.10f,
			0.01f,
		};
		
		return powerRate[hurt];
	}
	
	// 鍛練度
	public static int GetSkillDisciplineMax(int skillLevel) {
		// Skill level 0 maps to 60, and the value falls by 10 per level down to 10 at level 5.
		// Level 6 gives 1, and any level above 6 is outside the table.
		int[] disciplineMax = {
			 60,
			 50,
			 40,
			 30,
			 20,
			 10,
			  1,
		};
		
		return disciplineMax[skillLevel];
	}
	
	// きずなLVからランダムで技抽選
	public static	int[]	GetRandomTagEfffect(int bonds) {

		// Each row from 1 upward is a tag effect in eTagEffect order. Columns 0 and 1 hold the
		// lowest and highest bonds allowed, and column 2 + bonds holds the percent chance. The
		// returned array always has MAX_FALL_REVERSE_COUNT slots, filled from the front with the
		// chosen effect ids and padded with NON (0).
		int[,] RandomTagEffectTable = {
		//	＜bonds,＞equal bonds,	bonds:1,	bonds:2,	bonds:3,	bonds:4,	bonds:5
			{	0,		0,			0,			0,			0,			0,			0,			0		},
			{	4,		5,			0,			0,			0,			0,			40,			80		},
		};
		
		// The row count is 2. The draw loop below starts at row 1, so row 0 (NON) is never drawn.
		int num = RandomTagEffectTable.GetLength(0);
		
		int[] effect = new int[MAX_FALL_REVERSE_COUNT];
		
		int	effectNum = 0;
		
		// 使う技をリセット
		for(int i = 0; i < num; i++) {
			effect[i] = (int) BattleConst.eTagEffect.NON;
		}
		
		for(int i = (int) BattleConst.eTagEffect.NON + 1;
		        i < num;
		        i++) {
			// bonds must lie within the inclusive range in columns 0 and 1. For the only effect
			// row that range is 4 to 5, so bonds 1 to 3 never draw anything.
			if(RandomTagEffectTable[i,0] > bonds) {
				continue;
			}

			if(RandomTagEffectTable[i,1] < bonds) {
				continue;
			}
			
			int prob = UnityEngine.Random.Range(0, SKILL_DISCIPLINE_LEVEL_MAX);	//	0〜99
			// Example: bonds 5 reads column 7, whose value is 80, so USE_TOUCH_CUT_1 is picked
			// when the roll from 0 to 99 is below 80, an 80 percent chance. bonds 4 reads column
			// 6, a 40 percent chance.
			int param = (int) RandomTagEffectTable[i, 2 + bonds];
			if(prob < param ) {
				
				effect[effectNum] = i;
				// The loop stops as soon as every slot is filled.
				if((++effectNum) >= MAX_FALL_REVERSE_COUNT) {
					break;
				}
			}
		}

		return effect;
	}
	
	/********************************************************************************
	 * 戦闘パラメータ設定
	 * 
	 * 返り値
	 *     void
	 * 
	 ********************************************************************************/
	public static void SetBattleParamText() {
		// パラメータ読み込み
		m_BattleParam_Text = MonoSingleton<NetworkUtility>.instance.GetReadFileText();
	}

	//======================================================
	// 名前  :Set_DestroyInjury()
	// 説明  : 壊し技が連続で出た時のダメージ更新用の配列の用意
	//======================================================
	public static void Set_DestroyInjury() {
		
		// 確認用
		m_DestroyInjury_HighLevel_Ratio	= null;
		// Rebuilds the four destroy-injury arrays with four zeros each and resets the back-button
		// flag and the reverse-critical and auto-reverse settings to built-in values. Then, if
		// SetBattleParamText has stored non-empty text, it overlays values from it. Calling it
		// again discards the earlier values.
		m_DestroyInjury_Level_Low		= null;
		m_DestroyInjury_Level_Middle	= null;
		m_DestroyInjury_Level_High		= null;
		
		m_DestroyInjury_HighLevel_Ratio 	= new int[4];
		m_DestroyInjury_Level_Low 			= new int[4];
		m_DestroyInjury_Level_Middle 		= new int[4];
		m_DestroyInjury_Level_High 			= new int[4];
		
		m_DestroyInjury_HighLevel_Ratio[0] 	= 0;
		m_DestroyInjury_HighLevel_Ratio[1] 	= 0;
		m_DestroyInjury_HighLevel_Ratio[2] 	= 0;
		m_DestroyInjury_Level_Low[0] 		= 0;
		m_DestroyInjury_Level_Low[1] 		= 0;
		m_DestroyInjury_Level_Low[2] 		= 0;
		m_DestroyInjury_Level_Middle[0] 	= 0;
		m_DestroyInjury_Level_Middle[1] 	= 0;
		m_DestroyInjury_Level_Middle[2] 	= 0;
		m_DestroyInjury_Level_High[0] 		= 0;
		m_DestroyInjury_Level_High[1] 		= 0;
		m_DestroyInjury_Level_High[2] 		= 0;
		
		m_Display_BackButton	= false;
		m_ReverseCriticalRatio_Normal = 5;
		m_ReverseCriticalRatio_Auto = 20;
		
		// This default list of sixteen skill ids is searched by
		// Check_ReverseCriticalRatio_SkillTable; repeated ids do not change the result of that
		// search.
		m_ReverseCriticalRatio_SkillTable = new int[16];
		m_ReverseCriticalRatio_SkillTable[0] = 147;
		m_ReverseCriticalRatio_SkillTable[1] = 168;
		m_ReverseCriticalRatio_SkillTable[2] = 169;
		m_ReverseCriticalRatio_SkillTable[3] = 170;
		m_ReverseCriticalRatio_SkillTable[4] = 171;
		m_ReverseCriticalRatio_SkillTable[5] = 172;
		m_ReverseCriticalRatio_SkillTable[6] = 172;
		m_ReverseCriticalRatio_SkillTable[7] = 172;
		m_ReverseCriticalRatio_SkillTable[8] = 172;
		m_ReverseCriticalRatio_SkillTable[9] = 172;
		m_ReverseCriticalRatio_SkillTable[10] = 172;
		m_ReverseCriticalRatio_SkillTable[11] = 172;
		m_ReverseCriticalRatio_SkillTable[12] = 172;
		m_ReverseCriticalRatio_SkillTable[13] = 172;
		m_ReverseCriticalRatio_SkillTable[14] = 172;
		m_ReverseCriticalRatio_SkillTable[15] = 172;
		
		m_AutoReverseAppear_Ratio = 20;
		m_AutoReverseAppearStamina_Ratio = 10;
		
		// パラメータが読み込まれているなら設定に反映
		if( !string.IsNullOrEmpty( m_BattleParam_Text ) ) {
			var jsonData = LitJson.JsonMapper.ToObject(m_BattleParam_Text);
			
			// DestroyInjury and its four lists are read without key checks. Each list fills its
			// array from index 0, so a list may hold at most four values, and a shorter list
			// leaves the remaining zeros in place.
			for(int i=0; i<jsonData["DestroyInjury"]["HighLevelSkill_Ratio"].Count; i++) {
				m_DestroyInjury_HighLevel_Ratio[i] = (int)jsonData["DestroyInjury"]["HighLevelSkill_Ratio"][i];
			}
			for(int i=0; i<jsonData["DestroyInjury"]["Level_Low"].Count; i++) {
				m_DestroyInjury_Level_Low[i] = (int)jsonData["DestroyInjury"]["Level_Low"][i];
			}
			for(int i=0; i<jsonData["DestroyInjury"]["Level_Middle"].Count; i++) {
				m_DestroyInjury_Level_Middle[i] = (int)jsonData["DestroyInjury"]["Level_Middle"][i];
			}
			for(int i=0; i<jsonData["DestroyInjury"]["Level_High"].Count; i++) {
				m_DestroyInjury_Level_High[i] = (int)jsonData["DestroyInjury"]["Level_High"][i];
			}
			
			// Disp_BackButton is an int in the JSON and is read without a key check; any nonzero
			// value turns the flag on.
			var tempInt	= (int)jsonData["Disp_BackButton"];		// temp
			if( tempInt != 0 ) {
				m_Display_BackButton = true;
			}
			else {
				m_Display_BackButton = false;
			}
			
			if(MenuCommon.IsJsonDataContainsKey(jsonData, "Reverse_CriticalParam")) {
				m_ReverseCriticalRatio_Normal = (int)jsonData["Reverse_CriticalParam"]["Default_Ratio"];
				m_ReverseCriticalRatio_Auto = (int)jsonData["Reverse_CriticalParam"]["Auto_Ratio"];
				
				// When Reverse_CriticalParam exists, the skill table is replaced, not merged. Its
				// length becomes that of Skill_Id, so an empty list makes every check return
				// false.
				m_ReverseCriticalRatio_SkillTable = new int[jsonData["Reverse_CriticalParam"]["Skill_Id"].Count];
				for(int i=0; i<jsonData["Reverse_CriticalParam"]["Skill_Id"].Count; ++i) {
					m_ReverseCriticalRatio_SkillTable[i] = (int)jsonData["Reverse_CriticalParam"]["Skill_Id"][i];
				}
			}
			
			// The two auto-reverse ratios are read only when their object exists; otherwise they
			// keep the defaults of 20 and 10 set above.
			if(MenuCommon.IsJsonDataContainsKey(jsonData, "AutoReverse_Param")) {
				m_AutoReverseAppear_Ratio = (int)jsonData["AutoReverse_Param"]["Appear_Ratio"];
				m_AutoReverseAppearStamina_Ratio = (int)jsonData["AutoReverse_Param"]["AppearStamina_Ratio"];
			}
		}
	}
	
	//======================================================
	// 名前  :	Check_ReverseCriticalRatio_SkillTable()
	// 説明  :	設定した技チェック
	//======================================================
	public static bool Check_ReverseCriticalRatio_SkillTable( int skill_no ) {
		
		// Linear search over the table; the first match returns true. The field has no
		// initializer, and in this class it receives its array from Set_DestroyInjury.
		for( int i=0; i<m_ReverseCriticalRatio_SkillTable.Length; ++i ) {
			if( m_ReverseCriticalRatio_SkillTable[i] == skill_no ) {
				return true;
			}
		}
		
		return false;
	}
	
	//=====================================================================================================
	//=====================================================================================================
	//
	//		技の鍛錬度
	//
	//=====================================================================================================
	//=====================================================================================================
	public static void Set_SkillDiscipline()
	{
		// Overlays the discipline settings from the SkillDiscipline_Param object. Unlike
		// Set_DestroyInjury, it writes no defaults, so a key left out keeps the field initializer
		// or the value from an earlier call. Nothing happens when no parameter text is stored.
		if( !string.IsNullOrEmpty( m_BattleParam_Text ) ) {
			var jsonData = LitJson.JsonMapper.ToObject(m_BattleParam_Text);
			
			//ID解釈
			string Top	= "SkillDiscipline_Param";
			if(MenuCommon.IsJsonDataContainsKey(jsonData, Top)) {
						
				string UpNum = "Up_Num";
				if(MenuCommon.IsJsonDataContainsKey(jsonData[Top], UpNum)) {
					m_SkillDisciplineUp_Num				= (int)jsonData[Top][UpNum];
				}
				
				string TrainingMin = "Training_Min";
				if(MenuCommon.IsJsonDataContainsKey(jsonData[Top], TrainingMin)) {
					m_SkillDisciplineTraining_Min		= (int)jsonData[Top][TrainingMin];
				}
				
				string TrainingMinAddTable = "Training_MinAddTable";
				if(MenuCommon.IsJsonDataContainsKey(jsonData[Top], TrainingMinAddTable)) {
					// Training_MinAddTable is a list of [weight, bonus] pairs read into a
					// two-column table. An empty list sets the table to null and the count to 0,
					// which Get_Training_MinAddRandomBonus treats as no bonus.
					m_SkillDisciplineTraining_MinAddTableNum = jsonData[Top][TrainingMinAddTable].Count;
					if(0 < m_SkillDisciplineTraining_MinAddTableNum) {
						m_SkillDisciplineTraining_MinAddTable = new int[m_SkillDisciplineTraining_MinAddTableNum,2];
						for(int i=0; i<m_SkillDisciplineTraining_MinAddTableNum; i++) {
							m_SkillDisciplineTraining_MinAddTable[i, 0]	= (int)jsonData[Top][TrainingMinAddTable][i][0];
							m_SkillDisciplineTraining_MinAddTable[i, 1]	= (int)jsonData[Top][TrainingMinAddTable][i][1];
						}
					} else {
						m_SkillDisciplineTraining_MinAddTable = null;
					}
				}
				
				string TrainingAddTable = "Training_AddTable";
				if(MenuCommon.IsJsonDataContainsKey(jsonData[Top], TrainingAddTable)) {
					m_SkillDisciplineTraining_AddTableNum = jsonData[Top][TrainingAddTable].Count;
					if(0 < m_SkillDisciplineTraining_AddTableNum) {
						// Each Training_AddTable entry becomes a TrainingBonusAdd holding its
						// trainer id and one [weight, bonus] table for each attack attribute.
						m_SkillDisciplineTraining_AddTable	= new TrainingBonusAdd[m_SkillDisciplineTraining_AddTableNum];
						for(int i=0; i<m_SkillDisciplineTraining_AddTableNum; i++) {
							var attackBonus = "AttackBonusTable";
							int attackTableNum = jsonData[Top][TrainingAddTable][i][attackBonus].Count;
							
							m_SkillDisciplineTraining_AddTable[i] 						= new TrainingBonusAdd();
							m_SkillDisciplineTraining_AddTable[i].m_TrainerID 			= (int)jsonData[Top][TrainingAddTable][i]["id"];
							
							// AttackBonusTable is indexed by eAttackAttribute value: its lists are
							// STRIKE, then CHOKE, FLIP and JUMP. A shorter list leaves the later
							// tables null with a count of 0.
							int attr = (int)eAttackAttribute.STRIKE;
							if(attr<attackTableNum) {
								int tableNum = jsonData[Top][TrainingAddTable][i][attackBonus][attr].Count;
								m_SkillDisciplineTraining_AddTable[i].m_StrikeTableNum		= tableNum;
								m_SkillDisciplineTraining_AddTable[i].m_StrikeTable			= new int[tableNum, 2];
								for(int j=0; j<tableNum; j++) {
									m_SkillDisciplineTraining_AddTable[i].m_StrikeTable[j,0]	= (int)jsonData[Top][TrainingAddTable][i][attackBonus][attr][j][0];
									m_SkillDisciplineTraining_AddTable[i].m_StrikeTable[j,1]	= (int)jsonData[Top][TrainingAddTable][i][attackBonus][attr][j][1];
								}
							}
							
							attr = (int)eAttackAttribute.CHOKE;
							if(attr<attackTableNum) {
								int tableNum = jsonData[Top][TrainingAddTable][i][attackBonus][attr].Count;
								m_SkillDisciplineTraining_AddTable[i].m_ChokeTableNum		= tableNum;
								m_SkillDisciplineTraining_AddTable[i].m_ChokeTable			= new int[tableNum, 2];
								for(int j=0; j<tableNum; j++) {
									m_SkillDisciplineTraining_AddTable[i].m_ChokeTable[j,0]	= (int)jsonData[Top][TrainingAddTable][i][attackBonus][attr][j][0];
									m_SkillDisciplineTraining_AddTable[i].m_ChokeTable[j,1]	= (int)jsonData[Top][TrainingAddTable][i][attackBonus][attr][j][1];
								}
							}
							
							attr = (int)eAttackAttribute.FLIP;
							if(attr<attackTableNum) {
								int tableNum = jsonData[Top][TrainingAddTable][i][attackBonus][attr].Count;
								m_SkillDisciplineTraining_AddTable[i].m_FlipTableNum		= tableNum;
								m_SkillDisciplineTraining_AddTable[i].m_FlipTable			= new int[tableNum, 2];
								for(int j=0; j<tableNum; j++) {
									m_SkillDisciplineTraining_AddTable[i].m_FlipTable[j,0]		= (int)jsonData[Top][TrainingAddTable][i][attackBonus][attr][j][0];
									m_SkillDisciplineTraining_AddTable[i].m_FlipTable[j,1]		= (int)jsonData[Top][TrainingAddTable][i][attackBonus][attr][j][1];
								}
							}
							
							// The JUMP list is stored in the TwoPlatoons fields, which
							// Get_Training_AddRandomBonus reads when the attribute is JUMP.
							attr = (int)eAttackAttribute.JUMP;
							if(attr<attackTableNum) {
								int tableNum = jsonData[Top][TrainingAddTable][i][attackBonus][attr].Count;
								m_SkillDisciplineTraining_AddTable[i].m_TwoPlatoonsTableNum		= tableNum;
								m_SkillDisciplineTraining_AddTable[i].m_TwoPlatoonsTable		= new int[tableNum, 2];
								for(int j=0; j<tableNum; j++) {
									m_SkillDisciplineTraining_AddTable[i].m_TwoPlatoonsTable[j,0]	= (int)jsonData[Top][TrainingAddTable][i][attackBonus][attr][j][0];
									m_SkillDisciplineTraining_AddTable[i].m_TwoPlatoonsTable[j,1]	= (int)jsonData[Top][TrainingAddTable][i][attackBonus][attr][j][1];
								}
							}
						}
					} else {
						m_SkillDisciplineTraining_AddTable				= null;
					}
				}
				
				string TrainingDenom = "Training_Denom";
				if(MenuCommon.IsJsonDataContainsKey(jsonData[Top], TrainingDenom)) {
					m_SkillDisciplineTraining_Denom					= (int)jsonData[Top][TrainingDenom];
				}
				
				string NJGGameNum = "Training_NJGGameNum";
				if(MenuCommon.IsJsonDataContainsKey(jsonData[Top], NJGGameNum)) {
					m_SkillDisciplineTraining_NJGGameNum			= (int)jsonData[Top][NJGGameNum];
				}
				
				// 期間限定アップ
				string TrainingLimitedUp	= "Training_LimitedTimeUp";
				if(MenuCommon.IsJsonDataContainsKey(jsonData[Top], TrainingLimitedUp)) {
					// Real-valued rates are read from the JSON as double and then narrowed to
					// float.
					m_SkillDisciplineTraining_LimitedPlayerBonusRate	= (float)(double)jsonData[Top][TrainingLimitedUp]["PlayerBonusRate"];
					m_SkillDisciplineTraining_LimitedSpecialRate		= (float)(double)jsonData[Top][TrainingLimitedUp]["SpecialRate"];
					m_SkillDisciplineTraining_LimitedSkillIDTableNum = jsonData[Top][TrainingLimitedUp]["Skill_Id"].Count;
					if(0 < m_SkillDisciplineTraining_LimitedSkillIDTableNum) {
						m_SkillDisciplineTraining_LimitedSkillIDTable = new int[m_SkillDisciplineTraining_LimitedSkillIDTableNum];
						for(int i=0; i<m_SkillDisciplineTraining_LimitedSkillIDTableNum; i++) {
							m_SkillDisciplineTraining_LimitedSkillIDTable[i]	= (int)jsonData[Top][TrainingLimitedUp]["Skill_Id"][i];
						}
					} else {
						m_SkillDisciplineTraining_LimitedSkillIDTable			= null;
					}
					
					// The StartDate and EndDate strings are parsed with DateTime.Parse, which
					// follows the current culture. The two dates bound the window checked by
					// Get_Training_LimitedUp.
					var startDate	= (string)jsonData[Top][TrainingLimitedUp]["StartDate"];
					m_SkillDisciplineTraining_LimitedStartTime		= System.DateTime.Parse(startDate);
					var endDate	= (string)jsonData[Top][TrainingLimitedUp]["EndDate"];
					m_SkillDisciplineTraining_LimitedEndTime		= System.DateTime.Parse(endDate);
				}
			}
		}
	}

	/// <summary>
	/// 期間限定アップ
	/// </summary>
	public static float Get_Training_LimitedUp(bool isPlayer, int skillID, System.DateTime nowTime) {
		// Returns 1.0 outside the window, and both ends of the window are inclusive. A DateTime
		// field left unset holds DateTime.MinValue; with both ends at that value, any later
		// nowTime lies past the end, so the result is 1.0. Inside the window, a listed skillID
		// gives the player rate when isPlayer is true and the special rate otherwise, and an
		// unlisted skill gives 1.0.
		if(nowTime < m_SkillDisciplineTraining_LimitedStartTime) {
			return 1.0f;
		}
		if(m_SkillDisciplineTraining_LimitedEndTime < nowTime) {
			return 1.0f;
		}
		bool	bDiff	= false;
		for(int i=0; i<m_SkillDisciplineTraining_LimitedSkillIDTableNum; ++i) {
			if(m_SkillDisciplineTraining_LimitedSkillIDTable[i] == skillID) {
				bDiff = true;
				break;
			}
		}
		if(bDiff == false) {
			return 1.0f;
		}

		if(isPlayer == false) {
			return m_SkillDisciplineTraining_LimitedSpecialRate;
		}
		return m_SkillDisciplineTraining_LimitedPlayerBonusRate;
	}

	/// <summary>
	/// トレーナーを使っていない時の最小アップボーナス
	/// </summary>
	public static int Get_Training_MinAddRandomBonus() {
		// Weighted draw: a roll from 0 to 99 is compared with running sums of the weight column,
		// and the bonus of the first row whose sum exceeds the roll is returned. Example with rows
		// [50,1], [30,2], [20,3]: roll 65 is not below 50 at row 0 but is below 80 at row 1, so
		// the result is 2. If the weights total less than 100, a high roll finds no row and the
		// result is 0.
		if(m_SkillDisciplineTraining_MinAddTableNum <= 0) {
			return 0;
		}
		
		int ret = 0;
		int ratio = 0;
		int rand = Random.Range(0, SKILL_DISCIPLINE_LEVEL_MAX);
		for(int i = 0; i < m_SkillDisciplineTraining_MinAddTableNum; ++i) {
			ratio	+= m_SkillDisciplineTraining_MinAddTable[i, 0];
			if(rand < ratio) {
				ret = m_SkillDisciplineTraining_MinAddTable[i, 1];
				break;
			}
		}
		return ret;
	}
	
	/// <summary>
	/// トレーナー3のランダムアップ値を取得
	/// </summary>
	public static						int		Get_Training_AddRandomBonus( int trainerID, int attackAttribute ) {
		// Draws a bonus from the table for the given trainer and attack attribute, using the same
		// running-sum method as Get_Training_MinAddRandomBonus. When no row is chosen, it logs a
		// warning and falls back to that method. This happens when the trainer id is missing, when
		// the attribute has no table, or when the roll exceeds the weights.
		if(m_SkillDisciplineTraining_AddTableNum <= 0) {
			return 0;
		}

		int		ret			= 0;
		int		ratio		= 0;
		// A single roll serves every matching trainer entry; the fallback below makes a fresh roll
		// of its own.
		int		rand		= Random.Range(0, SKILL_DISCIPLINE_LEVEL_MAX);
		bool	bDiff		= false;
		for(int i=0; i<m_SkillDisciplineTraining_AddTableNum; ++i) {
			if(m_SkillDisciplineTraining_AddTable[i].m_TrainerID == trainerID) {
				if(attackAttribute == (int)eAttackAttribute.STRIKE) {
					for(int j=0; j<m_SkillDisciplineTraining_AddTable[i].m_StrikeTableNum; ++j) {
						ratio	+= m_SkillDisciplineTraining_AddTable[i].m_StrikeTable[j, 0];
						if(rand < ratio) {
							ret		= m_SkillDisciplineTraining_AddTable[i].m_StrikeTable[j, 1];
							bDiff	= true;
							break;
						}
					}
				} else if(attackAttribute == (int)eAttackAttribute.CHOKE) {
					for(int j=0; j<m_SkillDisciplineTraining_AddTable[i].m_ChokeTableNum; ++j) {
						ratio	+= m_SkillDisciplineTraining_AddTable[i].m_ChokeTable[j, 0];
						if(rand < ratio) {
							ret		= m_SkillDisciplineTraining_AddTable[i].m_ChokeTable[j, 1];
							bDiff	= true;
							break;
						}
					}
				} else if(attackAttribute == (int)eAttackAttribute.FLIP) {
					for(int j=0; j<m_SkillDisciplineTraining_AddTable[i].m_FlipTableNum; ++j) {
						ratio	+= m_SkillDisciplineTraining_AddTable[i].m_FlipTable[j, 0];
						if(rand < ratio) {
							ret		= m_SkillDisciplineTraining_AddTable[i].m_FlipTable[j, 1];
							bDiff	= true;
							break;
						}
					}
				} else if(attackAttribute == (int)eAttackAttribute.JUMP) {
					for(int j=0; j<m_SkillDisciplineTraining_AddTable[i].m_TwoPlatoonsTableNum; ++j) {
						ratio	+= m_SkillDisciplineTraining_AddTable[i].m_TwoPlatoonsTable[j, 0];
						if(rand < ratio) {
							ret		= m_SkillDisciplineTraining_AddTable[i].m_TwoPlatoonsTable[j, 1];
							bDiff	= true;
							break;
						}
					}
				}
			}
		}
		if(bDiff == false) {
			ret	= Get_Training_MinAddRandomBonus();
			Debug.LogWarning("トレーナーデータから発見できず＝設定忘れの可能性あり : トレーナー[" + trainerID + "] 技属性[" + (eAttackAttribute)attackAttribute + "] 獲得ボーナス[" + ret + "]");
		}

		return ret;
	}
	
	//=====================================================================================================
	//=====================================================================================================
	//
	//		合体技
	//
	//=====================================================================================================
	//=====================================================================================================
	public static void	Set_TwoPlatoonsSkill() {
		// Loads MistakeTable rows of three ints, with the skill id in column 0, from
		// TwoPlatoonsSkill_Param. An empty list clears the table. Missing text or missing keys
		// leave the previous table unchanged.
		if( !string.IsNullOrEmpty( m_BattleParam_Text ) ) {
			var jsonData = LitJson.JsonMapper.ToObject(m_BattleParam_Text);
			
			string Top = "TwoPlatoonsSkill_Param";
			if(MenuCommon.IsJsonDataContainsKey(jsonData, Top)) {
				string MistakeTable = "MistakeTable";
				if(MenuCommon.IsJsonDataContainsKey(jsonData[Top], MistakeTable)) {
					m_TwoPlatoonsSkill_MistakeTableNum = jsonData[Top][MistakeTable].Count;
					if(0 < m_TwoPlatoonsSkill_MistakeTableNum) {
						m_TwoPlatoonsSkill_MistakeTable = new int[m_TwoPlatoonsSkill_MistakeTableNum, 3];
						for(int i=0; i<m_TwoPlatoonsSkill_MistakeTableNum; i++) {
							m_TwoPlatoonsSkill_MistakeTable[i, 0]	= (int)jsonData[Top][MistakeTable][i][0];
							m_TwoPlatoonsSkill_MistakeTable[i, 1]	= (int)jsonData[Top][MistakeTable][i][1];
							m_TwoPlatoonsSkill_MistakeTable[i, 2]	= (int)jsonData[Top][MistakeTable][i][2];
						}
					} else {
						m_TwoPlatoonsSkill_MistakeTable				= null;
					}
				}
			}
		}
	}
	/// <summary>
	/// Returns a new array of three ints. Element 0 is 1 when skill_no is found and 0 otherwise,
	/// and elements 1 and 2 copy the second and third columns of the first matching row. An
	/// unlisted skill, or an empty table, gives {0, 0, 0}.
	/// </summary>
	public	static int[]	Get_TwoPlatoonsSkill_MistakeProb( int skill_no ) {
		int[]	prob	= new int[3];
		for(int i=0; i<m_TwoPlatoonsSkill_MistakeTableNum; i++) {
			if(m_TwoPlatoonsSkill_MistakeTable[i, 0] == skill_no) {
				prob[0]	= 1;
				prob[1]	= m_TwoPlatoonsSkill_MistakeTable[i, 1];
				prob[2]	= m_TwoPlatoonsSkill_MistakeTable[i, 2];
				break;
			}
		}
		return	prob;
	}

	//======================================================
	// 名前  :Set_OnlineBattle()
	// 説明  : オンライン対戦の時の難易度計算用パラメータの設定
	//======================================================
	public static void Set_OnlineBattle() {
		// 確認用
		m_OnlineBattle_WaitMinSec	= null;
		// Resets every online, tag-online, time-bonus and challenge-bonus field. The singles
		// arrays get six default slots, the tag arrays get three, and both bonus lists stay null
		// unless the JSON supplies entries.
		m_OnlineBattle_UseComStage	= null;
		m_OnlineBattle_AppearProb	= null;
		m_OnlineBattle_WrestlerNum	= null;
		m_OnlineBattle_MaxSkillLevel= null;
		m_OnlineBattle_MaxStamina	= null;
		m_OnlineBattle_MaxLevel		= null;
		m_OnlineBattle_MaxGuts		= null;
		m_TagOnlineBattle_WaitMinSec= null;	
		m_TagOnlineBattle_UseComStage= null;
		m_TagOnlineBattle_AppearProb= null;
		m_TagOnlineBattle_WrestlerNum= null;
		m_TagOnlineBattle_MaxSkillLevel= null;
		m_TagOnlineBattle_MaxStamina= null;	
		m_TagOnlineBattle_MaxLevel	= null;
		m_TagOnlineBattle_MaxGuts	= null;
		m_TimeBonus	= null;
		m_ChallengeBonus = null;
		
		// 1.0.5_iPhoneOnlyリリースから使用している様なのでそのままの値で初期化
		m_OnlineBattle_WaitMinSec	= new float[]
			{ 5.0f, 5.0f, 5.0f, 5.0f, 5.0f, 5.0f, };
		m_OnlineBattle_UseComStage	= new bool[] 
			{ true, true, true, true, true, true, };
		m_OnlineBattle_AppearProb	= new int[]
			{ 5, 5, 5, 5, 5, 5, };
		m_OnlineBattle_WrestlerNum	= new int[]
			{ 5, 5, 5, 5, 5, 5, };
		m_OnlineBattle_MaxSkillLevel= new int[]
			{ 1, 1, 2, 3, 4, 5, };
		m_OnlineBattle_MaxStamina	= new int[]
			{ GOLD_MAX, GOLD_MAX, GOLD_MAX, GOLD_MAX, GOLD_MAX, GOLD_MAX, };
		m_OnlineBattle_MaxLevel		= new int[]
			{ 99, 99, 99, 99, 99, 99, };
		m_OnlineBattle_MaxGuts		= new int[]
			{ 300, 300, 300, 300, 300, 300, };
		m_TagOnlineBattle_WaitMinSec	= new float[]
			{ 5.0f, 5.0f, 5.0f, };
		m_TagOnlineBattle_UseComStage	= new bool[] 
			{ true, true, true, };
		m_TagOnlineBattle_AppearProb	= new int[]
			{ 5, 5, 5, };
		m_TagOnlineBattle_WrestlerNum	= new int[]
			{ 5, 5, 5, };
		m_TagOnlineBattle_MaxSkillLevel	= new int[]
			{ 1, 3, 5, };
		m_TagOnlineBattle_MaxStamina	= new int[]
			{ GOLD_MAX, GOLD_MAX, GOLD_MAX, };
		m_TagOnlineBattle_MaxLevel		= new int[] 
			{ 99, 99, 99, };
		m_TagOnlineBattle_MaxGuts		= new int[] 
			{ 300, 300, 300, };
		
		// パラメータが読み込まれているなら設定に反映
		if( !string.IsNullOrEmpty( m_BattleParam_Text ) ) {
			var jsonData = LitJson.JsonMapper.ToObject(m_BattleParam_Text);
			string tag;

			tag	= "OnlineBattle";
			if(MenuCommon.IsJsonDataContainsKey(jsonData, tag)) {
				// Singles values are read for eSeriesCategory NON through UNLIMITED_ONLINE,
				// indexes 0 to 5, which match the six default slots. Each JSON list therefore
				// needs at least six entries, and VITALITY_ONLINE has no slot here.
				for(int i=(int)BattleConst.eSeriesCategory.NON; i<=(int)BattleConst.eSeriesCategory.UNLIMITED_ONLINE; i++) {
					m_OnlineBattle_WaitMinSec[i]	= (float)(double)jsonData[tag]["WaitMinSec"][i];
					m_OnlineBattle_UseComStage[i]	= (bool)jsonData[tag]["UseComStage"][i];
					m_OnlineBattle_AppearProb[i]	= (int)jsonData[tag]["AppearProb"][i];
					m_OnlineBattle_WrestlerNum[i]	= (int)jsonData[tag]["WrestlerNum"][i];
					m_OnlineBattle_MaxSkillLevel[i]	= (int)jsonData[tag]["MaxSkillLevel"][i];
					m_OnlineBattle_MaxStamina[i]	= (int)jsonData[tag]["MaxStamina"][i];
					m_OnlineBattle_MaxLevel[i]		= (int)jsonData[tag]["MaxLevel"][i];
					m_OnlineBattle_MaxGuts[i]		= (int)jsonData[tag]["MaxGuts"][i];
				}
			}
			tag			= "TagOnlineBattle";
			if(MenuCommon.IsJsonDataContainsKey(jsonData, tag)) {
				// The tag values loop over the default length of three, so each tag JSON list
				// needs at least three entries, and any extra entries are ignored.
				for(int i=0; i<m_TagOnlineBattle_WaitMinSec.Length; i++) {
					m_TagOnlineBattle_WaitMinSec[i]	= (float)(double)jsonData[tag]["WaitMinSec"][i];
					m_TagOnlineBattle_UseComStage[i]	= (bool)jsonData[tag]["UseComStage"][i];
					m_TagOnlineBattle_AppearProb[i]	= (int)jsonData[tag]["AppearProb"][i];
					m_TagOnlineBattle_WrestlerNum[i]	= (int)jsonData[tag]["WrestlerNum"][i];
					m_TagOnlineBattle_MaxSkillLevel[i]	= (int)jsonData[tag]["MaxSkillLevel"][i];
					m_TagOnlineBattle_MaxStamina[i]	= (int)jsonData[tag]["MaxStamina"][i];
					m_TagOnlineBattle_MaxLevel[i]		= (int)jsonData[tag]["MaxLevel"][i];
					m_TagOnlineBattle_MaxGuts[i]		= (int)jsonData[tag]["MaxGuts"][i];
				}
			}
			
			tag		= "TimeBonusExp";
			if(MenuCommon.IsJsonDataContainsKey(jsonData, tag)) {
				// The time bonus list is rebuilt only when the JSON list is non-empty. An empty
				// list leaves it null, and GetTimeBonusExp then returns 1.0.
				int num	= jsonData[tag].Count;
				if(0 < num ) {
					m_TimeBonus	= new TimeBonus[num];
					for(int i=0; i<num; i++) {
						m_TimeBonus[i]				= new TimeBonus();
						m_TimeBonus[i].m_StartTime	= (int)jsonData[tag][i]["StartTime"];
						m_TimeBonus[i].m_EndTime	= (int)jsonData[tag][i]["EndTime"];
						m_TimeBonus[i].m_ExpRate	= (float)(double)jsonData[tag][i]["ExpRate"];
					}
				}
			}

			tag		= "ChallengeBonusExp";
			if(MenuCommon.IsJsonDataContainsKey(jsonData, tag)) {
				int num	= jsonData[tag].Count;
				if(0 < num ) {
					m_ChallengeBonus	= new ChallengeBonus[num];
					for(int i=0; i<num; i++) {
						m_ChallengeBonus[i]					= new ChallengeBonus();
						m_ChallengeBonus[i].m_TextureID		= (int)jsonData[tag][i]["TextureID"];
						m_ChallengeBonus[i].m_MinDifLevel	= (int)jsonData[tag][i]["MinDifLevel"];
						m_ChallengeBonus[i].m_MaxDifLevel	= (int)jsonData[tag][i]["MaxDifLevel"];
						m_ChallengeBonus[i].m_ExpRate		= (float)(double)jsonData[tag][i]["ExpRate"];
					}
				}
			}
		}
	}

	/// <summary>
	/// Returns the rate of the first entry whose range contains hour, counting StartTime as inside
	/// and EndTime as outside. With one entry from 20 to 23 at 1.5, hour 22 gives 1.5 and hour 23
	/// gives 1.0. When entries overlap, the earlier one wins.
	/// </summary>
	public static float GetTimeBonusExp(int hour) {
		if(m_TimeBonus == null) {
			return 1.0f;
		}
		for(int i=0, iMax= m_TimeBonus.Length; i<iMax; i++) {
			if(m_TimeBonus[i].m_StartTime <= hour && hour < m_TimeBonus[i].m_EndTime) {
				return m_TimeBonus[i].m_ExpRate;
			}
		}
		return 1.0f;
	}
	
	/// <summary>
	/// Unlike the time bonus, both level bounds are inclusive. The first matching entry wins, and
	/// no match or no data gives 1.0.
	/// </summary>
	public static float GetChallengeBonusExp(int level) {
		if(m_ChallengeBonus == null) {
			return 1.0f;
		}
		for(int i=0, iMax= m_ChallengeBonus.Length; i<iMax; i++) {
			if(m_ChallengeBonus[i].m_MinDifLevel <= level && level <= m_ChallengeBonus[i].m_MaxDifLevel) {
				return m_ChallengeBonus[i].m_ExpRate;
			}
		}
		return 1.0f;
	}
	
	/// <summary>
	/// Uses the same matching as GetChallengeBonusExp and falls back to texture id 2 when nothing
	/// matches or no data is loaded.
	/// </summary>
	public static int GetChallengeBonusTextureID(int level) {
		if(m_ChallengeBonus == null) {
			return 2;
		}
		for(int i=0, iMax= m_ChallengeBonus.Length; i<iMax; i++) {
			if(m_ChallengeBonus[i].m_MinDifLevel <= level && level <= m_ChallengeBonus[i].m_MaxDifLevel) {
				return m_ChallengeBonus[i].m_TextureID;
			}
		}
		return 2;
	}
	
	//======================================================
	// 名前  :Set_BossBattle()
	// 説明  : ボスバトルの時の追加する条件用パラメータの設定
	//======================================================
	public static void Set_BossBattle() {
		
		// 確認用
		m_BossBattle_Condition_Type	= null;
		// Creates zeroed 20 by 20 tables and fills row i from the JSON key Stage(i + 1) for each i
		// below STAGE_MAX. Stage1 to Stage5 land in rows 0 to 4, and the other rows stay zero.
		// Each Type, Value and Param list fills columns from 0 and may hold up to 20 entries.
		m_BossBattle_Condition_Value= null;
		m_BossBattle_Condition_Param= null;
		
		m_BossBattle_Condition_Type 	= new int[20, 20];
		m_BossBattle_Condition_Value	= new int[20, 20];
		m_BossBattle_Condition_Param	= new int[20, 20];
		
		// パラメータが読み込まれているなら設定に反映
		if( !string.IsNullOrEmpty( m_BattleParam_Text ) ) {
			var jsonData = LitJson.JsonMapper.ToObject(m_BattleParam_Text);
			
			string tag	= "BosBattle_Condition";
			if(MenuCommon.IsJsonDataContainsKey(jsonData, tag)) {
				for(int i=0; i<STAGE_MAX; i++) {
					string stage	= "Stage" + (i+1);
					if(MenuCommon.IsJsonDataContainsKey(jsonData[tag], stage)) {
						string type		= "Type";
						if(MenuCommon.IsJsonDataContainsKey(jsonData[tag][stage], type)) {
							for(int j=0; j<jsonData[tag][stage][type].Count; j++) {
								m_BossBattle_Condition_Type[i,j]	= (int)jsonData[tag][stage][type][j];
							}
						}					
						string value	= "Value";
						if(MenuCommon.IsJsonDataContainsKey(jsonData[tag][stage], value)) {
							for(int j=0; j<jsonData[tag][stage][value].Count; j++) {
								m_BossBattle_Condition_Value[i,j]	= (int)jsonData[tag][stage][value][j];
							}
						}					
						string param	= "Param";
						if(MenuCommon.IsJsonDataContainsKey(jsonData[tag][stage], param)) {
							for(int j=0; j<jsonData[tag][stage][param].Count; j++) {
								m_BossBattle_Condition_Param[i,j]	= (int)jsonData[tag][stage][param][j];
							}
						}					
					}
				}
			}
		}
	}
	//======================================================
	// 名前  :Set_TagBossBattle()
	// 説明  : タッグボスバトルの時の追加する条件用パラメータの設定
	//======================================================
	public static void Set_TagBossBattle() {
		
		// 確認用
		m_TagBossBattle_Condition_Type	= null;
		// Tag version of Set_BossBattle, with 10 by 20 tables for Type, Value, Up and Max filled
		// from Stage1 to Stage(TAG_STAGE_MAX) under TagBosBattle_Condition. The per-stage enable
		// skill power starts as 25 entries of 600.
		m_TagBossBattle_Condition_Value= null;
		m_TagBossBattle_StageEnableSkillPower	= null;
		
		m_TagBossBattle_Condition_Type 	= new int[10, 20];
		m_TagBossBattle_Condition_Value	= new int[10, 20];
		m_TagBossBattle_Condition_Up	= new int[10, 20];
		m_TagBossBattle_Condition_Max	= new int[10, 20];
		m_TagBossBattle_StageEnableSkillPower	= new int[]{600, 600, 600, 600, 600, 600, 600, 600, 600, 600, 600, 600, 600,
			600, 600, 600, 600, 600, 600, 600, 600, 600, 600, 600, 600, };
		
		// パラメータが読み込まれているなら設定に反映
		if( !string.IsNullOrEmpty( m_BattleParam_Text ) ) {
			var jsonData = LitJson.JsonMapper.ToObject(m_BattleParam_Text);
			
			string tag	= "TagBosBattle_Condition";
			if(MenuCommon.IsJsonDataContainsKey(jsonData, tag)) {
				for(int i=0; i<TAG_STAGE_MAX; i++) {
					string stage	= "Stage" + (i+1);
					if(MenuCommon.IsJsonDataContainsKey(jsonData[tag], stage)) {
						string type		= "Type";
						if(MenuCommon.IsJsonDataContainsKey(jsonData[tag][stage], type)) {
							for(int j=0; j<jsonData[tag][stage][type].Count; j++) {
								m_TagBossBattle_Condition_Type[i,j]	= (int)jsonData[tag][stage][type][j];
							}
						}					
						string value	= "Value";
						if(MenuCommon.IsJsonDataContainsKey(jsonData[tag][stage], value)) {
							for(int j=0; j<jsonData[tag][stage][value].Count; j++) {
								m_TagBossBattle_Condition_Value[i,j]	= (int)jsonData[tag][stage][value][j];
							}
						}					
						string up		= "Up";
						if(MenuCommon.IsJsonDataContainsKey(jsonData[tag][stage], up)) {
							for(int j=0; j<jsonData[tag][stage][up].Count; j++) {
								m_TagBossBattle_Condition_Up[i,j]	= (int)jsonData[tag][stage][up][j];
							}
						}					
						string max		= "Max";
						if(MenuCommon.IsJsonDataContainsKey(jsonData[tag][stage], max)) {
							for(int j=0; j<jsonData[tag][stage][max].Count; j++) {
								m_TagBossBattle_Condition_Max[i,j]	= (int)jsonData[tag][stage][max][j];
							}
						}					
					}
				}
				
				string StageEnableSkillPower	= "StageEnableSkillPower";
				if(MenuCommon.IsJsonDataContainsKey(jsonData[tag], StageEnableSkillPower)) {
					int count	= jsonData[tag][StageEnableSkillPower].Count;
					// StageEnableSkillPower entries beyond the 25 slots are dropped with a
					// warning, and a shorter list leaves the later stages at 600.
					if( count > m_TagBossBattle_StageEnableSkillPower.Length ) {
						Debug.LogWarning("battle param : key[TagBosBattle_Condition] : over param[" + count + " > " + m_TagBossBattle_StageEnableSkillPower.Length + "]");
						count	= m_TagBossBattle_StageEnableSkillPower.Length;
					}
						
					for(int i=0; i<count; i++) {
						m_TagBossBattle_StageEnableSkillPower[i]	= (int)jsonData[tag][StageEnableSkillPower][i];
					}
				}
			}
		}
	}
	//======================================================
	// 名前  :Set_EnemyLevel_ExtraStage()
	// 説明  : 敵レベル計算用データを設定
	//======================================================
	public static void Set_EnemyLevel_ExtraStage() {
		
		// 確認用
		m_BossBattle_LevelGain	= null;
		// Builds the default boss and tag-boss level-gain tables and the other extra-stage values,
		// then overlays the JSON. Each level-gain table has 15 rows, all copies of the same
		// 101-entry list: a leading 0 followed by ten rounds of 1,1,1,2,2,2,3,3,4,5, and each
		// round sums to 24.
		m_BossBattle_PowerGain	= null;
		m_BossBattle_StaminaGain	= null;
		m_TagBossBattle_LevelGain	= null;
		m_TagBossBattle_PowerGain	= null;
		m_TagBossBattle_StaminaGain	= null;
		m_EllaLioStage_LevelUpPower	= null;
		m_EllaLioStage_LevelUpStamina	= null;
		
		// パラメータが読み込まれていない時は、初期値を入れておく
		// エクストラステージ１の様な単独ステージの初期値
		int[]	default_level_gain	= {	0,
			1,1,1,2,2,2,3,3,4,5, // 1週目
			1,1,1,2,2,2,3,3,4,5, // 2週目
			1,1,1,2,2,2,3,3,4,5, // 3週目
			1,1,1,2,2,2,3,3,4,5, // 4週目
			1,1,1,2,2,2,3,3,4,5, // 5週目
			1,1,1,2,2,2,3,3,4,5, // 6週目
			1,1,1,2,2,2,3,3,4,5, // 7週目
			1,1,1,2,2,2,3,3,4,5, // 8週目
			1,1,1,2,2,2,3,3,4,5, // 9週目
			1,1,1,2,2,2,3,3,4,5, }; // 10週目
		int		max_val_gain		= default_level_gain.Length;
		int		max_stage_gain		= 15;
		m_BossBattle_LevelGain		= new int[max_stage_gain, max_val_gain];
		for(int i=0; i<max_stage_gain; ++i) {
			for(int j=0; j<max_val_gain; ++j) {
				m_BossBattle_LevelGain[i,j]	= default_level_gain[j]			
				;
			}
		}
		// A loop count of 0 is the default until the JSON supplies LoopCount.
		m_BossBattle_LoopCount		= 0;
		
		m_BossBattle_PowerGain		= new int[]{6, 5, 4, 4, 3, 3, 
			3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3 };
		m_BossBattle_StaminaGain	= new int[] {	16, 14, 12,	// エクストラ1/2
			8, 5, 5, 5, 5, 5, 5, 5, 5, 5, 5, 5, 5, 5, 5, 5, 5, 5, 5, 5, 5, 5, 5, 5 };	// ハードステージ
		
		// タッグバトルの初期値
		// エクストラステージ１の様な単独ステージの初期値
		int[]	tag_default_level_gain	= {	0,
			1,1,1,2,2,2,3,3,4,5, // 1週目
			1,1,1,2,2,2,3,3,4,5, // 2週目
			1,1,1,2,2,2,3,3,4,5, // 3週目
			1,1,1,2,2,2,3,3,4,5, // 4週目
			1,1,1,2,2,2,3,3,4,5, // 5週目
			1,1,1,2,2,2,3,3,4,5, // 6週目
			1,1,1,2,2,2,3,3,4,5, // 7週目
			1,1,1,2,2,2,3,3,4,5, // 8週目
			1,1,1,2,2,2,3,3,4,5, // 9週目
			1,1,1,2,2,2,3,3,4,5, }; // 10週目
		max_val_gain			= tag_default_level_gain.Length;
		max_stage_gain			= 15;
		m_TagBossBattle_LevelGain	= new int[max_stage_gain, max_val_gain];
		for(int i=0; i<max_stage_gain; ++i) {
			for(int j=0; j<max_val_gain; ++j) {
				m_TagBossBattle_LevelGain[i,j]	= tag_default_level_gain[j];
			}
		}
		m_TagBossBattle_LoopCount		= 0;
		
		m_TagBossBattle_PowerGain		= new int[]{3, 
			3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3 };
		m_TagBossBattle_StaminaGain		= new int[]{
			5, 5, 5, 5, 5, 5, 5, 5, 5, 5, 5, 5, 5, 5, 5, 5, 5, 5, 5, 5, 5, 5, 5, 5, 5 };
		
		m_EllaLioStage_LevelUpPower	= new int[] {20, 40, 60, 80, 100, };
		m_EllaLioStage_LevelUpStamina	= new int[] {90, 180, 270, 360, 450, };

		// Extra-battle and raid-boss defaults are set here on every call rather than in the field
		// declarations, so a call without parameter text still leaves usable values.
		m_ExtraBattle_AjustmentLevel	= 2;
		m_ExtraBattle_AdditionPower		= 3;
		m_ExtraBattle_AdditionStamina	= 5;
		m_ExtraBattle_MissionNumber		= -1;

		// 特別対戦ボス.ボス能力
		m_RaidBoss_LevelUpPower					= 10;
		m_RaidBoss_LevelUpStamina				= 10;
		m_RaidBoss_LevelUpAddSkillCount			= 0.01f;
		m_RaidBoss_LevelUpMaxAddSkillCount		= 10;
		m_RaidBoss_BattleCountPowerDown			= 10;
		m_RaidBoss_LevelUpForceLevel0			= false;
		
		// パラメータが読み込まれているなら設定に反映
		if( !string.IsNullOrEmpty( m_BattleParam_Text ) ) {
			var jsonData = LitJson.JsonMapper.ToObject(m_BattleParam_Text);
			
			// エクストラステージ
			m_ExtraBattle_AjustmentLevel	= (int)jsonData["ExtraBattle"]["EnemyLevel"];
			m_ExtraBattle_AdditionPower		= (int)jsonData["ExtraBattle"]["EnemyPowerUp"];
			m_ExtraBattle_AdditionStamina	= (int)jsonData["ExtraBattle"]["EnemyStamina"];
			m_ExtraBattle_MissionNumber		= (int)jsonData["ExtraBattle"]["MissionNumber"];
			
			// 特別対戦ボス.ボス能力
			if(MenuCommon.IsJsonDataContainsKey(jsonData, "RaidBoss")) {
				if(MenuCommon.IsJsonDataContainsKey(jsonData["RaidBoss"], "LevelUp")) {
					if(MenuCommon.IsJsonDataContainsKey(jsonData["RaidBoss"]["LevelUp"], "Power")) {
						m_RaidBoss_LevelUpPower					= (int)jsonData["RaidBoss"]["LevelUp"]["Power"];
					}
					if(MenuCommon.IsJsonDataContainsKey(jsonData["RaidBoss"]["LevelUp"], "Stamina")) {
						m_RaidBoss_LevelUpStamina				= (int)jsonData["RaidBoss"]["LevelUp"]["Stamina"];
					}
					if(MenuCommon.IsJsonDataContainsKey(jsonData["RaidBoss"]["LevelUp"], "AddSkillCount")) {
						m_RaidBoss_LevelUpAddSkillCount			= (float)(double)jsonData["RaidBoss"]["LevelUp"]["AddSkillCount"];
					}
					if(MenuCommon.IsJsonDataContainsKey(jsonData["RaidBoss"]["LevelUp"], "MaxAddSkillCount")) {
						m_RaidBoss_LevelUpMaxAddSkillCount		= (int)jsonData["RaidBoss"]["LevelUp"]["MaxAddSkillCount"];
					}
					if(MenuCommon.IsJsonDataContainsKey(jsonData["RaidBoss"]["LevelUp"], "ForceLevel0")) {
						var temp	= (int)jsonData["RaidBoss"]["LevelUp"]["ForceLevel0"];
						// ForceLevel0 is stored in the JSON as an int; any nonzero value means
						// true.
						m_RaidBoss_LevelUpForceLevel0			= (temp == 0) ? false : true;
					}
				}
				if(MenuCommon.IsJsonDataContainsKey(jsonData["RaidBoss"], "BattleCount")
				&& MenuCommon.IsJsonDataContainsKey(jsonData["RaidBoss"]["BattleCount"], "PowerDown")) {
					m_RaidBoss_BattleCountPowerDown			= (int)jsonData["RaidBoss"]["BattleCount"]["PowerDown"];
				}
			}
			
			{
				string tag	= "BosBattle_LevelGain";
				if(MenuCommon.IsJsonDataContainsKey(jsonData, tag)) {
					// Once BosBattle_LevelGain exists, LoopCount, PowerGain and StaminaGain are
					// read without key checks. Stage1 to Stage5 overwrite rows 0 to 4 from the
					// start, up to 101 values each, and later values keep the defaults.
					m_BossBattle_LoopCount	= (int)jsonData[tag]["LoopCount"];
					
					for(int i=0; i<STAGE_MAX; i++) {
						string stage	= "Stage" + (i+1);
						if(MenuCommon.IsJsonDataContainsKey(jsonData[tag], stage)) {
							for(int j=0; j<jsonData[tag][stage].Count; j++) {
								m_BossBattle_LevelGain[i,j]	= (int)jsonData[tag][stage][j];
							}
						}					
					}
					
					// The gain lists overwrite the default arrays from index 0, so a list can be
					// no longer than its default array, and a shorter list keeps the default tail.
					for(int j=0; j<jsonData[tag]["PowerGain"].Count; j++) {
						m_BossBattle_PowerGain[j]	= (int)jsonData[tag]["PowerGain"][j];
					}
					for(int j=0; j<jsonData[tag]["StaminaGain"].Count; j++) {
						m_BossBattle_StaminaGain[j]	= (int)jsonData[tag]["StaminaGain"][j];
					}
				}
			}
			
			{
				string tag	= "TagBosBattle_LevelGain";
				if(MenuCommon.IsJsonDataContainsKey(jsonData, tag)) {
					m_TagBossBattle_LoopCount	= (int)jsonData[tag]["LoopCount"];
					
					for(int i=0; i<TAG_STAGE_MAX; i++) {
						string stage	= "Stage" + (i+1);
						if(MenuCommon.IsJsonDataContainsKey(jsonData[tag], stage)) {
							for(int j=0; j<jsonData[tag][stage].Count; j++) {
								m_TagBossBattle_LevelGain[i,j]	= (int)jsonData[tag][stage][j];
							}
						}					
					}
					
					for(int j=0; j<jsonData[tag]["PowerGain"].Count; j++) {
						m_TagBossBattle_PowerGain[j]	= (int)jsonData[tag]["PowerGain"][j];
					}
					for(int j=0; j<jsonData[tag]["StaminaGain"].Count; j++) {
						m_TagBossBattle_StaminaGain[j]	= (int)jsonData[tag]["StaminaGain"][j];
					}
				}
			}
			
			{
				string tag	= "EllaLioStage";
				if(MenuCommon.IsJsonDataContainsKey(jsonData, tag)) {
					// The EllaLioStage gain lists may hold at most 5 entries each, matching the
					// default arrays.
					for(int j=0; j<jsonData[tag]["PowerGain"].Count; j++) {
						m_EllaLioStage_LevelUpPower[j]	= (int)jsonData[tag]["PowerGain"][j];
					}
					for(int j=0; j<jsonData[tag]["StaminaGain"].Count; j++) {
						m_EllaLioStage_LevelUpStamina[j]	= (int)jsonData[tag]["StaminaGain"][j];
					}
				}
			}
		}
	}
	
	//======================================================
	// 名前  :Set_CommonParam()
	// 説明  : その他のパラメータを設定する
	//======================================================
	public static void Set_CommonParam() {
		
		// パラメータが読み込まれているなら設定に反映
		if( !string.IsNullOrEmpty( m_BattleParam_Text ) ) {
			// Reads four optional int flags from the parameter text and treats any nonzero value
			// as true. An absent key leaves the current value, which starts as false.
			var jsonData = LitJson.JsonMapper.ToObject(m_BattleParam_Text);
			
			// Tagが出現しないように指示を出している場合
			string tag	= "Disable_Tag";
			if(MenuCommon.IsJsonDataContainsKey(jsonData, tag)) {
				int		temp	= (int)jsonData[tag];
				m_Disable_Tag	= (temp == 0) ? false : true;
			}
			
			// メインメニュー側でのパフォーマンスを禁止
			tag	= "Disable_MainMenuPerformance";
			if(MenuCommon.IsJsonDataContainsKey(jsonData, tag)) {
				int		temp	= (int)jsonData[tag];
				m_Disable_MainMenuPerformance	= (temp == 0) ? false : true;
			}

			// EllaLioStageが出現しないように指示を出している場合
			tag	= "Disable_EllaLioStage";
			if(MenuCommon.IsJsonDataContainsKey(jsonData, tag)) {
				int		temp	= (int)jsonData[tag];
				m_Disable_EllaLioStage	= (temp == 0) ? false : true;
			}

			// 必殺技を全員必殺技技Lvとして使用する
			tag	= "SuperAttackAll";
			if(MenuCommon.IsJsonDataContainsKey(jsonData, tag)) {
				int		temp	= (int)jsonData[tag];
				m_SuperAttackAll= (temp == 0) ? false : true;
			}
		}

	}

	
	
	//======================================================
	// 名前  : Get_EnemyLevel_BossStage
	// 説明  : ステージとループ数のレベル計算、二回目以降のループをあたすための関数
	//======================================================
	public	static	int	Get_EnemyLevel_BossStage( int stage_no, int loop_count ) {
		// Sums the first loop_count entries of the stage's level-gain row. With the default row,
		// loop_count 3 gives 0 + 1 + 1 = 2, and loop_count 11 gives 0 plus one full round, 24.
		// loop_count 0 or less gives 0. loop_count must not exceed 101, and stage_no must be 0 to
		// 14.
		int ret_level	= 0;
		for( int i=0; i<loop_count; ++i ) {
			ret_level	+= m_BossBattle_LevelGain[stage_no, i];
		}
		return ret_level;
	}
	//======================================================
	// 名前  : Get_EnemyLevel_TagBossStage
	// 説明  : ステージとループ数のレベル計算、二回目以降のループをあたすための関数
	//======================================================
	public	static	int	Get_EnemyLevel_TagBossStage( int stage_no, int loop_count ) {
		// Same sum over the tag-boss row, which has the same default shape of 15 rows of 101
		// entries.
		int ret_level	= 0;
		for( int i=0; i<loop_count; ++i ) {
			ret_level	+= m_TagBossBattle_LevelGain[stage_no, i];
		}
		return ret_level;
	}
	//======================================================
	// 名前  : Get_TagBossBattle_Condition
	// 説明  : ステージとボスキャラ(敵側)、ループ数と条件数で、条件補正値を返します（タッグボス用）
	//======================================================
	public	static	int 	Get_TagBossBattle_Condition( int stage_no, int boss_index, int loop_count ) {
		// Adds the Up value once for each loop after the first and caps the total at Max. Example
		// with Value 10, Up 5 and Max 25: loop_count 1 or less gives 10, 3 gives 10 + 5 * 2 = 20,
		// and 5 gives 30, capped to 25. Where a stage has no Max list, its entries stay 0, so any
		// positive result is capped to 0.
		int ret_cond	= m_TagBossBattle_Condition_Value[stage_no, boss_index];
		
		int temp_loop	= (loop_count > 0) ? (loop_count -1) : 0;
		int temp_up		= m_TagBossBattle_Condition_Up[stage_no, boss_index] * temp_loop;
		ret_cond 		+= temp_up;
		
		// 最大値を超えないように制限
		if( ret_cond > m_TagBossBattle_Condition_Max[stage_no, boss_index] ) {
			ret_cond	= m_TagBossBattle_Condition_Max[stage_no, boss_index];
		}
		
		return ret_cond;
	}
	//======================================================
	// 名前  :Get_Extra_MissionNo
	// 説明  : エクストラステージのミッション番号
	//======================================================
	public 	static	int		Get_Extra_MissionNo() {
		// Returns the value set by Set_EnemyLevel_ExtraStage: -1 by default, or ExtraBattle
		// MissionNumber when parameter text was present.
		return m_ExtraBattle_MissionNumber;
	}
	
	//======================================================
	// 名前  : GetStageBossCharaCount()
	// 説明  : ボスの一週目キャラ数
	//======================================================
	public static int GetStageBossCharaCount(int stage) {
		// Looks up a fixed table with a leading 0, so stage numbers 1 to 20 index it directly.
		// Stage 0 gives 0, and a stage outside 0 to 20 throws IndexOutOfRangeException.
		int[] StageSwitchNum = {
			0,
			3,	// ステージ１はエクストラ
			19,	// ステージ２はクイーンズランドバウト
			13,	// ステージ３はマットビクトリー
			10,	// ステージ４はハードエクストラｘ２に統一（仕様書からの推測）
			11,	// ステージ５はワールド
			6,	// ステージ６はスタジアムカーニバル
			6,	// ステージ７はスタジアムカーニバル
			8,	// ステージ８はスタジアムカーニバル
			4,	// ステージ９はスタジアムカーニバル
			9,	// ステージ１０はスタジアムカーニバル
			5,	// ステージ１１はアドバンスド
			4,	// ステージ１２はアドバンスド
			4,	// ステージ１３はアドバンスド
			4,	// ステージ１４はアドバンスド
			4,	// ステージ１５はアドバンスド
			4,	// ステージ１６はアドバンスド
			4,	// ステージ１７はアドバンスド
			4,	// ステージ１８はアドバンスド
			4,	// ステージ１９はアドバンスド
			10,	// ステージ２０はアドバンスド（決勝戦）

			};
		
		return StageSwitchNum[stage];
		
	}

	//======================================================
	// 名前  : GetTagStageBossCharaCount()
	// 説明  : ボスの一週目キャラ数
	//======================================================
	public static int GetTagStageBossCharaCount(int stage) {
		// Same lookup for tag stages 0 to 11. Stages 0 and 1 both give 0.
		int[]	StageSwitchNum	= {
			0,
			0, //エクストラステージは存在しない
			11, 
			11,
			11,
			11,
			11,
			11,
			11,
			11,
			11,
			10	//ステージ11:エキストラ相当
		};
		
		return StageSwitchNum[stage];
		
	}
	
	// エディットパーツカテゴリ → パーツ種別
	public static eEditPartsType[] PartsCategoryToPartsType = {
		eEditPartsType.MAX,
		eEditPartsType.HAIR,
		eEditPartsType.HEAD,
		eEditPartsType.PAINT,
		eEditPartsType.HIGE,
		eEditPartsType.MASK,
		eEditPartsType.ACCE_HEAD,
		eEditPartsType.BUST,
		eEditPartsType.ARM,
		eEditPartsType.LEG,
		eEditPartsType.FOOT,
		eEditPartsType.KNEE,
		eEditPartsType.SKIN,
		eEditPartsType.DRARIREN,
		eEditPartsType.ELBOW,
		eEditPartsType.ACCE_ARM,
	};
	
	// エディットパーツ種別 → パーツカテゴリ
	public static eEditPartsCategory[] PartsTypeToPartsCategory = {
		eEditPartsCategory.HAIR,
		eEditPartsCategory.HEAD,
		eEditPartsCategory.MASK,
		eEditPartsCategory.HIGE,
		eEditPartsCategory.PAINT,
		eEditPartsCategory.ACCE_HEAD,
		eEditPartsCategory.HIGE,
		eEditPartsCategory.BUST,
		eEditPartsCategory.ARM,
		eEditPartsCategory.ELBOW,
		eEditPartsCategory.ACCE_ARM,
		eEditPartsCategory.LEG,
		eEditPartsCategory.FOOT,
		eEditPartsCategory.ACCE_LEG,
		eEditPartsCategory.ACCE_LEG,
		eEditPartsCategory.SKIN,
		eEditPartsCategory.DRARIREN,
	};
	
	#region アニメデータ
	//技系コモンアニメ
	private static string[] m_CommonAnimName = {
		"fallloop_L",			// ダウン
		"fallrev",				// ダウン復帰
		"grap",					// 掴み
		"graploop_L",			// 掴み
		"pinfall",				// 返し技(失敗時)
		"stand_L",				// 立ち
		"win_L",				// 勝利状態
		"lose_L",				// 敗北状態
		"noskill",				// 技なし
		"vs_L",					// VS
		"powerup",				// パワーアップ
		"touch",				// タッチ1回目
		"touch2",				// タッチ2回目
		"touchcut",				// カット
		"touchcut2",			// カット2回目
		"menu_stand_L",			// メニューの立ち
	};
	
	//タグの有無
	private static bool[] m_CommonAnimTag = {
		false,					// ダウン
		false,					// ダウン復帰
		false,					// 掴み
		false,					// 掴み
		false,					// 返し技(失敗時)
		false,					// 立ち
		false,					// 勝利状態
		false,					// 敗北状態
		false,					// 技なし
		false,					// VS
		false,					// パワーアップ
		false,					// タッチ1回目
		false,					// タッチ2回目
		true,					// カット
		true,					// カット2回目
		false,					// メニューの立ち
	};
	
	//ガシャコモンアニメ
	private static string[] m_GachaAnimName = {
		"gacha00",				// デイリーガチャ
		"gacha10",				// スキルガチャ    Lv1
		"gacha11",				// スキルガチャ    Lv2
		"gacha12",				// スキルガチャ    Lv3
		"gacha13",				// スキルガチャ    Lv4
		"gacha14",				// スキルガチャ    Lv5
		"gacha16",				// コスチュームガチャ(オリジナル)
		"gacha17",				// コスチュームガチャ(ショップ)
		"gacha15",				// コスチュームガチャ(プレイヤー)
		"gacha20",				// レスラー台詞
		"gacha30",				// レスラーパフォーマンス
		"gacha18",				// 通常ガチャイベント演出1
		"gacha19",				// 通常ガチャイベント演出2
		"gacha19",				// ガチャイベント演出はgacha19と同じもの
		"gacha17",				// ガチャイベント演出はgacha17と同じもの
		"gacha17",				// ガチャイベント演出はgacha17と同じもの
		"gacha13",				// 試合後ガチャ画面用
		"gacha13",				// 試合後ガチャ画面用
	};
	
	// トレーニングアニメ
	private static string[] m_TrainingAnimName = {
		"tra_01",				// スクワット
		"tra_02",				// 腕立て
		"tra_03",				// 受身受身
		"tra_04",				// ロープせんし歩き成功
		"tra_05",				// ロープせんし歩き失敗
		"tra_04_F",				// ロープせんし歩きスペシャル用
	};

	#region{ファイル名組み立て用
	// パスデータ
	private static	string[]	m_WrestlerAnimPathTable = 
	{
		WRESTLER_COMMON_ANIMATION_PATH,		// 技系コモンアニメ
		WRESTLER_SKILL_ANIMATION_PATH,		// 技のアニメーション
		WRESTLER_GIVEUP_ANIMATION_PATH,		// ギブアップ
		WRESTLER_ESCAPE_ANIMATION_PATH,		// 逃げ
		WRESTLER_PERF_ANIMATION_PATH,		// パフォーマンス
		WRESTLER_GACHA_ANIMATION_PATH,		// ガチャ演出
		WRESTLER_TRAINING_ANIMATION_PATH,	// トレーニング
	};
	
	// カメラパスデータ
	private static	string[]	m_CameraAnimPathTable = 
	{
		string.Empty,						// 技系コモンアニメ			※カメラのコモンは無し
		CAMERA_SKILL_ANIMATION_PATH,		// 技アニメーション
		CAMERA_GIVEUP_ANIMATION_PATH,		// ギブアップ
		CAMERA_ESCAPE_ANIMATION_PATH,		// 逃げ
		CAMERA_PERF_ANIMATION_PATH,			// パフォーマンス
		CAMERA_GACHA_ANIMATION_PATH,		// ガチャ演出
		CAMERA_TRAINING_ANIMATION_PATH,		// トレーニング
	};
	
	// エフェクトアニメパスデータ
	private static	string[]	m_EffectAnimDataPathTable = 
	{
		EFFECT_COMMON_ANIMATION_PATH,		// 技系コモンアニメ
		EFFECT_SKILL_ANIMATION_PATH,		// 技アニメーション
		EFFECT_GIVEUP_ANIMATION_PATH,		// ギブアップ
		EFFECT_ESCAPE_ANIMATION_PATH,		// 逃げ
		EFFECT_PERF_ANIMATION_PATH,			// パフォーマンス
		EFFECT_GACHA_ANIMATION_PATH,		// ガチャ演出
		EFFECT_TRAINING_ANIMATION_PATH,		// トレーニング
	};
	
	// 表情・手の動きパスデータ
	private static	string[]	m_FaceHandAnimDataPathTable = 
	{
		FACE_HAND_COMMON_ANIMATION_PATH,	// 技系コモンアニメ
		FACE_HAND_SKILL_ANIMATION_PATH,		// 技アニメーション
		FACE_HAND_GIVEUP_ANIMATION_PATH,	// ギブアップ
		FACE_HAND_ESCAPE_ANIMATION_PATH,	// 逃げ
		FACE_HAND_PERF_ANIMATION_PATH,		// パフォーマンス
		FACE_HAND_GACHA_ANIMATION_PATH,		// ガチャ演出
		FACE_HAND_TRAINING_ANIMATION_PATH,	// トレーニング
	};
		
	//プレフィックスデータ
	private static	string[]	m_WrestlerAnimPrefixTable = 
	{
		"",
		ANIM_SKILL,							// 技アニメーション	
		ANIM_GIVEUP,						// ギブアップ
		ANIM_ESCAPE,						// 逃げ
		ANIM_PERFORMANCE,					// パフォーマンス
		ANIM_GACHA,							// ガチャ演出
		ANIM_TRAINING,						// トレーニング
	};

	//サフィックスデータ
	private static	string[]	m_WrestlerAnimSuffixTable =
	{
		ANIM_NAME_ATK,						// 攻撃
		ANIM_NAME_DEF,						// 防衛
		ANIM_NAME_SUP,						// サポーター時
		ANIM_NAME_VIC,						// 勝敗アニメ
	};
	
	// エフェクトデータ
	private static	string[]	m_EffectDataName =
	{
		"effects/eff_000/eff_000_root",
		"effects/eff_001/eff_001_root",
		"effects/eff_002/eff_002_root",
		"effects/eff_003/eff_003_root",
		"effects/eff_004/eff_004_root",
		"effects/eff_005/eff_005_root",
		"effects/eff_006/eff_006_root",
		"effects/eff_007/eff_007_root",
		"effects/eff_008/eff_008_root",
		"effects/eff_009/eff_009_root",
		"effects/eff_010/eff_010_root",
		"effects/eff_011/eff_011_root",
		"effects/eff_012/eff_012_root",
		"effects/eff_009/eff_009_root",
		"effects/eff_010/eff_010_root",
		"effects/eff_011/eff_011_root",
		"effects/eff_012/eff_012_root",
		"effects/eff_995/tube_straight_cam",
		"effects/eff_996/tube_straight_cam",
		"effects/eff_997/tube_straight_cam",
		"effects/eff_998/tube_straight_cam",
		"effects/eff_994/sphere",
	};
	
	// 必殺技エフェクトデータ
	private static	string[]	m_SuperEffectDataName =
	{
		"effects/s_eff/Effect_Fire",
		"effects/s_eff/EffectSkillAura",
	};
	#endregion

	#region 勝敗(ガチャ演出)以外のアニメーションの情報
	
	
	// レスラーアニメ
	public enum eWrestlerType {
		STRONG,				// ストロング
		SUBMISSION,			// サブミッション
		STRIKE,				// ストライク
		POWER,				// パワー
		
		MAX,
	};
	
	/// <summary>
	/// The int value of each member indexes the wrestler, camera, effect and face-hand path tables
	/// and the prefix table, which all list their entries in this order. A member cannot be
	/// reordered or inserted without editing every one of those tables.
	/// </summary>
	public enum eAnimationType {
		COMMON,				// 技系コモン
		SKILL,				// 技アニメーション
		GIVEUP,				// ギブアップ
		ESCAPE,				// 逃げ
		PERFORMANCE,		// パフォーマンス
		GACHA,				// ガチャ演出
		TRAINING,			// トレーニング
	}
	
	public enum eSkillAnim {
		NULL = -1,
	};
	
	public enum eSkillAnimOption {
		/// <summary>
		/// These are bit flags, so options combine with | and are tested with &amp;. NULL (-1) has
		/// every bit set, so testing any flag against NULL with &amp; finds it present.
		/// </summary>
		ROPE		= (1 << 0),	// ロープ流用有り
		ROPE_LOOP	= (1 << 1),	// ロープ流用ループ有り
		ROPE_ESCAPE	= (1 << 2),	// ロープ流用ループ脱出有り
		ROPE_GIVEUP = (1 << 3),	// ロープ流用ループギブアップ有り
		
		NULL = -1,
	};
	
	public enum eCommonAnim {
		/// <summary>
		/// Members match m_CommonAnimName and m_CommonAnimTag position by position, and MAX equals
		/// their length of 16.
		/// </summary>
		FALL_LOOP,			// ダウンループ
		FALL_REV,			// ダウン復帰
		GRAP,				// 掴み
		GRAP_LOOP,			// 掴みループ
		PIN_FALL,			// 掴み失敗
		STAND_LOOP,			// 立ちループ
		WIN_LOOP,			// 勝敗アニメ(勝利)
		LOSE_LOOP,			// 勝敗アニメ(敗北)
		NO_SKILL,			// 技なし
		VS,					// VSアニメ
		POWER_UP,			// パワーアップ
		TOUCH,				// タッチ
		TOUCH_DAMAGE,		// タッチダメージ
		TOUCH_CUT,			// タッチカット
		TOUCH_DAMAGE_CUT,	// タッチカットダメージ
		MENU_STAND_LOOP,	// メニュー画面立ち
		
		MAX,
		NULL = -1,
	};
	
	//パフォーマンステーブルは次項の実態がそのまま配列のindexに使われるので、
	//数値の途中を飛ばしたり、変更しないように注意してください。
	public enum ePerformanceAnim {				//名前決定後
		/// <summary>
		/// PERFORMANCE_001 has the value 0, so PERFORMANCE_n has the value n - 1, and MAX is 150.
		/// </summary>
		PERFORMANCE_001,
		PERFORMANCE_002,
		PERFORMANCE_003,
		PERFORMANCE_004,
		PERFORMANCE_005,
		PERFORMANCE_006,
		PERFORMANCE_007,
		PERFORMANCE_008,
		PERFORMANCE_009,
		PERFORMANCE_010,
		PERFORMANCE_011,
		PERFORMANCE_012,
		PERFORMANCE_013,
		PERFORMANCE_014,
		PERFORMANCE_015,
		PERFORMANCE_016,
		PERFORMANCE_017,
		PERFORMANCE_018,
		PERFORMANCE_019,
		PERFORMANCE_020,
		PERFORMANCE_021,
		PERFORMANCE_022,
		PERFORMANCE_023,
		PERFORMANCE_024,
		PERFORMANCE_025,
		PERFORMANCE_026,
		PERFORMANCE_027,
		PERFORMANCE_028,
		PERFORMANCE_029,
		PERFORMANCE_030,
		PERFORMANCE_031,
		PERFORMANCE_032,
		PERFORMANCE_033,
		PERFORMANCE_034,
		PERFORMANCE_035,
		PERFORMANCE_036,
		PERFORMANCE_037,
		PERFORMANCE_038,
		PERFORMANCE_039,
		PERFORMANCE_040,
		PERFORMANCE_041,
		PERFORMANCE_042,
		PERFORMANCE_043,
		PERFORMANCE_044,
		PERFORMANCE_045,
		PERFORMANCE_046,
		PERFORMANCE_047,
		PERFORMANCE_048,
		PERFORMANCE_049,
		PERFORMANCE_050,
		PERFORMANCE_051,
		PERFORMANCE_052,
		PERFORMANCE_053,
		PERFORMANCE_054,
		PERFORMANCE_055,
		PERFORMANCE_056,
		PERFORMANCE_057,
		PERFORMANCE_058,
		PERFORMANCE_059,
		PERFORMANCE_060,
		PERFORMANCE_061,
		PERFORMANCE_062,
		PERFORMANCE_063,
		PERFORMANCE_064,
		PERFORMANCE_065,
		PERFORMANCE_066,
		PERFORMANCE_067,
		PERFORMANCE_068,
		PERFORMANCE_069,
		PERFORMANCE_070,
		PERFORMANCE_071,
		PERFORMANCE_072,
		PERFORMANCE_073,
		PERFORMANCE_074,
		PERFORMANCE_075,
		PERFORMANCE_076,
		PERFORMANCE_077,
		PERFORMANCE_078,
		PERFORMANCE_079,
		PERFORMANCE_080,
		PERFORMANCE_081,
		PERFORMANCE_082,
		PERFORMANCE_083,
		PERFORMANCE_084,
		PERFORMANCE_085,
		PERFORMANCE_086,
		PERFORMANCE_087,
		PERFORMANCE_088,
		PERFORMANCE_089,
		PERFORMANCE_090,
		PERFORMANCE_091,
		PERFORMANCE_092,
		PERFORMANCE_093,
		PERFORMANCE_094,
		PERFORMANCE_095,
		PERFORMANCE_096,
		PERFORMANCE_097,
		PERFORMANCE_098,
		PERFORMANCE_099,
		PERFORMANCE_100,
		
		PERFORMANCE_101,
		PERFORMANCE_102,
		PERFORMANCE_103,
		PERFORMANCE_104,
		PERFORMANCE_105,
		PERFORMANCE_106,
		PERFORMANCE_107,
		PERFORMANCE_108,
		PERFORMANCE_109,
		PERFORMANCE_110,
		PERFORMANCE_111,
		PERFORMANCE_112,
		PERFORMANCE_113,
		PERFORMANCE_114,
		PERFORMANCE_115,
		PERFORMANCE_116,
		PERFORMANCE_117,
		PERFORMANCE_118,
		PERFORMANCE_119,
		PERFORMANCE_120,
		PERFORMANCE_121,
		PERFORMANCE_122,
		PERFORMANCE_123,
		PERFORMANCE_124,
		PERFORMANCE_125,
		PERFORMANCE_126,
		PERFORMANCE_127,
		PERFORMANCE_128,
		PERFORMANCE_129,
		PERFORMANCE_130,
		PERFORMANCE_131,
		PERFORMANCE_132,
		PERFORMANCE_133,
		PERFORMANCE_134,
		PERFORMANCE_135,
		PERFORMANCE_136,
		PERFORMANCE_137,
		PERFORMANCE_138,
		PERFORMANCE_139,
		PERFORMANCE_140,
		PERFORMANCE_141,
		PERFORMANCE_142,
		PERFORMANCE_143,
		PERFORMANCE_144,
		PERFORMANCE_145,
		PERFORMANCE_146,
		PERFORMANCE_147,
		PERFORMANCE_148,
		PERFORMANCE_149,
		PERFORMANCE_150,
		
		MAX,
		NULL = -1,
	};
	
	// ガチャ演出スクリプトテーブル
	public enum eGachaAnim {
		/// <summary>
		/// Values 0 to 17 index m_GachaAnimName, which has 18 entries, one for each member before
		/// MAX.
		/// </summary>
		GACHA_DAILY,				// デイリーガチャ
		GACHA_SKILL_LV1,			// スキルガチャ    Lv1
		GACHA_SKILL_LV2,			// スキルガチャ    Lv2
		GACHA_SKILL_LV3,			// スキルガチャ    Lv3
		GACHA_SKILL_LV4,			// スキルガチャ    Lv4
		GACHA_SKILL_LV5,			// スキルガチャ    Lv5
		GACHA_COSTUME_ORIGINAL,		// コスチュームガチャ(コスチュームオリジナル)
		GACHA_COSTUME_NJWP_GOODS,	// コスチュームガチャ(コスチュームショップ)
		GACHA_COSTUME_NJWP_PLAYER,	// コスチュームガチャ(コスチュームプレイヤー)
		GACHA_VOICE,				// レスラー台詞
		GACHA_PERFORMANCE,			// レスラーパフォーマンス
		GACHA_EVENT,				// 通常ガチャイベント演出
		
		// ここから下は、サーバーから受け取った？抽選残数で使用するアニメ
		GACHA_CONTINUE_1,			// 1回(継続した時の2回目以降)
		GACHA_CONTINUE_10,			// 10回(継続した時の2回目以降)
		GACHA_SKILL_1,				// スキルガチャ(1回)
		GACHA_SKILL_10,				// スキルガチャ(10回)
		GACHA_PICKUP_1,				// コスプレセットガチャ(1回)
		GACHA_PICKUP_5,				// コスプレセットガチャ(5回)
		
		MAX,
		NULL = -1,

		// アニメーションの無いガチャシーン(ループ対象外なので MAX の後ろ)
		GET_RB10 = MAX + 1,			// 10連獲得
		/// <summary>
		/// GET_RB10 is MAX + 1, which is 19, so this member and those after it run from 20 to 25,
		/// all beyond the 18-entry name table.
		/// </summary>
		CHANGE_RB10,				// 10連入れ替え
		REPEAT_GACHA_CLICK,			// リピートガチャ クリック
		REPEAT_GACHA_START,			// リピートガチャ 開始
		REPEAT_GACHA_FADEOUT,		// リピートガチャ フェードアウト
		REPEAT_GACHA_END,			// リピートガチャ 終了
		COMPLETE_GACHA_TITLE,		// コンプリートタイトル

		/// <summary>
		/// These two aliases take the values 7 and 8 of the members they name, so they select the
		/// same name-table entries.
		/// </summary>
		GACHA_COSTUME_DORRATEC_GOODS = GACHA_COSTUME_NJWP_GOODS,	// Gacha のアニメ表での呼び名
		GACHA_COSTUME_DORRATEC_PLAYER = GACHA_COSTUME_NJWP_PLAYER,
	};
	
	// トレーニングスクリプトテーブル
	public enum eTrainingAnim {
		/// <summary>
		/// Values index m_TrainingAnimName, which has six entries, one for each value from 0 to
		/// SPECIAL_MAX - 1. TRAINING_ROPE_WALK_FAILED shares the value 5 with MAX, and SPECIAL_MAX
		/// is 6.
		/// </summary>
		TRAINING_SQUAT,				// スクワット
		TRAINING_PUSH_UP,			// 腕立て
		TRAINING_BREAK_FALL,		// 受身受身
		TRAINING_ROPE_WALK,			// ロープせんし歩き
		TRAINING_BODY_SLUM,			// ボディスラム

		MAX,
		TRAINING_ROPE_WALK_FAILED = MAX,	// ロープせんし歩きの失敗したやつ

		SPECIAL_MAX,
		NULL = -1,
	};

#endregion
	#endregion //<--------アニメーションデータ用モード--------<

	
	//------------------------------------------------------end


	
	//-----------------------------------------------------<試合基礎要素--------------------------------------------------------------
	// 1フレームの時間
	public const float ONE_FRAME_TIME = 1.0f / 30.0f;
	
	// 数値上限
	public const int TEAM_WRESTLER_MAX = 2;				// チームのレスラー数

	//タッグマッチ仕様
	public const int SLOT_MAX 		   = 3;
	
	public const int SKILL_RANGE_MAX   = 5;
	public const int TWO_PLATOONS_SKILL_RANGE_MAX	= 2;
	public const int MIN_TWO_PLATOONS_MISTAKE_PROB	= 3;
	public const int SKILL_RANGE_REVERSE = 99;
	
	/// <summary>
	/// This float is the denominator of the guts-bonus rate in the damage methods, so a condAttack
	/// of 100 doubles damage at that step.
	/// </summary>
	public const float SKILL_DISCIPLINE_MAX = 100.0f;
	/// <summary>
	/// This is the exclusive upper bound of every Random.Range roll in this class, so the rolls run
	/// from 0 to 99 and the weight tables are read as percentages.
	/// </summary>
	public const int SKILL_DISCIPLINE_LEVEL_MAX = 100;
	
	public const int SKILL_INDEX_NULL				= -1;
	/// <summary>
	/// The tag slot numbers come after the normal slots: 10 to 12 equal ESCAPE, TWO_PLATOONS and
	/// GIVEUP in eSelectSkillIndex, and 13 equals that enum's MAX.
	/// </summary>
	public const int SKILL_TAG_SLOT_INDEX			= 10;
	public const int SKILL_TAG_TOUCH_SLOT			= 10;
	public const int SKILL_TAG_TWO_PLATOONS_SLOT		= 11;
	public const int SKILL_TAG_INTRUSION_SLOT		= 12;
	public const int SKILL_CHANGE_TAG_MENU			= 13;
	public const int SKILL_CHANGE_ATTACK_MENU		= 14;
	public const int COMMON_CUT_SKILL_ID			= 417;
	
	public const int ESCAPE_MAX						= 5;
	public const int SKILL_COUNT_MAX				= 99;
	public const int INIT_DECK_NUM					= 5;
	public const int DECK_MAX						= 10;
	public const int DAMAGE_MAX						= 99999;
	/// <summary>
	/// GOLD_MAX also serves as the default MaxStamina for every online slot in Set_OnlineBattle.
	/// </summary>
	public const int GOLD_MAX						= 9999;
	public const int MONEY_MAX						= 999999999;
	public const int CONSUME_ITEM_MAX				= 99;
	public const int DRARIREN_RETRY_MAX					= 51;
	
	/// <summary>
	/// STAGE_MAX and TAG_STAGE_MAX bound the Stage1 to StageN keys read by the boss setters, so
	/// only rows 0 to 4 of those tables come from the JSON.
	/// </summary>
	public const int STAGE_MAX						= 5;
	public const int FREE_STAGE_START_ID			= 6;
	public const int FREE_STAGE_END_ID				= 11;
	public const int NORMAL_STAGE_LAST_ID			= 5;
	public const int TAG_STAGE_MAX					= 5;
	public const int TAG_FREE_STAGE_START_ID		= 6;
	public const int TAG_FREE_STAGE_END_ID			= 6;
	public const int TAG_NORMAL_STAGE_LAST_ID		= 5;
	public const int TAG_TRAINING_STAGE_ID			= 1;
	
	public const int PLAY_BATTLE_POINT				= 1;
	public const int STAGE_CLEAR_UP_STAMINA			= 300;
	public const int MAX_PARTS_DAMAGE				= 250;
	public const int TAG_EFFECT_HAVE_MAX			= 5;
	public const int TAG_ECECUTE_BALANCE_POINT		= 10;
	
	public const int LEVEL_UP_SKILL_DAMAGE			= 3;
	public const int TAG_LEVEL_UP_STAMINA			= 30;
	public const int TAG_BONUS_STAMINA				= 10;
	public const float TAG_BONUS_SKILL_DAMAGE		= 0.5f;
	public const int TAG_BONUS_TWO_PLATOONS_DAMAGE	= 3;
	public const int TAG_LEVEL_UP_GUTS				= 1;
	public const int TAG_BONUS_GUTS					= 1;
	public const int TAG_LEVEL_UP_LASTING			= 3;
	public const int TAG_BONUS_LASTING				= 1;
	public const int TAG_LEVEL_UP_GET_BONUS_ASSIGN_POINT	= 3;
	
	public const int MAX_FIGHTING_SPIRIT			= 10;
	public const float MAX_GUTS						= 999.0f;
	public const float MAX_STAMINA					= 4000.0f;
	public const int MAX_LASTING					= 250;
	public const float MAX_GUTS_VALUE				= 200.0f;
	/// <summary>
	/// This value also fixes the length of the array returned by GetRandomTagEfffect.
	/// </summary>
	public const int MAX_FALL_REVERSE_COUNT			= 5;
	
	/// <summary>
	/// With a bonds maximum of 5, the highest column that GetRandomTagEfffect reads is 2 + 5 = 7,
	/// the last of its eight.
	/// </summary>
	public const int MAX_BONDS_POINT				= 5;
	public const int INIT_BONDS_POINT				= 2;
	public const int TAG_TOUCH_USE_BONDS			= 2;
	public const int TAG_TWO_PLATOONS_USE_BONDS		= 5;
	public const int TAG_INTRUSION_USE_BONDS		= 3;
	public const int TAG_TOUCH_CUT_USE_BONDS		= 3;
	
	// サーバー側ID
	public const int SERVER_GACHA_FREE_ID					= 1;
	public const int SERVER_GACHA_FREE_SPECIAL_ID			= 2;
	public const int SERVER_GACHA_TUTORIAL_ID				= 12;
	public const int SERVER_GACHA_TUTORIAL_INJURY_ID		= 13;
	public const int SERVER_CONSUME_STAMINA_DRINK_1_ID		= 1;
	public const int SERVER_CONSUME_STAMINA_DRINK_2_ID		= 2;
	public const int SERVER_CONSUME_MASSAGE_1_ID			= 6;
	public const int SERVER_CONSUME_MASSAGE_2_ID			= 7;
	public const int SERVER_CONSUME_MASSAGE_3_ID			= 8;
	public const int SERVER_CONSUME_MASSAGE_4_ID			= 9;
	public const int SERVER_CONSUME_REHABILITATION_1_ID		= 10;
	public const int SERVER_CONSUME_REHABILITATION_2_ID		= 11;
	public const int SERVER_CONSUME_REHABILITATION_3_ID		= 12;
	public const int SERVER_CONSUME_DUMBBEL_ID				= 16;
	public const int SERVER_CONSUME_TICKET_SKILL_1_ID		= 89;
	public const int SERVER_CONSUME_TICKET_SKILL_LV_1_ID	= 82;
	public const int SERVER_CONSUME_EVENT_DRINK_1_ID		= 130;
	public const int SERVER_CONSUME_EVENT_DRINK_2_ID		= 131;
	public const int SERVER_CONSUME_PARTNER_CHARGE_ID		= 151;
	public const int SERVER_EDIT_PAINT_EMPTY_ID				= 131;
	public const int SERVER_EDIT_HIGE_EMPTY_ID				= 142;
	public const int SERVER_EDIT_MASK_EMPTY_ID				= 233;
	public const int SERVER_EDIT_HEAD_ACCESARY_EMPTY_ID		= 243;
	public const int SERVER_EDIT_HAND_ACCESARY_EMPTY_ID		= 313;
	public const int SERVER_EDIT_ELBOW_ACCESARY_EMPTY_ID	= 318;
	public const int SERVER_EDIT_ARM_ACCESARY_EMPTY_ID		= 506;
	public const int SERVER_EDIT_KNEE_ACCESARY_EMPTY_ID		= 395;
	public const int SERVER_EDIT_TANKTOP_ID					= 260;
	public const int SERVER_EDIT_KNEE_SUPPORTER_ID			= 397;
	public const int SERVER_SKILL_GERMAN_SUPLEX_ID			= 28;
	public const int SERVER_SKILL_INIT_TWO_PLATOONS_ID		= 423;
	public const int SERVER_TUTORIAL_ENEMY_ID				= 900;
	public const int SERVER_EXTRA_REWARD_ENEMY_ID			= 901;
	public const int SERVER_TUTORIAL_ENEMY_TEAM_ID			= 300;
	
	public const int SPECIAL_SKILL_START_COUNT		= 3;
	
	
	// 戦闘パラメータのテキスト
	public static string	m_BattleParam_Text;
	
	//要素管理
	public static int[]		m_DestroyInjury_HighLevel_Ratio;
	/// <summary>
	/// Set_DestroyInjury gives these arrays four elements each and overlays the DestroyInjury lists
	/// onto them.
	/// </summary>
	public static int[]		m_DestroyInjury_Level_Low;
	public static int[]		m_DestroyInjury_Level_Middle;
	public static int[]		m_DestroyInjury_Level_High;
	
	/// <summary>
	/// This is only the starting value; Set_DestroyInjury resets it to false and then sets it from
	/// Disp_BackButton.
	/// </summary>
	public static bool		m_Display_BackButton	= false;		// temp
	
	// 返し技の成功率変化
	public static int		m_ReverseCriticalRatio_Normal 			= 5;	// 返し技Normalの成功率変化 
	/// <summary>
	/// Both ratios are reset to 5 and 20 by Set_DestroyInjury before any Reverse_CriticalParam
	/// values are applied.
	/// </summary>
	public static int		m_ReverseCriticalRatio_Auto 			= 20;	// 返し技Autoの成功率変化 
	public static int[]		m_ReverseCriticalRatio_SkillTable;				// 成功率変化技番号の管理テーブル
	
	
	/// <summary>
	/// Set_DestroyInjury also resets these two to 20 and 10 before reading AutoReverse_Param.
	/// </summary>
	public static int		m_AutoReverseAppear_Ratio 				= 20;	// オート返し技抜け発生率 
	public static int		m_AutoReverseAppearStamina_Ratio 		= 10;	// 切り返し技抜け発生率
	
	
	/// <summary>
	/// 技の鍛練度の成長
	/// </summary>
	public static int		m_SkillDisciplineUp_Num					= 3;
	/// <summary>
	/// 鍛練度上昇判定ライン
	/// </summary>
	public static int		m_SkillDisciplineTraining_Min			= 300;
	/// <summary>
	/// 鍛練度上昇率設定テーブル
	/// </summary>
	public static int[,]	m_SkillDisciplineTraining_MinAddTable	= null;
	/// <summary>
	/// Row count of the minimum-add table, kept beside it so that the draw loop runs zero times
	/// when the table is null.
	/// </summary>
	public static int		m_SkillDisciplineTraining_MinAddTableNum= 0;
	/// <summary>
	/// Holds one trainer's discipline-bonus tables. Each table has rows of [weight, bonus] and a
	/// row count beside it, and the TwoPlatoons table is the one filled from the JUMP attribute
	/// list.
	/// </summary>
	public	class	TrainingBonusAdd {
		public	int		m_TrainerID;
		public	int[,]	m_StrikeTable;
		public	int		m_StrikeTableNum;
		public	int[,]	m_ChokeTable;
		public	int		m_ChokeTableNum;
		public	int[,]	m_FlipTable;
		public	int		m_FlipTableNum;
		public	int[,]	m_TwoPlatoonsTable;
		public	int		m_TwoPlatoonsTableNum;
	}
	/// <summary>
	/// Filled by Set_SkillDiscipline from Training_AddTable, with the count kept beside it. The
	/// lookup matches entries by m_TrainerID, not by position.
	/// </summary>
	public static TrainingBonusAdd[]	m_SkillDisciplineTraining_AddTable	= null;
	public static int		m_SkillDisciplineTraining_AddTableNum			= 0;
	/// <summary>
	/// 連続成功の演出を出すタイミング
	/// </summary>
	public static int		m_SkillDisciplineTraining_Denom			= 400;
	/// <summary>
	/// GAME内での回数
	/// </summary>
	public static int		m_SkillDisciplineTraining_NJGGameNum	= 10;
	/// <summary>
	/// 期間限定鍛練度アップ設定
	/// </summary>
	public static float		m_SkillDisciplineTraining_LimitedPlayerBonusRate = 1.0f;
	/// <summary>
	/// These rates are returned by Get_Training_LimitedUp inside the window, for non-players here
	/// and for players in the field above. Both default to 1.0, so an unloaded setting changes
	/// nothing.
	/// </summary>
	public static float		m_SkillDisciplineTraining_LimitedSpecialRate = 1.0f;
	public static int[]		m_SkillDisciplineTraining_LimitedSkillIDTable = null;
	/// <summary>
	/// Row count of the limited skill id list; it is 0 when the list is empty, and the lookup loop
	/// runs that many times.
	/// </summary>
	public static int		m_SkillDisciplineTraining_LimitedSkillIDTableNum = 0;
	/// <summary>
	/// Bounds of the limited-time window, set by Set_SkillDiscipline from StartDate and EndDate.
	/// </summary>
	public static System.DateTime m_SkillDisciplineTraining_LimitedStartTime;
	public static System.DateTime m_SkillDisciplineTraining_LimitedEndTime;
	
	
	/// <summary>
	/// 合体技
	/// </summary>
	public static int[,]		m_TwoPlatoonsSkill_MistakeTable				= null;
	/// <summary>
	/// Row count of the mistake table, and the loop bound of Get_TwoPlatoonsSkill_MistakeProb.
	/// </summary>
	public static int			m_TwoPlatoonsSkill_MistakeTableNum			= 0;
	
	
	/// <summary>
	/// オンライン対戦の時のパラメータ
	/// </summary>
	// ラウンド数ごとの対戦相手検索時間・無い場合の対処・出現率［１０〜１００の値］・レスラー使用可能数
	// 通常版
	public static float[]		m_OnlineBattle_WaitMinSec;
	/// <summary>
	/// Indexed by eSeriesCategory value, with six slots after Set_OnlineBattle runs.
	/// </summary>
	public static bool[]		m_OnlineBattle_UseComStage;
	public static int[]			m_OnlineBattle_AppearProb;
	public static int[]			m_OnlineBattle_WrestlerNum;
	public static int[]			m_OnlineBattle_MaxSkillLevel;
	public static int[]			m_OnlineBattle_MaxStamina;
	public static int[]			m_OnlineBattle_MaxLevel;
	public static int[]			m_OnlineBattle_MaxGuts;
	// タッグ
	public static float[]		m_TagOnlineBattle_WaitMinSec;
	/// <summary>
	/// The tag-online arrays have three slots each after Set_OnlineBattle runs.
	/// </summary>
	public static bool[]		m_TagOnlineBattle_UseComStage;
	public static int[]			m_TagOnlineBattle_AppearProb;
	public static int[]			m_TagOnlineBattle_WrestlerNum;
	public static int[]			m_TagOnlineBattle_MaxSkillLevel;
	public static int[]			m_TagOnlineBattle_MaxStamina;
	public static int[]			m_TagOnlineBattle_MaxLevel;
	public static int[]			m_TagOnlineBattle_MaxGuts;
	
	/// <summary>
	/// One time range from m_StartTime up to but not including m_EndTime, with its experience rate,
	/// compared with the hour passed to GetTimeBonusExp.
	/// </summary>
	private class TimeBonus
	{
		public int m_StartTime;
		public int m_EndTime;
		public float m_ExpRate;
	};
	private static TimeBonus[] m_TimeBonus;

	/// <summary>
	/// One inclusive range of level difference, with the rate and texture id returned by the
	/// challenge-bonus getters.
	/// </summary>
	private class ChallengeBonus
	{
		public int m_TextureID;
		public int m_MinDifLevel;
		public int m_MaxDifLevel;
		public float m_ExpRate;
	};
	private static ChallengeBonus[] m_ChallengeBonus;

	
	
	// ボスとの対戦の時、追加する条件
	// ボスの条件はインターバルJsonで変更するので、ここは追加するもの揃え
	public static int[,]		m_BossBattle_Condition_Type					= null;
	/// <summary>
	/// Indexed as [stage row, condition index], where row i comes from the JSON key Stage(i + 1).
	/// </summary>
	public static int[,]		m_BossBattle_Condition_Value				= null;
	public static int[,]		m_BossBattle_Condition_Param				= null;
	public static int[,]		m_TagBossBattle_Condition_Type				= null;
	public static int[,]		m_TagBossBattle_Condition_Value				= null;
	/// <summary>
	/// Up and Max feed Get_TagBossBattle_Condition: Up is added once for each loop after the first,
	/// and Max caps the result.
	/// </summary>
	public static int[,]		m_TagBossBattle_Condition_Up				= null;
	public static int[,]		m_TagBossBattle_Condition_Max				= null;
	public	static	int[]		m_TagBossBattle_StageEnableSkillPower		= null;
	
	// エクストラステージのレベル計算用
	public static int			m_ExtraBattle_AjustmentLevel			= 0;
	/// <summary>
	/// Set_EnemyLevel_ExtraStage sets these to 2, 3, 5 and -1 before reading the ExtraBattle keys.
	/// </summary>
	public static int			m_ExtraBattle_AdditionPower				= 0;
	public static int			m_ExtraBattle_AdditionStamina			= 0;
	public static int			m_ExtraBattle_MissionNumber				= 0;
	// ボスのステージの二週目移行レベル
	public static int[,]		m_BossBattle_LevelGain					= null;
	/// <summary>
	/// Set_EnemyLevel_ExtraStage creates the default arrays, and JSON gain lists overwrite them
	/// from index 0.
	/// </summary>
	public static int[]			m_BossBattle_PowerGain					= null;
	public static int[]			m_BossBattle_StaminaGain				= null;
	public static int			m_BossBattle_LoopCount					= 0;
	public static int[,]		m_TagBossBattle_LevelGain				= null;
	public static int[]			m_TagBossBattle_PowerGain				= null;
	public static int[]			m_TagBossBattle_StaminaGain				= null;
	public static int			m_TagBossBattle_LoopCount				= 0;
	public static int[]			m_EllaLioStage_LevelUpPower			= null;
	public static int[]			m_EllaLioStage_LevelUpStamina			= null;

	// 特別対戦ボス.ボス能力
	public static int			m_RaidBoss_LevelUpPower					= 0;
	/// <summary>
	/// Set_EnemyLevel_ExtraStage sets the raid-boss values to 10, 10, 0.01, 10 and false on each
	/// call, and then applies any RaidBoss keys present.
	/// </summary>
	public static int			m_RaidBoss_LevelUpStamina				= 0;
	public static float			m_RaidBoss_LevelUpAddSkillCount			= 0;
	public static int			m_RaidBoss_LevelUpMaxAddSkillCount		= 0;
	public static bool			m_RaidBoss_LevelUpForceLevel0			= false;
	
	/// <summary>
	/// Defaults to 10 in Set_EnemyLevel_ExtraStage and is replaced only when both BattleCount and
	/// PowerDown exist.
	/// </summary>
	public static int			m_RaidBoss_BattleCountPowerDown			= 0;
	
	
	/// <summary>
	/// Ｔａｇが表示されないように指示を出している場合
	/// 「TagOnlineBattle」でのみ使用し、それ以外では使わないので注意。
	/// </summary>
	public static bool		m_Disable_Tag			= false;

	/// <summary>
	/// もメインメニュー側でのパフォーマンスを禁止
	/// </summary>
	public static bool		m_Disable_MainMenuPerformance			= false;

	/// <summary>
	/// EllaLioStageが出現しないように指示を出している場合
	/// </summary>
	public static bool		m_Disable_EllaLioStage					= false;
	
	/// <summary>
	/// 必殺技を全員必殺技Lvとして使用する
	/// </summary>
	public static bool		m_SuperAttackAll						= false;
	
	//-----------------------------------------------------<試合中御氏説----------------------------------------------------
	
	public enum eMemberType{
		/// <summary>
		/// FIRST equals MAIN, and SECOND and SUB equal PARTNER, so a switch over these values sees
		/// only two distinct cases.
		/// </summary>
		MAIN,		// メインレスラー
		PARTNER,	// パートナー
		
		MAX,
		NULL = -1,

		// 別名(先発・後発 / 控え)
		FIRST	= MAIN,
		SECOND	= PARTNER,
		SUB		= PARTNER,
	}

	public enum eCharaType{
		PLAYER,		// プレイヤー
		ENEMY,		// 敵
		
		MAX,
		NULL = -1,
	}
	
	// 試合モード
	public enum eFightMode
	{
		/// <summary>
		/// NORMAL and STORY share the values of DAILY (0) and REGULAR (1), so one switch cannot
		/// list both a member and its alias.
		/// </summary>
		DAILY,							// デイリー試合
		REGULAR,						// レギュラー試合
		EXTRA,							// エクストラ試合
		SPECIAL,						// 特別対戦
		BOSS,							// ボス戦
		ONLINE,							// オンラインバトル
		ONLINE_FREE,					// オンラインフリーマッチ
		DAILY_CHAMPION_SHIP,			// デイリー防衛戦
		DAILY_CHAMPION_MATCH,			// デイリー挑戦戦
		ELLALIO_STAGE_UNDERCARD,		// EllaLioStageアンダーカード
		ELLALIO_STAGE_BOSS,			// EllaLioStageボス
		TAG_DAILY,						// タッグ・デイリー
		TAG_REGULAR,					// タッグ・ステージ
		TAG_BOSS,						// タッグ・ボスバトル
		TAG_ONLINE,						// タッグ・オンラインバトル
		
		MAX,
		NON = -1,

		NORMAL = DAILY,					// 通常(デイリー)試合の別名
		STORY = REGULAR,				// ストーリー(ステージ)試合の別名
	}
	
	// 負傷カテゴリ
	public enum eHurtCategory {
		/// <summary>
		/// Values start at 1 and are used directly as GetHurtPowerRate indexes; GetDamage treats 1
		/// or less as uninjured.
		/// </summary>
		HURT_NULL		= 1,		// 負傷なし
		HURT_SMALL		= 2,		// 負傷小
		HURT_MIDDLE		= 3,		// 負傷中
		HURT_LARGE		= 4,		// 負傷大
		
		MAX,
	}
	
	// 得られた空きパーツデータをチェックする為の定義
	public enum eAcceParts {
		ACCE_HEAD = 0,
		ACCE_HIGE,
		ACCE_ARM,
		ACCE_FOOT,
	
		MAX
	}
	
	// エフェクトアニメ用のデータ種別
	public enum eEffectAnimType {
		SE,			// SE
		EFFECT_ON,	// エフェクト作成
		EFFECT_OFF,	// エフェクト削除
		DAMAGE,		// ダメージ
		INJURY,		// 負傷
		ITEM_ON,	// アイテム作成
		ITEM_OFF,	// アイテム削除
		VOICE,		// ボイス
		DUMMY,		// ダミー
	};

	public enum eSlotType {
		SLOT_1 = 0,					// 技スロット１
		SLOT_2,						// 技スロット２
		SLOT_3,						// 技スロット３
		SLOT_NO_SKILL,				// 技無し
		SLOT_REVERSE,				// 返し技
	}
	
	public enum eAction{										//試合中の各レスラーの動きの指針
		/// <summary>
		/// ATTACK through VICTIM (0 to 3) index m_WrestlerAnimSuffixTable. YOUNG is MAX + 1, which
		/// is 5, and has no suffix entry.
		/// </summary>
		ATTACK	= 0,											//攻撃動作	
		DEFENSE,												//防御動作
		SUPORT,													//タッグマッチ用　サポーター動作	
		VICTIM,													//返し技用　被害者動作
		
		MAX,
		NULL = -1,

		YOUNG = MAX + 1,										//ガチャ演出用　若手(アニメ名の接尾辞テーブル外、試合中は使わない)
	}
	
	//負け
	public enum eFallType {
		/// <summary>
		/// COMMON, DOWN, NONE and NULL all equal CLUTCH (0), so comparing a value against any of
		/// them tests the same thing.
		/// </summary>
		CLUTCH = 0,													//クラッチ(技の耐久力)負け		デフォルト
		PINFALL,													//ピンフォール負け
		GIVEUP,														//ギブアップ負け

		// 別名: クラッチ技はループ・脱出アニメを持たず、共通のダウン(ピンフォール)演出を使う
		COMMON	= CLUTCH,											//共通技でのフォール
		DOWN	= CLUTCH,											//ダウンのみ
		NONE	= CLUTCH,											//技固有のフォールなし
		NULL	= CLUTCH,
	}
	
	//ステージ演出種類
	public enum eSyncType {
		SLOT,														//スロット
		ICON_BATTLE_END,											//アイコン表示
		GIVEUP,														//ギブアップ
		POPULAR,													//人気度
		TIMEOUT,													//時間切れ
		SELECT_TAG_ORDER,											//タッグ時、入場順選択
		TAG_TOUCH_TELOP_END,										//タッグ時、タッチのテロップ表示終了
		START_LOAD_SYNC,											//試合本編ロード
	}
	
	// 技属性
	public enum eAttackAttribute {
		/// <summary>
		/// Values 0 to 3 select the style-table column and the AttackBonusTable list, and NON is
		/// -1.
		/// </summary>
		STRIKE = 0,		// 打撃
		CHOKE,			// 締め
		FLIP,			// 投げ
		JUMP,			// 飛び
		
		MAX,
		NON = -1,
	}
	
	// チャンピオンベルト
	public enum eChampionBelt {
		JR_HEAVY_WEIGHT = 0,
		NEVER,
		ITCL,
		HEAVY_WEIGHT,
		YAROUZE_OPEN_WEIGHT,
		DAILY_CHAMPION,
		YAROUZE_TAG_OPEN_WEIGHT,
		
		MAX,
	}
	
	// エディットパーツカテゴリ
	public enum eEditPartsCategory {
		/// <summary>
		/// The values start at 1, so index 0 of PartsCategoryToPartsType holds the placeholder
		/// eEditPartsType.MAX, and every category maps by its own value; for example, ACCE_LEG (11)
		/// maps to KNEE. MAX is 16.
		/// </summary>
		HAIR = 1,
		HEAD,
		PAINT,
		HIGE,
		MASK,
		ACCE_HEAD,
		BUST,
		ARM,
		LEG,
		FOOT,
		ACCE_LEG,
		SKIN,
		DRARIREN,
		ELBOW,
		ACCE_ARM,
		
		MAX,

		NUM = MAX,						// カテゴリ数(添字 0 は未使用)
		/// <summary>
		/// These aliases share values with HAIR (1), ACCE_HEAD (6) and ACCE_ARM (15).
		/// </summary>
		CIRCUS_HAT = HAIR,				// アイコンを並べ直す最初のカテゴリ
		BELT = ACCE_HEAD,				// 頭アクセサリ(空きは SERVER_EDIT_HEAD_ACCESARY_EMPTY_ID)
		PACK = ACCE_ARM,				// 腕アクセサリ(空きは SERVER_EDIT_ARM_ACCESARY_EMPTY_ID)
	}
	
	// エディットパーツ種別
	public enum eEditPartsType {
		/// <summary>
		/// Values 0 to 16 index PartsTypeToPartsCategory, which has 17 entries. That map is many to
		/// one: ACCE_HIGE goes to HIGE, and both KNEE and ACCE_FOOT go to ACCE_LEG, so converting a
		/// type to a category and back does not always return the same type. TIGHTS shares MAX (17)
		/// and has no entry in that map.
		/// </summary>
		HAIR = 0,
		HEAD,
		MASK,
		HIGE,
		PAINT,
		ACCE_HEAD,
		ACCE_HIGE,
		BUST,
		ARM,
		ELBOW,
		ACCE_ARM,
		LEG,
		FOOT,
		KNEE,
		ACCE_FOOT,
		SKIN,
		DRARIREN,
		
		MAX,

		TIGHTS = MAX,					// タイツ(セット衣装): ボーナスは他の部位の代わりにこれだけ
		NUM,							// タイツを含めた部位数
	}
	
	// エフェクトデータ番号
	public enum eEffectDataNum {
		/// <summary>
		/// EFF_000 to EFF_016 are 0 to 16. NORMAL_MAX is 17, so EFF_995 to EFF_998 are 17 to 20 and
		/// index the tube_straight_cam entries of m_EffectDataName. MAX is 21, and the sphere entry
		/// at 21 has no member.
		/// </summary>
		EFF_000 = 0,
		EFF_001,
		EFF_002,
		EFF_003,
		EFF_004,
		EFF_005,
		EFF_006,
		EFF_007,
		EFF_008,
		EFF_009,
		EFF_010,
		EFF_011,
		EFF_012,
		EFF_013,
		EFF_014,
		EFF_015,
		EFF_016,
		
		NORMAL_MAX,
		EFF_995 = NORMAL_MAX,
		EFF_996,
		EFF_997,
		EFF_998,
		
		MAX,
		NULL = -1,
	}
	
	// 表情・手アニメ種別
	public enum eFaceHandAnimType {
		FACE = 0,
		HAND,
	}
	
	// 部位の状態
	public enum ePartsCond {
		COND_00 = 0,
		COND_01,
		COND_02,
		COND_03,
		COND_04,
		COND_05,
		COND_06,
		COND_07,
		COND_08,
		COND_09,
		
		MAX,
	}
	
	// ダメージ部位
	public enum ePartsDamage {
		NECK = 0,
		ARM,
		LEG,
		WAIST,
		
		MAX,
	}
	
	// パーツノード
	public enum ePartsNode {
		HAIR = 0,
		HEAD,
		BUST,
		LEG,
		HAIR_2,
		
		MAX,
	}
	
	// シリーズ種別
	public enum eSeriesCategory {
		/// <summary>
		/// NON through UNLIMITED_ONLINE (0 to 5) are the slots read by Set_OnlineBattle, and
		/// VITALITY_ONLINE is 6.
		/// </summary>
		NON = 0,
		WRESTLER_POINT,
		REGULATION,
		RAID,
		ROB_STAR,
		UNLIMITED_ONLINE,
		VITALITY_ONLINE,
		
		MAX,
	}
	
	// 肌テクスチャ種別
	public enum eSkinTextureType {
		NORMAL = 0,
		FATTY,
		HUNKY,
	}
	
	// スターボーナス
	public enum eStarBonus {
		/// <summary>
		/// Several names share values: NON and STEP_UP are 0, and START_NORMAL and UP_PLAYER_ATTACK
		/// are 1. Each later block repeats the normal list at an offset of 20, so UP_PLAYER_ATTACK
		/// is 1, UP_PLAYER_ATTACK_1 is 21 and UP_PLAYER_ATTACK_2 is 41. LAST_NORMAL_NUM is 18, and
		/// LAST_NORMAL is 17, the same as DUMMY.
		/// </summary>
		NON = 0,
		STEP_UP = 0,
		START_NORMAL = 1,
		UP_PLAYER_ATTACK = 1,
		DOWN_ENEMY_ATTACK,
		DOWN_ENEMY_STAMINA,
		DOWN_ENEMY_GUTS,
		DISABLE_ENEMY_REVERSE,
		DISABLE_ENEMY_SPECIAL,
		UP_NEXT_GET_STAR,
		GET_STAR,
		RECOVER_FIGHTING_SPIRIT,
		UP_PLAYER_BONDS,
		DOWN_ENEMY_BONDS,
		UP_PLAYER_TWO_PLATOONS,
		DOWN_ENEMY_TWO_PLATOONS,
		UP_PLAYER_ATTACK_TAG,
		DOWN_ENEMY_ATTACK_TAG,
		UP_RECOVER_STAMINA,
		DUMMY,
		LAST_NORMAL_NUM,
		LAST_NORMAL = LAST_NORMAL_NUM - 1,
		
		START_STEP_UP_1 = 21,
		UP_PLAYER_ATTACK_1 = 21,
		DOWN_ENEMY_ATTACK_1,
		DOWN_ENEMY_STAMINA_1,
		DOWN_ENEMY_GUTS_1,
		DISABLE_ENEMY_REVERSE_1,
		DISABLE_ENEMY_SPECIAL_1,
		UP_NEXT_GET_STAR_1,
		GET_STAR_1,
		RECOVER_FIGHTING_SPIRIT_1,
		UP_PLAYER_BONDS_1,
		DOWN_ENEMY_BONDS_1,
		UP_PLAYER_TWO_PLATOONS_1,
		DOWN_ENEMY_TWO_PLATOONS_1,
		UP_PLAYER_ATTACK_TAG_1,
		DOWN_ENEMY_ATTACK_TAG_1,
		UP_RECOVER_STAMINA_1,
		DUMMY_1,
		
		START_STEP_UP_2 = 41,
		UP_PLAYER_ATTACK_2 = 41,
		DOWN_ENEMY_ATTACK_2,
		DOWN_ENEMY_STAMINA_2,
		DOWN_ENEMY_GUTS_2,
		DISABLE_ENEMY_REVERSE_2,
		DISABLE_ENEMY_SPECIAL_2,
		UP_NEXT_GET_STAR_2,
		GET_STAR_2,
		RECOVER_FIGHTING_SPIRIT_2,
		UP_PLAYER_BONDS_2,
		DOWN_ENEMY_BONDS_2,
		UP_PLAYER_TWO_PLATOONS_2,
		DOWN_ENEMY_TWO_PLATOONS_2,
		UP_PLAYER_ATTACK_TAG_2,
		DOWN_ENEMY_ATTACK_TAG_2,
		UP_RECOVER_STAMINA_2,
		DUMMY_2,
		
		MAX = 51,
	}
	
	// タッグ効果
	public enum eTagEffect {
		/// <summary>
		/// Member values are the row numbers of the table in GetRandomTagEfffect. NON is row 0,
		/// which is never drawn, and is also the padding value in its result.
		/// </summary>
		NON = 0,
		USE_TOUCH_CUT_1,
		
		MAX,
	}
	
	// タッグステージ条件
	public enum eTagStageCond {
		NON = 0,
		PARTNER_WRESTLER_POINT,
		
		MAX,
	}

	//-----------------------------------------------------<試合中のスロット・対戦種別>----------------------------------------------------

	// 試合中の技選択スロット番号(SkillIcon / WrestlerController / Battle が共通で使う)
	public enum eSelectSkillIndex {
		/// <summary>
		/// The normal slots are 0 to 4, and the tag actions jump to 10 to 12, matching
		/// SKILL_TAG_TOUCH_SLOT, SKILL_TAG_TWO_PLATOONS_SLOT and SKILL_TAG_INTRUSION_SLOT. MAX
		/// follows GIVEUP as 13.
		/// </summary>
		SLOT_1 = 0,					// 技スロット１
		SLOT_2,						// 技スロット２
		SLOT_3,						// 技スロット３
		NO_SKILL,					// 技無し(掴み)
		REVERSE,					// 返し技

		ESCAPE = 10,				// タッチ(逃げる)
		TWO_PLATOONS = 11,			// ２人掛け
		GIVEUP = 12,				// カット

		MAX,
	}

	// 攻撃スロット種別(eSelectSkillIndex と同じ番号)
	public enum eBattleAttackSkillSlotType {
		/// <summary>
		/// The numbers match eSelectSkillIndex one for one, so a value of one enum can be cast to
		/// the other.
		/// </summary>
		SLOT_1 = 0,
		SLOT_2,
		SLOT_3,
		NO_SKILL,
		REVERSE,

		TOUCH = 10,					// タッチ
		PINCH_CHANGE = 11,			// ２人掛け(ピンチチェンジ)
		CUT = 12,					// カット
	}

	// 技アイコンのスロット(通常技３つ)
	public enum ePlayerSkillSlot {
		/// <summary>
		/// MAX_SLOT is 3, the number of slots from SLOT_1 to SLOT_3 in the enums above.
		/// </summary>
		START_SLOT = 0,
		MAX_SLOT = 3,
	}

	// リング上の位置(Battle の m_Wrestler 添字)
	public enum ePosition {
		/// <summary>
		/// Values 0 to 3 give the player pair first and then the opponent pair; MAX is 4.
		/// </summary>
		HERO = 0,					// プレイヤー(先発)
		SUB_HERO,					// プレイヤー(控え)
		ENEMY,						// 相手(先発)
		SUB_ENEMY,					// 相手(控え)

		MAX,
	}

	// 試合形式(UserData.NetworkMatch_Mode の値)
	public enum eNetworkMatchMode {
		SOLO = 0,					// シングル
		PAIR_MIX = 1,				// タッグ

		MAX,
	}

	// 大会形式(UserData.NetworkRegulation_Mode の値)
	public enum eNetworkRegulationMode {
		NORMAL = 0,					// 通常
		REGULATION = 1,				// 大会
		SERIES = 2,					// シリーズ
		SPECIAL = 3,				// スペシャルマッチ
		RAID = 4,					// レイド(トライアルバトル)
		G1 = 5,						// G1
		STAR = 6,					// スター

		MAX,
	}

	// オンラインの脱出結果(EscapeRequest の値)
	public enum eNetworkEscape {
		WIN = 0,					// 脱出成功
		LOSE = 1,					// 脱出失敗
		GIVEUP = 2,					// タッグカット

		MAX,
	}

	// アイテムボーナス種別(UserData.ItemBonusType の値)
	public enum eItemBonusType {
		NONE = 0,
		EXP,						// 獲得得点アップ
		MONEY,						// 獲得ゲームマネーアップ

		MAX,
	}

	// 技の範囲(レベル)
	public enum eSkillRange {
		/// <summary>
		/// LV5 is 5, the same as SKILL_RANGE_MAX, and MAX is 6.
		/// </summary>
		LV0 = 0,
		LV1,
		LV2,
		LV3,
		LV4,
		LV5,

		MAX,
	}

	// 部位(ePartsDamage と同じ並び)
	public enum ePartsId {
		NECK = 0,
		ARM,
		LEG,
		WAIST,

		MAX,
	}

	// 叫びボイス(１レスラー３本)
	public enum eCryVoice {
		/// <summary>
		/// Three members, matching CRY_VOICE_MAX.
		/// </summary>
		VOICE_1 = 0,
		VOICE_2,
		VOICE_3,

		MAX,
	}

	// エフェクトの付与先(m_EffectDataName の並びと同じ数)
	public enum eEffectAttachPoint {
		/// <summary>
		/// 22 is the number of entries in m_EffectDataName.
		/// </summary>
		MAX = 22,
	}

	// レスラーのアニメーションノード(ePartsNode と同じ添字)
	public enum eNodeListNum {
		/// <summary>
		/// The five members follow the order of ePartsNode, so a value of one can index lists built
		/// for the other.
		/// </summary>
		NODE_LIST_ALBACOAT = 0,		// 髪・コート(無いこともある)
		NODE_LIST_FACE,				// 頭
		NODE_LIST_BODY,				// 胴
		NODE_LIST_WAIST,			// 腰・脚
		NODE_LIST_BOOT,				// ブーツ(無いこともある)

		MAX,
	}

	// 技で使う小道具(演出データ ITEM_ON / ITEM_OFF の番号)
	public enum eUseItemType {
		TYPE_REDPIPEISU = 0,		// 赤パイプ椅子
		TYPE_HAND,					// 手
		TYPE_CHAIR,					// 椅子
		TYPE_FIGHT,					// 乱闘
		TYPE_GUITAR,				// ギター
		TYPE_GUITAR2,				// ギター２
		TYPE_HUMMER,				// ハンマー
		TYPE_SILVERPIPEISU,			// 銀パイプ椅子
		TYPE_KNEEPAD,				// ニーパッド
		TYPE_OPENPIPEISU,			// 開いたパイプ椅子

		MAX,
	}
	
}

//--------------------------------------------------------------------------------------------------------------------end
