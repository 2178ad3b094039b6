/*
 * Stores unlocked achievement ids as a string list under the DataObject key "unlocked". The list
 * starts empty or is loaded from JSON. addUnlocked returns false for an id that is already
 * present, so ids added through it never repeat.
 */
using System.Collections.Generic;

public class AchievementUnlocked : DataObject
{
	public AchievementUnlocked() : base()
	{
	}

	public AchievementUnlocked(string json) : base(json)
	{
	}
	
	protected override void setDefaultValues()
	{
		base.setDefaultValues();

		data.Add("unlocked", new List<string>());
	}
	
	public bool addUnlocked(string id)
	{
		if (isUnlocked(id))
			return false;
		
		getUnlockedAchievements().Add(id);
		
		return true;
	}
	
	public bool isUnlocked(string id)
	{
		if (getUnlockedAchievements().Contains(id))
			return true;
		
		return false;
	}

	public List<string> getUnlockedAchievements()
	{
		return getListString("unlocked");
	}
}
