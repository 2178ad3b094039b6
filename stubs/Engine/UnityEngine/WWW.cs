// Stand-in for the Unity engine's WWW and WWWForm: a real HTTP request on a background task
// (GET without a form, form POST otherwise); a coroutine yielding it waits until it is done.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW : CustomYieldInstruction
	{
		static readonly HttpClient client = new HttpClient();
		volatile bool done;

		public WWW(string url) : this(url, null) { }

		public WWW(string url, WWWForm form)
		{
			Task.Run(async () =>
			{
				try
				{
					HttpResponseMessage reply;
					if (form == null)
						reply = await client.GetAsync(url);
					else
					{
						var content = new ByteArrayContent(form.data);
						content.Headers.ContentType = new MediaTypeHeaderValue("application/x-www-form-urlencoded");
						reply = await client.PostAsync(url, content);
					}
					text = await reply.Content.ReadAsStringAsync();
					if (!reply.IsSuccessStatusCode)
						error = (int)reply.StatusCode + " " + reply.ReasonPhrase;
				}
				catch (Exception e)
				{
					error = e.Message;
				}
				done = true;
			});
		}

		/// <summary>The reply body ("" until done or when nothing came back).</summary>
		public string text { get; private set; } = "";
		/// <summary>Null on success; the failure or the non-2xx status otherwise.</summary>
		public string error { get; private set; }
		public override bool keepWaiting { get { return !done; } }
	}

	public class WWWForm
	{
		readonly List<string> fields = new List<string>();

		public void AddField(string fieldName, string value)
		{
			fields.Add(WebUtility.UrlEncode(fieldName) + "=" + WebUtility.UrlEncode(value));
		}

		/// <summary>The fields as application/x-www-form-urlencoded bytes (empty when there are none).</summary>
		public byte[] data { get { return Encoding.UTF8.GetBytes(string.Join("&", fields)); } }
	}
}
