/// <summary>
/// A language the game can be shown in: its code names the strings file and the question text keys.
/// </summary>
public class DataLanguage
{
	string code;

	public DataLanguage(string _code)
	{
		code = _code;
	}

	public string getLanguageCode()
	{
		return code;
	}

	/// <summary>
	/// A TextManager key, e.g. "language_en".
	/// </summary>
	public string getLanguageName()
	{
		return "language_" + code;
	}
}
