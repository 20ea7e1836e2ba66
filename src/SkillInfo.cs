/*
 * Loads skill master data from JSON into a map keyed by skill id, then overlays per-user ownership
 * and enhancement data and builds filtered, sorted views for list screens. SetInfoData must run
 * first: it fills the map and the separately sorted two-platoon list, then sets the ready flag.
 * SetUserInfoData does nothing until that flag is set. Both ListSort overloads clear and refill
 * one shared list from the map, so GetListData, GetListDataMax and GetListDataDisplayMax reflect
 * the last sort that rebuilt it. The per-range owned and maxed counters are rebuilt on each
 * user-data load, and GetData and the helpers built on it throw for ids missing from the map.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using LitJson;

// わざ情報管理
public class SkillInfo : MonoSingleton<SkillInfo>
{
	// 各情報
	private Dictionary<int,SkillInfoData>	m_SkillInfoData;		// 情報本体
	/// <summary>
	/// Shared view list, cleared and refilled by every ListSort case, so an index taken from it is
	/// only meaningful until the next rebuild.
	/// </summary>
	private List<SkillInfoData>		m_SkillInfoDataList;		// 情報本体のリスト
	/// <summary>
	/// Filled only while SetInfoData parses the master data and sorted once there; ListSort never
	/// touches it.
	/// </summary>
	private List<SkillInfoData>		m_SkillInfoDataTwoPlatoonsList;		// 情報本体のリスト(2軍専用)
	/// <summary>
	/// Set true only as the last step of SetInfoData; it blocks a second master load and gates
	/// SetUserInfoData.
	/// </summary>
	private bool				m_InitFlag = false;

	// 見つけたスキル
    private int[]				m_HaveSkill;	// 見つけたスキル
    /// <summary>
    /// Both arrays hold five counts, slot n-1 for SkillRange n; the enhance array counts owned
    /// skills whose Discipline equals MaxEnhanceLevel, and SetUserInfoData replaces both arrays
    /// whole.
    /// </summary>
    private int[]				m_EnhanceSkill;	// レベルMAXのスキル

	#region Sort定義

    /// <summary>
    /// Each value picks one filter and comparer in ListSort; the overload taking level and wrestler
    /// has no case for ALL, LEVEL or JUMP and only logs a warning for them.
    /// </summary>
    public enum eSortType
    {
        ALL = 0,
        POWER,			// 攻撃力順
        LEVEL,			// 必殺技レベル
        AIUEO,			// 50音順
        STRIKE,			// 打撃系ソート用
        CHOKE,			// 関節技系ソート用
        FLIP,			// 投げ技系ソート用
        JUMP,			// 飛び技系ソート用
        POWER_STYLE,	// 攻撃力順（スタイル加味）
        REAL_POWER,		// 実攻撃力順
        REAL_POWER_STRIKE,// 実攻撃力順 打撃系
        REAL_POWER_CHOKE,// 実攻撃力順 関節技系
        REAL_POWER_FLIP,// 実攻撃力順 投げ技系
        REAL_POWER_JUMP,// 実攻撃力順 飛び技系
    }

    /// <summary>
    /// These comparers subtract int fields, so a negative result puts x first and lists come out in
    /// ascending order.
    /// </summary>
    static Comparison<SkillInfoData> s_CompareId = (x, y) =>
     {
		return x.SkillId - y.SkillId;
     };
    /// <summary>
    /// Orders by Damage and breaks ties on SkillId, so skills with equal damage keep a fixed
    /// relative order.
    /// </summary>
    static Comparison<SkillInfoData> s_ComparePower = (x, y) =>
     {
        if (x.Damage == y.Damage)
        {
            return x.SkillId - y.SkillId;
        }
        return x.Damage - y.Damage;
     };

    /// <summary>
    /// Orders by SkillRange, then Damage, with no id tie-break; List.Sort is not stable, so skills
    /// equal on both can come out in any order.
    /// </summary>
    static Comparison<SkillInfoData> s_CompareLevel = (x, y) =>
     {
        if (x.SkillRange == y.SkillRange)
        {
			return x.Damage - y.Damage;
		}
		return x.SkillRange - y.SkillRange;
     };
    /// <summary>
    /// Orders only by the sort_by value read from the master data.
    /// </summary>
    static Comparison<SkillInfoData> s_CompareSortBy = (x, y) =>
     {
        return x.SortBy - y.SortBy;
     };
    /// <summary>
    /// This comparer and the three after it are the same comparison on SkillRange alone; the
    /// attribute filtering happens in ListSort, not here.
    /// </summary>
    static Comparison<SkillInfoData> s_CompareStrike = (x, y) =>
     {
        return x.SkillRange - y.SkillRange;
     };
    static Comparison<SkillInfoData> s_CompareChoke = (x, y) =>
     {
        return x.SkillRange - y.SkillRange;
     };
    static Comparison<SkillInfoData> s_CompareFlip = (x, y) =>
     {
        return x.SkillRange - y.SkillRange;
     };
    static Comparison<SkillInfoData> s_CompareJump = (x, y) =>
     {
        return x.SkillRange - y.SkillRange;
     };
    static Comparison<SkillInfoData> s_ComparePowerStyle = (x, y) =>
    {
        // Damage is scaled by the rate for the current user's Style and the skill's attribute,
        // then truncated, e.g. Damage 100 at rate 1.5 gives 150; Style is read on every
        // comparison, so it must not change during a sort.
        float x_skilldeal = BattleConst.GetStyleSkillRate(UserData.instance.Style, (int)x.AttackAttribute);
        int x_sortdmg = (int)(x.Damage * x_skilldeal);
        float y_skilldeal = BattleConst.GetStyleSkillRate(UserData.instance.Style, (int)y.AttackAttribute);
        int y_sortdmg = (int)(y.Damage * y_skilldeal);

        if (x_sortdmg == y_sortdmg)
        {
            return x.SkillId - y.SkillId;
        }
        return x_sortdmg - y_sortdmg;
    };
    /// <summary>
    /// Orders by RealPower, ties by SkillId.
    /// </summary>
    static Comparison<SkillInfoData> s_CompareRealPower = (x, y) =>
	 {
        if (x.RealPower == y.RealPower)
        {
            return x.SkillId - y.SkillId;
        }
        return x.RealPower - y.RealPower;
	 };
    /// <summary>
    /// This and the three following comparers are the same: RealPower, then Damage, then SkillId.
    /// </summary>
    static Comparison<SkillInfoData> s_CompareRealPowerStrike = (x, y) =>
     {
        if (x.RealPower == y.RealPower)
        {
            if (x.Damage == y.Damage)
            {
    			return x.SkillId - y.SkillId;
			}
			return x.Damage - y.Damage;
		}
        return x.RealPower - y.RealPower;
     };
    static Comparison<SkillInfoData> s_CompareRealPowerChoke = (x, y) =>
     {
        if (x.RealPower == y.RealPower)
        {
            if (x.Damage == y.Damage)
            {
    			return x.SkillId - y.SkillId;
			}
			return x.Damage - y.Damage;
		}
        return x.RealPower - y.RealPower;
     };
    static Comparison<SkillInfoData> s_CompareRealPowerFlip = (x, y) =>
     {
        if (x.RealPower == y.RealPower)
        {
            if (x.Damage == y.Damage)
            {
    			return x.SkillId - y.SkillId;
			}
			return x.Damage - y.Damage;
		}
        return x.RealPower - y.RealPower;
     };
    static Comparison<SkillInfoData> s_CompareRealPowerJump = (x, y) =>
     {
        if (x.RealPower == y.RealPower)
        {
            if (x.Damage == y.Damage)
            {
    			return x.SkillId - y.SkillId;
			}
			return x.Damage - y.Damage;
		}
        return x.RealPower - y.RealPower;
     };

    #endregion

    /// <summary>
    /// Resets every list and counter; the map stays null until SetInfoData builds it, and the
    /// counters have one slot per SkillRange 1 to 5.
    /// </summary>
    public override void Init()
	{
		this.m_SkillInfoData = null;
		this.m_SkillInfoDataList = new List<SkillInfoData>();
		this.m_SkillInfoDataTwoPlatoonsList = new List<SkillInfoData>();
		this.m_InitFlag = false;
		this.m_HaveSkill = new int[5];
		this.m_EnhanceSkill = new int[5];
	}

	// 情報データセット
	public void SetInfoData( string text )
	{
		// A second call returns at once, so master data cannot be reloaded without Init clearing
		// the flag.
		if ( this.m_InitFlag )
		{
			// すでに初期化済み
			return;
		}

		// Expects a root object with a "Technic" array; every field cast below assumes its key
		// exists with the matching JSON type.
		JsonData jsonObj = JsonMapper.ToObject( text );
		int _num = jsonObj["Technic"].Count;

		// Only a capacity hint; the map is keyed by skill id, not by array position.
		this.m_SkillInfoData = new Dictionary<int, SkillInfoData>( _num );

		for( int _i=0;_i<_num;_i++ )
		{
			SkillInfoData _infoData = new SkillInfoData();
            // The id is read separately to serve as the map key; the same value is stored in
            // SkillId below.
            int _skillId = (int)jsonObj["Technic"][_i]["id"];
			string _tempAttackAttribute = (string)jsonObj["Technic"][_i]["attack_attribute"];
			string _tempFallType = (string)jsonObj["Technic"][_i]["fall_type"];
			string _tempAttackerDamagedParts = (string)jsonObj["Technic"][_i]["damage_part_when_attacked"];

			// Index is the position in the JSON array, which differs from SkillId.
			_infoData.Index					= _i;
			_infoData.SkillName				= (string)jsonObj["Technic"][_i]["skill_name"];
			_infoData.SkillId				= (int)jsonObj["Technic"][_i]["id"];
			_infoData.RevSkillId			= (int)jsonObj["Technic"][_i]["reverse_skill"];
			_infoData.Damage				= (int)jsonObj["Technic"][_i]["damage"];
			_infoData.AddInjury				= (int)jsonObj["Technic"][_i]["add_injury"];
			_infoData.CutSkillId			= (int)jsonObj["Technic"][_i]["cut_skill"];
			_infoData.MisSkillId			= (int)jsonObj["Technic"][_i]["friendly_fire_skill"];
			_infoData.SkillRange			= (int)jsonObj["Technic"][_i]["skill_range"];
			_infoData.NeckDamage			= (int)jsonObj["Technic"][_i]["neck_damage"];
			_infoData.ArmDamage				= (int)jsonObj["Technic"][_i]["arm_damage"];
			_infoData.WaistDamage			= (int)jsonObj["Technic"][_i]["waist_damage"];
			_infoData.LegDamage				= (int)jsonObj["Technic"][_i]["leg_damage"];
			_infoData.Option				= (int)jsonObj["Technic"][_i]["option"];
			_infoData.DefaultCount			= (int)jsonObj["Technic"][_i]["attack_number"];
			_infoData.SkillComment			= (string)jsonObj["Technic"][_i]["description"];
			_infoData.SkillShortName		= (string)jsonObj["Technic"][_i]["short_name"];
			_infoData.DisplayFlag			= (bool)jsonObj["Technic"][_i]["is_condition_display"];
			_infoData.MinPartsDamageRate	= (int)jsonObj["Technic"][_i]["min_parts_damage_rate"];
			_infoData.TwoPlatoonsFlag		= (bool)jsonObj["Technic"][_i]["is_two_platoons"];
			_infoData.Wrestler4Flag			= (bool)jsonObj["Technic"][_i]["is_wrestler_4"];
			_infoData.MaxEnhanceLevel		= (int)jsonObj["Technic"][_i]["max_enhance_level"];
			_infoData.SalesType				= (int)jsonObj["Technic"][_i]["sales_type"];
			_infoData.SortBy				= (int)jsonObj["Technic"][_i]["sort_by"];
			_infoData.SalePrice				= (int)jsonObj["Technic"][_i]["sale_price"];
			_infoData.IsSale				= (bool)jsonObj["Technic"][_i]["is_sale"];


			// An attack_attribute string matching none of the four leaves AttackAttribute at
			// whatever default SkillInfoData gives it.
			if (_tempAttackAttribute == "打撃")		_infoData.AttackAttribute = BattleConst.eAttackAttribute.STRIKE;
			else if (_tempAttackAttribute == "関節")	_infoData.AttackAttribute = BattleConst.eAttackAttribute.CHOKE;
			else if (_tempAttackAttribute == "投げ")	_infoData.AttackAttribute = BattleConst.eAttackAttribute.FLIP;
			else if (_tempAttackAttribute == "飛び")	_infoData.AttackAttribute = BattleConst.eAttackAttribute.JUMP;

			// Likewise an unmatched fall_type leaves FallType unset here.
			if (_tempFallType == "体固め")				_infoData.FallType = BattleConst.eFallType.CLUTCH;
			else if (_tempFallType == "ｷﾞﾌﾞUP")			_infoData.FallType = BattleConst.eFallType.GIVEUP;
			else if (_tempFallType == "ﾌｫｰﾙ")				_infoData.FallType = BattleConst.eFallType.PINFALL;

			// Unlike the two mappings above, an unmatched damaged-part string falls back to MAX.
			if (_tempAttackerDamagedParts == "首")		_infoData.AttackerDamagedParts = BattleConst.ePartsDamage.NECK;
			else if (_tempAttackerDamagedParts == "腕")	_infoData.AttackerDamagedParts = BattleConst.ePartsDamage.ARM;
			else if (_tempAttackerDamagedParts == "足")	_infoData.AttackerDamagedParts = BattleConst.ePartsDamage.LEG;
			else if (_tempAttackerDamagedParts == "腰")	_infoData.AttackerDamagedParts = BattleConst.ePartsDamage.WAIST;
			else _infoData.AttackerDamagedParts = BattleConst.ePartsDamage.MAX;

			int WrestlerNum = 0;
			// wrestler_sort is optional; both a missing key and a JSON null give a count of 0.
			if( MenuCommon.IsJsonDataContainsKey( jsonObj["Technic"][_i], "wrestler_sort" ) && jsonObj["Technic"][_i]["wrestler_sort"] != null )
			{
				 WrestlerNum = (int)jsonObj["Technic"][_i]["wrestler_sort"].Count;
			}
			// An empty array is treated like a missing one: WrestlerSortNum 0 and WrestlerSort
			// null.
			if( WrestlerNum >= 1 )
			{
				_infoData.WrestlerSortNum = WrestlerNum;
				_infoData.WrestlerSort = new int[ WrestlerNum ];

				for( int i=0;i<WrestlerNum;i++ )
				{
					_infoData.WrestlerSort[ i ]	= (int)jsonObj["Technic"][_i]["wrestler_sort"][ i ];
				}
			}
			else
			{
				_infoData.WrestlerSortNum = 0;
				_infoData.WrestlerSort = null;
			}

			// ユーザーデータは初期化
			_infoData.HaveFlag				= false;
			// User fields start cleared here; SetUserInfoData later sets them only for skills
			// listed in the user payload.
			_infoData.NewFlag					= false;
			_infoData.BaseAddCount			= 0;
			_infoData.AddCount				= 0;
			_infoData.Discipline				= 0;
			_infoData.DisciplinePoint		= 0.0f;
			// RealPower starts equal to Damage, and this is the value the REAL_POWER comparers
			// order by.
			_infoData.RealPower				= _infoData.Damage;

			// 2軍専用技はジャンプ技にする
			if( _infoData.TwoPlatoonsFlag )
			{
				// Overrides the attribute parsed from attack_attribute, so two-platoon skills
				// appear in JUMP and REAL_POWER_JUMP lists; they also stay in the map and the main
				// list.
				_infoData.AttackAttribute = BattleConst.eAttackAttribute.JUMP;
				m_SkillInfoDataTwoPlatoonsList.Add( _infoData );
			}


			// バトル情報のデータをセット
			this.m_SkillInfoData[_skillId] = _infoData;

			// 情報本体のリストをセット
			this.m_SkillInfoDataList.Add(_infoData);
		}

		// リストソート初期化
		this.ListSort(SkillInfo.eSortType.ALL);
		
		// ListSort(ALL) just above replaced the loop-built list with map values sorted by SkillId,
		// minus SkillRange 99 entries; the two-platoon list is then sorted ascending by Damage,
		// SkillRange, then SkillId.
		m_SkillInfoDataTwoPlatoonsList.Sort(
		(x, y) =>
		{

			if (x.Damage != y.Damage)
			{
				return x.Damage - y.Damage;
			}

			if (x.SkillRange != y.SkillRange)
			{
				return x.SkillRange - y.SkillRange;
			}

			return x.SkillId - y.SkillId;
		} );

		// Set only after every entry parsed, so a parse failure partway leaves the instance not
		// ready.
		this.m_InitFlag = true;
	}

	// ユーザーデータセット
	public void SetUserInfoData( string text )
	{
		// Ignored before the master load, since GetData needs the map that SetInfoData builds.
		if ( !this.m_InitFlag )
		{
			return;
		}

		JsonData jsonObj = JsonMapper.ToObject( text );
		// Each "UserTechnic" entry refers to a master skill by technic_id.
		int _num = jsonObj["UserTechnic"].Count;

		int[]	sTempHaveSkill;
		int[]	sTempEnhanceSkill;

		// Counts go into fresh arrays and are assigned only after the loop, so GetHaveSkill and
		// GetEnhanceSkill keep returning the previous counts if the loop fails partway.
		sTempHaveSkill		= new int[5];
		sTempEnhanceSkill	= new int[5];

		for( int _i=0;_i<_num;_i++ )
		{
            int _skillId			= (int)jsonObj["UserTechnic"][_i]["technic_id"];
            bool _isNew				= (bool)jsonObj["UserTechnic"][_i]["is_new"];
            int _BaseAddNumber		= (int)jsonObj["UserTechnic"][_i]["plus_attack_number"];
            int _AddNumber			= (int)jsonObj["UserTechnic"][_i]["value"];

			int _Discipline = 0;			//	レベル
			float _DisciplinePoint = 0.0f;	//	経験値

			// enhance_level is optional and defaults to 0.
			if( MenuCommon.IsJsonDataContainsKey( jsonObj["UserTechnic"][ _i ], "enhance_level" ) )
			{
				_Discipline = (int)jsonObj["UserTechnic"][_i]["enhance_level"];			//	レベル
			}

			if( MenuCommon.IsJsonDataContainsKey( jsonObj["UserTechnic"][ _i ], "enhance_exp" ) )
			{
				// enhance_exp can arrive as a JSON double or an integer; IsDouble picks the
				// matching cast, and the integer case is widened to float.
				if( jsonObj["UserTechnic"][ _i ][ "enhance_exp" ].IsDouble )
				{
					_DisciplinePoint = (float)((double)jsonObj["UserTechnic"][_i]["enhance_exp"]);	//	経験値
				}
				else
				{
					_DisciplinePoint = (int)jsonObj["UserTechnic"][_i]["enhance_exp"];	//	経験値
				}
			}
			
			// An unknown technic_id throws from GetData; skills absent from this payload keep
			// whatever user flags they had, since only the counters start fresh on each call.
			SkillInfoData _infoData = this.GetData( _skillId );
			

			// ユーザーデータをセット
            _infoData.HaveFlag		= true;
            _infoData.NewFlag		= _isNew;
            _infoData.BaseAddCount	= _BaseAddNumber;	
            _infoData.AddCount		= _AddNumber;
			_infoData.Discipline	= _Discipline;		
			_infoData.DisciplinePoint = _DisciplinePoint;
			
            // レンジ別に数えてくる
            switch (_infoData.SkillRange)
            {
                // SkillRange 1 to 5 map to slots 0 to 4, and any other range, 99 included, is not
                // counted; e.g. SkillRange 3 with Discipline 5 and MaxEnhanceLevel 5 adds one to
                // slot 2 of both arrays.
                case 1:
                    sTempHaveSkill[0]++;
					if( _infoData.Discipline == _infoData.MaxEnhanceLevel )
						sTempEnhanceSkill[0]++;
                    break;
                case 2:
                    sTempHaveSkill[1]++;
					if( _infoData.Discipline == _infoData.MaxEnhanceLevel )
						sTempEnhanceSkill[1]++;
                    break;
                case 3:
                    sTempHaveSkill[2]++;
					if( _infoData.Discipline == _infoData.MaxEnhanceLevel )
						sTempEnhanceSkill[2]++;
                    break;
                case 4:
                    sTempHaveSkill[3]++;
					if( _infoData.Discipline == _infoData.MaxEnhanceLevel )
						sTempEnhanceSkill[3]++;
                    break;
                case 5:
                    sTempHaveSkill[4]++;
					if( _infoData.Discipline == _infoData.MaxEnhanceLevel )
						sTempEnhanceSkill[4]++;
                    break;
            }
		}

		// Publishes the rebuilt counters in one step.
		this.m_HaveSkill = sTempHaveSkill;
		this.m_EnhanceSkill = sTempEnhanceSkill;
	}

	// データ取得
	public SkillInfoData GetData( int skillId )
	{
		// The dictionary indexer throws KeyNotFoundException for an unknown id, and the map is
		// null before SetInfoData.
		return this.m_SkillInfoData[skillId];
	}

	/// <summary>
	/// スキル名からスキルIDを取得する。
	/// </summary>
	/// <returns>The skill ID.</returns>
	/// <param name="skillName">Skill name.</param>
	public int GetSkillIdName( string skillName )
	{
		// Linear scan with exact, case-sensitive string equality; if two skills share a name, the
		// first one found in enumeration order wins.
		foreach( KeyValuePair<int, SkillInfoData> kvp in this.m_SkillInfoData )
		{
			if ( kvp.Value.SkillName == skillName )
			{
				return kvp.Key;
			}
		}

		// -1 signals that no skill has this name.
		return -1;
	}

	// データリスト取得
	public void ListSort( eSortType type, bool noHaveCut = false )
	{
		// Every case clears the shared list and refills it from the map; SkillRange 99 entries are
		// always skipped, and noHaveCut true keeps only skills with HaveFlag set.
		switch( type )
		{
			// 全て
		case SkillInfo.eSortType.ALL:
			this.m_SkillInfoDataList.Clear();

	        foreach( var kvp in this.m_SkillInfoData )
	        {
	        	var skillInfo = kvp.Value;
				if (skillInfo.SkillRange != 99)
				{
					if (noHaveCut && !skillInfo.HaveFlag)
					{
						continue;
					}

		        	m_SkillInfoDataList.Add(skillInfo);
				}
	        }
	        // ALL yields an id-ordered list; SetInfoData relies on this to build the initial list.
	        m_SkillInfoDataList.Sort(s_CompareId);

			break;
			// 強さ順
		case SkillInfo.eSortType.POWER:
			
			this.m_SkillInfoDataList.Clear();

	        foreach( var kvp in this.m_SkillInfoData )
	        {
	        	var skillInfo = kvp.Value;
				if (skillInfo.SkillRange != 99)
				{
					if (noHaveCut && !skillInfo.HaveFlag)
					{
						continue;
					}

		        	m_SkillInfoDataList.Add(skillInfo);
				}
	        }
	        m_SkillInfoDataList.Sort(s_ComparePower);

			break;
			// 必殺レベル順
		case SkillInfo.eSortType.LEVEL:
			
			this.m_SkillInfoDataList.Clear();

	        foreach( var kvp in this.m_SkillInfoData )
	        {
	        	var skillInfo = kvp.Value;
				if (skillInfo.SkillRange != 99)
				{
					if (noHaveCut && !skillInfo.HaveFlag)
					{
						continue;
					}

		        	m_SkillInfoDataList.Add(skillInfo);
				}
	        }
	        // Range first, then Damage within a range.
	        m_SkillInfoDataList.Sort(s_CompareLevel);
	        
			break;
			// 50音順
		case SkillInfo.eSortType.AIUEO:
			
			this.m_SkillInfoDataList.Clear();

	        foreach( var kvp in this.m_SkillInfoData )
	        {
	        	var skillInfo = kvp.Value;
				if (skillInfo.SkillRange != 99)
				{
					if (noHaveCut && !skillInfo.HaveFlag)
					{
						continue;
					}

		        	m_SkillInfoDataList.Add(skillInfo);
				}
	        }
	        m_SkillInfoDataList.Sort(s_CompareSortBy);
	        
			break;

			// 打撃技リスト
		case SkillInfo.eSortType.STRIKE:
			
			this.m_SkillInfoDataList.Clear();

	        foreach( var kvp in this.m_SkillInfoData )
	        {
	        	var skillInfo = kvp.Value;
				if (skillInfo.SkillRange != 99)
				{
					if (noHaveCut && !skillInfo.HaveFlag)
					{
						continue;
					}

        			// The attribute test runs after the ownership test, so the list holds only
        			// strike skills passing both.
        			if (skillInfo.AttackAttribute == BattleConst.eAttackAttribute.STRIKE)
        			{
	        			m_SkillInfoDataList.Add(skillInfo);
	        		}
				}
	        }
	        // Ordering is by SkillRange alone, so the order within one range is not fixed.
	        m_SkillInfoDataList.Sort(s_CompareStrike);

			break;
			
			// 関節技リスト
		case SkillInfo.eSortType.CHOKE:
			
			this.m_SkillInfoDataList.Clear();

	        foreach( var kvp in this.m_SkillInfoData )
	        {
	        	var skillInfo = kvp.Value;
				if (skillInfo.SkillRange != 99)
				{
					if (noHaveCut && !skillInfo.HaveFlag)
					{
						continue;
					}
					
	        		if (skillInfo.AttackAttribute == BattleConst.eAttackAttribute.CHOKE)
	        		{
		        		m_SkillInfoDataList.Add(skillInfo);
	        		}
				}
	        }
	        m_SkillInfoDataList.Sort(s_CompareChoke);

			break;

			// 投げ技リスト
		case SkillInfo.eSortType.FLIP:
			
			this.m_SkillInfoDataList.Clear();

	        foreach( var kvp in this.m_SkillInfoData )
	        {
	        	var skillInfo = kvp.Value;
				if (skillInfo.SkillRange != 99)
				{
					if (noHaveCut && !skillInfo.HaveFlag)
					{
						continue;
					}

	        		if (skillInfo.AttackAttribute == BattleConst.eAttackAttribute.FLIP)
	        		{
		        		m_SkillInfoDataList.Add(skillInfo);
	        		}
				}
	        }
	        m_SkillInfoDataList.Sort(s_CompareFlip);

			break;

			// 飛び技リスト
		case SkillInfo.eSortType.JUMP:
			
			this.m_SkillInfoDataList.Clear();

	        foreach( var kvp in this.m_SkillInfoData )
	        {
	        	var skillInfo = kvp.Value;
				if (skillInfo.SkillRange != 99)
				{
					if (noHaveCut && !skillInfo.HaveFlag)
					{
						continue;
					}

	        		if (skillInfo.AttackAttribute == BattleConst.eAttackAttribute.JUMP)
				   	{
						m_SkillInfoDataList.Add(skillInfo);
					}
				}
	        }
	        m_SkillInfoDataList.Sort(s_CompareJump);

			break;

			// 強さスタイル加味
		case SkillInfo.eSortType.POWER_STYLE:
			
			this.m_SkillInfoDataList.Clear();

	        foreach( var kvp in this.m_SkillInfoData )
	        {
	        	var skillInfo = kvp.Value;
				if (skillInfo.SkillRange != 99)
				{
					if (noHaveCut && !skillInfo.HaveFlag)
					{
						continue;
					}

		        	m_SkillInfoDataList.Add(skillInfo);
				}
	        }
	        // Same filtering as POWER, ordered by style-scaled damage for the current user's
	        // Style.
	        m_SkillInfoDataList.Sort(s_ComparePowerStyle);

			break;
		// 実攻撃力順
		case SkillInfo.eSortType.REAL_POWER:
			
			this.m_SkillInfoDataList.Clear();

	        foreach( var kvp in this.m_SkillInfoData )
	        {
	        	var skillInfo = kvp.Value;
				if (skillInfo.SkillRange != 99)
				{
					if (noHaveCut && !skillInfo.HaveFlag)
					{
						continue;
					}

		        	m_SkillInfoDataList.Add(skillInfo);
				}
	        }
	        m_SkillInfoDataList.Sort(s_CompareRealPower);

			break;

		case SkillInfo.eSortType.REAL_POWER_STRIKE:
			
			this.m_SkillInfoDataList.Clear();

	        foreach( var kvp in this.m_SkillInfoData )
	        {
	        	var skillInfo = kvp.Value;
				if (skillInfo.SkillRange != 99)
				{
					if (noHaveCut && !skillInfo.HaveFlag)
					{
						continue;
					}

        			if (skillInfo.AttackAttribute == BattleConst.eAttackAttribute.STRIKE)
        			{
	        			m_SkillInfoDataList.Add(skillInfo);
	        		}
				}
	        }
	        // Only strike skills, ordered by RealPower, then Damage, then SkillId.
	        m_SkillInfoDataList.Sort(s_CompareRealPowerStrike);

			break;

		case SkillInfo.eSortType.REAL_POWER_CHOKE:
			
			this.m_SkillInfoDataList.Clear();

	        foreach( var kvp in this.m_SkillInfoData )
	        {
	        	var skillInfo = kvp.Value;
				if (skillInfo.SkillRange != 99)
				{
					if (noHaveCut && !skillInfo.HaveFlag)
					{
						continue;
					}
					
	        		if (skillInfo.AttackAttribute == BattleConst.eAttackAttribute.CHOKE)
	        		{
		        		m_SkillInfoDataList.Add(skillInfo);
	        		}
				}
	        }
	        m_SkillInfoDataList.Sort(s_CompareRealPowerChoke);

			break;

		case SkillInfo.eSortType.REAL_POWER_FLIP:
			
			this.m_SkillInfoDataList.Clear();

	        foreach( var kvp in this.m_SkillInfoData )
	        {
	        	var skillInfo = kvp.Value;
				if (skillInfo.SkillRange != 99)
				{
					if (noHaveCut && !skillInfo.HaveFlag)
					{
						continue;
					}

	        		if (skillInfo.AttackAttribute == BattleConst.eAttackAttribute.FLIP)
	        		{
		        		m_SkillInfoDataList.Add(skillInfo);
	        		}
				}
	        }
	        m_SkillInfoDataList.Sort(s_CompareRealPowerFlip);

			break;

		case SkillInfo.eSortType.REAL_POWER_JUMP:
			
			this.m_SkillInfoDataList.Clear();

	        foreach( var kvp in this.m_SkillInfoData )
	        {
	        	var skillInfo = kvp.Value;
				if (skillInfo.SkillRange != 99)
				{
					if (noHaveCut && !skillInfo.HaveFlag)
					{
						continue;
					}

	        		if (skillInfo.AttackAttribute == BattleConst.eAttackAttribute.JUMP)
				   	{
						m_SkillInfoDataList.Add(skillInfo);
					}
				}
	        }
	        m_SkillInfoDataList.Sort(s_CompareRealPowerJump);

			break;
		}
	}

	/// <summary>
	/// 第3引数でプレイヤーゲームデータを参照します。
	/// </summary>
	/// <param name="type">Type.</param>
	/// <param name="level">Level.</param>
	/// <param name="wrestler">Wrestler.</param>
	/// <param name="noHaveCut">If set to <c>true</c> no have cut.</param>
	/// <param name="noEventCut">If set to <c>true</c> no event cut.</param>
	/// <param name="noTwoPlatoonsCut">If set to <c>true</c> no two platoons cut.</param>
	public void ListSort( eSortType type, int level, int wrestler, bool noHaveCut = false, bool noEventCut = false, bool noTwoPlatoonsCut = false, bool subRealPower = false  )
	{
		// Read once per call; when there is no regulation battle data, noEventCut true empties
		// every list built here.
		bool ExistEvent = (RegulationBattleInfo.instance.GetRegulationBattleDataNum() > 0);

		// Cases not listed fall to default, which logs and leaves the list as it was last built.
		switch( type )
		{
			// 強さ順
		case SkillInfo.eSortType.POWER:
			this.m_SkillInfoDataList.Clear();

	        foreach( var kvp in this.m_SkillInfoData )
	        {
	        	var skillInfo = kvp.Value;
				if (skillInfo.SkillRange != 99)
				{
					// A negative level turns off the range filter; e.g. level 2 keeps only
					// SkillRange 2 skills, level -1 keeps all ranges.
					if (0 <= level && level != skillInfo.SkillRange)
					{
						continue;
					}

					// IsWrestlerSort decides per skill whether it belongs to the given wrestler's
					// list.
					if( !skillInfo.IsWrestlerSort( wrestler ) )
					{
						continue;
					}

					if (noHaveCut && !skillInfo.HaveFlag)
					{
						continue;
					}

					// With noEventCut, a skill stays only if regulation data exists and
					// IsContainConditionSkill accepts its id.
					if (noEventCut && 
						( !ExistEvent || 
						  !RegulationBattleInfo.instance.IsContainConditionSkill( skillInfo.SkillId ) ))
					{
						continue;
					}

					// noTwoPlatoonsCut true keeps only two-platoon skills; false applies no test
					// on that flag.
					if (noTwoPlatoonsCut && !skillInfo.TwoPlatoonsFlag)
					{
						continue;
					}

		        	m_SkillInfoDataList.Add( skillInfo );
				}
	        }
	        m_SkillInfoDataList.Sort( s_ComparePower );

			break;

		case SkillInfo.eSortType.POWER_STYLE:
			
			this.m_SkillInfoDataList.Clear();

	        foreach( var kvp in this.m_SkillInfoData )
	        {
	        	var skillInfo = kvp.Value;
				if (skillInfo.SkillRange != 99)
				{
					if (0 <= level && level != skillInfo.SkillRange)
					{
						continue;
					}

					if( !skillInfo.IsWrestlerSort( wrestler ) )
					{
						continue;
					}

					if (noHaveCut && !skillInfo.HaveFlag)
					{
						continue;
					}

					if (noEventCut && 
						( !ExistEvent || 
						  !RegulationBattleInfo.instance.IsContainConditionSkill( skillInfo.SkillId ) ))
					{
						continue;
					}

					if (noTwoPlatoonsCut && !skillInfo.TwoPlatoonsFlag)
					{
						continue;
					}

	        		m_SkillInfoDataList.Add(skillInfo);
				}
	        }

	        m_SkillInfoDataList.Sort(s_ComparePowerStyle );

			break;
		// 実攻撃力順
		case SkillInfo.eSortType.REAL_POWER:
			
			this.m_SkillInfoDataList.Clear();

	        foreach( var kvp in this.m_SkillInfoData )
	        {
	        	var skillInfo = kvp.Value;
				if (skillInfo.SkillRange != 99)
				{
					if (0 <= level && level != skillInfo.SkillRange)
					{
						continue;
					}

					if( !skillInfo.IsWrestlerSort( wrestler ) )
					{
						continue;
					}

					if (noHaveCut && !skillInfo.HaveFlag)
					{
						continue;
					}

					if (noEventCut && 
						( !ExistEvent || 
						  !RegulationBattleInfo.instance.IsContainConditionSkill( skillInfo.SkillId ) ))
					{
						continue;
					}

					if (noTwoPlatoonsCut && !skillInfo.TwoPlatoonsFlag)
					{
						continue;
					}

		        	m_SkillInfoDataList.Add(skillInfo);
				}
	        }
	        m_SkillInfoDataList.Sort(s_CompareRealPower);

			break;

		case SkillInfo.eSortType.REAL_POWER_STRIKE:
			
			this.m_SkillInfoDataList.Clear();

	        foreach( var kvp in this.m_SkillInfoData )
	        {
	        	var skillInfo = kvp.Value;
				if (skillInfo.SkillRange != 99)
				{
					if (0 <= level && level != skillInfo.SkillRange)
					{
						continue;
					}

					// The attribute test comes right after the range test, so later, costlier
					// checks run only on strike skills.
					if (skillInfo.AttackAttribute != BattleConst.eAttackAttribute.STRIKE)
					{
						continue;
					}

					if( !skillInfo.IsWrestlerSort( wrestler ) )
					{
						continue;
					}

					if (noHaveCut && !skillInfo.HaveFlag)
					{
						continue;
					}

					if (noEventCut && 
						( !ExistEvent || 
						  !RegulationBattleInfo.instance.IsContainConditionSkill( skillInfo.SkillId ) ))
					{
						continue;
					}

					if (noTwoPlatoonsCut && !skillInfo.TwoPlatoonsFlag)
					{
						continue;
					}

        			m_SkillInfoDataList.Add(skillInfo);
				}
	        }
	        m_SkillInfoDataList.Sort(s_CompareRealPowerStrike);

			break;

		case SkillInfo.eSortType.REAL_POWER_CHOKE:
			
			this.m_SkillInfoDataList.Clear();

	        foreach( var kvp in this.m_SkillInfoData )
	        {
	        	var skillInfo = kvp.Value;
				if (skillInfo.SkillRange != 99)
				{
					if (0 <= level && level != skillInfo.SkillRange)
					{
						continue;
					}
					
					if (skillInfo.AttackAttribute != BattleConst.eAttackAttribute.CHOKE)
					{
						continue;
					}

					if( !skillInfo.IsWrestlerSort( wrestler ) )
					{
						continue;
					}

					if (noHaveCut && !skillInfo.HaveFlag)
					{
						continue;
					}

					if (noEventCut && 
						( !ExistEvent || 
						  !RegulationBattleInfo.instance.IsContainConditionSkill( skillInfo.SkillId ) ))
					{
						continue;
					}

					if (noTwoPlatoonsCut && !skillInfo.TwoPlatoonsFlag)
					{
						continue;
					}

		        	m_SkillInfoDataList.Add(skillInfo);
				}
	        }
	        m_SkillInfoDataList.Sort(s_CompareRealPowerChoke);

			break;

		case SkillInfo.eSortType.REAL_POWER_FLIP:
			
			this.m_SkillInfoDataList.Clear();

	        foreach( var kvp in this.m_SkillInfoData )
	        {
	        	var skillInfo = kvp.Value;
				if (skillInfo.SkillRange != 99)
				{
					if (0 <= level && level != skillInfo.SkillRange)
					{
						continue;
					}

					if (skillInfo.AttackAttribute != BattleConst.eAttackAttribute.FLIP)
					{
						continue;
					}

					if( !skillInfo.IsWrestlerSort( wrestler ) )
					{
						continue;
					}

					if (noHaveCut && !skillInfo.HaveFlag)
					{
						continue;
					}

					if (noEventCut && 
						( !ExistEvent || 
						  !RegulationBattleInfo.instance.IsContainConditionSkill( skillInfo.SkillId ) ))
					{
						continue;
					}

					if (noTwoPlatoonsCut && !skillInfo.TwoPlatoonsFlag)
					{
						continue;
					}

		        	m_SkillInfoDataList.Add(skillInfo);
				}
	        }
	        m_SkillInfoDataList.Sort(s_CompareRealPowerFlip);

			break;

		case SkillInfo.eSortType.REAL_POWER_JUMP:
			
			this.m_SkillInfoDataList.Clear();

	        foreach( var kvp in this.m_SkillInfoData )
	        {
	        	var skillInfo = kvp.Value;
				if (skillInfo.SkillRange != 99)
				{
					if (0 <= level && level != skillInfo.SkillRange)
					{
						continue;
					}

					if (skillInfo.AttackAttribute != BattleConst.eAttackAttribute.JUMP)
					{
						continue;
					}

					if( !skillInfo.IsWrestlerSort( wrestler ) )
					{
						continue;
					}

					if (noHaveCut && !skillInfo.HaveFlag)
					{
						continue;
					}

					if (noEventCut && 
						( !ExistEvent || 
						  !RegulationBattleInfo.instance.IsContainConditionSkill( skillInfo.SkillId ) ))
					{
						continue;
					}

					if (noTwoPlatoonsCut && !skillInfo.TwoPlatoonsFlag)
					{
						continue;
					}

		        	m_SkillInfoDataList.Add(skillInfo);
				}
	        }
	        m_SkillInfoDataList.Sort(s_CompareRealPowerJump);

			break;

			// 50音順
		case SkillInfo.eSortType.AIUEO:
			this.m_SkillInfoDataList.Clear();

	        foreach( var kvp in this.m_SkillInfoData )
	        {
	        	var skillInfo = kvp.Value;
				if (skillInfo.SkillRange != 99)
				{
					if (0 <= level && level != skillInfo.SkillRange)
					{
						continue;
					}

					if( !skillInfo.IsWrestlerSort( wrestler ) )
					{
						continue;
					}

					if (noHaveCut && !skillInfo.HaveFlag)
					{
						continue;
					}

					if (noEventCut && 
						( !ExistEvent || 
						  !RegulationBattleInfo.instance.IsContainConditionSkill( skillInfo.SkillId ) ))
					{
						continue;
					}

					if (noTwoPlatoonsCut && !skillInfo.TwoPlatoonsFlag)
					{
						continue;
					}

		        	m_SkillInfoDataList.Add(skillInfo);
				}
	        }
	        m_SkillInfoDataList.Sort(s_CompareSortBy);
	        
			break;

		case SkillInfo.eSortType.STRIKE:
			
			this.m_SkillInfoDataList.Clear();

	        foreach( var kvp in this.m_SkillInfoData )
	        {
	        	var skillInfo = kvp.Value;
				if (skillInfo.SkillRange != 99)
				{
					if (0 <= level && level != skillInfo.SkillRange)
					{
						continue;
					}

					if (skillInfo.AttackAttribute != BattleConst.eAttackAttribute.STRIKE)
					{
						continue;
					}

					if( !skillInfo.IsWrestlerSort( wrestler ) )
					{
						continue;
					}
					
					if (noHaveCut && !skillInfo.HaveFlag)
					{
						continue;
					}

					if (noEventCut && 
						( !ExistEvent || 
						  !RegulationBattleInfo.instance.IsContainConditionSkill( skillInfo.SkillId ) ))
					{
						continue;
					}

					if (noTwoPlatoonsCut && !skillInfo.TwoPlatoonsFlag)
					{
						continue;
					}

        			m_SkillInfoDataList.Add(skillInfo);
				}
	        }

	        // subRealPower picks the tie-breaker inside one SkillRange: RealPower when true,
	        // Damage when false; there is no id tie-break, so equal pairs can come out in any
	        // order.
	        m_SkillInfoDataList.Sort(
		        (x, y) =>
		        {
			        if (x.SkillRange == y.SkillRange)
			        {
				        if( subRealPower )
				        {
					        return x.RealPower - y.RealPower;
				        }
				        else
				        {
	    			        return x.Damage - y.Damage;
				        }
			        }
			        return x.SkillRange - y.SkillRange;
		        } );

			break;
			
		case SkillInfo.eSortType.CHOKE:
			
			this.m_SkillInfoDataList.Clear();

	        foreach( var kvp in this.m_SkillInfoData )
	        {
	        	var skillInfo = kvp.Value;
				if (skillInfo.SkillRange != 99)
				{
					if (0 <= level && level != skillInfo.SkillRange)
					{
						continue;
					}

	        		if (skillInfo.AttackAttribute != BattleConst.eAttackAttribute.CHOKE)
					{
						continue;
					}

					if( !skillInfo.IsWrestlerSort( wrestler ) )
					{
						continue;
					}

					if (noHaveCut && !skillInfo.HaveFlag)
					{
						continue;
					}

					if (noEventCut && 
						( !ExistEvent || 
						  !RegulationBattleInfo.instance.IsContainConditionSkill( skillInfo.SkillId ) ))
					{
						continue;
					}

					if (noTwoPlatoonsCut && !skillInfo.TwoPlatoonsFlag)
					{
						continue;
					}

		        	m_SkillInfoDataList.Add(skillInfo);
				}
	        }

	        // Same ordering rule as the STRIKE case, applied to choke skills.
	        m_SkillInfoDataList.Sort(
		        (x, y) =>
		        {
			        if (x.SkillRange == y.SkillRange)
			        {
				        if( subRealPower )
				        {
					        return x.RealPower - y.RealPower;
				        }
				        else
				        {
	    			        return x.Damage - y.Damage;
				        }
			        }
			        return x.SkillRange - y.SkillRange;
		        } );

			break;

		case SkillInfo.eSortType.FLIP:
			
			this.m_SkillInfoDataList.Clear();

	        foreach( var kvp in this.m_SkillInfoData )
	        {
	        	var skillInfo = kvp.Value;
				if (skillInfo.SkillRange != 99)
				{
					if (0 <= level && level != skillInfo.SkillRange)
					{
						continue;
					}

					if (skillInfo.AttackAttribute != BattleConst.eAttackAttribute.FLIP)
					{
						continue;
					}

					if( !skillInfo.IsWrestlerSort( wrestler ) )
					{
						continue;
					}

					if (noHaveCut && !skillInfo.HaveFlag)
					{
						continue;
					}

					if (noEventCut && 
						( !ExistEvent || 
						  !RegulationBattleInfo.instance.IsContainConditionSkill( skillInfo.SkillId ) ))
					{
						continue;
					}

					if (noTwoPlatoonsCut && !skillInfo.TwoPlatoonsFlag)
					{
						continue;
					}

		        	m_SkillInfoDataList.Add(skillInfo);
				}
	        }

	        // Same ordering rule again, applied to flip skills.
	        m_SkillInfoDataList.Sort(
		        (x, y) =>
		        {
			        if (x.SkillRange == y.SkillRange)
			        {
				        if( subRealPower )
				        {
					        return x.RealPower - y.RealPower;
				        }
				        else
				        {
	    			        return x.Damage - y.Damage;
				        }
			        }
			        return x.SkillRange - y.SkillRange;
		        } );

			break;

		default:
			// Reached for ALL, LEVEL and JUMP; the shared list is not cleared, so callers see the
			// previous result.
			Debug.LogWarning( "Disable skill sort type:" + type +", level:" + level );
			break;
		}
	}

	// 最大値取得
	public int GetDataMax()
	{
		// Counts every skill in the map, SkillRange 99 included, and needs SetInfoData to have
		// built the map.
		return this.m_SkillInfoData.Count;
	}

	// 最大値取得(リスト)
	public int GetListDataMax()
	{
		// Size of the list from the last rebuild, after its filters.
		return this.m_SkillInfoDataList.Count;
	}

	// けした技取得
	public int GetHaveSkill( int level )
	{
		// level 1 to 5 maps to slot 0 to 4; e.g. GetHaveSkill(3) reads slot 2, and 0 or 6 throws
		// IndexOutOfRangeException.
		--level;
		return this.m_HaveSkill[level];
	}

	// レベルMAXのわざ数
	public int GetEnhanceSkill( int level )
	{
		// Same 1-based indexing as GetHaveSkill, over the maxed-skill counts.
		--level;
		return this.m_EnhanceSkill[level];
	}

	// 最大表示値取得(リスト)
	public int GetListDataDisplayMax()
	{
		int result = 0;
		int _Max = this.m_SkillInfoDataList.Count;
		for(int i=0;i<_Max;i++)
		{
			// Counts entries whose DisplayFlag is false; e.g. flags true, false, false give 2.
			result += (this.m_SkillInfoDataList[i].DisplayFlag)?0:+1;
		}
		return result;
	}

	// 情報データ取得(リスト)
	public SkillInfoData GetListData( int index )
	{
		// Valid indexes run from 0 to GetListDataMax() - 1 of the current list.
		return this.m_SkillInfoDataList[index];
	}


	// 最大値取得(2軍専用技のリスト)
	public int GetListTwoPlatoonsDataMax()
	{
		// Fixed after SetInfoData, so its count does not change with ListSort.
		return this.m_SkillInfoDataTwoPlatoonsList.Count;
	}

	// 情報データ取得(2軍専用技のリスト)
	public SkillInfoData GetListTwoPlatoonsData( int index )
	{
		// Indexes the damage-sorted two-platoon list built in SetInfoData.
		return this.m_SkillInfoDataTwoPlatoonsList[index];
	}

	// 最大ダメージを探して取得
	public int GetMaxDamage()
	{
		// Starting at 0 means an empty map or all non-positive scaled damages return 0.
		int result = 0;

		// Scans the whole map, SkillRange 99 and two-platoon skills included, unlike the ListSort
		// filters.
		foreach( var kvp in this.m_SkillInfoData )
		{
	        var style = UserData.instance.Style;
	        var skillInfo = kvp.Value;

			float x_skilldeal = BattleConst.GetStyleSkillRate(style, (int)skillInfo.AttackAttribute);
			// Same formula as s_ComparePowerStyle; e.g. Damage 150 at rate 1.5 gives 225.
			int x_sortdmg = (int)((float)(skillInfo.Damage) * x_skilldeal);

			if( x_sortdmg > result )
			{
				result = x_sortdmg;
			}
		}

		return result;
	}
	
	/// <summary>
	/// 必殺技IDから対になる必殺技のIDを返す
	/// </summary>
	/// <returns></returns>
	/// <param name="skillId">Skill identifier.</param>
	public int GetReverseID( int skillId )
	{
		// Goes through the singleton's GetData, so an unknown id throws instead of returning a
		// default.
		SkillInfoData _data = SkillInfo.instance.GetData( skillId );
		return _data.RevSkillId;
	}
	
	/// <summary>
	/// 必殺技IDからカット技のIDを返す
	/// </summary>
	/// <returns></returns>
	/// <param name="skillId">Skill identifier.</param>
	public int GetCutID( int skillId )
	{
		// Same lookup as GetReverseID, returning the cut skill id stored from cut_skill.
		SkillInfoData _data = SkillInfo.instance.GetData( skillId );
		return _data.CutSkillId;
	}


	/// <summary>
	/// 味方誤爆率を求めます。
	/// </summary>
	/// <returns>The mistake probability.</returns>
	/// <param name="skillId">Skill identifier.</param>
	/// <param name="friendship">Friendship.</param>
	/// <param name="discipline">Discipline.</param>
	public int GetMistakePercent( int skillId, int friendship = -1, int discipline = -1)
	{
		// Throws for an unknown id; the three checks below each return 0 before any table work.
		SkillInfoData _data = SkillInfo.instance.GetData( skillId );

		// 戻り値　誤爆確率

		if (_data.TwoPlatoonsFlag == false)
		{
			// 2軍専用技でなければ、誤爆はない。
			return 0;
		}
		
		// Only SkillRange 0 to 2 continue past this point, so only the first three rows of the
		// table are reached.
		if( _data.SkillRange > 2 )
		{
			// 管理技はない。
			return 0;
		}

		// A MisSkillId of zero or below means there is nothing to misfire into.
		if( _data.MisSkillId <= 0 )
		{
			// 誤爆可能性あれば、技IDが帰ってくるはず。
			return 0;
		}

		//  レンジ数　誤爆データ　正確性データ
		float[,] HitRate =
		{
			{ 20.0f, 0.4f }, // レンジ1
			{ 25.0f, 0.35f}, // レンジ2
			{ 30.0f, 0.3f }, // レンジ3
			{ 35.0f, 0.25f}, // レンジ4
			{ 40.0f, 0.2f }, // レンジ5
			{ 45.0f, 0.15f}, // レンジ6
			{ 50.0f, 0.1f }, // レンジ7
		};

		// Rows are indexed by SkillRange directly and scaled by 100 to work in hundredths; e.g.
		// SkillRange 2 gives 3000 and 30.
		int Work_Mistake	= (int)(HitRate[_data.SkillRange,0] * 100f);
		int Work_Discipline	= (int)(HitRate[_data.SkillRange,1] * 100f);

		int MistakePercent = 0;
		int i_point = 0;
		
		// 味方誤爆用派生データの技なら、派生データを参照する
		int[] newdata = BattleConst.Get_TwoPlatoonsSkill_MistakeProb( skillId );

		// When the first element of the returned array is non-zero, its next two elements replace
		// both table values.
		if( newdata[ 0 ] != 0 )
		{
			Work_Mistake		= newdata[ 1 ];
			Work_Discipline		= newdata[ 2 ];
		}

		// A non-negative friendship takes precedence and the discipline argument is ignored; e.g.
		// 3000, 30 and friendship 50 give (3000 - 1500) / 100 = 15, with integer division
		// truncating and a floor of 1.
		if( friendship >= 0 )
		{
			// 指定があったら、その和親度を参照
			MistakePercent = (Work_Mistake - Work_Discipline * friendship)/100;
			if( MistakePercent < 1 )
				MistakePercent = 1;
		}
		else
		{
			// 指定がなかったら、データを参照
			if (discipline < 0)
			{
				// A negative discipline argument falls back to the skill's stored Discipline
				// level.
				i_point = _data.Discipline;
			}
			else
			{
				i_point = discipline;
			}
			// Floor here is 3, not 1; e.g. 3000, 30 and discipline 95 give (3000 - 2850) / 100 =
			// 1, which is raised to 3.
			MistakePercent = (Work_Mistake - Work_Discipline * i_point)/100;
			if( MistakePercent < 3 )
				MistakePercent = 3;
		}
		return MistakePercent;
	}

	// 初期化済み取得
	public bool IsReady()
	{
		// True once SetInfoData has finished; callers check this before using lists or lookups.
		return this.m_InitFlag;
	}
}
