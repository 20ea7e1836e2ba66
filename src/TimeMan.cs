/**
 * @file	　TimeMan.cs
 * @brief	　時間管理
 * @date	2018/09/09	実装開始
 */

// using
using System;
using UnityEngine;

/// <summary>
/// Each call with an out-of-range index, including the default -1, takes the next free slot and
/// advances m_DataNum. Once all 8 slots are taken, every such call reuses slot 7: the ninth and
/// later calls return 7, and m_DataNum stays 8.
/// </summary>
public class TimeMan : MonoBehaviour
{
    public const int DATA_MAX = 8;
    /// <summary>
    /// There are DATA_MAX slots. m_DataNum counts the slots handed out automatically, and an
    /// explicit index does not advance it.
    /// </summary>
    private DateTime[] m_Date;
    private int        m_DataNum;

    #region MonoBehaviour

    void Awake()
    {
        m_Date = new DateTime[DATA_MAX];
        for( int i=0; i<DATA_MAX; i++ ){
            m_Date[i] = new DateTime();
        }
        m_DataNum = 0;
    }

    void Update()
    {
        
    }

    #endregion

    public int SaveNowTime( int index=-1 )
    {
        // If a valid index is passed, that slot is overwritten and m_DataNum is left unchanged, so
        // a later automatic save can overwrite that slot too.
        if( index<0 || DATA_MAX<=index ){
            index = ( m_DataNum<DATA_MAX ) ? m_DataNum : DATA_MAX-1;
            m_DataNum = ( m_DataNum<DATA_MAX ) ? m_DataNum+1 : DATA_MAX;
        }
        m_Date[index] = DateTime.Now;
        return index;
    }

    public int SaveTime( DateTime date, int index=-1 )
    {
        if( index<0 || DATA_MAX<=index ){
            index = ( m_DataNum<DATA_MAX ) ? m_DataNum : DATA_MAX-1;
            m_DataNum = ( m_DataNum<DATA_MAX ) ? m_DataNum+1 : DATA_MAX;
        }
        m_Date[index] = date;
        return index;
    }

    public DateTime GetTime( int index=-1 )
    {
        // An index outside 0..7 returns the current time instead of a stored value.
        if( 0>index || DATA_MAX<=index ){
            return DateTime.Now;
        }
     
        return m_Date[index];
    }

    public TimeSpan GetDifTime( int index=-1 )
    {
        DateTime now = DateTime.Now;
        DateTime target = now;
        // For an invalid index, target stays equal to now, so the difference is exactly zero.
        if( 0<=index && index<DATA_MAX ){
            target = m_Date[index];
        }

        TimeSpan dif = now - target;
        
        return dif;
    }
    
    public TimeSpan GetDifTime( int hour, int minute, int second, int index=-1 )
    {
        DateTime now = DateTime.Now;
        DateTime target = now;
        if( 0<=index && index<DATA_MAX ){
            target = m_Date[index];
        }
        // The result is the time left until the stored time plus the offset. For example, stored
        // 10:00, offset 1 hour and now 10:20 give 40 minutes, and the value turns negative once
        // that point is passed. For an invalid index, the result equals the offset itself.
        target = target.AddHours( (double)hour );
        target = target.AddMinutes( (double)minute );
        target = target.AddSeconds( (double)second );
        
        TimeSpan dif = target - now;
        
        return dif;
    }
}
