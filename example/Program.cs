// The start: plays the player's actions, one a line, from the file named as argument or from standard input.
using System;
using System.IO;

public static class Program
{
	public static void Main(string[] args)
	{
		TextReader input = Console.In;
		if (args.Length > 0)
		{
			input = File.OpenText(args[0]);
			Host.BaseDir = Path.GetDirectoryName(Path.GetFullPath(args[0]));
		}
		string line;
		while ((line = input.ReadLine()) != null)
		{
			// The game starts (with the saved data as it is) at the first action that plays.
			string verb = line.Trim().Split(' ')[0];
			if (!Host.Booted && verb != "" && verb != "fresh" && verb != "obb" && verb != "prefs" && !verb.StartsWith("#"))
			{
				Host.Boot(false);
			}
			Host.Run(line);
		}
	}
}
