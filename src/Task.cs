using System;

/// <summary>
/// One server call. Callers subscribe after execute has returned: both events are raised later,
/// once the reply is in.
/// </summary>
public abstract class Task
{
	public event Action<Task> onTaskSucceeded;
	public event Action<Task, Error> onTaskFailed;

	public abstract void execute();

	protected void taskSucceeded()
	{
		if (onTaskSucceeded != null)
			onTaskSucceeded(this);
	}

	protected void taskFailed(Error error)
	{
		if (onTaskFailed != null)
			onTaskFailed(this, error);
	}
}
