/*
 * Singleton that loads every language's strings from one XML TextAsset on Awake, picks the current
 * language from the device's system language, then notifies OnGetSystemLanguage subscribers.
 * GetLocalizationText tries the current language, then English, then returns empty. The dictionary
 * is only filled in Init, so lookups must come after Awake.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UFLocalization : UFSingleton<UFLocalization>
{
	public delegate void LocalizationEvent(string str);

	
	public static event LocalizationEvent OnGetSystemLanguage;

	
	private string _curLanguage = "en";

	
	public string curLanguage
	{
		get
		{
			return this._curLanguage;
		}
	}

	
	private void Awake()
	{
		this.Init();
	}

	
	private void Init()
	{
		this._curLanguage = this.GetSystemLanguage();
		this.ParseLocalizationXML(this.localization);
		if (UFLocalization.OnGetSystemLanguage != null)
		{
			UFLocalization.OnGetSystemLanguage(this.curLanguage);
		}
	}

	
	/// <summary>
	/// Maps the system language to a two-letter code; any language not listed falls back to "en".
	/// </summary>
	private string GetSystemLanguage()
	{
		switch (Application.systemLanguage)
		{
		case SystemLanguage.Chinese:
		case SystemLanguage.ChineseSimplified:
		case SystemLanguage.ChineseTraditional:
			return "zh";
		case SystemLanguage.English:
			return "en";
		case SystemLanguage.Japanese:
			return "ja";
		case SystemLanguage.Korean:
			return "ko";
		case SystemLanguage.French:
			return "fr";
		case SystemLanguage.German:
			return "de";
		case SystemLanguage.Italian:
			return "it";
		case SystemLanguage.Spanish:
			return "es";
		default:
			return "en";
		}
	}

	
	public string GetLocalizationText(string localization_id)
	{
		string text = string.Empty;
		// The indexer throws if the XML has no block for the current language; a missing id just
		// leaves text null.
		this.localizationDic[this.curLanguage].TryGetValue(localization_id, out text);
		if (text == null || text == string.Empty)
		{
			this.localizationDic["en"].TryGetValue(localization_id, out text);
		}
		if (text == null || text == string.Empty)
		{
			Debug.LogError("缺少本地化文件ID: " + localization_id);
			text = string.Empty;
		}
		// Turns literal backslash-n sequences in the XML into real line breaks.
		text = text.Replace("\\n", Environment.NewLine);
		return text;
	}

	
	private void ParseLocalizationXML(TextAsset localeText)
	{
		if (localeText == null)
		{
			Debug.LogError("语言文件为空");
			return;
		}
		string xmlText = localeText.text;
		XMLReader xmlReader = new XMLReader();
		// Expects a root whose children are language blocks with an id attribute, each holding one
		// child per text id with the string as cdata; a duplicate id throws from Add.
		XMLNode root = xmlReader.read(xmlText).children[0] as XMLNode;
		foreach (XMLNode languageNode in root.children)
		{
			Dictionary<string, string> texts = new Dictionary<string, string>();
			foreach (XMLNode textNode in languageNode.children)
			{
				texts.Add(textNode.tagName, textNode.cdata);
			}
			this.localizationDic.Add(languageNode.attributes["id"], texts);
		}
	}

	
	public bool IsChinese()
	{
		return this.curLanguage == "zh";
	}

	
	private Dictionary<string, Dictionary<string, string>> localizationDic = new Dictionary<string, Dictionary<string, string>>();

	
	public TextAsset localization;
}
