/*
 * Connects achievements to Google Play Games through Prime31. authenticate attaches handlers to
 * GPGManager events and starts a silent sign-in, and the result goes to the base class, which
 * raises onAuthenticateSucceded or onAuthenticateFailed. unlock and showAchievementUI call
 * PlayGameServices directly.
 */
using UnityEngine;


public class AchievementAndroid : AchievementEngine
{
	public override void authenticate()
	{
		Debug.Log("authenticateLocalPlayer");
		Prime31.GPGManager.authenticationSucceededEvent += playerAuthenticated;
		Prime31.GPGManager.authenticationFailedEvent += playerFailedToAuthenticate;
		Prime31.GPGManager.unlockAchievementFailedEvent += reportAchievementFailed;
		Prime31.GPGManager.unlockAchievementSucceededEvent += reportAchievementFinished;
		Prime31.PlayGameServices.attemptSilentAuthentication();
	}
	
	void playerAuthenticated(string userId)
	{
		authenticateSucceeded();
	}
	
	void playerFailedToAuthenticate(string error)
	{
		authenticateFailed();
	}
	
	public override void unlock(AchievementObject achievement)
	{
		// An achievement with a null or empty Play Games id is skipped, and no error or event is
		// raised.
		if (achievement.androidId == null || achievement.androidId == string.Empty)
			return;
		
		Prime31.PlayGameServices.unlockAchievement(achievement.androidId, true);
	}

	void reportAchievementFinished(string identifier,bool newUnlock)
	{
	}
	
	void reportAchievementFailed(string identifier, string error)
	{
	}

	public override void showAchievementUI()
	{
		Prime31.PlayGameServices.showAchievements();
	}
}
