// Stand-in for the Unity engine (no rendering, no physics simulation), written for this game's scripts:
// application, time, log, screen, input, saved preferences, URL escaping, attributes and yield values.
// Settings and input come from the host through Engine.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.Json;
using System.Web;

namespace UnityEngine
{
	public enum NetworkReachability
	{
		NotReachable,
		ReachableViaCarrierDataNetwork,
		ReachableViaLocalAreaNetwork
	}

	public enum SystemLanguage
	{
		Chinese,
		English,
		French,
		German,
		Japanese,
		Korean,
		Spanish,
		Unknown
	}

	public enum KeyCode
	{
		None = 0,
		Backspace = 8,
		Return = 13,
		Escape = 27,
		Space = 32
	}

	/// <summary>Quit, URLs, network and language settings, and level loading.</summary>
	public static class Application
	{
		public static string loadedLevelName { get; internal set; } = "";
		public static NetworkReachability internetReachability => Engine.Reachability;
		public static SystemLanguage systemLanguage => Engine.Language;
		/// <summary>Saves PlayerPrefs; the host ends after this frame.</summary>
		public static void Quit()
		{
			PlayerPrefs.Save();
			Engine.Quitting = true;
		}
		public static void OpenURL(string _url) => Console.WriteLine("OpenURL: " + _url);
		/// <summary>Loads at the end of the frame (at once outside a frame), see Engine.Frame.</summary>
		public static void LoadLevel(string _name)
		{
			Engine.sLoad = _name;
			if(!Engine.sInFrame) Engine.Load();
		}
	}

	/// <summary>The current frame's length and the time since the start.</summary>
	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
	}

	public static class Debug
	{
		public static void Log(object _message) => Console.WriteLine(_message);
	}

	public static class Screen
	{
		public static int width => 640;
		public static int height => 1136;
	}

	/// <summary>Mouse button 0 (the touch) and keys, as the host set them before the current frame.</summary>
	public static class Input
	{
		internal static bool sHeld, sWasHeld, sNextHeld;
		internal static Vector3 sNextPos;
		internal static HashSet<KeyCode> sKeys = new HashSet<KeyCode>(), sNextKeys = new HashSet<KeyCode>();
		public static Vector3 mousePosition { get; private set; }
		public static bool GetKeyDown(KeyCode _key) => sKeys.Contains(_key);
		public static bool GetMouseButton(int _button) => _button == 0 && sHeld;
		public static bool GetMouseButtonDown(int _button) => _button == 0 && sHeld && !sWasHeld;
		public static bool GetMouseButtonUp(int _button) => _button == 0 && !sHeld && sWasHeld;
		internal static void Begin()
		{
			(sWasHeld, sHeld, mousePosition) = (sHeld, sNextHeld, sNextPos);
			(sKeys, sNextKeys) = (sNextKeys, sKeys);
			sNextKeys.Clear();
		}
		internal static void End()
		{
			sWasHeld = sHeld;
			sKeys.Clear();
		}
		internal static void Reset()
		{
			sHeld = sWasHeld = sNextHeld = false;
			sNextPos = mousePosition = Vector3.zero;
			sKeys.Clear();
			sNextKeys.Clear();
		}
	}

	/// <summary>
	/// Saved ints and strings, kept in memory; read at first use from the JSON file named by env PLAYERPREFS_FILE
	/// (if set and present) and written there by Save.
	/// </summary>
	public static class PlayerPrefs
	{
		private class Store
		{
			public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
			public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
		}
		private static Store sStore;
		private static string File => Environment.GetEnvironmentVariable("PLAYERPREFS_FILE");
		private static Store Data => sStore ??= !string.IsNullOrEmpty(File) && System.IO.File.Exists(File)
			? JsonSerializer.Deserialize<Store>(System.IO.File.ReadAllText(File)) : new Store();

		public static int GetInt(string _key, int _default = 0) => Data.ints.TryGetValue(_key, out int v) ? v : _default;
		public static string GetString(string _key, string _default = "") => Data.strings.TryGetValue(_key, out string v) ? v : _default;
		public static void SetInt(string _key, int _value)
		{
			Data.strings.Remove(_key);
			Data.ints[_key] = _value;
		}
		public static void SetString(string _key, string _value)
		{
			Data.ints.Remove(_key);
			Data.strings[_key] = _value;
		}
		public static void Save()
		{
			if(!string.IsNullOrEmpty(File)) System.IO.File.WriteAllText(File, JsonSerializer.Serialize(Data));
		}
		internal static void Clear() => sStore = null;
	}

	public static class WWW
	{
		/// <summary>URL-encodes the text (UTF-8 unless given), spaces as '+'.</summary>
		public static string EscapeURL(string _text) => HttpUtility.UrlEncode(_text, Encoding.UTF8);
		public static string EscapeURL(string _text, Encoding _encoding) => HttpUtility.UrlEncode(_text, _encoding);
	}

	/// <summary>Marks a private field as saved with the scene (and copied by Instantiate).</summary>
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}

	/// <summary>An editor heading over a field.</summary>
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public sealed class HeaderAttribute : Attribute
	{
		public HeaderAttribute(string _header)
		{
		}
	}

	/// <summary>Yielded by a coroutine: resumes once this much frame time has passed.</summary>
	public sealed class WaitForSeconds
	{
		internal float mSeconds;
		public WaitForSeconds(float _seconds) => mSeconds = _seconds;
	}
}
