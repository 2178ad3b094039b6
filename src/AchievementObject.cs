/// <summary>
/// Holds one achievement's shared id, its locked and unlocked image names and its per-platform ids,
/// with chainable setters. setAndroidId also writes iosId, so a distinct iOS id must be set after
/// it.
/// </summary>
public class AchievementObject
{
	public string id;
	public string imgLocked;
	public string imgUnlocked;
	public string androidId;
	public string iosId;
	
	#region FLUENT SETTERS
	
	public AchievementObject setId (string value)
	{
		this.id = value;
		return this;
	}
	
	public AchievementObject setImgLocked (string value)
	{
		this.imgLocked = value;
		return this;
	}
	
	public AchievementObject setImgUnlocked (string value)
	{
		this.imgUnlocked = value;
		return this;
	}
	
	public AchievementObject setAndroidId (string value)
	{
		this.setIosId (value);
		this.androidId = value;
		return this;
	}
	
	public AchievementObject setIosId (string value)
	{
		this.iosId = value;
		return this;
	}
	
	#endregion
}
