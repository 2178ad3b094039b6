/*
 * Reads an opponent's nickname and the string list stored under current.
 */
using System.Collections.Generic;

public class UserTournamentOppenent : DataObject {

    public UserTournamentOppenent() {
    
    }

	public List<string> getCurrent() {
		return getListString("current");
	}

	public string getNickname() {
		return getString("nickname");
	}
}
