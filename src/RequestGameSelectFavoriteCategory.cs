/// <summary>
/// game/select/favorite/category: picks the favorite category of the game's next round.
/// </summary>
public class RequestGameSelectFavoriteCategory : RequestQuiz<Game>
{
	public RequestGameSelectFavoriteCategory(string gameId, int idFavoriteCategory) : base("game/select/favorite/category")
	{
		addField("game_id", gameId);
		addField("favorite_category_id", idFavoriteCategory.ToString());
	}
}
