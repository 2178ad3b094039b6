/*
 * Reads the voucher section: progress, the code and the code's value.
 */
using UnityEngine;

public class UserVoucher : DataObject {

    public UserVoucher() {
     
    }

	public int getProgress() {
		return getInt("progress");
	}

	public string getCode() {
		return getString("code");
	}

	public int getCodeValue() {
		return getInt("codeValue");
	}
}
