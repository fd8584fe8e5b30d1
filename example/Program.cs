using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Plays the engine's part: builds the title (level 0) and the ride (level 1), runs frames and
/// reads the player's input from standard input, one command a line.
/// </summary>
public static class Program
{
	public static void RegisterLevels()
	{
		Host.Register(0, Title.Build);
		Host.Register(1, Ride.Build);
	}

	static void Main()
	{
		RegisterLevels();
		Host.Load(0);
		string line;
		while (!Host.Quitting && (line = Console.ReadLine()) != null)
		{
			line = line.Trim();
			if (line.Length > 0 && !Command(line))
			{
				Console.WriteLine("Can't read \"" + line + "\": the commands are wait S, tilt X, press NAME, release, tap NAME, key escape and show.");
			}
		}
	}

	static bool Command(string line)
	{
		int space = line.IndexOf(' ');
		string verb = space < 0 ? line : line.Substring(0, space);
		string rest = space < 0 ? "" : line.Substring(space + 1).Trim();
		float number;
		bool isNumber = float.TryParse(rest, NumberStyles.Float, CultureInfo.InvariantCulture, out number);
		switch (verb)
		{
			case "wait":
				if (isNumber)
					Host.Run(number);
				return isNumber;
			case "tilt":
				if (isNumber)
					Host.Tilt(number);
				return isNumber;
			case "press":
				return Found(rest.Length > 0 && Host.Press(rest), rest);
			case "tap":
				return Found(rest.Length > 0 && Host.Tap(rest), rest);
			case "release":
				if (rest.Length == 0)
					Host.Release();
				return rest.Length == 0;
			case "key":
				if (rest == "escape")
					Host.Escape();
				return rest == "escape";
			case "show":
				if (rest.Length == 0)
					Show();
				return rest.Length == 0;
		}
		return false;
	}

	static bool Found(bool pressed, string name)
	{
		if (!pressed)
			Console.WriteLine("There is no active object named \"" + name + "\" on the screen.");
		return true;
	}

	/// <summary>
	/// One line for each active object: its name, its position and its text where it has one.
	/// </summary>
	static void Show()
	{
		Console.WriteLine("-- level " + Application.loadedLevel + " at " + Time.time.ToString("F2", CultureInfo.InvariantCulture) + " s --");
		foreach (GameObject o in Host.Objects)
		{
			if (o.activeInHierarchy)
			{
				TextMesh text = o.GetComponent<TextMesh>();
				Console.WriteLine(o.name + " " + o.transform.position + (text == null ? "" : " \"" + text.text + "\""));
			}
		}
	}
}
