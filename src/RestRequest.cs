/*
 * Collects named fields, sends them with Unity's WWW on a coroutine and reports the outcome
 * through events. execute starts executeASync, which waits one frame, raises onRequestBegin and
 * copies the non-null fields into the form. It posts the form, or requests the bare URL if the
 * form is empty. The reply is optionally passed through StringUtils.strstr at DEBUG_SEPARATOR and
 * then parsed as JSON. Its "error" entries go into errors and its "data" goes into dataJSON. The
 * result then leads to maintenance, a failure or parseData, and any error name missing from
 * minorErrors counts as critical.
 */
using System.Collections.Generic;
using System;
using System.Collections;
using UnityEngine;
using MiniJSON;
using ZenveVik.Utils;

public class RestRequest
{
	/// <summary>
	/// This field is static, so it switches logging for all requests at once, and it starts as
	/// DISABLED, the enum's first value.
	/// </summary>
	public static DEBUG_MOD debugMod;
	/// <summary>
	/// When non-empty, the reply text is passed through StringUtils.strstr with this separator
	/// before parsing. When empty, that step is skipped.
	/// </summary>
	public static string DEBUG_SEPARATOR = string.Empty;

	public enum METHOD
	{
		POST
	}
	
	public enum DEBUG_MOD
	{
		DISABLED,
		ENABLED
	}

	protected Dictionary<string,string> formData = new Dictionary<string,string>();

	public List<Error> errors = new List<Error> ();
	public List<string> minorErrors = new List<string> ();

	public string baseUri;
	public METHOD method;
	public string uri;
	public WWW www;
	protected WWWForm form;
	public object dataJSON;

	public event Action<RestRequest> onWWWFail;
	public event Action<RestRequest> onRequestFail;
	public event Action<RestRequest> onRequestSuccess;
	public event Action<RestRequest> onRequestBegin;
	public event Action<RestRequest> onRequestEnd;


	public RestRequest (string _baseUri, METHOD _method, string _uri)
	{
		baseUri = _baseUri;
		method = _method;
		uri = _uri;
		form = new WWWForm ();

		// REQUEST_SUCCESS is listed as minor from the start, so an error entry with that name
		// alone does not fail the request.
		minorErrors.Add("REQUEST_SUCCESS");
	}

	public void addField(string name, Dictionary<string,string> data)
	{
		foreach(KeyValuePair<string,string> pair in data)
		{
			// Dictionary entries use bracket keys: name "user" with key "id" becomes the field
			// "user[id]".
			addField(name + "[" + pair.Key + "]", pair.Value);
		}
	}
	
	public void addField(string name, List<string> data)
	{
		int i = 0;
		foreach(string value in data)
		{
			// Indexes start at 0, so ["a","b"] under "tags" gives "tags[0]"=a and "tags[1]"=b.
			addField(name + "[" + i + "]", value);
			i += 1;
		}
	}
	
	public void addField(string name, string value)
	{
		// A repeated name overwrites the earlier value, so the last call wins.
		if(formData.ContainsKey(name))
		{
			formData[name] = value;
		}
		else
		{
			formData.Add(name, value);
		}
	}
	
	protected string debugData()
	{
		string data = string.Empty;
		foreach(KeyValuePair<string,string> pair in formData)
		{
			data += pair.Key + ":" + pair.Value + " ";
		}

		return data;
	}

	//execute request
	public void execute()
	{
		CoroutineManager.Instance.StartCoroutine (executeASync());
	}
	
	IEnumerator executeASync ()
	{
		// The coroutine yields one frame first, so handlers attached right after execute still
		// receive onRequestBegin.
		yield return 0;

		if(onRequestBegin != null)
			onRequestBegin(this);

		log("WWW start " + baseUri + uri);
		foreach (KeyValuePair<string,string> info in formData)
		{
			if(info.Key == null || info.Value == null)
				continue;

			form.AddField (info.Key, info.Value);
		}

		// form.data is empty when no field reached the form, and then the URL is requested without
		// a body.
		if(form.data.Length == 0)
		{
			www = new WWW (baseUri  + uri);	
		}
		else
		{
			log("data " + debugData());
			www = new WWW (baseUri + uri, form);
		}

		yield return www;

		if (www.error == null) {
			wwwSuccess (www.text);
		} else {
			wwwError ();
		}
	}

	void wwwSuccess(string text)
	{
		log("WWW success");

		log("data: " + text);

		string json = www.text;

		if(DEBUG_SEPARATOR != string.Empty)
		{
			json = StringUtils.strstr(www.text, DEBUG_SEPARATOR, true);
		}

		// An empty body is reported as REQUEST_FAILED through onWWWFail, which keeps it apart from
		// the transport error WWW_FAIL.
		if(json == string.Empty)
		{
			wwwEmpty();
			return;
		}

		Dictionary<string,object> data = Json.Deserialize(json) as Dictionary<string,object>;
		
		// If the reply is not a JSON object, for example a top-level array, the as-cast gives null
		// and the request ends as WWW_FAIL.
		if(data == null)
		{
			wwwError();
			return;
		}

		Dictionary<string,object> requestErrors = DictionaryUtils.getDictionary(data, "error");
		if(requestErrors != null)
		{
			foreach(KeyValuePair<string,object> pair in requestErrors)
			{
				// Each entry under "error" becomes one Error, built from its key and its value
				// when that value is an object, and from null otherwise.
				Error error = new Error(pair.Key, pair.Value as Dictionary<string,object>);
				errors.Add(error);
			}
		}

		dataJSON = DictionaryUtils.getObject(data, "data");

		// Maintenance is checked before critical errors, so a MAINTENANCE entry reaches onWWWFail
		// rather than onRequestFail.
		if(isMaintenance())
		{
			errorMaintenance();
			return;
		}

		if(hasCriticalError())
		{
			errorData();
			return;
		}

		// Reached only when every collected error name is in minorErrors, for example when the
		// only entry is REQUEST_SUCCESS or there are none.
		parseData();
	}

	void wwwError()
	{
		log("WWW fail " + www.error + " " + baseUri + uri);

		errors.Add(new ErrorRequest("WWW_FAIL"));

		if(onWWWFail != null)
			onWWWFail(this);

		if(onRequestEnd != null)
			onRequestEnd(this);
	}

	void wwwEmpty()
	{
		log("WWW empty " + www.error + " " + baseUri + uri);
		
		errors.Add(new ErrorRequest("REQUEST_FAILED"));
		
		if(onWWWFail != null)
			onWWWFail(this);
		
		if(onRequestEnd != null)
			onRequestEnd(this);
	}

	protected virtual void parseData()
	{
		if(onRequestSuccess != null)
			onRequestSuccess(this);
		
		if(onRequestEnd != null)
			onRequestEnd(this);
	}

	protected virtual void errorData()
	{
		// In this path, onRequestEnd fires only when no onRequestFail handler is attached.
		if(onRequestFail != null)
		{
			onRequestFail(this);
		}
		else if(onRequestEnd != null)
		{
			onRequestEnd(this);
		}
	}

	void errorMaintenance()
	{
		log("WWW maintenance " + baseUri + uri);

		// Earlier entries are cleared, so getFirstError returns the MAINTENANCE entry.
		errors.Clear();

		errors.Add(new ErrorRequest("MAINTENANCE"));
		
		if(onWWWFail != null)
			onWWWFail(this);
		
		if(onRequestEnd != null)
			onRequestEnd(this);
	}

	protected bool isMaintenance()
	{
		foreach(Error error in errors)
		{
			if(error.name == "MAINTENANCE")
			{
				return true;
			}
		}
		
		return false;
	}

	protected bool hasCriticalError()
	{
		foreach(Error error in errors)
		{
			// The first name not in minorErrors makes the request critical, and an empty errors
			// list returns false.
			if(!minorErrors.Contains(error.name))
				return true;
		}
		
		return false;
	}

	public Error getFirstError()
	{
		if(errors.Count > 0)
		{
			return errors[0];
		}

		// When the list is empty, a new Error("none") is built instead of returning null, so
		// callers can read it without a null check.
		return new Error("none");
	}

	protected void log(string value)
	{
		if(debugMod == DEBUG_MOD.DISABLED)
			return;

		Debug.Log (GetType() + " " + value);
	}
}
