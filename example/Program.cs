// The start: registers the levels, loads MainMenu and runs the typed commands from standard input.
using System;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		Scenes.Register();
		Application.LoadLevel("MainMenu");
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			if (Console.IsInputRedirected) Console.WriteLine("> " + line);
			Commands.Run(line);
		}
	}
}
