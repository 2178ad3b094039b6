/*
 * Singleton front for review prompts and badge counts that forwards each call to the current
 * engine. The field starts as MiscEngineDefault, so calls made before init do nothing instead of
 * throwing. init then picks an engine by build type.
 */
using UnityEngine;

public class MiscLibrary : Singleton <MiscLibrary> 
{
	public MiscEngine engine = new MiscEngineDefault();
	
	public void init()
	{
		switch (GeneralConfig.buildType)
		{
			case GeneralConfig.BUILD_TYPE.STANDALONE:
				engine = new MiscEngineDefault();
				break;
			
			case GeneralConfig.BUILD_TYPE.ANDROID:
				engine = new MiscAndroid();
				break;
			
			case GeneralConfig.BUILD_TYPE.IOS:
				engine = new MiscIOS();
				break;
			
			default:
				engine = new MiscEngineDefault();
				break;
		}
		
		// This check runs after the switch, so in the editor it replaces any platform engine,
		// ANDROID included, with the default one.
		if (Application.isEditor)
		{
			engine = new MiscEngineDefault();
		}
	}
	
	public void askForReview (int launchCount, float hoursBetweenPrompts, string title, string message, string remindMeLaterTitle, string dontAskAgainTitle, string rateItTitle)
	{
		engine.askForReview(launchCount, hoursBetweenPrompts, title, message, remindMeLaterTitle, dontAskAgainTitle, rateItTitle);
	}
	
	public void askForReviewNow(string title, string message, string remindMeLaterTitle, string dontAskAgainTitle, string rateItTitle)
	{
		engine.askForReviewNow(title, message, remindMeLaterTitle, dontAskAgainTitle, rateItTitle);
	}
	
	public void incrementBadgeCount()
	{
		engine.incrementBadgeCount();
	}
	
	public void resetBagdeCount()
	{
		engine.resetBagdeCount();
	}
}
