/*
 * Forwards the answers dictionary and jokerGamblingIdQuestion into a new
 * RequestTournamentPlayAnswerQuestions; unlike the game task, no game id is passed.
 */
using System.Collections.Generic;

public class TaskTournamentGamePlayAnswerQuestions : TaskRequest<RequestTournamentPlayAnswerQuestions, ErrorRequestTournamentPlayAnswerQuestions>
{
	public TaskTournamentGamePlayAnswerQuestions(Dictionary<int,int> answers, int jokerGamblingIdQuestion) : base(new RequestTournamentPlayAnswerQuestions(answers, jokerGamblingIdQuestion))
	{
	}
}
