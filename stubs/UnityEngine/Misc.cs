// Stand-in for UnityEngine (the engine): animation, particles, audio, sprites, camera, screen, application, input,
// touch keyboard and PlayerPrefs. Nothing is drawn or heard; each keeps its state so a run can print it.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		public readonly List<string> Triggers = new List<string>();
		public readonly Dictionary<string, object> Parameters = new Dictionary<string, object>();

		/// <summary>
		/// A trigger stays set until ResetTrigger because no state machine consumes it, whereas
		/// Unity clears it when a transition uses it.
		/// </summary>
		public void SetTrigger(string name) { Triggers.Add(name); Parameters[name] = true; }
		public void ResetTrigger(string name) => Parameters[name] = false;
		public void SetBool(string name, bool value) => Parameters[name] = value;
		public void SetInteger(string name, int value) => Parameters[name] = value;
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
		// Simulating fast-forwards the system and leaves it paused.
		public void Simulate(float t, bool withChildren, bool restart) => isPlaying = false;
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public readonly List<string> Played = new List<string>();
		public AudioClip clip;
		public bool mute;
		/// <summary>
		/// This stays true after Play because no clip ever ends here; in Unity it turns false when
		/// the clip finishes.
		/// </summary>
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; Played.Add(clip?.name); }
		public void PlayOneShot(AudioClip clip) => Played.Add(clip?.name);
	}

	public class Texture2D : Object
	{
		public int width, height;
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	// A blank sprite is 100 x 100 pixels at 100 pixels per unit.
	public class Sprite : Object
	{
		public Texture2D texture = new Texture2D(100, 100);
		public float pixelsPerUnit = 100f;
	}

	public class SpriteRenderer : Behaviour
	{
		public Sprite sprite;
		public Color color = Color.white;
		public bool flipX;
		public string sortingLayerName = "Default";
	}

	public class SpriteMask : Behaviour
	{
		public Vector2 size = new Vector2(1, 1);
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;
		// The camera tagged "MainCamera", else the first one.
		public static Camera main
		{
			get
			{
				Camera first = null;
				foreach (GameObject g in Host.objects)
					if (g.activeInHierarchy && g.GetComponent<Camera>() is Camera c && c.enabled)
					{
						if (g.CompareTag("MainCamera")) return c;
						first ??= c;
					}
				return first;
			}
		}
	}

	public static class Screen
	{
		/// <summary>
		/// The size is fixed at a portrait 1080 x 1920, where Unity reports the real screen size.
		/// </summary>
		public static int width => 1080;
		public static int height => 1920;
		public static int sleepTimeout = SleepTimeout.SystemSetting;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public static class SystemInfo
	{
		public static string deviceUniqueIdentifier => "stand-in-device-0001";
	}

	public enum RuntimePlatform { Android, IPhonePlayer }
	public enum SystemLanguage { English, Japanese, Korean }
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		public static RuntimePlatform platform => Host.Platform;
		public static SystemLanguage systemLanguage => Host.Language;
		public static string identifier => Host.Identifier;
		public static string version => Host.Version;
		public static NetworkReachability internetReachability => Host.Reachability;
		public static void OpenURL(string url) => Host.Write("OpenURL " + url);
		public static void Quit() { Host.QuitRequested = true; Host.Write("Application.Quit"); }
	}

	public enum KeyCode { Escape }

	public static class Input
	{
		// Down in the frame it is first held, not while it stays held.
		public static bool GetKeyDown(KeyCode key) => Host.keys.Contains(key) && !Host.lastKeys.Contains(key);
	}

	// Unity's project layers start at 8; a name gets its number the first time it is asked for.
	public static class LayerMask
	{
		static readonly List<string> names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "" };
		public static int NameToLayer(string layerName)
		{
			// A name that is not yet known is added and given the next number, where Unity's
			// NameToLayer returns -1 for a layer not defined in the project.
			if (!names.Contains(layerName)) names.Add(layerName);
			return names.IndexOf(layerName);
		}
	}

	public enum TouchScreenKeyboardType { Default }

	public class TouchScreenKeyboard
	{
		public string text { get; set; }
		public bool done { get; internal set; }
		public bool wasCanceled { get; internal set; }

		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType type, bool autocorrection, bool multiline, bool secure, bool alert)
		{
			Host.Write("TouchScreenKeyboard.Open");
			return Host.keyboard = new TouchScreenKeyboard { text = text };
		}
	}

	// In memory; Host.Prefs shows the contents.
	public static class PlayerPrefs
	{
		internal static readonly Dictionary<string, object> store = new Dictionary<string, object>();
		public static int GetInt(string key, int defaultValue = 0) => store.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
		public static void SetInt(string key, int value) => store[key] = value;
		public static string GetString(string key, string defaultValue = "") => store.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
		public static void SetString(string key, string value) => store[key] = value;
		public static void DeleteKey(string key) => store.Remove(key);
	}
}
