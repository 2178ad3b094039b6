using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// One game started as the README starts it: the server stand-in in-process on a free loopback
/// port, the start's scene and its typed commands. Other players are played straight through the
/// server's calls.
/// </summary>
public class Play : IDisposable
{
	public readonly QuizServer.GameServer server = new QuizServer.GameServer();
	readonly string prefs = Path.Combine(Path.GetTempPath(), "quiz-" + Guid.NewGuid().ToString("N") + ".prefs");

	public Play()
	{
		EngineHost.Reset();
		Environment.SetEnvironmentVariable("QUIZ_API_URL", "http://127.0.0.1:" + server.Start(0) + "/");
		start();
	}

	/// <summary>Builds the scene and waits for the first screen, as a fresh start of the game.</summary>
	public void start()
	{
		EngineHost.Reset();
		EngineHost.playerPrefsPath = prefs;
		// A round's state is static: it starts over as in a new process.
		UIControllerQuestions.currentState = UIControllerQuestions.STATE.START;
		Scene.Build();
		until(() => at(UIManager.UIMENU.UICONNECTSCREEN) || at(UIManager.UIMENU.UICONNECTPSEUDO) || at(UIManager.UIMENU.UIGAMELIST));
	}

	public UIManager.UIMENU menu { get { return Singleton<UIManager>.Instance.currentContent; } }

	/// <summary>True once that screen is the current one and shown.</summary>
	public bool at(UIManager.UIMENU id)
	{
		return menu == id && Singleton<UIManager>.Instance.getView(id).gameObject.activeInHierarchy;
	}

	public UIManager.UIPOPUP popup { get { UIPopup open = Commands.openPopup(); return open != null ? open.id : UIManager.UIPOPUP.NONE; } }

	public User user { get { return Singleton<UserManager>.Instance.currentUser; } }

	/// <summary>The server message shown, or null.</summary>
	public string serverInfo
	{
		get
		{
			CanvasServerInfo info = Singleton<CanvasManager>.Instance.canvasServerInfo;
			return info.gameObject.activeInHierarchy ? info.title.text + ": " + info.message.text : null;
		}
	}

	/// <summary>Runs typed commands, one a line, each followed by a few frames.</summary>
	public void run(params string[] commands)
	{
		foreach (string command in commands)
		{
			Assert.True(command == "screen" || command.StartsWith("type") || command.StartsWith("key") || Commands.tap(command.Substring(4)), "no button for " + command);
			if (!command.StartsWith("tap"))
				Commands.Run(command);
			frames(5);
		}
	}

	public void frames(int count)
	{
		for (int i = 0; i < count; i++)
			EngineHost.Frame(1f / 30f);
	}

	public void until(Func<bool> done, float seconds = 15f)
	{
		Assert.True(EngineHost.RunUntil(done, seconds), "timed out on " + Singleton<UIManager>.Instance.currentContent + "\n" + Commands.screen());
	}

	/// <summary>Signs a new player up through the connect screens and picks the nickname, unless it is null.</summary>
	public void signUp(string email, string password, string nickname)
	{
		if (menu != UIManager.UIMENU.UICONNECTSCREEN)
			return;
		run("tap OnClickBtnSignup");
		until(() => at(UIManager.UIMENU.UICONNECTSIGNUP));
		run("type createInputEmail " + email, "type createInputPassword " + password, "tap OnClickBtnSignup");
		until(() => at(UIManager.UIMENU.UICONNECTPSEUDO));
		if (nickname == null)
			return;
		run("type pickInputPseudo " + nickname, "tap OnClickBtnPseudo");
		until(() => at(UIManager.UIMENU.UIGAMELIST));
	}

	/// <summary>Another player, made straight through the server; returns the fields that identify later calls.</summary>
	public Dictionary<string, string> player(string email, string nickname)
	{
		Dictionary<string, object> data = (Dictionary<string, object>)server.Handle("account/create/email", new Dictionary<string, string> { { "email", email }, { "password", "secret1" } })["data"];
		Dictionary<string, object> cognito = (Dictionary<string, object>)data["cognito"];
		Dictionary<string, string> identity = new Dictionary<string, string> { { "identity_id", (string)cognito["IdentityId"] }, { "token", (string)cognito["Token"] } };
		call("account/update", identity, "data[nickname]", nickname);
		return identity;
	}

	/// <summary>One server call as the given player; returns its reply's data and fails on an error.</summary>
	public Dictionary<string, object> call(string uri, Dictionary<string, string> identity, params string[] fields)
	{
		Dictionary<string, string> form = new Dictionary<string, string>(identity);
		for (int i = 0; i < fields.Length; i += 2)
			form[fields[i]] = fields[i + 1];
		Dictionary<string, object> reply = server.Handle(uri, form);
		Assert.False(reply.ContainsKey("error"), uri + " failed");
		return (Dictionary<string, object>)reply["data"];
	}

	public void Dispose()
	{
		EngineHost.Reset();
		server.Stop();
		File.Delete(prefs);
	}
}
