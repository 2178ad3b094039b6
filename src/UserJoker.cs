/// <summary>
/// Reads the user's joker section: limit, quantity and seconds remaining.
/// </summary>
public class UserJoker : DataObject {

    public UserJoker() {
    
    }

	public int getLimit() {
		return getInt("limit");
	}

	public int getQty() {
		return getInt("qty");
	}

	public int getSecondRemaining() {
		return getInt("secondRemaining");
	}
}
