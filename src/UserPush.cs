/// <summary>
/// Reads a push record, exposing only its pushid number.
/// </summary>
public class UserPush : DataObject {

    public UserPush() {
    
    }


	public int getPushId() {
		return getInt("pushid");
	}
}
