/*
 * Offline engine that reports sign-in success inside authenticate itself.
 */
using UnityEngine;

public class AchievementEngineDefault : AchievementEngine
{
	public override void authenticate ()
	{
		base.authenticateSucceeded ();	
	}
}
