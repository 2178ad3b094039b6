/// <summary>
/// Shows the current user's gold.
/// </summary>
public class UILabelGold : UILabelUser
{
	protected override int value(User user)
	{
		return user.currency.getGold();
	}
}
