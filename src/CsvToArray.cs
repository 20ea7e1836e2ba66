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
		string text = csvString.Replace("\t", string.Empty).Replace("\r", string.Empty);
		string[] array = text.Split("\n"[0]);
		int num = 0;
		for (int i = 0; i < array.Length; i++)
		{
			string[] array2 = array[i].Split(new char[]
			{
				','
			});
			if (array2[0] == "start")
			{
				num = i + 1;
				break;
			}
		}
		int num2 = 0;
		for (int j = num; j < array.Length; j++)
		{
			string[] array3 = array[j].Split(new char[]
			{
				','
			});
			if (array3[0] == "end")
			{
				break;
			}
			num2++;
		}
		this.m_CurrentArray = new string[num2][];
		for (int k = 0; k < num2; k++)
		{
			this.m_CurrentArray[k] = array[num].Split(new char[]
			{
				','
			});
			num++;
		}
	}
}
