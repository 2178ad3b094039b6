/// <summary>
/// Forwards idFavoriteCategory alone into a new RequestTournamentStartSelectFavoriteCategory;
/// unlike the game task, no game id is taken.
/// </summary>
public class TaskTournamentGameStartSelectFavoriteCategory : TaskRequest<RequestTournamentStartSelectFavoriteCategory, ErrorRequestTournamentStartSelectFavoriteCategory>
{
	public TaskTournamentGameStartSelectFavoriteCategory(int idFavoriteCategory) : base(new RequestTournamentStartSelectFavoriteCategory(idFavoriteCategory))
	{
	}
}
