// Stand-in for the BestHTTP library: requests go through one shared HttpClient off the main thread, and the
// callback comes on the main thread in a later frame (response null when the connection failed or timed out).
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using StandIns;
using UnityEngine.Hosting;

namespace BestHTTP
{
	public enum HTTPMethods { Get, Post, Put, Delete }

	public delegate void OnRequestFinishedDelegate(HTTPRequest originalRequest, HTTPResponse response);

	public static class HTTPManager
	{
		internal static readonly HttpClient Client = new HttpClient(new SocketsHttpHandler
		{
			UseProxy = false,
			ConnectTimeout = TimeSpan.FromSeconds(20)
		}) { Timeout = TimeSpan.FromSeconds(60) };

		// Main thread: makes the hidden object that delivers the callbacks.
		public static void Setup()
		{
			PluginRunner.Ensure();
		}
	}

	public class HTTPRequest
	{
		readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		readonly Dictionary<string, string> headers = new Dictionary<string, string>();

		public HTTPRequest(Uri uri, OnRequestFinishedDelegate callback) : this(uri, HTTPMethods.Get, callback)
		{
		}

		public HTTPRequest(Uri uri, HTTPMethods methodType, OnRequestFinishedDelegate callback)
		{
			Uri = uri;
			MethodType = methodType;
			Callback = callback;
		}

		public Uri Uri { get; private set; }
		public HTTPMethods MethodType { get; set; }
		public OnRequestFinishedDelegate Callback { get; set; }
		// The body as is; form fields, when there are any, are sent instead (url-encoded).
		public byte[] RawData { get; set; }

		public void AddField(string fieldName, string value)
		{
			fields.Add(new KeyValuePair<string, string>(fieldName, value ?? ""));
		}

		public void SetHeader(string name, string value)
		{
			headers[name] = value;
		}

		public HTTPRequest Send()
		{
			int run = PluginRunner.Current;
			HttpRequestMessage message = new HttpRequestMessage(new HttpMethod(MethodType.ToString().ToUpperInvariant()), Uri);
			if (fields.Count > 0)
				message.Content = new FormUrlEncodedContent(fields);
			else if (RawData != null)
				message.Content = new ByteArrayContent(RawData);
			foreach (KeyValuePair<string, string> h in headers)
				if (!message.Headers.TryAddWithoutValidation(h.Key, h.Value) && message.Content != null)
					message.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
			Host.BeginWork();
			Task.Run(async () =>
			{
				HTTPResponse response = null;
				try
				{
					using (HttpResponseMessage r = await HTTPManager.Client.SendAsync(message))
						response = new HTTPResponse((int)r.StatusCode, r.ReasonPhrase, await r.Content.ReadAsByteArrayAsync());
				}
				catch (Exception)
				{
				}
				PluginRunner.Post(run, () =>
				{
					if (Callback != null)
						Callback(this, response);
				});
				Host.EndWork();
			});
			return this;
		}
	}

	public class HTTPResponse
	{
		internal HTTPResponse(int statusCode, string message, byte[] data)
		{
			StatusCode = statusCode;
			Message = message;
			Data = data;
		}

		public int StatusCode { get; private set; }
		public string Message { get; private set; }
		public byte[] Data { get; private set; }
		public string DataAsText { get { return Data == null ? null : Encoding.UTF8.GetString(Data); } }
		/// <summary>
		/// A 304 is not a success in this stub, unlike BestHTTP, which also counts it as one.
		/// </summary>
		public bool IsSuccess { get { return StatusCode >= 200 && StatusCode < 300; } }
	}
}
