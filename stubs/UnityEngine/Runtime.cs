// Stand-in for the Unity engine (UnityEngine.dll): time, platform, keys, saved preferences and loaded assets.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {
	public static class Time {
		public static float deltaTime;
		public static float unscaledDeltaTime;
		public static float timeScale = 1f;
	}

	public enum RuntimePlatform { WindowsPlayer, Android, IPhonePlayer }

	public static class Application {
		// the game's own platform; a test may set a desktop one
		public static RuntimePlatform platform = RuntimePlatform.Android;

		public static bool isMobilePlatform {
			get { return platform == RuntimePlatform.Android || platform == RuntimePlatform.IPhonePlayer; }
		}

		// the scene is switched at the end of the frame
		public static void LoadLevel(string name){
			EngineLoop.nextLevel = name;
		}
	}

	public enum KeyCode { A, D, W }

	public static class Input {
		static HashSet<KeyCode> held = new HashSet<KeyCode>();
		static HashSet<KeyCode> pressed = new HashSet<KeyCode>();

		// a desktop key going down or up
		public static void SetKey(KeyCode key, bool down){
			if(down && held.Add(key)){
				pressed.Add(key);
			}else if(!down){
				held.Remove(key);
			}
		}

		public static bool GetKey(KeyCode key){ return held.Contains(key); }
		public static bool GetKeyDown(KeyCode key){ return pressed.Contains(key); }
		internal static void EndFrame(){ pressed.Clear(); }
	}

	// kept in a text file, a "key<tab>value" a line, so that the next start finds them as a phone would
	public static class PlayerPrefs {
		// setting PLAYERPREFS_PATH, else playerprefs.txt in the working folder
		public static string path = Environment.GetEnvironmentVariable("PLAYERPREFS_PATH") ?? "playerprefs.txt";
		static Dictionary<string, string> prefs;

		static Dictionary<string, string> Prefs {
			get {
				if(prefs == null){
					prefs = File.Exists(path) ? File.ReadAllLines(path).Select(l => l.Split('\t')).ToDictionary(kv => kv[0], kv => kv[1]) : new Dictionary<string, string>();
				}
				return prefs;
			}
		}

		public static bool HasKey(string key){ return Prefs.ContainsKey(key); }
		public static string GetString(string key){ return HasKey(key) ? Prefs[key] : ""; }
		public static int GetInt(string key){ return HasKey(key) ? int.Parse(Prefs[key]) : 0; }
		public static void SetInt(string key, int value){ SetString(key, value.ToString()); }

		public static void SetString(string key, string value){
			Prefs[key] = value;
			File.WriteAllLines(path, Prefs.Select(kv => kv.Key + "\t" + kv.Value));
		}
	}

	public static class Resources {
		static Dictionary<string, Object> assets = new Dictionary<string, Object>();

		// an asset out of the scene, as a prefab under Resources/
		public static void Add(string path, GameObject asset){
			EngineLoop.objects.Remove(asset);
			asset.inScene = false;
			assets[path] = asset;
		}

		public static Object Load(string path){
			return assets.TryGetValue(path, out Object asset) ? asset : null;
		}
	}
}
