/*
 * Reads camembert, gold and ticket balances; hasGold is true when gold is at least nb, so 100 gold
 * covers a cost of 100.
 */
using UnityEngine;

public class UserCurrency : DataObject {

    public UserCurrency() {
    
    }


	public int getCamembert() {
		return getInt("camembert");
	}

	public int getGold() {
		return getInt("gold");
	}

	public int getTicket() {
		return getInt("ticket");
	}

	public bool hasGold(int nb) {
		if(getGold() >= nb)
			return true;
		return false;
	}

}
