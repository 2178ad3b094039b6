using System;
using System.Collections.Generic;

/// <summary>
/// Build-wide settings.
/// </summary>
public static class GeneralConfig
{
	public enum BUILD_TYPE
	{
		STANDALONE,
		ANDROID,
		IOS
	}

	public static BUILD_TYPE buildType = BUILD_TYPE.STANDALONE;

	public const string DYNAMO_TABLE_QE_USER = "qe_user";
	public const string DYNAMO_TABLE_QE_GAME_CREATED = "qe_game_created";
	public const string DYNAMO_TABLE_QE_GAME_PENDING = "qe_game_pending";
	public const string DYNAMO_TABLE_QE_GAME_PROGRESS = "qe_game_progress";
	public const string DYNAMO_TABLE_QE_GAME_FINISHED = "qe_game_finished";

	const string PLAYER_PREFS_PREFIX = "QE_";

	/// <summary>
	/// The game server's base URL, ending with "/": the QUIZ_API_URL environment variable, read on
	/// each call, or the local server stand-in.
	/// </summary>
	public static string API_URL
	{
		get
		{
			string url = Environment.GetEnvironmentVariable("QUIZ_API_URL");
			return string.IsNullOrEmpty(url) ? "http://127.0.0.1:5080/" : url;
		}
	}

	/// <summary>
	/// The first one is the default language.
	/// </summary>
	public static readonly List<DataLanguage> AVAILABLE_LANGUAGES = new List<DataLanguage>
	{
		new DataLanguage("en"),
		new DataLanguage("de")
	};

	public static string getPlayerPrefsKey(string key)
	{
		return PLAYER_PREFS_PREFIX + key;
	}
}
