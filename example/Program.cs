using System;
using System.Globalization;
using System.IO;
using UnityEngine;

/// <summary>
/// The start: loads scene 0, steps six seconds of game time at 30 frames a second, then prints the
/// texts on screen, and closes the game as the player would.
/// </summary>
public static class Program
{
	public static int Main()
	{
		// The device's region.
		CultureInfo.CurrentCulture = new CultureInfo("en-US");
		Host.NewWorld(Path.GetFullPath("Assets"), Path.GetFullPath("Persistent"));
		Scenes.Register();
		Host.LoadScene(0);
		Host.Run(6f);
		Console.WriteLine();
		Console.WriteLine("=== Screen (" + Application.loadedLevelName + ") ===");
		foreach (string line in Scenes.ScreenTexts())
		{
			Console.WriteLine(line);
		}
		Host.Quit();
		return 0;
	}
}
