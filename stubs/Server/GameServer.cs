// Stand-in for the game's web server (promotionCode.php, php_IAP.php) and the store's app page,
// served by an HttpListener on 127.0.0.1 at a free port.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

public class GameServer
{
	// The version the store page shows; null: no page (404).
	public string StoreVersion = "1.0.0";
	// Every POST to /php_IAP.php, its form fields.
	public readonly List<Dictionary<string, string>> IapRequests = new List<Dictionary<string, string>>();

	readonly Dictionary<string, string> coupons = new Dictionary<string, string>();
	readonly HashSet<string> usedCoupons = new HashSet<string>();
	HttpListener listener;

	// Base address, e.g. http://127.0.0.1:12345 (IAPCheck.severIP).
	public string Url { get; private set; }
	// PromotionCode.serverUrl.
	public string PromotionCodeUrl => Url + "/promotionCode.php";
	// CheckMakertVersion.url (it appends id=...&hl=en).
	public string StorePageUrl => Url + "/store/apps/details?";

	public string Start()
	{
		for (int tries = 0; ; tries++)
		{
			var probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			listener = new HttpListener();
			listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
			try { listener.Start(); }
			catch (HttpListenerException) when (tries < 10) { continue; }
			Url = "http://127.0.0.1:" + port;
			break;
		}
		Task.Run(Serve);
		return Url;
	}

	public void Stop()
	{
		listener?.Close();
		listener = null;
	}

	// A coupon the server knows: couponUse answers {"money":N,"NoAD":b} until it is used.
	public void AddCoupon(string code, int money, bool noAD = false)
	{
		lock (coupons) coupons[code] = "{\"money\":" + money + ",\"NoAD\":" + (noAD ? "true" : "false") + "}";
	}

	public bool IsUsed(string code)
	{
		lock (coupons) return usedCoupons.Contains(code);
	}

	async Task Serve()
	{
		HttpListener l = listener;
		while (l.IsListening)
		{
			HttpListenerContext context;
			try { context = await l.GetContextAsync(); }
			catch (Exception) { return; }
			int status = 200;
			string body;
			string path = context.Request.Url.AbsolutePath;
			if (path == "/promotionCode.php")
				body = Coupon(ReadForm(context.Request));
			else if (path == "/php_IAP.php")
			{
				lock (IapRequests) IapRequests.Add(ReadForm(context.Request));
				body = "";
			}
			else if (path == "/store/apps/details" && StoreVersion != null)
				body = "<html><body><div class=\"details\"><div itemprop=\"softwareVersion\"> " + StoreVersion + " </div></div></body></html>";
			else
			{
				status = 404;
				body = "Not Found";
			}
			byte[] bytes = Encoding.UTF8.GetBytes(body);
			context.Response.StatusCode = status;
			context.Response.ContentType = "text/html; charset=utf-8";
			context.Response.ContentLength64 = bytes.Length;
			try { context.Response.OutputStream.Write(bytes, 0, bytes.Length); context.Response.Close(); }
			catch (Exception) { }
		}
	}

	// An empty code gets an empty reply.
	string Coupon(Dictionary<string, string> form)
	{
		form.TryGetValue("code", out string code);
		form.TryGetValue("type", out string type);
		if (string.IsNullOrEmpty(code)) return "";
		lock (coupons)
		{
			if (!coupons.TryGetValue(code, out string json)) return "Error: undifinded code";
			if (type == "couponUseSuccess")
			{
				usedCoupons.Add(code);
				return "";
			}
			return usedCoupons.Contains(code) ? "Error: already used code" : json;
		}
	}

	static Dictionary<string, string> ReadForm(HttpListenerRequest request)
	{
		var form = new Dictionary<string, string>();
		string text;
		using (var reader = new System.IO.StreamReader(request.InputStream, Encoding.UTF8)) text = reader.ReadToEnd();
		foreach (string pair in text.Split('&', StringSplitOptions.RemoveEmptyEntries))
		{
			int eq = pair.IndexOf('=');
			string key = WebUtility.UrlDecode(eq < 0 ? pair : pair.Substring(0, eq));
			form[key] = eq < 0 ? "" : WebUtility.UrlDecode(pair.Substring(eq + 1));
		}
		return form;
	}
}
