using System;
using System.Globalization;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The host's part of the player: loads the first scene, builds each scene the game loads, runs
/// frames, and feeds one input a line from standard input: a KeyCode name, "text ...", "click X Y".
/// </summary>
public static class Program
{
	public static void Main()
	{
		bool quit = false;
		UnityHost.Reset();
		Application.quitting += () => quit = true;
		SceneManager.sceneLoaded += (scene, mode) => Scenes.Build(scene.name);
		SceneManager.LoadScene("IntroScene");
		Run(3f);
		string line;
		while (!quit && (line = Console.ReadLine()) != null)
		{
			Feed(line.Trim());
			Run(0.5f);
		}
		if (!quit)
		{
			Run(3f);
		}
		Console.WriteLine("Scene " + SceneManager.GetActiveScene().name + ", game state " + Data.gameState + ", overall " + Data.overallGameState);
	}

	/// <summary>
	/// Frames of 1/60 s, with a few milliseconds of real time each so downloads can arrive.
	/// </summary>
	static void Run(float seconds)
	{
		for (float t = 0; t < seconds; t += 1f / 60f)
		{
			UnityHost.Frame();
			Thread.Sleep(5);
		}
	}

	static void Feed(string line)
	{
		string[] words = line.Split(' ');
		if (words[0] == "text")
		{
			UnityHost.Type(line.Substring(Math.Min(5, line.Length)));
			UnityHost.Frame();
		}
		else if (words[0] == "click")
		{
			UnityHost.Click(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture));
		}
		else if (Enum.TryParse(words[0], out KeyCode key))
		{
			UnityHost.Press(key);
		}
		else if (line != string.Empty)
		{
			Console.WriteLine("Unknown input: " + line);
		}
	}
}
