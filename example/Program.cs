using System;
using System.IO;
using UnityEngine;

// The start: data folder (first argument, or ./data), the scene switched on, then typed commands until quit or end of input.
public static class Program
{
	public static void Main(string[] args)
	{
		string data = args.Length > 0 ? args[0] : Path.Combine(Directory.GetCurrentDirectory(), "data");
		Directory.CreateDirectory(data);
		Application.persistentDataPath = data;
		Scene.Build();
		string line;
		while (!Commands.Ended && (line = Console.ReadLine()) != null)
		{
			if (Console.IsInputRedirected) Console.WriteLine("> " + line);
			string output = Commands.Run(line);
			if (output.Length > 0) Console.WriteLine(output);
		}
		if (!Commands.Ended) Commands.Run("quit");
	}
}
