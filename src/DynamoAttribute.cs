/*
 * Pairs a DynamoDB attribute name with its AttributeValue, treating the value as either a single
 * string (S) or a string set (SS). The kind is fixed once at construction and steers setValue and
 * getValue, which convert values through CastUtils.
 */
using UnityEngine;
using System.Collections.Generic;

using Amazon.DynamoDBv2.Model;

public class DynamoAttribute {
	
	public enum TYPE {S,SS}

	public TYPE type;
	public string name;
	public AttributeValue attributeValue;
	
	public DynamoAttribute(string _name) {
		name = _name;
		attributeValue = new AttributeValue();
        setType();	
	}

	public DynamoAttribute(string _name, AttributeValue _attributeValue) {
        name = _name;
        attributeValue = _attributeValue;
        setType();
	}
	
    /// <summary>
    /// A value that already holds a string set is SS; anything else, including a new empty
    /// AttributeValue, is treated as S.
    /// </summary>
    private void setType() {
        if (attributeValue.IsSetSS())
            type = TYPE.SS;
        else
            type = TYPE.S;
    }
	
    public void setValue(object value) {
        switch(type) {
            case TYPE.S: setValueS(CastUtils.getString(value)); break;
            case TYPE.SS: setValueSS(CastUtils.getListString(value)); break;
        }
	}

	private void setValueS(string value) {
		attributeValue.S = value;	
	}

	private void setValueSS(List<string> value) {
		attributeValue.SS = value;	
	}


    public object getValue() {
        switch (type) {
            case TYPE.S: return getValueS();
            case TYPE.SS: return getValueSS();
        }
        return null;
    }

	public string getValueS() {
		return attributeValue.S;
	}
	
	public List<string> getValueSS() {
		return attributeValue.SS;
	}

	/// <summary>
	/// Returns a single-entry map keyed by the name, the shape the SDK uses for keys and items.
	/// </summary>
	public Dictionary<string,AttributeValue> getAttribute() {
		Dictionary<string,AttributeValue> attributes = new Dictionary<string, AttributeValue>();
		attributes.Add(name,attributeValue);
		return attributes;
	}

	/// <summary>
	/// For S only the exact empty string fails, so a null string still passes; string sets are
	/// never rejected here.
	/// </summary>
	public bool isValid() {
		if(name == string.Empty)
            return false;
        switch (type) {
            case TYPE.S:
                if (getValueS() == string.Empty)
                    return false;
                break;
            case TYPE.SS:
                break;
        }
		return true;
	}
}
