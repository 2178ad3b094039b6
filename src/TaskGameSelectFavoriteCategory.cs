/// <summary>
/// Forwards gameId and idFavoriteCategory, in that order, into a new
/// RequestGameSelectFavoriteCategory for the base task.
/// </summary>
public class TaskGameSelectFavoriteCategory : TaskRequest<RequestGameSelectFavoriteCategory, ErrorRequestGameSelectFavoriteCategory>
{
	public TaskGameSelectFavoriteCategory(string gameId, int idFavoriteCategory) : base(new RequestGameSelectFavoriteCategory(gameId, idFavoriteCategory))
	{
	}
}
