using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using UnityEngine;

namespace UFramework
{
	/// <summary>
	/// Asynchronous HTTP. The callback gets the response body, or null when the request fails, and
	/// runs on the game's main thread.
	/// </summary>
	public static class HttpUtils
	{
		private static HttpClient client = new HttpClient();

		/// <summary>
		/// A new unique id of 16 hex characters.
		/// </summary>
		public static string GuidTo16String()
		{
			return BitConverter.ToInt64(Guid.NewGuid().ToByteArray(), 0).ToString("x16");
		}

		public static void AsyncHttpPost_Dic(string url, Dictionary<string, string> data, Action<string> callback)
		{
			Send(() => client.PostAsync(url, new FormUrlEncodedContent(data)), callback);
		}

		public static void AsyncHttpGet(string url, Dictionary<string, string> data, Action<string> callback)
		{
			string query = string.Join("&", data.Select(p => Uri.EscapeDataString(p.Key) + "=" + Uri.EscapeDataString(p.Value ?? string.Empty)));
			Send(() => client.GetAsync(url + "?" + query), callback);
		}

		private static async void Send(Func<System.Threading.Tasks.Task<HttpResponseMessage>> request, Action<string> callback)
		{
			string body = null;
			try
			{
				HttpResponseMessage response = await request();
				response.EnsureSuccessStatusCode();
				body = await response.Content.ReadAsStringAsync();
			}
			catch (Exception e)
			{
				Debug.LogError("HTTP: " + e.Message);
			}
			callback(body);
		}
	}
}
