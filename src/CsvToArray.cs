/*
 * Parses comma-separated text into rows of cells, keeping only the lines between a "start" marker
 * row and an "end" marker row, and serves those rows by index.
 */
using System;
using UnityEngine;

public class CsvToArray
{
	private string[][] m_CurrentArray;

	public CsvToArray(TextAsset textAsset)
	{
		this.m_CurrentArray = null;
		this.split(textAsset.text);
	}

	public CsvToArray(string text)
	{
		this.m_CurrentArray = null;
		this.split(text);
	}

	~CsvToArray()
	{
		if (this.m_CurrentArray != null)
		{
			for (int i = 0; i < this.m_CurrentArray.Length; i++)
			{
				this.m_CurrentArray[i] = null;
			}
			this.m_CurrentArray = null;
		}
	}

	public int GetLineCount()
	{
		return this.m_CurrentArray.Length;
	}

	public string[] GetArray(int index)
	{
		return this.m_CurrentArray[index];
	}

	public void SetText(int index, int column, string text)
	{
		this.m_CurrentArray[index][column] = text;
	}

	private void split(string csvString)
	{
		// Tabs and carriage returns are removed everywhere, including inside cells, before the
		// text is split on line feeds.
		string[] lines = csvString.Replace("\t", string.Empty).Replace("\r", string.Empty).Split("\n"[0]);
		int dataLine = 0;
		for (int i = 0; i < lines.Length; i++)
		{
			string[] cells = lines[i].Split(new char[]
			{
				','
			});
			// If there is no "start" row, dataLine stays 0 and parsing begins at the first line.
			if (cells[0] == "start")
			{
				dataLine = i + 1;
				break;
			}
		}
		int dataCount = 0;
		for (int j = dataLine; j < lines.Length; j++)
		{
			string[] cells = lines[j].Split(new char[]
			{
				','
			});
			// If there is no "end" row, every remaining line is kept. For the lines "x", "start",
			// "a,b", "end" the result is one row {"a","b"}.
			if (cells[0] == "end")
			{
				break;
			}
			dataCount++;
		}
		this.m_CurrentArray = new string[dataCount][];
		for (int k = 0; k < dataCount; k++)
		{
			this.m_CurrentArray[k] = lines[dataLine].Split(new char[]
			{
				','
			});
			dataLine++;
		}
	}
}
