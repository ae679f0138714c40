/*
 * Localization table: ReSet turns spreadsheet-style rows into a key plus one value per language
 * column. InitDic then indexes them into a key-to-language-to-text lookup that GetString reads.
 */
using UnityEngine;
using LitJson;
using System.Collections.Generic;

/// <summary>
/// 多语言配置类
/// </summary>
public class LanguageConfig : BaseConfig
{
	//语言
	[System.Serializable]
	public class ValueUnit
	{
		public SystemLanguage language;
		public string value;
	}
	//类别
	[System.Serializable]
	public class KeyUnit
	{
		public string key;
		public List<ValueUnit> values;
	}

	public List<KeyUnit> list;
	private Dictionary<string, Dictionary<SystemLanguage, string>> keyDic;//key是类型
	/// <summary>
	/// Builds the lookup when the asset is enabled; ReSet does not rebuild it, so InitDic must run
	/// again before newly loaded rows reach GetString.
	/// </summary>
	public void OnEnable()
	{
		InitDic();
	}
	internal void InitDic()
	{
		keyDic = new Dictionary<string, Dictionary<SystemLanguage, string>>();
		foreach (KeyUnit info in list)
		{
			// For a repeated key, or a repeated language within one key, the first entry wins and
			// later ones are dropped.
			if (!keyDic.ContainsKey(info.key))
			{
				Dictionary<SystemLanguage, string> temp = new Dictionary<SystemLanguage, string>();
				foreach (ValueUnit value in info.values)
				{
					if (!temp.ContainsKey(value.language))
					{
						temp.Add(value.language, value.value);
					}
				}
				keyDic.Add(info.key, temp);
			}
		}
	}
	internal override void ReSet(List<string> headContents, List<List<string>> data)
	{
		if (list == null)
		{
			list = new List<KeyUnit>();
		}
		list.Clear();
		foreach (List<string> info in data)
		{
			KeyUnit unit = new KeyUnit();
			for (int i = 0; i < info.Count; i++)
			{
				// Made at the key cell too, so a row holding only its key has an empty list.
				if (unit.values == null)
				{
					unit.values = new List<ValueUnit>();
				}
				if (i == 0)
				{
					unit.key = info[i];
					continue;
				}
				ValueUnit temp = new ValueUnit
				{
					language = (SystemLanguage)System.Enum.Parse(typeof(SystemLanguage), headContents[i]),
					value = info[i],
				};
				unit.values.Add(temp);
			}
			list.Add(unit);
		}
	}
	/// <summary>
	/// 根据key和语言获得具体值
	/// </summary>
	/// <param name="key">Key.</param>
	/// <param name="language">Language.</param>
	public string GetString(string key, SystemLanguage language)
	{
		if (keyDic.ContainsKey(key) && keyDic[key].ContainsKey(language))
		{
			return keyDic[key][language];
		}
		// Null means either an unknown key or a key with no text for that language.
		return null;
	}
}
