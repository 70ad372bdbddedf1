/*
 * Loads one language's text sheet from Resources into a dictionary keyed by id and serves lookups
 * through a static instance. Awake claims instance only when it is unset, then parses the sheet
 * that languagetype selects. GetText reads only the parsed entries, so it works only after that
 * parse.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class xmLocalizationManager : MonoBehaviour {

	public TextAsset textFile;
	public static xmLocalizationManager instance;
	public LanguageType languagetype = LanguageType.English;
	
	public Dictionary<string, _GameText> _DataBase = new Dictionary<string, _GameText>();
	
	
	public enum LanguageType
	{
		English,
		German,
		French,
		Italian,
		Japanese,
		Chinese,
		Korean
	}
	
	
	public struct _GameText
	{
		public string m_Index;
		public string m_Text;
	};

	void Awake () {
		if(instance == null)
		{
			instance = this;
		}
		GetTextData();
		
	}
	
	public void GetTextData()
	{
		string LanguagePostfix = string.Empty;
		string LanguageTextPath = string.Empty;
		
		if(GetLanguageFilePostfix(languagetype, out LanguagePostfix))
		{
			// For example, Chinese maps to the postfix chi, which gives the path Texts/chi_sheet.
			LanguageTextPath = "Texts/"+LanguagePostfix+"_sheet";
			Debug.Log(LanguageTextPath);
		}
			
		textFile = Resources.Load(LanguageTextPath, typeof(TextAsset)) as TextAsset;
		string line;
		System.IO.StringReader reader = new System.IO.StringReader(textFile.text);
		
		bool bFirstLine = false;
		while((line = reader.ReadLine()) != null)
		{
			// Lines before the first one that starts with [ are skipped; from then on, every
			// non-empty line is parsed.
			if (line.StartsWith("["))
				bFirstLine = true;
			if (bFirstLine && line.Length > 0)
			{
				// Splits on ]: for a line [title]Play, the index is title, with the leading [
				// removed by Substring(1), and the text is Play. Text after a second ] is dropped,
				// and a line without ] throws on strContent[1].
				string[] strContent = line.Split("]"[0]);
				_GameText tempData = new _GameText();
				tempData.m_Index = strContent[0].Substring(1);
				tempData.m_Text = strContent[1];
				// A repeated index makes Add throw, and so would calling GetTextData again without
				// clearing _DataBase first.
				_DataBase.Add(tempData.m_Index, tempData);
			}
		}
		reader.Close();
	}

	public string GetText( string id)
	{
		// An id missing from _DataBase throws KeyNotFoundException instead of returning a
		// fallback.
		return _DataBase[id].m_Text;
	}
	
	private static bool GetLanguageFilePostfix(LanguageType inLanguage, out string outlanguagePostfix)
	{
		switch(inLanguage)
		{
			case LanguageType.English:
				outlanguagePostfix = "eng";
				return true;
			case LanguageType.German:
				outlanguagePostfix = "ger";
				return true;
			case LanguageType.French:
				outlanguagePostfix = "fre";
				return true;
			case LanguageType.Italian:
				outlanguagePostfix = "ita";
				return true;
			case LanguageType.Japanese:
				outlanguagePostfix = "jpn";
				return true;
			case LanguageType.Chinese:
				outlanguagePostfix = "chi";
				return true;
			case LanguageType.Korean:
				outlanguagePostfix = "kor";
				return true;
		default:
			// Reached only by a value outside the declared enum; it reports false, so GetTextData
			// leaves the path empty.
			outlanguagePostfix = "eng";
			return false;
		}
	}
}
