/*
 * Collects DynamoDB attributes by name, and add replaces any attribute with the same name. It
 * converts from an SDK item with parseAttributes and to a plain dictionary with toData. It also
 * builds an UpdateExpression and its value map for an update request.
 */
using UnityEngine;
using System.Collections.Generic;

using Amazon.DynamoDBv2.Model;

public class DynamoItem {

	public List<DynamoAttribute> attributes = new List<DynamoAttribute>();
	public string updateExpression = string.Empty;
	public Dictionary<string, AttributeValue> updateExpressionAttributeValues = new Dictionary<string, AttributeValue>();
	
	public DynamoItem() {
		
	}

	public void addRange(DynamoItem item) {
		foreach(DynamoAttribute attr in item.attributes) 
			add(attr);
	}

	public void add(string name,AttributeValue attr) {
		if(name == string.Empty)
			return;
		add(new DynamoAttribute(name,attr));
	}

	/// <summary>
	/// Removing first keeps one attribute per name, and the new one goes to the end of the list.
	/// </summary>
	public void add(DynamoAttribute attr) {
		remove(attr.name);
		attributes.Add(attr);
	}

	public void remove(string name) {
		foreach(DynamoAttribute attr in attributes) {
			if(attr.name == name) {
				attributes.Remove(attr);
				// Leaving the loop right after Remove avoids carrying on a foreach over a changed
				// list, which would throw.
				break;
			}
		}
	}

	public void update(DynamoItem item) {
		foreach(DynamoAttribute attr in item.attributes) {
			DynamoAttribute oldAttr = getAttribute(attr.name);
			// An empty name marks the placeholder getAttribute returns for a missing name, so the
			// attribute is added. Otherwise the existing attribute keeps its S or SS kind and
			// takes the new value.
			if(oldAttr.name == string.Empty)  {
				add(attr);
				continue;
			}
            oldAttr.setValue(attr.getValue());
		}
	}

	public DynamoAttribute getAttribute(string name) {
		foreach(DynamoAttribute attr in attributes) {
			if(attr.name == name)
				return attr;
		}
		return new DynamoAttribute(string.Empty);
	}

	public bool exist() {
		if(attributes.Count > 0)
			return true;
		return false;
	}

	public void generateUpdateExpression () {
		updateExpression = string.Empty;
		updateExpressionAttributeValues = new Dictionary<string, AttributeValue>();
		
		if(attributes.Count == 0)
			return;
		
		// For attributes a and b this yields "SET a = :a, b = :b", with values keyed ":a" and
		// ":b". Invalid attributes are skipped, and the last line cuts the trailing comma and
		// space.
		updateExpression = "SET ";
		updateExpressionAttributeValues = new Dictionary<string, AttributeValue>();
		foreach(DynamoAttribute attr in attributes) {
			if(!attr.isValid()) 
				continue;
			updateExpression += attr.name+ " = :"+attr.name+", ";
			updateExpressionAttributeValues.Add(":"+attr.name,attr.attributeValue);
		}
		updateExpression = updateExpression.Remove(updateExpression.Length -2);
	}

	public static DynamoItem parseAttributes (Dictionary<string,AttributeValue> items) {
		DynamoItem attributes = new DynamoItem();
		foreach(KeyValuePair<string,AttributeValue> _item in items)
			attributes.add(new DynamoAttribute(_item.Key,_item.Value));
		return attributes;
	}

	public Dictionary<string,object> toData() {
		Dictionary<string,object> data = new Dictionary<string, object>();
		foreach(DynamoAttribute attr in attributes)
			data.Add(attr.name,attr.getValue());
		return data;
	}
}
