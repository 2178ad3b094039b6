/*
 * Forwards the string dictionary into a new RequestAccountUpdate, with ErrorRequestAccountUpdate
 * errors.
 */
using System.Collections.Generic;

public class TaskAccountUpdate : TaskRequest<RequestAccountUpdate, ErrorRequestAccountUpdate>
{
	public TaskAccountUpdate(Dictionary<string,string> data) : base(new RequestAccountUpdate(data))
	{
	}
}
