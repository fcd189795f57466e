// Stand-in for the Unity engine's WWW and WWWForm: real HTTP requests. Game time here runs faster than real
// time, so a request is finished within the frame that makes it; `yield return www` then waits one frame.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;

namespace UnityEngine {
	public class WWWForm {
		internal List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

		public void AddField(string fieldName, string value) {
			fields.Add(new KeyValuePair<string, string>(fieldName, value));
		}

		public void AddField(string fieldName, int i) {
			AddField(fieldName, i.ToString());
		}
	}

	public class WWW {
		static HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		public string text = "";
		public string error;

		public WWW(string url) : this(url, null) {
		}

		public WWW(string url, WWWForm form) {
			try {
				HttpResponseMessage response = form == null ? client.GetAsync(url).Result : client.PostAsync(url, new FormUrlEncodedContent(form.fields)).Result;
				text = response.Content.ReadAsStringAsync().Result;
				if (!response.IsSuccessStatusCode) {
					error = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
			} catch (Exception e) {
				error = e.GetBaseException().Message;
			}
		}

		public static string EscapeURL(string s) {
			return WebUtility.UrlEncode(s);
		}
	}
}
