/*
 * Draws an on-screen debug log of LOG_MAX fixed text slots with Unity's immediate-mode GUI. AddLog
 * and SetLog fill slots, merging repeats of the same text into a counter. OnGUI labels every used
 * slot at its own offset, either below a top margin or stacked up from the screen bottom. Pressing
 * M switches between the normal log and a memory mode, which on every GUI pass clears the slots
 * and refills them with profiler memory figures and the loaded scene name. The Set methods change
 * style, counter display, duplicate handling and placement at run time.
 */
using UnityEngine;
using UnityEngine.Profiling;
using System.Collections.Generic;

public class DebugLogMan : MonoBehaviour {

    /// <summary>
    /// Slot count and vertical spacing in pixels; slot i sits LOG_HEIGHT*i below the top of the
    /// block.
    /// </summary>
    public const int LOG_MAX = 16;
    public const float LOG_HEIGHT = 30.0f;

    [System.Serializable]
    public class LogData
    {
        /// <summary>
        /// m_Used marks a slot to draw, m_Count holds how many times the same text arrived, and
        /// m_Protection keeps a slot through ClearLog.
        /// </summary>
        public bool m_Used;
        public string m_Str;
        public Vector2 m_Pos;
        public int m_Count;
        public bool m_Protection;

        public LogData()
        {
            m_Used = false;
            m_Str = string.Empty;
            m_Pos = Vector2.zero;
            m_Count = 0;
            m_Protection = false;
        }

        public LogData(float x, float y)
        {
            m_Used = false;
            m_Str = string.Empty;
            m_Pos = new Vector2(x, y);
            m_Count = 0;
            m_Protection = false;
        }

        public LogData(string str)
        {
            m_Used = true;
            m_Str = str;
            m_Pos = Vector2.zero;
            m_Count = 1;
            m_Protection = false;
        }

        public void Clear()
        {
            m_Used = false;
            m_Str = string.Empty;
            m_Count = 0;
        }

        public void Set(string str)
        {
            m_Used = true;
            m_Str = str;
            m_Count = 1;
        }

        public void SetPos(Vector2 pos)
        {
            m_Pos = pos;
        }

        public void AddCount()
        {
            m_Count++;
        }

    }

    /// <summary>
    /// Filled with LOG_MAX slots in Awake. AddLog's overflow path removes one entry and adds one,
    /// so the length stays the same.
    /// </summary>
    public List<LogData> m_LogList;

    /// <summary>
    /// モード定義
    /// </summary>
    public enum eMode
    {
        NORMAL = 0,       // 通常.
        MEMORY,

        MAX,

        NULL = -1,
    };

    private eMode m_Mode;


    /// <summary>
    /// m_DrawCount prefixes each line with its repeat count, m_SameDraw lets identical text take a
    /// new slot, m_UnderWrite anchors the block to the screen bottom, and m_TopSceneDispFlag adds a
    /// scene-name line in normal mode.
    /// </summary>
    bool m_Visible;
    bool m_DrawCount;
    bool m_SameDraw;
    bool m_UnderWrite;
    bool m_TopSceneDispFlag;

    /// <summary>
    /// Peak mono-used and total-allocated bytes seen by memory mode since Awake.
    /// </summary>
    uint m_MaxMonoUsed;
    uint m_MaxTotalUsed;

    Color m_TextColor;
    float m_TextSize;

    // GUIのスタイル
    GUIStyle    style;
    GUIStyleState styleState;

	// Use this for initialization
	void Awake () {
        m_LogList = new List<LogData>();
        for (int i = 0; i < LOG_MAX; ++i)
        {
            // Slot i gets y offset 30*i; for example, slot 3 sits 90 pixels below the top of the
            // block.
            LogData log = new LogData(0f, LOG_HEIGHT * i);
            m_LogList.Add(log);
        }

        m_Mode = eMode.NORMAL;

        m_Visible =  true;
        m_DrawCount =  false;
        m_SameDraw  =  false;
        m_UnderWrite = false;
        m_TopSceneDispFlag = false;
        m_MaxMonoUsed = 0u;
        m_MaxTotalUsed = 0u;

        m_TextColor = Color.cyan;
        m_TextSize = LOG_HEIGHT;

        // GUIStyleを生成
        style = new GUIStyle();
        // フォントのサイズを設定
        style.fontSize = (int)m_TextSize;
        // 文字色
        styleState = new GUIStyleState();
        styleState.textColor = m_TextColor;
        style.normal = styleState;
	}

    void Update()
    {
        // MモードチェンジキーONで切り替え.
        if (Input.GetKeyDown(KeyCode.M))
        {
            // M toggles between the two modes; SetMode also clears unprotected slots, so lines
            // from one mode do not show in the other.
            switch (m_Mode)
            {
            case eMode.NORMAL:
                SetMode(eMode.MEMORY);
                break;
            case eMode.MEMORY:
                SetMode(eMode.NORMAL);
                break;
            }
        }
    }
	
	void OnGUI () {
        if (!m_Visible) {
            return ;
        }
        // drawCount sums the lines to draw so bottom anchoring can reserve their height.
        int drawCount = 0;
        bool topScene = false;

        switch (m_Mode)
        {
        case eMode.NORMAL:
            if (m_TopSceneDispFlag) {
                topScene = true;
                drawCount = 1;
            }
            break;
        case eMode.MEMORY:
            // Memory mode rebuilds its four lines every OnGUI call and then draws them with the
            // log list below.
            ClearLog();
            // Profiler sizes come in bytes and are shown in kilobytes by dividing by 1024;
            // 2,097,152 bytes prints as 2048.
            uint mono = Profiler.GetMonoUsedSize();
            uint monoall = Profiler.GetMonoHeapSize();
            uint all = Profiler.GetTotalAllocatedMemory();
            uint allall = Profiler.GetTotalReservedMemory();

            // Peaks only rise; nothing in this class resets them.
            m_MaxMonoUsed = (mono > m_MaxMonoUsed) ? mono : m_MaxMonoUsed;
            m_MaxTotalUsed = (all > m_MaxTotalUsed) ? all : m_MaxTotalUsed;
            string txt =  "mono:" + mono/1024 + "/" + monoall/1024 
                + " kb(" +  (100.00*mono /monoall).ToString("F1") + "%)max:" + m_MaxMonoUsed/1024 +"kb";

            // The total line guards a zero reserved size and prints 0.0 percent in that case.
            string txt2 =  "total:" + all/1024 + "/" + allall/1024 
                + " kb(" +  (allall <= 0u ? 0.0 : 100.00*all /allall).ToString("F1") + "%)max:" + m_MaxTotalUsed/1024 +"kb";    
 
            // usedHeapSize is divided by 1048576 to give megabytes, shown next to the device
            // memory that SystemInfo reports in megabytes.
            string txttotal = (Profiler.usedHeapSize/1048576) + " / " + SystemInfo.systemMemorySize + " MB";

            string levelName = Application.loadedLevelName;

            // ClearLog ran just before, so these four lines land in slots 0 to 3 unless some slots
            // are protected.
            AddLog(txt);
            AddLog(txt2);
            AddLog(txttotal);
            AddLog(levelName);

            break;
        }

        foreach(LogData log in m_LogList)
        {
            if (log.m_Used)
            {
                drawCount++;
            }
        }

        // Bottom anchoring moves the block up by its total height: 4 lines on a 1080-pixel screen
        // start at 960. Otherwise the block starts one line below the top.
        float posY = (m_UnderWrite) ? Screen.height -(LOG_HEIGHT*drawCount) :  LOG_HEIGHT;

        if (topScene) {
            string sceneName = string.Empty;
            sceneName += Application.loadedLevelName;
            GUI.Label(new Rect(0, posY, Screen.width, LOG_HEIGHT), sceneName, style);
            // After the scene-name row, the offset moves down one line, or up one line when
            // bottom-anchored, before the log slots are drawn.
            posY += (m_UnderWrite) ? - LOG_HEIGHT : LOG_HEIGHT;            
        }

        foreach(LogData log in m_LogList)
        {
            if (log.m_Used)
            {
                string str = string.Empty;
                if (m_DrawCount)
                {
                    str += "[" + log.m_Count + "] ";
                }
                str += log.m_Str;
                // Each slot is drawn at its own offset from posY, so a cleared slot leaves a gap
                // instead of moving later lines up.
                GUI.Label(new Rect(log.m_Pos.x, (posY + log.m_Pos.y), Screen.width - log.m_Pos.x, LOG_HEIGHT), str, style);
            }
        }
    }

    public void SetMode(eMode mode)
    {
        m_Mode = mode;
        // Clearing here is why a mode switch starts from an empty log.
        ClearLog();
    }

    public void SetTextColor(Color col)
    {
        m_TextColor = col;
        styleState.textColor = m_TextColor;
        style.normal = styleState;
    }

    public void SetTextSize(float size)
    {
        m_TextSize = size;

        // フォントのサイズを設定
        style.fontSize = (int)m_TextSize;

        int index = 0;
        foreach(LogData log in m_LogList)
        {
            // Slots are laid out again at LOG_HEIGHT spacing, starting from slot 0.
            log.SetPos(new Vector2(0, LOG_HEIGHT*index));
            index++;
        }
    }

    public void SetDrawCount(bool draw)
    {
        m_DrawCount = draw;
    }

    public void SetSameDraw(bool draw)
    {
        m_SameDraw = draw;
    }

    public void SetUnderWrite(bool under)
    {
        m_UnderWrite = under;
    }

    public void SetTopSceneDisp(bool disp)
    {
        m_TopSceneDispFlag = disp;
    }

    public int AddLog(string str)
    {
        int index = 0;

        // Unless m_SameDraw is set, text already in a used slot only raises that slot's count and
        // returns its index, so a message sent every frame takes one line.
        if (!m_SameDraw)
        {
            foreach(LogData log in m_LogList) {
                if (log.m_Used && log.m_Str == str) {
                    log.AddCount();
                    return index;
                }
                index++;
            }
        }

        index = 0;
        // Otherwise the first unused slot takes the text.
        foreach(LogData log in m_LogList)
        {
            if (!log.m_Used)
            {
                log.Set(str);
                return index;
            }
            index++;
        }

        // With every slot in use, the first list entry is removed. The break leaves the loop
        // before the enumerator moves again, which would throw after the list changed.
        foreach(LogData l in m_LogList)
        {
            m_LogList.Remove(l);
            break;
        }

        // The new text is appended and all offsets are renumbered in 30-pixel steps; the returned
        // index is the last one, 15 when LOG_MAX is 16.
        LogData log2 = new LogData(str);
        m_LogList.Add(log2);
        index = -1;
        foreach(LogData l2 in m_LogList)
        {
            index++;
            l2.SetPos(new Vector2(0, LOG_HEIGHT*index));
        }

        return index;
    }

    public int SetLog(int trgIndex, string str)
    {
        int index = 0;
        foreach(LogData log in m_LogList)
        {
            if (index == trgIndex)
            {
                // Writing the same text to a slot only raises its count, while different text
                // replaces it and resets the count to 1. An index outside the list returns -1.
                if (log.m_Used && log.m_Str == str) {
                    log.AddCount();
                } else {
                    log.Set(str);
                }
                return index;
            }
            index++;
        }
        return -1;
    }

    public void ClearLog()
    {
        foreach(LogData log in m_LogList)
        {
            // Protected slots keep their text, and cleared slots keep their position.
            if (!log.m_Protection) {
                log.Clear();
            }
        }
    }

    public string GetLog(int trgIndex)
    {
        int index = 0;
        foreach(LogData log in m_LogList)
        {
            if (index == trgIndex)
            {
                return log.m_Str;
            }
            index++;
        }
        // Null signals an index outside the list.
        return null;
    }

}
