// The host's entry point: starts the game in a data folder and passes on the commands typed on standard input.
using System;
using System.IO;

static class Program
{
	static void Main(string[] args)
	{
		string folder = args.Length > 0 ? args[0] : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".zigzag-host");
		Console.Write(HostCommands.Start(folder, 0));
		string line;
		while (!HostCommands.Done && (line = Console.ReadLine()) != null)
		{
			try { Console.Write(HostCommands.Execute(line)); }
			catch (Exception e) { Console.WriteLine("error: " + e.GetBaseException().Message); }
		}
	}
}
