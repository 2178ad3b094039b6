/// <summary>
/// Localised strings of the current language.
/// </summary>
public static class TextManager
{
	/// <summary>
	/// A key the language does not have (or any key before a language is loaded) returns the key.
	/// </summary>
	public static string GetText(string key)
	{
		LanguageManager manager = LanguageManager.Instance;
		object text;
		if (manager != null && manager.texts.TryGetValue(key, out text))
			return text as string;
		return key;
	}
}
