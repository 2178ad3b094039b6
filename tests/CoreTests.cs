/*
 * Checks the data layer under the game. DataObject wraps a dictionary deserialized from JSON,
 * reads typed values from it, merges updates into it and runs two hooks when it is created. The
 * same getters are then exercised through AchievementUnlocked's JSON round trip, the error
 * classes' text lookup and the language manager's strings. Most tests build their object through
 * parse, which deserializes with MiniJSON and hands the resulting dictionary to DataObject.create.
 */
using System.Collections.Generic;
using MiniJSON;
using UnityEngine;
using Xunit;
using ZenveVik.Utils;

public class CoreTests
{
	/// <summary>
	/// Counts how often create calls each overridable hook, so a test can check that each runs
	/// exactly once.
	/// </summary>
	class Probe : DataObject
	{
		public int created, built;
		protected override void onCreated() { created++; }
		protected override void buildData() { built++; }
	}

	/// <summary>
	/// A string that does not deserialize to an object leaves a null dictionary here, and create
	/// then has to supply an empty one.
	/// </summary>
	static DataObject parse(string json)
	{
		return DataObject.create<DataObject>(Json.Deserialize(json) as Dictionary<string, object>);
	}

	[Fact]
	public void Getters_ConvertNumbersAndStrings()
	{
		DataObject obj = parse("{\"id\":12,\"n\":3,\"f\":2.5,\"sn\":\"7\",\"sf\":\"1.5\",\"b\":true,\"l\":[1,\"2\"],\"d\":{\"k\":\"v\"}}");
		// MiniJSON returns integers as long and fractions as double, so this boxed int gives
		// getInt a third numeric type to read.
		obj.data.Add("i", 4);

		Assert.Equal(12, obj.getId());
		Assert.Equal(3, obj.getInt("n"));
		Assert.Equal(4, obj.getInt("i"));
		// Numeric strings are parsed as well: "7" reads as 7, "1.5" as 1.5f, and the mixed list
		// [1, "2"] becomes the ints 1 and 2.
		Assert.Equal(7, obj.getInt("sn"));
		Assert.Equal(2.5f, obj.getFloat("f"));
		Assert.Equal(1.5f, obj.getFloat("sf"));
		Assert.Equal("12", obj.getString("id"));
		Assert.True(obj.getBool("b"));
		Assert.Equal(new List<int> { 1, 2 }, obj.getListInt("l"));
		Assert.Equal("v", obj.getDictionary("d")["k"]);
	}

	[Fact]
	public void Getters_MissingKeysGiveEmptyValues()
	{
		DataObject obj = new DataObject();

		// Every getter answers a missing key with an empty value rather than failing: 0, 0f, the
		// empty string, false or an empty collection, even for a null dictionary.
		Assert.Equal(0, obj.getInt("x"));
		Assert.Equal(0f, obj.getFloat("x"));
		Assert.Equal(string.Empty, obj.getString("x"));
		Assert.False(obj.getBool("x"));
		Assert.Empty(obj.getList("x"));
		Assert.Empty(obj.getDictionary("x"));
		Assert.Empty(obj.getListInt("x"));
		Assert.Empty(DictionaryUtils.getList(null, "x"));
	}

	[Fact]
	public void UpdateData_MergesKeyByKey()
	{
		DataObject obj = parse("{\"id\":1,\"name\":\"old\"}");
		// Only the given keys change: id stays 1, name is overwritten, and score is added as the
		// string "5", which getInt still reads as 5.
		obj.updateData(new Dictionary<string, object> { { "name", "new" }, { "score", "5" } });

		Assert.Equal(1, obj.getId());
		Assert.Equal("new", obj.getString("name"));
		Assert.Equal(5, obj.getInt("score"));
	}

	[Fact]
	public void Create_KeepsDictionaryAndRunsHooksOnce()
	{
		Dictionary<string, object> jData = new Dictionary<string, object>();
		Probe probe = DataObject.create<Probe>(jData);

		// create keeps the caller's dictionary itself, so later writes through either reference
		// are seen by both; given null, it makes its own.
		Assert.Same(jData, probe.data);
		Assert.Equal(1, probe.created);
		Assert.Equal(1, probe.built);
		Assert.NotNull(DataObject.create<Probe>(null).data);
	}

	[Fact]
	public void ListStringAndJson_RoundTrip()
	{
		AchievementUnlocked unlocked = new AchievementUnlocked();
		Assert.True(unlocked.addUnlocked("first"));
		// A repeated name is refused with false, so the list holds no duplicates, and its order
		// survives two saves and loads.
		Assert.False(unlocked.addUnlocked("first"));

		AchievementUnlocked loaded = new AchievementUnlocked(unlocked.ToJson());
		Assert.True(loaded.isUnlocked("first"));
		// After loading, the stored List<object> is converted once and the same list comes back.
		Assert.Same(loaded.getUnlockedAchievements(), loaded.getUnlockedAchievements());
		loaded.addUnlocked("second");
		Assert.Equal(new List<string> { "first", "second" }, new AchievementUnlocked(loaded.ToJson()).getUnlockedAchievements());
	}

	[Fact]
	public void Strstr_ReturnsTextAfterSeparator()
	{
		// strstr returns the text after the separator, and the empty string when the separator is
		// missing or ends the text.
		Assert.Equal("{\"a\":1}", StringUtils.strstr("debug output###{\"a\":1}", "###", true));
		Assert.Equal(string.Empty, StringUtils.strstr("{\"a\":1}", "###", true));
		Assert.Equal(string.Empty, StringUtils.strstr("debug###", "###", true));
		Assert.Equal("3 of 5", StringUtils.Format("{0} of {1}", 3, 5));
	}

	[Fact]
	public void Errors_PickTextsByName()
	{
		// A known name picks both the title and the message text. ErrorRequest maps its name the
		// same way, so WWW_FAIL leads to error_request_www_fail.
		Error exist = new ErrorRequestAccountCreateEmail(ErrorRequestAccountCreateEmail.EMAIL_ALREADY_EXIST);
		Assert.Equal(TextManager.GetText("error_request_account_create_email_title"), exist.title);
		Assert.Equal(TextManager.GetText("error_request_account_create_email_exist"), exist.message);

		// An unknown name keeps the message of the base classes.
		Error other = new ErrorRequestAccountCreateEmail("SOMETHING_ELSE", null);
		Assert.Equal(TextManager.GetText("error_message"), other.message);
		Assert.Equal(string.Empty, other.getString("nickname"));

		Error transport = new ErrorRequest("WWW_FAIL");
		Assert.Equal(TextManager.GetText("error_request_www_fail"), transport.message);
	}

	[Fact]
	public void LanguageManager_LoadsStringsAndFallsBackToKey()
	{
		// The language manager needs a player-prefs file, so a fresh temporary one is used when
		// none is set; an existing manager is reused.
		if (EngineHost.playerPrefsPath == null)
			EngineHost.playerPrefsPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), System.Guid.NewGuid() + ".prefs");
		LanguageManager manager = LanguageManager.Instance ?? new GameObject("LanguageManager").AddComponent<LanguageManager>();
		manager.loadLanguage("de");
		Assert.Equal("de", manager.getCurrentDataLanguage().getLanguageCode());
		Assert.Equal("Turnier", TextManager.GetText("tournament_title"));
		Assert.Equal("no_such_key", TextManager.GetText("no_such_key"));

		manager.loadLanguage("en");
		Assert.Equal("Tournament", TextManager.GetText("tournament_title"));
		// ErrorDefy fills the nickname from its data into the translated DEFY message.
		Assert.Equal("Bob challenges you! Do you accept?", new ErrorDefy(ErrorDefy.DEFY, new Dictionary<string, object> { { "nickname", "Bob" } }).message);
	}
}
