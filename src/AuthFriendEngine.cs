using System.Collections.Generic;
using Facebook.Unity;

/// <summary>
/// The player's Facebook friends, loaded after a Facebook login.
/// </summary>
public class AuthFriendEngine
{
	public List<AuthFriendData> friends = new List<AuthFriendData> ();

	public void load()
	{
		FB.API ("/me/friends?fields=id,name" , HttpMethod.GET , (IGraphResult result) => 
		{
			friends.Clear ();
			if (!string.IsNullOrEmpty (result.Error))
				return;

			foreach (object entry in result.ResultDictionary["data"] as List<object>)
			{
				Dictionary<string,object> friend = entry as Dictionary<string,object>;
				friends.Add (new AuthFriendData (friend["id"] as string , friend["name"] as string));
			}
		});
	}

	/// <summary>
	/// Never null: an unknown id gives a friend with an empty name.
	/// </summary>
	public AuthFriendData getFriend(string id)
	{
		foreach (AuthFriendData friend in friends)
			if (friend.id == id)
				return friend;

		return new AuthFriendData (id , string.Empty);
	}
}
