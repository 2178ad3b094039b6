/// <summary>
/// Shows the current user's rank.
/// </summary>
public class UILabelRank : UILabelUser
{
	protected override int value(User user)
	{
		return user.profile.getRank();
	}
}
