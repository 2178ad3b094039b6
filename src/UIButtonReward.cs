/// <summary>
/// Reward button; REWARD names the kinds of reward a bubble can show.
/// </summary>
public class UIButtonReward : UIButtonText
{
	public enum REWARD
	{
		GOLD,
		TICKET,
		RANK,
		SLICE,
		JOKER
	}
}
