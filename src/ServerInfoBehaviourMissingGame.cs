/// <summary>
/// The server no longer has the game: OK drops it from the player's games and returns home.
/// </summary>
public class ServerInfoBehaviourMissingGame : ServerInfoBehaviour
{
	public Game game;

	public ServerInfoBehaviourMissingGame(string _name, Game _game) : base(_name)
	{
		game = _game;
		txtBtn1 = TextManager.GetText("error_popup_btn_ok");
		callbackBtn1 = () =>
		{
			Singleton<UserManager>.Instance.currentGames.Remove(game);
			goHome();
		};
	}
}
