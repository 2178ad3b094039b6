using UnityEngine;

/// <summary>
/// Gameplay analytics: each event is written to the log with its value.
/// </summary>
public class Analytics : Singleton<Analytics>
{
	public void GameplayEvent(string eventName, int value)
	{
		Debug.Log("Analytics: " + eventName + " = " + value);
	}
}
