/*
 * A list of purchase ids, which can be filled by copying another list.
 */
using UnityEngine;
using System.Collections.Generic;

public class UserInApp : List<string>{
	
	public UserInApp() {
		
	}

	public UserInApp(List<string> data) {
		foreach(string id in data)
			Add(id);
	}
}
