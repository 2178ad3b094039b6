/*
 * Reads the avatar section: the current and unlocked customization ids, plus a filter over the
 * unlocked ids.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class UserAvatar : DataObject {
	public UserAvatar() {
	
	}
	
	public List<string> getCurrent() {
		return getListString("current");
	}

	public List<string> getUnlock() {
		return getListString("unlocked");
	}

	/// <summary>
	/// Keeps the order of custos and skips excluded ids; a null exclusion list excludes nothing.
	/// </summary>
	public List<string> getUnlocked(List<string> custos,List<string> exceptedCustos) {
		List<string> arr = new List<string>();
		foreach(string custoId in custos) {
			if(exceptedCustos!=null && exceptedCustos.Contains(custoId)) 
				continue;
			if(getUnlock().Contains(custoId))
				arr.Add(custoId);
		}
		return arr;
	}
}
