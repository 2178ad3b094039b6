using System.Collections.Generic;
using UnityEngine;
using MiniJSON;

/// <summary>
/// Loads the strings of one language from Resources/lang/&lt;code&gt;.json, a flat {key: text} object.
/// The chosen code is kept in PlayerPrefs and loaded again at start ("en" the first time).
/// </summary>
public class LanguageManager : Singleton<LanguageManager>
{
	const string PLAYERPREF_LANGUAGE = "LANGUAGE";

	public Dictionary<string, object> texts { get; private set; }
	DataLanguage currentLanguage;

	public override void Awake()
	{
		base.Awake();

		string key = GeneralConfig.getPlayerPrefsKey(PLAYERPREF_LANGUAGE);
		loadLanguage(PlayerPrefs.HasKey(key) ? PlayerPrefs.GetString(key) : GeneralConfig.AVAILABLE_LANGUAGES[0].getLanguageCode());
	}

	/// <summary>
	/// Switches every text to the language, saves the choice and lets the UI translate itself.
	/// </summary>
	public void loadLanguage(string code)
	{
		TextAsset file = Resources.Load("lang/" + code) as TextAsset;
		texts = Json.Deserialize(file.text) as Dictionary<string, object>;
		currentLanguage = GeneralConfig.AVAILABLE_LANGUAGES.Find(language => language.getLanguageCode() == code);

		PlayerPrefs.SetString(GeneralConfig.getPlayerPrefsKey(PLAYERPREF_LANGUAGE), code);
		PlayerPrefs.Save();

		// At start no UI exists yet, so there is nothing to translate.
		if (UIManager.Instance != null)
			UIManager.Instance.dispatchLanguageUpdated();
	}

	public DataLanguage getCurrentDataLanguage()
	{
		return currentLanguage;
	}
}
