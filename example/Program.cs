// The start: does the host's part that Unity plays for the game. It loads the levels, runs the frames,
// reads commands from standard input and prints the screen as text whenever it changes.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public static class Program
{
	const string help = "commands: click TEXT | type TEXT | slide N V | press KEY | hold KEY | release KEY | wait S | look | quit";

	public static void Main()
	{
		// Frame loads any pending level by looking its builder up by name, so the levels are
		// registered after the reset and before the first Frame.
		Engine.Reset();
		Scenes.Register();
		Application.LoadLevel(Levels.mainMenu);
		// This frame builds the main menu, so the first pass of the loop already has a screen to
		// print.
		Engine.Frame();
		// Null differs from any loaded level and any screen, so the first pass prints both.
		string level = null, shown = null;
		// The loop starts with an empty line, which runs no command and only prints; it ends when
		// input ends and ReadLine gives null.
		for (string line = ""; line != null; line = Console.ReadLine())
		{
			// At most two parts: "type my name" splits into "type" and "my name", so the argument
			// keeps its inner spaces.
			string[] words = line.Trim().Split(new[] { ' ' }, 2);
			string argument = words.Length > 1 ? words[1].Trim() : "";
			switch (words[0])
			{
				case "":
					break;
				case "click":
					if (!Engine.Click(argument)) Console.WriteLine("nothing on screen to click: " + argument);
					break;
				case "type":
					if (!Engine.Type(argument)) Console.WriteLine("no text field on screen");
					break;
				case "slide":
					string[] slide = argument.Split(' ');
					// Invariant culture makes "0.5" parse whatever the machine's number settings
					// are.
					if (slide.Length != 2 || !int.TryParse(slide[0], out int number) || !float.TryParse(slide[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float value)) Console.WriteLine("slide N V: the N-th slider on screen to V");
					else if (!Engine.Slide(number, value)) Console.WriteLine("no slider " + number + " on screen");
					break;
				case "press":
				case "hold":
				case "release":
					// Key names ignore case, so "space" gives KeyCode.Space.
					if (!Enum.TryParse(argument, true, out KeyCode key)) Console.WriteLine("unknown key: " + argument);
					else
					{
						if (words[0] == "press") Engine.Press(key);
						else if (words[0] == "hold") Engine.Hold(key);
						else Engine.Release(key);
						// One frame lets Update see the key; Frame clears Input.down at its end,
						// so a press lasts that one frame while a hold stays held until release.
						Engine.Frame();
					}
					break;
				case "wait":
					if (float.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds)) Engine.Run(seconds);
					else Console.WriteLine("wait S: run S seconds of game time");
					break;
				case "look":
					// A frame first brings each renderer's visibility up to date, so Look reports
					// the current view.
					Engine.Frame();
					List<string> seen = Engine.Look();
					Console.WriteLine(seen.Count == 0 ? "nothing in view" : string.Join(Environment.NewLine, seen));
					break;
				case "quit":
					Application.Quit();
					break;
				default:
					Console.WriteLine(help);
					break;
			}
			if (level != Engine.loadedLevel)
			{
				level = Engine.loadedLevel;
				Console.WriteLine("==== level " + level + " ====");
			}
			// The screen is printed only when its text has changed since the last print.
			string screen = string.Join(Environment.NewLine, Engine.screen);
			if (screen != shown)
			{
				shown = screen;
				Console.WriteLine("----" + Environment.NewLine + screen);
			}
			// Quit breaks only after the printing above, so the last screen is still shown.
			if (Engine.quit) break;
		}
		Application.Quit();
		Console.WriteLine("bye");
	}
}
