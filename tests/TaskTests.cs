/*
 * Runs RestRequest and two account-login tasks against a local HttpListener. Its serve thread
 * answers each call with the reply and status the test set last, and records the path and form
 * body it received. Each test sets those fields, calls execute, then pumps the engine with
 * EngineHost.RunUntil until a callback fires, because results only arrive over later frames.
 * Dispose restores the environment variable, the static debug separator and the engine, so later
 * tests in the Engine collection start from the same state.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using UnityEngine;
using Xunit;

/// <summary>
/// Requests and tasks against a loopback HttpListener that answers every call with a canned reply;
/// GeneralConfig.API_URL points at it while a test runs.
/// </summary>
[Collection("Engine")]
public class TaskTests : IDisposable
{
	readonly HttpListener listener = new HttpListener();
	readonly string url;
	readonly string previousApiUrl = Environment.GetEnvironmentVariable("QUIZ_API_URL");
	/// <summary>
	/// Read by the serve thread on every request, so a test sets reply and status before calling
	/// execute.
	/// </summary>
	string reply = string.Empty;
	int status = 200;
	/// <summary>
	/// Written by the serve thread as the request path, a "?" and the raw body, so the form field
	/// k=v posted to /probe reads "/probe?k=v".
	/// </summary>
	string received;

	public TaskTests()
	{
		// Binding to port 0 lets the OS pick a free port; the probe is stopped so HttpListener can
		// take that port.
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();

		url = "http://127.0.0.1:" + port + "/";
		listener.Prefixes.Add(url);
		listener.Start();
		new Thread(serve) { IsBackground = true }.Start();
		Environment.SetEnvironmentVariable("QUIZ_API_URL", url);

		EngineHost.Reset();
		new GameObject("CoroutineManager").AddComponent<CoroutineManager>();
	}

	public void Dispose()
	{
		Environment.SetEnvironmentVariable("QUIZ_API_URL", previousApiUrl);
		// DEBUG_SEPARATOR is static, so a theory case that sets it would otherwise carry into
		// later tests.
		RestRequest.DEBUG_SEPARATOR = string.Empty;
		// Closing the listener makes the blocked GetContext throw, which ends the serve loop
		// through the catch below.
		listener.Close();
		EngineHost.Reset();
	}

	void serve()
	{
		try
		{
			while (true)
			{
				HttpListenerContext context = listener.GetContext();
				// The body is read before the response is written, so received is already set when
				// the client gets its reply.
				using (StreamReader reader = new StreamReader(context.Request.InputStream))
					received = context.Request.Url.AbsolutePath + "?" + reader.ReadToEnd();
				byte[] body = Encoding.UTF8.GetBytes(reply);
				context.Response.StatusCode = status;
				context.Response.ContentLength64 = body.Length;
				context.Response.OutputStream.Write(body, 0, body.Length);
				context.Response.Close();
			}
		}
		catch (Exception)
		{
			// The listener was closed.
		}
	}

	/// <summary>
	/// Data with no error succeeds, and a REQUEST_SUCCESS error still succeeds but is counted. Any
	/// other single error fails, and two errors give wwwfail with MAINTENANCE first. Text before
	/// the separator is dropped; nothing after it, or an empty body, gives REQUEST_FAILED. A JSON
	/// array or status 500 gives WWW_FAIL.
	/// </summary>
	[Theory]
	[InlineData("", "{\"data\":{\"x\":1}}", 200, "success", null, 0)]
	[InlineData("", "{\"error\":{\"REQUEST_SUCCESS\":{}},\"data\":{}}", 200, "success", "REQUEST_SUCCESS", 1)]
	[InlineData("", "{\"error\":{\"GAME_EXPIRED\":{\"a\":\"b\"}},\"data\":{}}", 200, "fail", "GAME_EXPIRED", 1)]
	[InlineData("", "{\"error\":{\"GAME_EXPIRED\":{},\"MAINTENANCE\":{}}}", 200, "wwwfail", "MAINTENANCE", 1)]
	[InlineData("#--#", "debug output#--#{\"data\":{}}", 200, "success", null, 0)]
	[InlineData("#--#", "debug output#--#", 200, "wwwfail", "REQUEST_FAILED", 1)]
	[InlineData("", "", 200, "wwwfail", "REQUEST_FAILED", 1)]
	[InlineData("", "[1,2]", 200, "wwwfail", "WWW_FAIL", 1)]
	[InlineData("", "{}", 500, "wwwfail", "WWW_FAIL", 1)]
	public void RestRequest_HandlesReplies(string separator, string body, int code, string outcome, string firstError, int errorCount)
	{
		reply = body;
		status = code;
		RestRequest.DEBUG_SEPARATOR = separator;
		RestRequest request = new RestRequest(url, RestRequest.METHOD.POST, "probe");
		request.addField("k", "v");
		string result = null;
		request.onRequestSuccess += (RestRequest r) => result = "success";
		request.onRequestFail += (RestRequest r) => result = "fail";
		request.onWWWFail += (RestRequest r) => result = "wwwfail";

		request.execute();
		// Nothing fires during execute itself; the callbacks run only once RunUntil advances the
		// engine.
		Assert.Null(result);
		Assert.True(EngineHost.RunUntil(() => result != null));

		Assert.Equal(outcome, result);
		Assert.Equal("/probe?k=v", received);
		Assert.Equal(errorCount, request.errors.Count);
		// getFirstError yields an error named "none" when the list is empty, as in the success
		// cases without an error object.
		Assert.Equal(firstError ?? "none", request.getFirstError().name);
		if (outcome == "success")
			Assert.IsType<Dictionary<string, object>>(request.dataJSON);
	}

	[Theory]
	[InlineData("{\"error\":{\"INVALID_LOGIN_OR_PASSWORD\":{}}}", "INVALID_LOGIN_OR_PASSWORD", "error_request_account_login_email_invalid_input")]
	[InlineData("{\"error\":{\"MAINTENANCE\":{}}}", "MAINTENANCE", "error_request_maintenance")]
	[InlineData("not json", "WWW_FAIL", "error_request_www_fail")]
	public void TaskFailure_BecomesTheCallsErrorClass(string body, string name, string messageKey)
	{
		reply = body;
		TaskAccountLoginEmail task = new TaskAccountLoginEmail("a@b.c", "pw");
		Error error = null;
		bool succeeded = false;
		task.execute();
		// Handlers are attached after execute, which works only because the reply is handled on
		// later frames.
		task.onTaskSucceeded += (Task sender) => succeeded = true;
		task.onTaskFailed += (Task sender, Error e) => error = e;

		Assert.True(EngineHost.RunUntil(() => error != null));

		Assert.False(succeeded);
		// The '@' in the email is form-encoded as %40.
		Assert.Equal("/account/login/email?email=a%40b.c&password=pw", received);
		// Whatever the reply, the task reports its own error class. The title key is fixed and the
		// message key follows the error name, with unparsable text mapped to WWW_FAIL.
		ErrorRequestAccountLoginEmail typed = Assert.IsType<ErrorRequestAccountLoginEmail>(error);
		Assert.Equal(name, typed.name);
		Assert.Equal(TextManager.GetText("error_request_account_login_email_title"), typed.title);
		Assert.Equal(TextManager.GetText(messageKey), typed.message);
	}

	[Fact]
	public void TaskSuccess_BuildsTheReplyModels()
	{
		reply = "{\"data\":{\"user\":{\"id\":\"u1\",\"nickname\":\"Ann\"},\"cognito\":{\"IdentityId\":\"id-1\",\"Token\":\"tk\"}}}";
		TaskAccountLoginFB task = new TaskAccountLoginFB("fb1", "tok");
		bool succeeded = false;
		task.execute();
		task.onTaskSucceeded += (Task sender) => succeeded = true;

		Assert.True(EngineHost.RunUntil(() => succeeded));

		Assert.Equal("/account/login/fb?facebook_id=fb1&token_fb=tok", received);
		Assert.Equal("u1", task.request.user.getId());
		Assert.Equal("Ann", task.request.user.getNickname());
		Assert.Equal("id-1", task.request.cognito.getIdentityID());
		Assert.Equal("tk", task.request.cognito.getToken());
		// The reply has no game data, so game stays null and games is an empty list rather than
		// null.
		Assert.Null(task.request.game);
		Assert.Empty(task.request.games);
	}
}
