/*
 * Drives User, Game, DynamoUser and DynamoGame against AmazonDynamoDBClient.Tables, an in-memory
 * map from table name to rows that each test fills and then reads directly. Every call is
 * asynchronous. wait starts a call, lets the engine run until its callback fires, and returns the
 * error name, where "none" means success.
 */
using System.Collections.Generic;
using Amazon.DynamoDBv2;
using Amazon.DynamoDBv2.Model;
using UnityEngine;
using Xunit;
using Row = System.Collections.Generic.Dictionary<string, Amazon.DynamoDBv2.Model.AttributeValue>;

/// The game's tables through User, Game and the Dynamo classes, against the DynamoDB stand-in.
[Collection("Engine")]
public class DynamoTests
{
	static Dictionary<string, List<Row>> tables => AmazonDynamoDBClient.Tables;

	/// <summary>
	/// xUnit builds a new instance for each test, so every test starts from a reset engine, a fresh
	/// DynamoManager and no tables.
	/// </summary>
	public DynamoTests()
	{
		EngineHost.Reset();
		new GameObject("DynamoManager").AddComponent<DynamoManager>();
		tables.Clear();
	}

	static string wait(System.Action<System.Action<ErrorDynamo>> call)
	{
		string result = null;
		call(err => result = err.name);
		// The assertion fails if the callback has not fired within the 2f limit given to RunUntil.
		Assert.True(EngineHost.RunUntil(() => result != null, 2f));
		return result;
	}

	/// <summary>
	/// Takes alternating attribute names and string values, so it needs an even count: row("id",
	/// "u1") gives one attribute, id = u1.
	/// </summary>
	static Row row(params string[] pairs)
	{
		Row item = new Row();
		for (int i = 0; i < pairs.Length; i += 2)
			item[pairs[i]] = new AttributeValue(pairs[i + 1]);
		return item;
	}

	[Fact]
	public void DeviceIsAddedToTheUserRowOnceThenRemovedAndAFailingTableChangesNothing()
	{
		tables[GeneralConfig.DYNAMO_TABLE_QE_USER] = new List<Row> { row("id", "u1") };
		User user = DataObject.create<User>(new Dictionary<string, object> { { "id", "u1" } });

		// Adding the same device twice stores it once, and the row keeps the device list as a JSON
		// array string.
		Assert.Equal("none", wait(done => user.addDevice("arn:1", done)));
		Assert.Equal("none", wait(done => user.addDevice("arn:1", done)));
		Assert.Equal(new[] { "arn:1" }, user.devices);
		Assert.Equal("[\"arn:1\"]", tables[GeneralConfig.DYNAMO_TABLE_QE_USER][0]["devices"].S);

		Assert.Equal("none", wait(done => user.removeDevice("arn:1", done)));
		Assert.Empty(user.devices);
		Assert.Equal("[]", tables[GeneralConfig.DYNAMO_TABLE_QE_USER][0]["devices"].S);

		// With no tables every call fails with DYNAMO_ERROR, and the user's device list stays as
		// it was.
		tables.Clear();
		Assert.Equal("DYNAMO_ERROR", wait(done => user.addDevice("arn:2", done)));
		Assert.Empty(user.devices);

		// The same handle tried again once the table answers writes the id.
		DynamoUser handle = user.getDynamoTable();
		Assert.Equal("DYNAMO_ERROR", wait(done => handle.addDevice("arn:2", done)));
		tables[GeneralConfig.DYNAMO_TABLE_QE_USER] = new List<Row> { row("id", "u1") };
		Assert.Equal("none", wait(done => handle.addDevice("arn:2", done)));
		Assert.Equal("[\"arn:2\"]", tables[GeneralConfig.DYNAMO_TABLE_QE_USER][0]["devices"].S);
	}

	[Fact]
	public void GameIsFoundInWhicheverTableHoldsItAndGameAndUserRefreshFromTheirRows()
	{
		// All four game tables have to exist because the lookup tries each of them; the game is
		// placed only in the in-progress table.
		foreach (string table in new[] { GeneralConfig.DYNAMO_TABLE_QE_GAME_CREATED, GeneralConfig.DYNAMO_TABLE_QE_GAME_PENDING, GeneralConfig.DYNAMO_TABLE_QE_GAME_PROGRESS, GeneralConfig.DYNAMO_TABLE_QE_GAME_FINISHED })
			tables[table] = new List<Row>();
		tables[GeneralConfig.DYNAMO_TABLE_QE_GAME_PROGRESS].Add(row("id", "g1", "state", "IN_PROGRESS", "rounds", "[{\"category_id\":3}]"));
		tables[GeneralConfig.DYNAMO_TABLE_QE_USER] = new List<Row> { row("id", "u1", "nickname", "Ann") };

		DynamoGame found = new DynamoGame();
		Assert.Equal("none", wait(done => found.retrieveTable("g1", done)));
		Assert.Equal(GeneralConfig.DYNAMO_TABLE_QE_GAME_PROGRESS, found.tableName);
		Game game = DataObject.create<Game>(new Dictionary<string, object> { { "id", "g1" }, { "state", "PENDING" } });
		// update copies the row's state and rounds over the local PENDING game, so the single
		// round stored as JSON comes through.
		game.update(found);
		Assert.Equal("g1 IN_PROGRESS 1", game.getId() + " " + game.getString("state") + " " + game.rounds.Count);

		DynamoGame missing = new DynamoGame();
		wait(done => missing.retrieveTable("g2", done));
		// A game found in no table leaves the handle reporting that it does not exist.
		Assert.False(missing.exist());

		User user = DataObject.create<User>(new Dictionary<string, object> { { "id", "u1" } });
		DynamoUser handle = user.getDynamoTable();
		Assert.Equal("none", wait(done => handle.addDevice("arn:2", done)));
		// The handle's row also carries the nickname, so update brings both the nickname and the
		// new device into the user.
		user.update(handle);
		Assert.Equal("Ann arn:2", user.getString("nickname") + " " + string.Join(",", user.devices));
	}
}
