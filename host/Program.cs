/*
 * The start: does Unity's part. Registers the scenes, loads the first one and runs frames, and
 * reads typed commands from standard input as the stand-in for touch and the screen.
 */
using System;
using System.Globalization;
using UnityEngine;

public static class Program {
	const string Help = "commands: press NAME | release NAME | click NAME | slide NAME VALUE(0..1) | tap X Y | drag X1 Y1 X2 Y2"
			+ " | screen WIDTH HEIGHT | back | wait SECONDS | show | quit";

	public static void Main(string[] args) {
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
		Scenes.Start();
		UnityPlayer.Run(3);
		Console.WriteLine(Driver.Show());
		Console.WriteLine(Help);
		string line;
		while (!UnityPlayer.QuitRequested && (line = Console.ReadLine()) != null) {
			string[] w = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0) {
				continue;
			}
			// A name may hold spaces, as the text a button shows ("Record 2").
			string name = string.Join(" ", w, 1, w.Length - 1);
			try {
				switch (w[0]) {
					case "press": Driver.Press(name); break;
					case "release": Driver.Release(name); break;
					case "click": Driver.Click(name); break;
					case "slide": Driver.Slide(w[1], Number(w[2])); break;
					case "tap": Driver.Tap(Number(w[1]), Number(w[2])); break;
					case "drag": Driver.Drag(Number(w[1]), Number(w[2]), Number(w[3]), Number(w[4])); break;
					case "screen": Driver.Resize(int.Parse(w[1]), int.Parse(w[2])); break;
					case "back": Driver.Back(); break;
					case "wait": UnityPlayer.Run(Number(w[1])); break;
					case "show": Console.WriteLine(Driver.Show()); break;
					case "quit": Application.Quit(); break;
					default: Console.WriteLine(Help); break;
				}
			} catch (Exception e) when (e is ArgumentException || e is IndexOutOfRangeException || e is FormatException) {
				Console.WriteLine(e.Message);
			}
		}
		UnityPlayer.Pause();
	}

	static float Number(string s) {
		return float.Parse(s, CultureInfo.InvariantCulture);
	}
}
