/*
 * Base achievement backend whose virtual methods do nothing. A subclass overrides them and calls
 * authenticateSucceeded or authenticateFailed to raise the matching event, so a base instance
 * raises neither one.
 */
using UnityEngine;
using System;

public class AchievementEngine
{
	public event Action onAuthenticateSucceded;
	public event Action onAuthenticateFailed;

	public virtual void authenticate()
	{
	}

	protected virtual void authenticateSucceeded()
	{
		if (onAuthenticateSucceded != null)
			onAuthenticateSucceded ();
	}

	protected virtual void authenticateFailed()
	{
		if (onAuthenticateFailed != null)
			onAuthenticateFailed ();
	}

	public virtual void unlock(AchievementObject achievement)
	{
	}

	public virtual void reset(string achievement)
	{
	}

	public virtual void reset()
	{
	}

	public virtual void showAchievementUI()
	{
	}
}
