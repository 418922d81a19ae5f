// The host: loads the scene named on the command line, then reads commands from standard input, one a line.
using System;
using UnityEngine;

public static class Program {
	public static void Main(string[] args) {
		Scenes.Register();
		Engine.Output = Console.WriteLine;
		Engine.LoadScene(args.Length > 0 ? args[0] : "title");
		Engine.Frame();		// the scene's first frame: its scripts start
		string line;
		while ((line = Console.ReadLine()) != null) HostCommands.Exec(line);
	}
}
