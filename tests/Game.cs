using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.Loader;
using System.Text.RegularExpressions;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test runs the player as a new user would: a fresh start, typed commands in, what it printed out.
public static class Game {
	/// <summary>
	/// Shared by all tests, like Console and PlayerPrefs.txt, which is why test parallelization is
	/// off.
	/// </summary>
	public static Assembly game ;
	
	// A fresh start of the game (its own copy, so every static is new) with the prefs file as given;
	// returns what the player printed, one "scene ..." screen a show.
	public static string[] Play (string prefs, IEnumerable<string> commands) {
		// Written before the load, because the game's PlayerPrefs reads this file once, on first
		// use, and keeps it.
		File.WriteAllText("PlayerPrefs.txt", prefs) ;
		game = new AssemblyLoadContext(null, true).LoadFromAssemblyPath(Path.Combine(AppContext.BaseDirectory, "Game.dll")) ;
		StringWriter output = new StringWriter() ;
		Console.SetOut(output) ;
		game.GetType("Player").GetMethod("Run").Invoke(null, new object[] { new Lines(commands) }) ;
		// Element 0 holds what was printed before the first show, so s[1] is the first show.
		return output.ToString().Split("scene ") ;
	}
	
	public static string[] Play (string prefs, params string[] commands) {
		return Play(prefs, (IEnumerable<string>)commands) ;
	}
	
	// Menu → Play → lv1 → the tutorial's OK: Level 1 running.
	public static string[] InLevel1 (params string[] commands) {
		// "frames 150" waits out the menu intro until playBtn shows. "frames 1" lets the level
		// load, which happens on the next frame.
		List<string> all = new List<string> { "frames 150", "click playBtn", "click lv1", "frames 1", "click how2play/okBtn" } ;
		all.AddRange(commands) ;
		return Play("", all) ;
	}
	
	// A static field of the running game, such as WillNoDestroy.isMute.
	public static object Static (string type, string field) {
		return game.GetType(type).GetField(field).GetValue(null) ;
	}
	
	// The number after the label's last place in the text.
	public static float Num (string text, string label) {
		// Takes the last match, so " v " in "car h -0 v 0" gives 0. With no match the index is -1
		// and it throws.
		MatchCollection m = Regex.Matches(text, Regex.Escape(label) + @"(-?[0-9.E-]+)") ;
		return float.Parse(m[m.Count-1].Groups[1].Value, CultureInfo.InvariantCulture) ;
	}
	
	public static string Prefs () {
		return File.ReadAllText("PlayerPrefs.txt") ;
	}
	
	// Typed commands read one at a time, so that a test may act between them.
	class Lines : TextReader {
		IEnumerator<string> lines ;
		
		public Lines (IEnumerable<string> commands) {
			lines = commands.GetEnumerator() ;
		}
		
		public override string ReadLine () {
			return lines.MoveNext() ? lines.Current : null ;
		}
	}
}
