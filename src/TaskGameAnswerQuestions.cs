/*
 * Forwards gameId, the int-to-int answers dictionary and jokerGamblingIdQuestion, in that order,
 * into a new RequestGameAnswerQuestions for the base task.
 */
using System.Collections.Generic;

public class TaskGameAnswerQuestions : TaskRequest<RequestGameAnswerQuestions, ErrorRequestGameAnswerQuestions>
{
	public TaskGameAnswerQuestions(string gameId, Dictionary<int,int> answers, int jokerGamblingIdQuestion) : base(new RequestGameAnswerQuestions(gameId, answers, jokerGamblingIdQuestion))
	{
	}
}
