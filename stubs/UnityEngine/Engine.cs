// Stand-in for Unity's engine services: input, application, prefs, time, screen, log. The player (stubs/Player) drives them.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine {

	public enum KeyCode { Escape, UpArrow, DownArrow, LeftArrow, RightArrow }
	
	public enum RuntimePlatform { Android }
	
	public class Input {
		static HashSet<KeyCode> held = new HashSet<KeyCode>() ;
		static HashSet<KeyCode> down = new HashSet<KeyCode>() ;
		static HashSet<KeyCode> up = new HashSet<KeyCode>() ;
		static bool mouseHeld ;
		static bool mouseDown ;
		static bool mouseUp ;
		public static Vector3 mousePosition ;
		
		public static bool GetKey (KeyCode key) { return held.Contains(key) ; }
		public static bool GetKeyDown (KeyCode key) { return down.Contains(key) ; }
		public static bool GetKeyUp (KeyCode key) { return up.Contains(key) ; }
		/// <summary>
		/// The button number is ignored here, unlike Unity, where each number is a separate mouse
		/// button.
		/// </summary>
		public static bool GetMouseButton (int button) { return mouseHeld ; }
		public static bool GetMouseButtonDown (int button) { return mouseDown ; }
		public static bool GetMouseButtonUp (int button) { return mouseUp ; }
		
		internal static void SetKey (KeyCode key, bool isDown) {
			if(isDown){
				held.Add(key) ;
				down.Add(key) ;
			}else {
				held.Remove(key) ;
				up.Add(key) ;
			}
		}
		
		internal static void SetMouse (bool isDown) {
			mouseHeld = isDown ;
			mouseDown = isDown ;
			mouseUp = !isDown ;
		}
		
		// A key's or the mouse button's down/up flag lasts one frame.
		internal static void EndFrame () {
			down.Clear() ;
			up.Clear() ;
			mouseDown = false ;
			mouseUp = false ;
		}
	}
	
	public class Application {
		public static RuntimePlatform platform = RuntimePlatform.Android ;
		public static string loadedLevelName = "" ;
		internal static string levelToLoad ;
		internal static bool hasQuit ;
		
		public static void Quit () {
			hasQuit = true ;
		}
		
		// Takes effect at the start of the next frame.
		public static void LoadLevel (string name) {
			levelToLoad = name ;
		}
	}
	
	// Kept in PlayerPrefs.txt in the working folder, one "key value" a line, so that progress lasts from one run to the next.
	public class PlayerPrefs {
		static string file = "PlayerPrefs.txt" ;
		static Dictionary<string, int> prefs ;
		
		public static int GetInt (string key) {
			int value ;
			Load().TryGetValue(key, out value) ;
			return value ;
		}
		
		public static void SetInt (string key, int value) {
			Load()[key] = value ;
			List<string> lines = new List<string>() ;
			foreach(KeyValuePair<string, int> p in prefs){
				lines.Add(p.Key + " " + p.Value) ;
			}
			File.WriteAllLines(file, lines) ;
		}
		
		static Dictionary<string, int> Load () {
			if(prefs == null){
				prefs = new Dictionary<string, int>() ;
				if(File.Exists(file)){
					foreach(string line in File.ReadAllLines(file)){
						string[] p = line.Split(' ') ;
						prefs[p[0]] = int.Parse(p[1]) ;
					}
				}
			}
			return prefs ;
		}
	}
	
	public class Time {
		public static float timeScale = 1 ;
		// A frame of the player is 1/60 s of game time.
		public static float deltaTime { get { return timeScale / 60 ; } }
	}
	
	public class Screen {
		/// <summary>
		/// A fixed 1280×720 here, unlike Unity, which reports the actual screen size.
		/// </summary>
		public static int width { get { return 1280 ; } }
		public static int height { get { return 720 ; } }
	}
	
	public class Debug {
		public static void Log (object message) {
			Console.WriteLine(message) ;
		}
	}
}
