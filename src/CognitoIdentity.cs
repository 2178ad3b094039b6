/*
 * Wraps an identity response as a data map and reads its IdentityId and Token entries; create
 * swaps in an existing dictionary.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Amazon.Runtime;

[Serializable]
public class CognitoIdentity : DataObject {

	public CognitoIdentity() {

	}

	public static CognitoIdentity create(Dictionary<string,object> jData) {
		return new CognitoIdentity {
			data = jData
		};
	}

	public string getIdentityID() {
		return getString("IdentityId");
	}

	public string getToken() {
		return getString("Token");
	}
}
