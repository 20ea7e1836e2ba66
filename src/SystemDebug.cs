/*
 * Reads a serialized build-log text asset at startup, splits it into lines, sets the first line to
 * show, kept below the line count, and logs both values.
 */
using UnityEngine;

public class SystemDebug : MonoSingleton<SystemDebug> {
    //デバッグ画面に表示させるログテキスト
    [SerializeField] private TextAsset m_BuildLog;
    private string[] m_TextArray;
    private int m_TextLineNum;
    private int m_TextDispLine;

    // Use this for initialization
    void Start () {
        //ビルドログの行数を取ってきて変数TextLineNumに格納
        m_TextArray = m_BuildLog.text.Split('\n');
        // With CRLF line endings each entry keeps a trailing '\r', and a final newline adds an
        // empty last entry.
        m_TextLineNum = m_TextArray.Length;

        //最初に表示する行
        m_TextDispLine = 0;

        //最初に表示する行が行数を超えている場合、行数-1を取る。
        m_TextDispLine = (m_TextDispLine >= m_TextLineNum) ? m_TextLineNum - 1 : m_TextDispLine;
        Debug.Log("デバッグテキスト総行数[" + m_TextLineNum + "] 表示行数[" + m_TextDispLine + "]");
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public float GetFps() { return 0.0f; }
}
