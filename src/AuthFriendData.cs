/// <summary>
/// A friend of the player on the sign-in service (Facebook): its id and display name.
/// </summary>
public class AuthFriendData
{
	public string id;
	public string name;

	public AuthFriendData(string id, string name)
	{
		this.id = id;
		this.name = name;
	}

	public string getName()
	{
		return name;
	}
}
