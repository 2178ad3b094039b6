/*
 * Loads a game record that lives in one of four tables, one per game state. The constructor picks
 * the table for its state. retrieveTable probes the created, pending, in-progress and finished
 * tables in that fixed order through checkTable, which repoints tableName and calls the inherited
 * get. toData rewrites the stored rounds string as parsed JSON.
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

public class DynamoGame : DynamoObject {

	public GameConfig.GAME_STATE currentState;

	public DynamoGame() {
		
	}
	
	public DynamoGame(GameConfig.GAME_STATE state) {
		currentState = state;
        tableName = getTable(state);
    }

	/// <summary>
	/// Switches on currentState; any unlisted state falls back to the created table.
	/// </summary>
	private string getTable(GameConfig.GAME_STATE state) {
		switch(currentState) {
            case GameConfig.GAME_STATE.CREATED : return GeneralConfig.DYNAMO_TABLE_QE_GAME_CREATED; 
            case GameConfig.GAME_STATE.PENDING : return GeneralConfig.DYNAMO_TABLE_QE_GAME_PENDING;
            case GameConfig.GAME_STATE.IN_PROGRESS : return GeneralConfig.DYNAMO_TABLE_QE_GAME_PROGRESS;
            case GameConfig.GAME_STATE.FINISHED : return GeneralConfig.DYNAMO_TABLE_QE_GAME_FINISHED;
		}
		return GeneralConfig.DYNAMO_TABLE_QE_GAME_CREATED;
	}

	public void retrieveTable(string id,Action<ErrorDynamo> callback) {
		List<string> tables = new List<string>();
		tables.Add(getTable(GameConfig.GAME_STATE.CREATED));
		tables.Add(getTable(GameConfig.GAME_STATE.PENDING));
		tables.Add(getTable(GameConfig.GAME_STATE.IN_PROGRESS));
		tables.Add(getTable(GameConfig.GAME_STATE.FINISHED));
		tables.Remove(getTable(currentState));
		tables.Insert(0,getTable(currentState));
		// Each probe that fails or finds nothing, errors included, moves on to the next table. The
		// callback fires once, with the error from the probe that ended the search, and tableName
		// stays on the last table checked while currentState is left unchanged.
		checkTable(GeneralConfig.DYNAMO_TABLE_QE_GAME_CREATED,id,(bool isCreated, ErrorDynamo err1)=>{
			if(isCreated) {
				if(callback!=null) callback(err1);
			}
			else {
				checkTable(GeneralConfig.DYNAMO_TABLE_QE_GAME_PENDING,id,(bool isPending, ErrorDynamo err2)=>{
					if(isPending) {
						if(callback!=null) callback(err2);
					}
					else {
						checkTable(GeneralConfig.DYNAMO_TABLE_QE_GAME_PROGRESS,id,(bool isProgress, ErrorDynamo err3)=>{
							if(isProgress) {
								if(callback!=null) callback(err3);
							}	
							else {
								checkTable(GeneralConfig.DYNAMO_TABLE_QE_GAME_FINISHED,id,(bool isFinished, ErrorDynamo err4)=>{
									if(callback!=null) callback(err4);
								});
							}
						});
					}
				});

			}
		});
	}

	private void checkTable(string table,string id,Action<bool,ErrorDynamo> callback) {
		tableName = table;
		get(id,(ErrorDynamo err)=>{
			// A name of "none" means the read succeeded; only then does exist() tell whether the
			// id was in this table.
			if(err.name!="none") {
				if(callback!=null) callback(false,err);
				return;
			}
			if(!exist()) {
				if(callback!=null) callback(false,err);
				return;
			}
			if(callback!=null) callback(true,err);
		});
	}
	
	public override System.Collections.Generic.Dictionary<string, object> toData () {
		Dictionary<string, object> jData =  base.toData ();
		jData.Remove("rounds");
		// Rounds are kept as a JSON string, and MiniJSON turns it into nested lists and
		// dictionaries for the returned map.
		object rounds = Json.Deserialize(getData("rounds"));
		jData.Add("rounds",rounds);
		return jData;
	}

}
