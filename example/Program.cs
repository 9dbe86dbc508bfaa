// The start: loads the scene (optionally on a screen WIDTH HEIGHT), then reads one command a line until the input ends.
using System;

public static class Program
{
	public static void Main(string[] args)
	{
		int width = 960, height = 640;
		if (args.Length >= 2 && (!int.TryParse(args[0], out width) || !int.TryParse(args[1], out height)))
		{
			Console.WriteLine("usage: example [WIDTH HEIGHT]");
			return;
		}
		Scene.Load(width, height);
		string line;
		while ((line = Console.ReadLine()) != null) Commands.Run(line);
	}
}
