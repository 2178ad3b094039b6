using System;

/// <summary>
/// A task that runs one request. On failure the request's first error (a server error, or
/// WWW_FAIL, REQUEST_FAILED or MAINTENANCE) is rebuilt as TError, the call's own error class,
/// through its (name, data) constructor.
/// </summary>
public class TaskRequest<TRequest, TError> : Task where TRequest : RestRequest where TError : ErrorRequest
{
	public TRequest request;

	public TaskRequest(TRequest _request)
	{
		request = _request;
		request.onRequestSuccess += (RestRequest sender) => taskSucceeded();
		request.onRequestFail += requestFailed;
		request.onWWWFail += requestFailed;
	}

	public override void execute()
	{
		request.execute();
	}

	void requestFailed(RestRequest sender)
	{
		Error error = request.getFirstError();
		taskFailed((Error)Activator.CreateInstance(typeof(TError), error.name, error.data));
	}
}
