using System.Collections.Generic;

/// <summary>
/// tournament/play/answer/questions: sends the player's answers to the current tournament round.
/// </summary>
public class RequestTournamentPlayAnswerQuestions : RequestQuiz<TournamentGame>
{
	public RequestTournamentPlayAnswerQuestions(Dictionary<int,int> answers, int jokerGamblingIdQuestion) : base("tournament/play/answer/questions")
	{
		addAnswers(answers, jokerGamblingIdQuestion);
	}
}
