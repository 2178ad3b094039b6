/*
 * Holds one DynamoDB item keyed by a single primary attribute, named "id" by default, and loads or
 * updates it asynchronously through the shared DynamoManager client. get fills the object by id,
 * after which exist is true and update can send changed attributes. Both methods report through a
 * callback, where an ErrorDynamo built with "none" marks success. setData keeps the key in
 * primaryAttribute and the remaining attributes in data.
 */
using UnityEngine;
using System.Collections.Generic;
using Amazon.DynamoDBv2.Model;

public class DynamoObject {
    public string tableName;
    public DynamoAttribute primaryAttribute;
    protected DynamoItem data = new DynamoItem();

    public DynamoObject() {
        primaryAttribute = new DynamoAttribute("id");
    }

    public void get(string id, System.Action<ErrorDynamo> callback) {
        // An empty id fails at once with ERROR and sends no request.
        if (id == string.Empty) {
            if (callback != null) callback(new ErrorDynamo(ErrorDynamo.ERROR));
            return;
        }
        primaryAttribute.setValue(id);

        Singleton<DynamoManager>.Instance.Client.GetItemAsync(tableName, primaryAttribute.getAttribute(), (result) => {
            if(result.Exception != null) {
                Debug.Log("Error dynamodb get : " + result.Exception.Message);
                if (callback != null) callback(new ErrorDynamo(ErrorDynamo.ERROR));
                return;
            }
            // On success, the returned attributes replace the whole item through setData.
            setData(DynamoItem.parseAttributes(result.Response.Item));
            if(callback != null) callback(new ErrorDynamo("none"));
        });
    }

    public void update(DynamoItem updateData, System.Action<ErrorDynamo> callback) {
        // With no key, nothing is sent, yet the callback still reports "none", the success value.
        if(!exist()) {
            if(callback != null) callback(new ErrorDynamo("none"));
            return;
        }

        // Stamps date_updated in local time, formatted yyyy-MM-dd HH:mm:ss. This happens before
        // generateUpdateExpression so that the stamp is part of the expression and its values.
        updateData.add("date_updated", new AttributeValue { S = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")});
        updateData.generateUpdateExpression();

        UpdateItemRequest updateItemRequest = new UpdateItemRequest() { 
            TableName = this.tableName
            , Key = this.primaryAttribute.getAttribute()
            , ReturnValues = Amazon.DynamoDBv2.ReturnValue.ALL_NEW
            , UpdateExpression = updateData.updateExpression
            , ExpressionAttributeValues = updateData.updateExpressionAttributeValues
        };
        Debug.Log(updateItemRequest.ToString());

        Singleton<DynamoManager>.Instance.Client.UpdateItemAsync(updateItemRequest, (result) => {
            if(result.Exception != null) {
                Debug.Log("Error dynamodb update : " + result.Exception.Message);
                if(callback != null) callback(new ErrorDynamo(ErrorDynamo.ERROR));
                return;
            }
            // ALL_NEW makes the response carry every attribute as it is after the update, and
            // data.update applies them to the local item.
            data.update(DynamoItem.parseAttributes(result.Response.Attributes));
            if(callback != null) callback(new ErrorDynamo("none"));
        });
    }

    public void setData(DynamoItem _data) {
        this.data = _data;
        // Moves the key out of the item: its value goes to primaryAttribute and the attribute is
        // removed from data, so toData returns only the non-key fields.
        this.primaryAttribute.setValue(this.data.getAttribute(this.primaryAttribute.name).getValue());
        this.data.remove(this.primaryAttribute.name);
    }

    public string getId() {
        return this.primaryAttribute.getValueS();
    }

    public string getData(string name) {
        DynamoAttribute attribute = data.getAttribute(name);
        return attribute.getValueS();
    }

    public virtual Dictionary<string, object> toData() {
        return data.toData();
    }

    public bool exist() {
        if(!string.IsNullOrEmpty(primaryAttribute.getValueS()))
            return true;
        return false;
    }
}
