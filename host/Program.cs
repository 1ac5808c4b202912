/*
 * The start: does Unity's part. Registers the scenes, loads the first one and runs frames, and
 * reads typed commands from standard input as the stand-in for touch and the screen.
 */
using System;
using System.Globalization;
using UnityEngine;

public static class Program {
	const string Help = "commands: press NAME | release NAME | click NAME | slide NAME VALUE(0..1) | back | wait SECONDS | show | quit";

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
			try {
				switch (w[0]) {
					case "press": Driver.Press(w[1]); break;
					case "release": Driver.Release(w[1]); break;
					case "click": Driver.Click(w[1]); break;
					case "slide": Driver.Slide(w[1], float.Parse(w[2], CultureInfo.InvariantCulture)); break;
					case "back": Driver.Back(); break;
					case "wait": UnityPlayer.Run(float.Parse(w[1], CultureInfo.InvariantCulture)); break;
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
}
