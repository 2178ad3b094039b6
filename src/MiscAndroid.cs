/*
 * Shows Android review prompts through Prime31 EtceteraAndroid. The button titles are set first,
 * and then the prompt is either scheduled by launch count and hours or shown at once.
 */
using UnityEngine;

public class MiscAndroid : MiscEngine
{
	public override void askForReview (int launchCount, float hoursBetweenPrompts, string title, string message, string remindMeLaterTitle, string dontAskAgainTitle, string rateItTitle)
	{
		Prime31.EtceteraAndroid.askForReviewSetButtonTitles(remindMeLaterTitle, dontAskAgainTitle, rateItTitle);
		// hoursBetweenPrompts is truncated to int and passed for both hour arguments, so 2.9
		// becomes 2.
		Prime31.EtceteraAndroid.askForReview(launchCount, (int)hoursBetweenPrompts, (int)hoursBetweenPrompts, title, message, false);
	}
	
	public override void askForReviewNow(string title, string message, string remindMeLaterTitle, string dontAskAgainTitle, string rateItTitle)
	{
		Prime31.EtceteraAndroid.askForReviewSetButtonTitles(remindMeLaterTitle, dontAskAgainTitle, rateItTitle);
		Prime31.EtceteraAndroid.askForReviewNow(title, message, false);
	}
}
