using System;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
	protected readonly string Folder = Directory.CreateTempSubdirectory("zigzag-test").FullName;
	protected readonly string Boot;

	protected GameTest()
	{
		Allerio.HRUnityIAP.AnswerPaidForTest = false;
		Boot = HostCommands.Start(Folder, 1);
	}

	protected static string Run(params string[] lines)
	{
		string s = "";
		foreach (string line in lines) s += HostCommands.Execute(line);
		return s;
	}

	public void Dispose() => Directory.Delete(Folder, true);
}
