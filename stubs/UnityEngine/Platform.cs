// Stand-in for the Unity engine: the platform, paths, input, prefs, the log and the ad service.
// Not Unity's code; written from what the game's scripts and the host call.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		LinuxPlayer,
		Android,
		IPhonePlayer
	}

	public enum KeyCode
	{
		Escape
	}

	public static class Application
	{
		static string _persistentDataPath = Path.Combine(
			Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "CramDomineering");

		/// <summary>
		/// The folder of the game's build output, where its StreamingAssets folder is copied.
		/// </summary>
		public static string dataPath
		{
			get { return Path.GetDirectoryName(typeof(Application).Assembly.Location); }
		}

		public static string streamingAssetsPath
		{
			get { return dataPath + "/StreamingAssets"; }
		}

		/// <summary>
		/// A folder under the user's local application data unless the host sets another; it is
		/// made when read.
		/// </summary>
		public static string persistentDataPath
		{
			get
			{
				Directory.CreateDirectory(_persistentDataPath);
				return _persistentDataPath;
			}
			set { _persistentDataPath = value; }
		}

		public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;

		/// <summary>
		/// Tells the host to end.
		/// </summary>
		public static void Quit()
		{
			Engine.QuitRequested = true;
		}

		/// <summary>
		/// Logs the address; nothing is opened or fetched.
		/// </summary>
		public static void OpenURL(string url)
		{
			Debug.Log("OpenURL: " + url);
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Engine.Log.Add(message.ToString());
		}
	}

	public static class Input
	{
		/// <summary>
		/// True in the first frame that the key is held.
		/// </summary>
		public static bool GetKeyDown(KeyCode key)
		{
			return Engine.HeldKeys.Contains(key) && !Engine._keysHeldLastFrame.Contains(key);
		}
	}

	/// <summary>
	/// Kept in memory for the run.
	/// </summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> _ints = new Dictionary<string, int>();

		public static int GetInt(string key, int defaultValue)
		{
			int value;
			return _ints.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			_ints[key] = value;
		}

		internal static void Clear()
		{
			_ints.Clear();
		}
	}

	public static class Random
	{
		static readonly System.Random _random = new System.Random();

		/// <summary>
		/// A whole number from min up to, not including, max.
		/// </summary>
		public static int Range(int min, int max)
		{
			return _random.Next(min, max);
		}
	}

	/// <summary>
	/// Reads a local file or file:// address at once.
	/// </summary>
	public class WWW
	{
		public WWW(string url)
		{
			bytes = File.ReadAllBytes(url.StartsWith("file://") ? new Uri(url).LocalPath : url);
		}

		public bool isDone
		{
			get { return true; }
		}

		public byte[] bytes { get; }
	}
}

namespace UnityEngine.Advertisements
{
	/// <summary>
	/// A plain stand-in for the ad service: it logs what it was asked and shows nothing.
	/// </summary>
	public static class Advertisement
	{
		public static void Initialize(string gameId)
		{
			Debug.Log("Advertisement.Initialize(" + gameId + ")");
		}

		public static void Show()
		{
			Debug.Log("Advertisement.Show()");
		}
	}
}
