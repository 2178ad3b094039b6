/*
 * Represents a user row in the user table and edits its list of device endpoints. addDevice and
 * removeDevice change the list first, then write the whole list through updateDevice and the
 * inherited update. If the write fails they undo the change.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Amazon;
using Amazon.DynamoDBv2;
using Amazon.DynamoDBv2.Model;
using Amazon.Runtime;
using Facebook.Unity;
using MiniJSON;

public class DynamoUser : DynamoObject {
	/// <summary>
	/// Has no initial list; callers such as User.getDynamoTable assign it before any device call.
	/// </summary>
	public List<string> devices;

	public DynamoUser() {
		tableName = GeneralConfig.DYNAMO_TABLE_QE_USER;
	}

	public void addDevice(string endPointArn,Action<ErrorDynamo> callback) {
		// An id that is already present is reported as success without a write.
		if(devices.Contains(endPointArn)) {
			if(callback!=null) callback(new ErrorDynamo("none"));
			return;
		}
		devices.Add(endPointArn);
		updateDevice((ErrorDynamo err)=>{
			// A failed write takes the id back out, so a retry writes it again.
			if(err.name!="none") devices.Remove(endPointArn);
			if(callback!=null) callback(err);
		});
	}

	public void removeDevice(string endPointArn, Action<ErrorDynamo> callback) {
		if(!devices.Contains(endPointArn)) {
			if(callback!=null) callback(new ErrorDynamo("none"));
			return;
		}
		devices.Remove(endPointArn);
		updateDevice((ErrorDynamo err)=>{
			// A failed write puts the id back, so a retry removes it again.
			if(err.name!="none") devices.Add(endPointArn);
			if(callback!=null) callback(err);
		});
	}

	private void updateDevice(Action<ErrorDynamo> callback) {
		DynamoItem attributes = new DynamoItem();
		// The whole list is stored as one JSON string in a plain string value, not as a string
		// set.
		attributes.add("devices",new AttributeValue(Json.Serialize(devices)));
        foreach(string device in devices)
            Debug.Log(device);
        Debug.Log(Json.Serialize(devices));
		update(attributes,(ErrorDynamo err)=>{
			if(callback!=null) callback(err);
		});
	}
}
