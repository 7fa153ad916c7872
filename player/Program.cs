// The start: does the engine player's part (scenes, frames, typed commands for the mouse, keys and clicks).
using System;

public static class Program
{
	public static int Main(string[] args)
	{
		Commands.Start(args.Length > 0 ? args[0] : "mainmenu", Console.Out);
		string line;
		while (!Commands.Quit && (line = Console.ReadLine()) != null)
		{
			Commands.Run(line);
		}
		return 0;
	}
}
