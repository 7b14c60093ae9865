// The start: plays the player's actions, one a line, from the file named as argument or from standard input.
using System;
using System.IO;

public static class Program
{
	public static void Main(string[] args)
	{
		TextReader input = args.Length > 0 ? File.OpenText(args[0]) : Console.In;
		string line;
		while ((line = input.ReadLine()) != null)
		{
			Host.Run(line);
		}
	}
}
