using System.Collections.Generic;

/// <summary>
/// game/answer/questions: sends the player's answers to the current round.
/// </summary>
public class RequestGameAnswerQuestions : RequestQuiz<Game>
{
	public RequestGameAnswerQuestions(string gameId, Dictionary<int,int> answers, int jokerGamblingIdQuestion) : base("game/answer/questions")
	{
		addField("game_id", gameId);
		addAnswers(answers, jokerGamblingIdQuestion);
	}
}
