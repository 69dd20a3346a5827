using System;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
	/// <summary>
	/// Each test gets a new temp folder, which Dispose removes with everything under it.
	/// </summary>
	protected readonly string Folder = Directory.CreateTempSubdirectory("zigzag-test").FullName;
	protected readonly string Boot;

	protected GameTest()
	{
		Allerio.HRUnityIAP.AnswerPaidForTest = false;
		KZTutorialLobby.isTutorial = false; // statics that a new process would start without
		KZDarkShopGrid._darkShopList = null;
		// Started only after the statics above are reset, so the new start sees them cleared.
		Boot = HostCommands.Start(Folder, 1);
	}

	// a player past the opening cartoon and the lobby tutorial: the title, then Zig chosen in the lobby
	protected static string Lobby()
	{
		UnityEngine.PlayerPrefs.SetString("TUTORIAL_PLAY", "Y");
		UnityEngine.PlayerPrefs.SetString("Cartoon_OPENING", "Y");
		return Run("wait 5", "tap UI Root TouchToScreen", "wait 3", "tap UI Root Clk_SelectOk_ZIG", "wait 1", "screen");
	}

	/// <summary>
	/// Joins the outputs of all lines in order; no lines gives an empty string.
	/// </summary>
	protected static string Run(params string[] lines)
	{
		string s = "";
		foreach (string line in lines) s += HostCommands.Execute(line);
		return s;
	}

	public void Dispose() => Directory.Delete(Folder, true);
}
