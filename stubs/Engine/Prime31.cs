// Stand-in for the Prime31 Android plug-ins (Play Game Services and Etcetera). There is no device here:
// sign-in and unlocks answer "failed" on the next frame, as the plug-in answers later; review prompts are only logged.
using System;

namespace Prime31
{
	/// <summary>
	/// Each failure event is raised once, on the first EngineHost frame after the call, by a
	/// handler that unhooks itself before it runs; the succeeded events are never raised here.
	/// </summary>
	public static class GPGManager
	{
#pragma warning disable 67 // raised by a real device only
		public static event Action<string> authenticationSucceededEvent;
		public static event Action<string> authenticationFailedEvent;
		public static event Action<string, bool> unlockAchievementSucceededEvent;
		public static event Action<string, string> unlockAchievementFailedEvent;
#pragma warning restore 67

		internal static void authenticationFailed(string error)
		{
			nextFrame(() => { if (authenticationFailedEvent != null) authenticationFailedEvent(error); });
		}

		internal static void unlockAchievementFailed(string id, string error)
		{
			nextFrame(() => { if (unlockAchievementFailedEvent != null) unlockAchievementFailedEvent(id, error); });
		}

		private static void nextFrame(Action action)
		{
			Action once = null;
			once = () =>
			{
				UnityEngine.EngineHost.onFrame -= once;
				action();
			};
			UnityEngine.EngineHost.onFrame += once;
		}
	}

	public static class PlayGameServices
	{
		public static void attemptSilentAuthentication()
		{
			GPGManager.authenticationFailed("no device");
		}

		public static void unlockAchievement(string achievementId, bool showsCompletionNotification = true)
		{
			// showsCompletionNotification is ignored.
			GPGManager.unlockAchievementFailed(achievementId, "no device");
		}

		public static void showAchievements()
		{
			UnityEngine.Debug.Log("PlayGameServices.showAchievements: no device");
		}
	}

	public static class EtceteraAndroid
	{
		public static void askForReviewSetButtonTitles(string remindMeLaterTitle, string dontAskAgainTitle, string rateItTitle)
		{
			UnityEngine.Debug.Log("EtceteraAndroid review buttons: " + remindMeLaterTitle + " / " + dontAskAgainTitle + " / " + rateItTitle);
		}

		public static void askForReview(int launchesUntilPrompt, int hoursUntilFirstPrompt, int hoursBetweenPrompts, string title, string message, bool isAmazonAppStore = false)
		{
			UnityEngine.Debug.Log("EtceteraAndroid.askForReview after " + launchesUntilPrompt + " launches, " + hoursUntilFirstPrompt + "h, every " + hoursBetweenPrompts + "h: " + title + " - " + message);
		}

		public static void askForReviewNow(string title, string message, bool isAmazonAppStore = false)
		{
			UnityEngine.Debug.Log("EtceteraAndroid.askForReviewNow: " + title + " - " + message);
		}
	}
}
