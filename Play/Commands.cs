/*
 * Parses one host command line and runs it against the loaded scene, writing an echo, any result
 * and any error to the given writer. Run splits the trimmed line into at most four words and
 * dispatches on the first one to Host calls, SendMessage, purchase buttons or scene loads. Any
 * exception becomes a single error line, so the read loop keeps going after a bad command. Show
 * prints a state summary, reading its component listings only from objects that are active in the
 * hierarchy.
 */
using System.Globalization;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

/// <summary>The host's commands (README): each line is echoed, then run on the loaded scene.</summary>
public static class Commands
{
	public static void Run(string line, TextWriter o)
	{
		// The echo uses the line as received, before trimming, so the output shows exactly what
		// was read.
		o.WriteLine("> " + line);
		line = line.Trim();
		// A limit of four keeps the remainder in the last part, so "send Cat Say hello world"
		// gives p[3] = "hello world".
		var p = line.Split(' ', 4, StringSplitOptions.RemoveEmptyEntries);
		try
		{
			// A missing argument throws IndexOutOfRangeException, and the catch below reports it
			// like a parse failure.
			switch (p[0])
			{
				case "frames": Host.Frames(int.Parse(p[1])); break;
				case "send":
					var target = GameObject.Find(p[1]);
					if (target == null) { o.WriteLine("no active object " + p[1]); break; }
					if (p.Length > 3) target.SendMessage(p[2], Arg(p[3])); else target.SendMessage(p[2]);
					break;
				case "touch": Host.Touch(Find(p[1]), Find(p[2])); break;
				case "leave": Host.Leave(Find(p[1]), Find(p[2])); break;
				case "key": Host.HoldKey(Enum.Parse<KeyCode>(p[1])); break;
				// Takes the trimmed line after "type " as it stands, so the text keeps its inner
				// spaces; a bare "type" sends an empty string.
				case "type": Host.TypeText(line.Length > 5 ? line[5..] : ""); break;
				case "buy":
					// Only an IAPButton on an active object matches, so a product whose popup is
					// closed reports as not shown.
					var button = Host.SceneObjects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<IAPButton>())
						.FirstOrDefault(b => b != null && b.productId == p[1]);
					if (button == null) o.WriteLine("no shown purchase button for " + p[1]); else button.PurchaseProduct();
					break;
				case "load": UnityEngine.SceneManagement.SceneManager.LoadScene(p[1]); break;
				case "lang": Host.Language = Enum.Parse<SystemLanguage>(p[1]); break;
				case "show": Show(o); break;
				case "prefs": foreach (var kv in Host.Prefs.OrderBy(kv => kv.Key)) o.WriteLine("  " + kv.Key + " = " + kv.Value); break;
				default: o.WriteLine("unknown command"); break;
			}
		}
		catch (Exception e) { o.WriteLine("error: " + e.GetType().Name + ": " + e.Message); }
	}

	/// <summary>
	/// Throws instead of returning null, so touch and leave report a missing object through Run's
	/// catch.
	/// </summary>
	static GameObject Find(string name) => GameObject.Find(name) ?? throw new ArgumentException("no active object " + name);

	/// <summary>
	/// Tries int, then invariant float, then bool, else keeps the string: "3" gives 3, "2.5" gives
	/// 2.5f, "true" gives true and "abc" stays "abc".
	/// </summary>
	static object Arg(string a) =>
		int.TryParse(a, out var i) ? i : float.TryParse(a, NumberStyles.Float, CultureInfo.InvariantCulture, out var f) ? f
		: bool.TryParse(a, out var b) ? b : a;

	static void Show(TextWriter o)
	{
		var live = Host.SceneObjects.Where(g => g.activeInHierarchy).ToList();
		IEnumerable<T> All<T>() => live.Select(g => g.GetComponent<T>()).Where(c => c != null);
		// Counts every scene object named UnDeadCode, inactive ones included, so a duplicated
		// persistent object shows as x2.
		o.WriteLine("  scene " + Host.ActiveScene + ", timeScale " + Time.timeScale + ", UnDeadCode x" + Host.SceneObjects.Count(g => g.name == "UnDeadCode")
			+ (UnDeadCode.instance != null ? ", mode " + UnDeadCode.instance.gameMode : ""));
		var scaler = All<CanvasScaler>().FirstOrDefault();
		if (Camera.main != null) o.WriteLine("  camera size " + Camera.main.orthographicSize + (scaler != null ? ", UI scale " + scaler.scaleFactor : ""));
		var title = UnityEngine.Object.FindObjectOfType<TitlePopupController>();
		var game = UnityEngine.Object.FindObjectOfType<PopupController>();
		// Title popups win when present; the game's second-layer canvas may be null and is
		// filtered out below.
		var canvases = title != null ? new[] { title.popupCanvas } : game != null ? new[] { game.popupCanvas.transform, game.popupL2Canvas?.transform } : [];
		var masks = title != null ? new[] { title.popupMask } : game != null ? new[] { game.popupMask, game.popupMaskL2 } : [];
		if (canvases.Length > 0)
			o.WriteLine("  popups: [" + string.Join(", ", canvases.Where(c => c != null).SelectMany(c => Enumerable.Range(0, c.childCount).Select(c.GetChild))
				.Where(t => t.gameObject.activeSelf).Select(t => t.name)) + "]" + string.Concat(masks.Where(m => m != null && m.activeSelf).Select(m => " " + m.name + " on")));
		// Newlines are escaped so that each text prints on one line.
		foreach (var t in All<Text>().Where(t => t.text != "")) o.WriteLine("  " + t.name + ": " + t.text.Replace("\n", "\\n"));
		foreach (var b in All<Button>().Where(b => !b.interactable)) o.WriteLine("  button " + b.name + " off");
		foreach (var a in All<AudioSource>().Where(a => a.mute)) o.WriteLine("  audio " + a.name + " muted");
		foreach (var an in All<Animator>().Where(an => an.Parameters.Count > 0))
			o.WriteLine("  animator " + an.name + ": " + string.Join(", ", an.Parameters.Select(kv => kv.Key + "=" + kv.Value)));
		var handler = UnityEngine.Object.FindObjectOfType<TitleEventHandler>();
		if (handler != null) o.WriteLine("  play sprite " + handler.playButton.sprite?.name + ", whiteCat " + (handler.whiteCat.activeSelf ? "on" : "off")
			+ ", replay_button scale " + GameObject.Find("replay_button")?.transform.localScale.x);
		var gc = UnityEngine.Object.FindObjectOfType<GameController>();
		if (gc != null && gc.cat != null) o.WriteLine("  cat " + gc.cat.GetCatIndex() + " " + gc.GetCatPosition() + ", score " + MainController.instance.GetNowScore());
		// Read straight from PlayerPrefs with a default of 0, so the value is shown even when no
		// game data object exists.
		o.WriteLine("  catFood " + PlayerPrefs.GetInt("catFood", 0));
	}
}
