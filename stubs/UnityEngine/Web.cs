// Stand-in for UnityEngine (the engine): WWW and WWWForm (real HTTP through HttpClient) and JsonUtility (System.Text.Json).
using System.Collections.Generic;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		public void AddField(string fieldName, string value) => fields.Add(new KeyValuePair<string, string>(fieldName, value));
	}

	// A GET, or a form POST, started on a background task; Dispose releases its response.
	public class WWW : System.IDisposable
	{
		static readonly HttpClient http = new HttpClient { Timeout = System.TimeSpan.FromSeconds(10) };
		readonly Task task;
		HttpResponseMessage response;
		string body = "", error;

		public WWW(string url, WWWForm form = null)
		{
			task = Task.Run(async () =>
			{
				try
				{
					response = form == null ? await http.GetAsync(url) : await http.PostAsync(url, new FormUrlEncodedContent(form.fields));
					body = await response.Content.ReadAsStringAsync();
				}
				catch (System.Exception e) { error = "WWW " + url + ": " + e.Message; }
			});
		}

		public string text => task.IsCompleted ? body : "";

		public void Dispose() => response?.Dispose();

		// A coroutine that yields a WWW resumes the frame after it, once the answer is in; a failure
		// is logged then, on the frame's thread.
		internal bool Finish()
		{
			task.Wait();
			if (error != null) Host.Write(error);
			error = null;
			return true;
		}
	}

	public static class JsonUtility
	{
		static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
		public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);
	}
}
