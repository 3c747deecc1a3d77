using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The texts of the chosen language. Each language is a text file in Resources/Localization, one
/// "key&lt;TAB&gt;text" a line; a line break inside a text is written as the two characters \n.
/// </summary>
public class LocalizationService : MonoSingleton<LocalizationService>
{
	// Numbered as GameManager.languageType() and CurrentLanguageType.
	private static readonly string[] LANGUAGE_NAMES = { "English", "Chinese", "ChineseTraditional", "Japan", "Korea" };

	private string m_Localization = string.Empty;
	private Dictionary<string, string> m_Texts = new Dictionary<string, string>();

	/// <summary>
	/// The language's file name. Setting it loads that file and saves the choice.
	/// </summary>
	public string Localization
	{
		get
		{
			return m_Localization;
		}
		set
		{
			if (LoadTexts(value))
			{
				m_Localization = value;
				PlayerPrefs.SetString("Localization", value);
			}
		}
	}

	void Awake()
	{
		// GameManager sets the language only on the first run, so later runs load the saved one.
		string name = PlayerPrefs.GetString("Localization", string.Empty);
		if (name == string.Empty)
		{
			int type = PlayerPrefs.GetInt("CurrentLanguageType", -1);
			name = (type >= 0 && type < LANGUAGE_NAMES.Length) ? LANGUAGE_NAMES[type] : "English";
		}

		if (LoadTexts(name))
		{
			m_Localization = name;
		}
	}

	private bool LoadTexts(string name)
	{
		TextAsset asset = Resources.Load<TextAsset>("Localization/" + name);
		if (asset == null)
		{
			Debug.LogError("LocalizationService: no text file for language " + name);
			return false;
		}

		Dictionary<string, string> texts = new Dictionary<string, string>();
		string[] lines = asset.text.TrimStart('\uFEFF').Split('\n');
		for (int i = 0; i < lines.Length; i++)
		{
			string line = lines[i].TrimEnd('\r');
			int tab = line.IndexOf('\t');
			if (tab <= 0)
			{
				continue;
			}
			texts[line.Substring(0, tab)] = line.Substring(tab + 1);
		}
		m_Texts = texts;
		return true;
	}

	/// <summary>
	/// The text for key; an unknown key gives the key itself.
	/// </summary>
	public string GetTextByKey(string key)
	{
		string text;
		if (key != null && m_Texts.TryGetValue(key, out text))
		{
			return text;
		}
		Debug.LogWarning("LocalizationService: no text for key " + key + " in " + m_Localization);
		return key;
	}

	/// <summary>
	/// The text for key with its {0} filled by arg.
	/// </summary>
	public string GetTextByKey_1(string key, string arg)
	{
		return string.Format(GetTextByKey(key), arg);
	}
}
