/*
 * Base backend for review prompts and app badge counts in which every virtual method does nothing,
 * so a subclass without overrides is entirely inert.
 */
using UnityEngine;

public class MiscEngine 
{
	public virtual void askForReview(int launchCount, float hoursBetweenPrompts, string title, string message, string remindMeLaterTitle, string dontAskAgainTitle, string rateItTitle)
	{

	}

	public virtual void askForReviewNow(string title, string message, string remindMeLaterTitle, string dontAskAgainTitle, string rateItTitle)
	{

	}

	public virtual void incrementBadgeCount()
	{

	}

	public virtual void resetBagdeCount()
	{

	}
}
