using System;
using System.Collections.Generic;
using BestHTTP;
using Newtonsoft.Json.Linq;
using QUADETRA.QUADETRALogger;

namespace QUADETRA.QUADETRACockpit
{
	/// <summary>
	/// Builds the Cockpit's requests and hands each to its creator, which sends it (or changes it first);
	/// and reads the server's {"status": "success"|"fail", "message", "data"} replies.
	/// </summary>
	public static class CockpitHttp
	{
		public delegate void onRequestCreated(HTTPRequest request);

		public static void Get(string url, OnRequestFinishedDelegate callback, onRequestCreated created, bool log = true)
		{
			Create(url, HTTPMethods.Get, null, callback, created, log);
		}

		public static void Post(string url, Dictionary<string, string> form, OnRequestFinishedDelegate callback, onRequestCreated created, bool log = true)
		{
			Create(url, HTTPMethods.Post, form, callback, created, log);
		}

		public static void Post(string url, OnRequestFinishedDelegate callback, onRequestCreated created, bool log = true)
		{
			Create(url, HTTPMethods.Post, null, callback, created, log);
		}

		public static void Put(string url, Dictionary<string, string> form, OnRequestFinishedDelegate callback, onRequestCreated created, bool log = true)
		{
			Create(url, HTTPMethods.Put, form, callback, created, log);
		}

		public static void Delete(string url, OnRequestFinishedDelegate callback, onRequestCreated created, bool log = true)
		{
			Create(url, HTTPMethods.Delete, null, callback, created, log);
		}

		static void Create(string url, HTTPMethods method, Dictionary<string, string> form, OnRequestFinishedDelegate callback, onRequestCreated created, bool log)
		{
			if (log)
				Logger.d(Logger.Type.Cockpit, method.ToString().ToUpperInvariant() + " " + url);
			HTTPRequest request = new HTTPRequest(new Uri(url), method, callback);
			if (form != null)
				foreach (KeyValuePair<string, string> field in form)
					request.AddField(field.Key, field.Value);
			if (created != null)
				created(request);
		}

		/// <summary>
		/// True when there is no request to read (it was never made or was dropped).
		/// </summary>
		public static bool RequestFailed(HTTPRequest request)
		{
			return request == null;
		}

		public static bool RequestFailed(JObject json)
		{
			return json == null || Status(json) == "fail";
		}

		public static bool RequestSucceeded(JObject json)
		{
			return json != null && Status(json) == "success";
		}

		/// <summary>
		/// The reply as a JSON object, or null when it is not one.
		/// </summary>
		public static JObject ParseJson(string text)
		{
			try
			{
				return JObject.Parse(text);
			}
			catch (Exception)
			{
				return null;
			}
		}

		static string Status(JObject json)
		{
			JToken status = json["status"];
			return status == null ? null : status.ToString();
		}
	}
}
