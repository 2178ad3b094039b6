/// <summary>
/// tournament/start/select/favorite/category: picks the favorite category that starts the current tournament round.
/// </summary>
public class RequestTournamentStartSelectFavoriteCategory : RequestQuiz<TournamentGame>
{
	public RequestTournamentStartSelectFavoriteCategory(int idFavoriteCategory) : base("tournament/start/select/favorite/category")
	{
		addField("favorite_category_id", idFavoriteCategory.ToString());
	}
}
