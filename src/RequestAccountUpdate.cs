using System.Collections.Generic;

/// <summary>
/// account/update: changes the given user values, sent as data[KEY]=VALUE (e.g. nickname, password, profile/language).
/// </summary>
public class RequestAccountUpdate : RequestQuiz<Game>
{
	public RequestAccountUpdate(Dictionary<string,string> data) : base("account/update")
	{
		addField("data", data);
	}
}
