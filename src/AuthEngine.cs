/// <summary>
/// The sign-in service's side of AuthManager: its friends.
/// </summary>
public class AuthEngine
{
	public AuthFriendEngine friendEngine = new AuthFriendEngine ();
}
