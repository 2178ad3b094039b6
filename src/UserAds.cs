/// <summary>
/// Reads the user's ad section, exposing only its secondRemaining count.
/// </summary>
public class UserAds : DataObject {

    public UserAds() {
    
    }


	public int getSecondRemaining() {
		return getInt("secondRemaining");
	}
}
