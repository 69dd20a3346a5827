using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class BossTests : GameTest
{
	readonly KZPlayerData data = KZPlayerData.GetInstance();
	readonly ITestOutputHelper output;
	public BossTests(ITestOutputHelper o) { output = o; }

	void Stage10(int map)
	{
		KZDarkShopGrid._darkShopList = null;
		KZTutorialLobby.isTutorial = false;
		PlayerPrefs.SetString("TUTORIAL_PLAY", "Y");
		PlayerPrefs.SetString("Cartoon_OPENING", "Y");
		Run("wait 5", "tap UI Root TouchToScreen", "wait 3", "tap UI Root Clk_SelectOk_ZIG", "wait 1");
		KZSvCharacter c = data.PlayerCharacter;
		for (int m = 0; m < map; m++)
			for (int s = 0; s < (m + 1 < map ? 10 : 9); s++) c.GetMap(m).GetStage(s).Grade_NORMAL = 1;
		c.LastMap = map; c.LastStage = 9;
		string s1 = Run("tap UI Root Clk_Start");
		for (int m = 1; m < map; m++) s1 += Run("tap UI Root Clk_NextMap");
		s1 += Run("tap UI Root Clk_Stage10", "tap UI Root Clk_Normal", "tap UI Root Clk_Go", "wait 3");
		output.WriteLine(s1);
	}

	[Fact]
	public void Explore()
	{
		Stage10(1);
		output.WriteLine("map " + data.PlayerCharacter.CurrentMap + " stage " + data.PlayerCharacter.CurrentStage + " type " + ZGBlockManager._stageType);
		for (int i = 0; i < 60; i++)
		{
			ZGBlock b = ZGBlockManager._currentBlock;
			if (b == null) { output.WriteLine("no block"); break; }
			ZGBlock next = b._leftScript ?? b._rightScript;
			output.WriteLine($"{i} at {b.name} z={b.transform.position.z} next {next?.name} mon={next?._monsterTRS?.name} hp={data.PlayerCharacter.HP} state={ZGPlayer.player._charaterType}");
			string s = Run(b._leftScript != null ? "tap UI Root/PlayerInfo KZPlayerInfoUI.Clk_Left" : "tap UI Root/PlayerInfo KZPlayerInfoUI.Clk_RIght", "wait 0.6");
			if (s.Length > 0) output.WriteLine(s);
			if (GameObject.Find("ClearDefeat") != null && GameObject.Find("ClearDefeat").activeInHierarchy) { output.WriteLine("popup"); break; }
		}
	}
}
