using System.Collections.Generic;

/// <summary>
/// A game server call: posts to GeneralConfig.API_URL + uri with the signed-in identity
/// (identity_id, token) and builds the models found in the reply's data. TGame is the shape of
/// "game": Game, or TournamentGame for the tournament calls.
/// </summary>
public class RequestQuiz<TGame> : RestRequest where TGame : DataObject, new()
{
	public User user;
	public TGame game;
	public List<Game> games = new List<Game>();
	public UserReward reward;
	public List<LeaderboardRanking> rankings = new List<LeaderboardRanking>();
	public List<User> friends = new List<User>();
	public CognitoIdentity cognito;
	public AppSettings appSettings;

	/// <summary>
	/// Sign-up, sign-in and app config pass identity false; other calls send the current identity
	/// when there is one.
	/// </summary>
	public RequestQuiz(string _uri, bool identity = true) : base(GeneralConfig.API_URL, METHOD.POST, _uri)
	{
		CognitoIdentity current = identity ? AuthManager.Instance.cognitoIdentity : null;
		if (current != null)
		{
			addField("identity_id", current.getIdentityID());
			addField("token", current.getToken());
		}
	}

	/// <summary>
	/// Sends answers[QUESTION_ID]=ANSWER_INDEX and joker_gambling, the question the gambling joker
	/// was played on (0 for none).
	/// </summary>
	protected void addAnswers(Dictionary<int,int> answers, int jokerGamblingIdQuestion)
	{
		foreach (KeyValuePair<int,int> pair in answers)
			addField("answers[" + pair.Key + "]", pair.Value.ToString());
		addField("joker_gambling", jokerGamblingIdQuestion.ToString());
	}

	/// <summary>
	/// Single models are built only when their key is present; lists are empty when missing.
	/// </summary>
	protected override void parseData()
	{
		Dictionary<string,object> json = dataJSON as Dictionary<string,object>;

		if (has(json, "user"))
			user = DataObject.create<User>(DictionaryUtils.getDictionary(json, "user"));
		if (has(json, "game"))
			game = DataObject.create<TGame>(DictionaryUtils.getDictionary(json, "game"));
		if (has(json, "reward"))
			reward = DataObject.create<UserReward>(DictionaryUtils.getDictionary(json, "reward"));
		if (has(json, "cognito"))
			cognito = CognitoIdentity.create(DictionaryUtils.getDictionary(json, "cognito"));
		if (has(json, "app_config"))
			appSettings = AppSettings.create(DictionaryUtils.getDictionary(json, "app_config"));
		games = createList<Game>(json, "games");
		rankings = createList<LeaderboardRanking>(json, "rankings");
		friends = createList<User>(json, "friends");

		base.parseData();
	}

	static bool has(Dictionary<string,object> json, string key)
	{
		return json != null && json.ContainsKey(key);
	}

	static List<T> createList<T>(Dictionary<string,object> json, string key) where T : DataObject, new()
	{
		List<T> list = new List<T>();
		foreach (object item in DictionaryUtils.getList(json, key))
			list.Add(DataObject.create<T>(item as Dictionary<string,object>));
		return list;
	}
}
