using System.Collections.Generic;

/// <summary>
/// The products sold in the game, with the price shown until the store gives its own.
/// </summary>
public static class InAppConfig
{
	public const string IN_APP_PREMIUM = "premium";

	public static List<InAppObject> inApps = new List<InAppObject>
	{
		new InAppObject ().setId (IN_APP_PREMIUM).setAndroidId (IN_APP_PREMIUM).setIosId (IN_APP_PREMIUM).setIsConsumable (false).setDefaultPrice ("$1.99")
	};

	/// <summary>
	/// Null for an unknown id.
	/// </summary>
	public static InAppObject getInApp(string id)
	{
		foreach (InAppObject inApp in inApps)
			if (inApp.id == id)
				return inApp;

		return null;
	}
}
