/*
 * Keeps the player's unlocked achievement ids and sends unlocks to a platform engine. init loads
 * the saved id list from PlayerPrefs or starts with an empty one, picks the engine by build type,
 * subscribes to its sign-in events and then authenticates. A sign-in success and a sign-in failure
 * both lead to onEngineReady, and a failure first swaps in the default engine. unlock records each
 * id once, forwards it and saves the list. checkAchievements, showAchievementUI and resetAll use
 * engine or the list without null checks, so init must come first, while unlock just returns false
 * until then.
 */
using UnityEngine;
using System;

/// <summary>
/// AchievementLibrary
/// Componente de gerenciamento de achievement.
/// </summary>
public class AchievementLibrary : Singleton<AchievementLibrary>
{
	/// <summary>
	/// Every read, write and delete passes this name through GeneralConfig.getPlayerPrefsKey first.
	/// </summary>
	public static string playerPrefsUnlockedAchievements = "ACHIEVEMENT_LIBRARY_UNLOCKED";
	
	public AchievementEngine engine;
	public AchievementUnlocked unlockedAchievements;
	
	public event Action onEngineReady;
	
	public void init()
	{
		print("++++++++++++++++++++++++++ init achievements");
		
		//LOAD UNLOCKED
		if (PlayerPrefs.HasKey(GeneralConfig.getPlayerPrefsKey(playerPrefsUnlockedAchievements)))
		{
			unlockedAchievements = new AchievementUnlocked(PlayerPrefs.GetString(GeneralConfig.getPlayerPrefsKey(playerPrefsUnlockedAchievements)));
		}
		else
		{
			unlockedAchievements = new AchievementUnlocked();
		}
		
		switch (GeneralConfig.buildType)
		{
			case GeneralConfig.BUILD_TYPE.STANDALONE:
				engine = new AchievementEngineDefault();
				break;
			
			case GeneralConfig.BUILD_TYPE.ANDROID:
				engine = new AchievementAndroid();
				break;
			
			case GeneralConfig.BUILD_TYPE.IOS:
				engine = new AchievementGameCenterIOS();
				break;
			
			default:
				engine = new AchievementEngine();
				break;
		}

		// This check runs after the switch, so in the editor the default engine replaces whatever
		// the build type chose.
		if (Application.isEditor)
		{
			engine = new AchievementEngineDefault();
		}
		
		// The handlers are attached before authenticate because AchievementEngineDefault raises
		// success inside authenticate, and subscribing afterwards would miss that event.
		engine.onAuthenticateSucceded += onAuthenticateSucceded;
		engine.onAuthenticateFailed += onAuthenticateFailed;
		engine.authenticate();
	}
	
	void onAuthenticateSucceded()
	{
		Debug.Log("Achievement Engine: " + engine.GetType());
		
		if (onEngineReady != null)
			onEngineReady();
	}

	/// <summary>
	/// Puts the offline engine in place and still reports readiness. The replacement has no
	/// handlers attached, and it handles every later unlock and showAchievementUI call.
	/// </summary>
	void onAuthenticateFailed()
	{
		//caso dê pau no login do gamecenter
		engine = new AchievementEngineDefault();
		onAuthenticateSucceded();
	}
	
	public void saveUnlockedAchievements()
	{
		// The whole list is serialized and overwrites the stored string each time.
		// PlayerPrefs.Save then writes it to disk right away.
		PlayerPrefs.SetString(GeneralConfig.getPlayerPrefsKey(playerPrefsUnlockedAchievements), unlockedAchievements.ToJson());
		PlayerPrefs.Save();
	}

	public void checkAchievements()
	{
		print("++++++++++++++++++++++++++ check achievements");

		// Replays every saved unlock on the engine, without saving again.
		foreach(string achievementID in unlockedAchievements.getUnlockedAchievements())
		{
			engine.unlock(AchievementConfig.getAchievement(achievementID));
		}
	}
	
	public bool unlock(AchievementObject achievement)
	{
		// Before init there is no engine, so the call returns false and nothing is recorded.
		if (engine == null)
			return false;
		
		// addUnlocked returns false for an id that is already held, so a repeat unlock skips the
		// engine call and the save, and returns false.
		if (unlockedAchievements.addUnlocked(achievement.id))
		{
			print("++++++++++++++++++++++++++ unlock " + achievement.id);
			engine.unlock(achievement);
			saveUnlockedAchievements();
		}
		else
			return false;
		
		return true;
	}
	
	public void showAchievementUI()
	{
		engine.showAchievementUI();
	}

	/// <summary>
	/// Deletes the saved key and empties the in-memory list, so every id can be unlocked again.
	/// </summary>
	public void resetAll()
	{
		// None of the engines override reset, so in practice only the local list and the saved key
		// are cleared.
		engine.reset();
		unlockedAchievements = new AchievementUnlocked();
		PlayerPrefs.DeleteKey(GeneralConfig.getPlayerPrefsKey(playerPrefsUnlockedAchievements));
		PlayerPrefs.Save();
	}
}
