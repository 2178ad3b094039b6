// Game states and kinds. Names match the strings the server sends (see Game.getState, getType).
namespace GameConfig
{
	public enum GAME_TYPE
	{
		NORMAL,
		DEFY,
		CLASSIC,
		ROW
	}

	public enum GAME_STATE
	{
		CREATED,
		PENDING,
		IN_PROGRESS,
		FINISHED
	}

	public enum GAME_USER_STATE
	{
		YOUR_TURN,
		WAITING,
		WIN,
		LOSE,
		WIN_GIVE_UP,
		LOSE_GIVE_UP
	}

	public enum GAME_ROUND_STATE
	{
		YOUR_TURN,
		WAITING,
		WIN,
		LOSE,
		DRAW
	}

	public enum GAME_ANSWER_STATE
	{
		NONE,
		STARTED,
		FINISHED
	}

	public enum TOURNAMENT_USER_STATE
	{
		SELECT_FAVORITE_CATEGORY,
		WAITING,
		VIEW_RESULT,
		FINISH
	}

	public enum TOURNAMENT_ROUND_STATE
	{
		NONE,
		WIN,
		LOSE,
		DRAW
	}

	public enum JOKER
	{
		FIFTY_FIFTY,
		MORE_TIME
	}
}
