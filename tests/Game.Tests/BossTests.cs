using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// J29: boss stages started from the lobby's map, played with the HUD's buttons as a player reading the blocks would
public class BossTests : GameTest
{
	readonly KZPlayerData data = KZPlayerData.GetInstance();

	// the save has the stages before it cleared; the map screen opens stage 10 of the map and Go starts it
	void StartStage10(int map, int level)
	{
		Lobby();
		KZSvCharacter c = data.PlayerCharacter;
		c.GetStat().LEVEL = level;
		// Maps before the last get all ten stages and the last gets stages 0 to 8, so only its
		// stage 10 is open; map 13 clears maps 0 to 11 fully and nine stages of map 12.
		for (int m = 0; m < map; m++)
			for (int s = 0; s < (m + 1 < map ? 10 : 9); s++)
				c.GetMap(m).GetStage(s).Grade_NORMAL = 1;
		c.LastMap = map;
		c.LastStage = 9;
		Run("tap UI Root Clk_Start");
		// The map screen needs map - 1 NextMap taps to reach that map, and none for map 1.
		for (int m = 1; m < map; m++)
			Run("tap UI Root Clk_NextMap");
		Run("tap UI Root Clk_Stage10", "tap UI Root Clk_Normal", "tap UI Root Clk_Go", "wait 3");
		Assert.Equal(STAGE_TYPE.Boss, ZGBlockManager._stageType);
	}

	static KZBossMonster Boss => UnityEngine.Object.FindObjectOfType<KZBossMonster>();

	// the boss waits above the screen, where its run skills go on
	static bool Above => Boss != null && Camera.main.WorldToViewportPoint(Boss.transform.position).y > 1f;

	static bool Leads(ZGBlock b, int depth)
	{
		// Inactive blocks and walls end a path; the depth cap of 40 stops the search on long or
		// looping links.
		if (b == null || !b.gameObject.activeSelf || b._blockType == BLOCK_TYPE.WALL || depth > 40)
			return false;
		// A block holding the boss as its child counts as a target, so jumps are aimed at the
		// boss.
		if (b._blockType == BLOCK_TYPE.GOAL || (Boss != null && Boss.transform.parent == b.transform))
			return true;
		return Leads(b._leftScript, depth + 1) || Leads(b._rightScript, depth + 1);
	}

	// jumps toward the goal or the boss (a jump at the boss's block hits it) until done
	static void PlayUntil(Func<bool> done)
	{
		// At most 250 jumps, each followed by half a second, before the final assert fails.
		for (int i = 0; i < 250 && !done(); i++)
		{
			ZGBlock b = ZGBlockManager._currentBlock;
			// Goes left only when the left branch reaches the goal or the boss; otherwise it goes
			// right, also when there is no current block.
			Run(b != null && Leads(b._leftScript, 0) ? "tap UI Root/PlayerInfo KZPlayerInfoUI.Clk_Left" : "tap UI Root/PlayerInfo KZPlayerInfoUI.Clk_RIght", "wait 0.5");
		}
		Assert.True(done());
	}

	static bool Shown(string path) => HostCommands.Find(path) is GameObject go && go.activeInHierarchy;

	static string Sprite(string path) => HostCommands.Find(path).GetComponent<UISprite>().spriteName;

	[Fact]
	public void BeatingTheBossClearsItsStageAndOpensTheNextMap()
	{
		StartStage10(1, 80);
		PlayUntil(() => Shown("UI Root/ClearDefeat"));

		Run("wait 5");
		Assert.Null(Boss);
		Assert.Equal(1, data.PlayerCharacter.LastMap);
		Assert.Equal(10, data.PlayerCharacter.LastStage);
		Assert.True(data.PlayerCharacter.GetMap(0).GetStage(9).Grade_NORMAL > 0);
		Assert.Equal(1, data.PlayerCharacter._achieveList.First(a => a != null && a.data.CODE == "A002").Count);
		Assert.Contains("ClearItemSlot(Clone)", Run("screen UI Root/ClearDefeat"));
	}

	[Fact]
	public void SlimeKingEatsThePlayerUntilThirtyTapsMakeItSpitHimOut()
	{
		StartStage10(1, 1);
		PlayUntil(() => Shown("EatModeUI(Clone)"));

		ZGPlayer player = ZGPlayer.player;
		int hp = data.PlayerCharacter.HP;
		Run("wait 2");
		Assert.True(player._isAction);
		Assert.Equal(0f, player._bodySprite.color.a);
		Assert.True(data.PlayerCharacter.HP < hp);

		// 29 taps must leave the eat screen up; only the 30th frees the player.
		Run(Enumerable.Repeat("tap EatModeUI(Clone) Clk_EatMode", 29).ToArray());
		Assert.True(Shown("EatModeUI(Clone)"));
		Run("tap EatModeUI(Clone) Clk_EatMode", "wait 1");
		Assert.False(Shown("EatModeUI(Clone)"));
		Assert.False(player._isAction);
		Assert.Equal(1f, player._bodySprite.color.a);
	}

	// the slime king's thrown slime and the skeleton king's axes
	[Theory]
	[InlineData(1, 60, "BossSkill_SlimeThrow(Clone)")]
	[InlineData(5, 20, "03_Boss_skill_3(Clone)")]
	public void FledBossesThrowFromAboveTheScreen(int map, int level, string thrown)
	{
		StartStage10(map, level);
		PlayUntil(() => Above && HostCommands.Find(thrown) != null);
	}

	[Fact]
	public void DeathKnightModeIsWonByRepeatingTheLitButtons()
	{
		StartStage10(13, 54);
		PlayUntil(() => Shown("DeathModeObject(Clone)"));
		Assert.True(ZGPlayer.player._isAction);

		// the buttons flash, then light one by one: that order is repeated
		string[] names = { "LT", "LC1", "LC2", "LB", "RT", "RC1", "RC2", "RB" };
		List<string> order = new List<string>();
		// 80 samples 0.1 s apart watch 8 seconds; a button is recorded only the first time it
		// shows lit, so the list keeps the lighting order without repeats.
		for (int i = 0; i < 80; i++)
		{
			foreach (string n in names)
				if (Sprite("DeathModeObject(Clone)/Panel/" + n + "/_button") == "BTN_DK_BD" && !order.Contains(n))
					order.Add(n);
			Run("wait 0.1");
		}
		Assert.Equal(4, order.Count);
		foreach (string n in order)
			Run("tap DeathModeObject(Clone)/Panel Clk_Button DeathModeObject(Clone)/Panel/" + n + "/_button");

		Assert.Equal("DK_Face_Complete", Sprite("DeathModeObject(Clone)/Panel/Face"));
		Assert.False(ZGPlayer.player._isAction);
		Run("wait 1");
		Assert.False(Shown("DeathModeObject(Clone)"));
		int bossHP = Boss._monsterData.HP;
		// The HP is read once the mode has closed; the jumps must then hurt the boss.
		PlayUntil(() => Boss._monsterData.HP < bossHP);
	}

	// the iron golem steps back one block each time 13 to 15 more hits have come
	[Fact]
	public void IronGolemStepsBackAfterEveryThirteenToFifteenHits()
	{
		StartStage10(11, 15);
		PlayUntil(() => Boss != null);
		Transform block = Boss.transform.parent;
		int steps = 0;
		// At 13 to 15 hits per step, 45 hits give exactly three steps: three steps need at most 45
		// hits, and four need at least 52.
		for (int i = 0; i < 45; i++)
		{
			Boss.gameObject.SendMessage("Hit", 1); // as the player's bump sends it
			Run("wait 0.5");
			if (Boss.transform.parent != block) { block = Boss.transform.parent; steps++; }
		}
		Assert.Equal(3, steps);
	}

	[Fact]
	public void NagaQueensWaterDropHoldsThePlayerUntilTappedFree()
	{
		StartStage10(15, 62);
		PlayUntil(() => Shown("WaterModeUI(Clone)"));

		Assert.True(ZGPlayer.player._isAction);
		Assert.NotNull(HostCommands.Find("NagaQueen_Waterdrop(Clone)"));
		for (int i = 0; i < 30; i++)
			Run("tap WaterModeUI(Clone) Clk_EatMode", "wait 0.1");
		Run("wait 1");
		Assert.False(Shown("WaterModeUI(Clone)"));
		Assert.Null(HostCommands.Find("NagaQueen_Waterdrop(Clone)"));
		Assert.False(ZGPlayer.player._isAction);
	}

	[Fact]
	public void FinalBossRunsOffAndWhenItsCountdownEndsTheFailCutInDefeats()
	{
		StartStage10(21, 215);
		PlayUntil(() => Shown("UI Root/BossCountDown/_label"));
		Assert.Equal("10", HostCommands.Find("UI Root/BossCountDown/_label").GetComponent<UILabel>().text);

		// the boss runs through the two last-map monsters behind it, knocking them away
		Func<int> standing = () => UnityEngine.Object.FindObjectsOfType<KZLastMapMonster>().Count(m => m.GetComponent<Rigidbody>().velocity == Vector3.zero);
		Assert.Equal(2, standing());
		Run("wait 5");
		Assert.Equal(0, standing());
		// Five seconds after the countdown showed 10, it reads 5.
		Assert.Contains("\"5\"", Run("screen UI Root/BossCountDown"));
		// with time left it stands on its run's Boss block, where a player can reach it
		Assert.Equal("Boss", Boss.transform.parent.name);
		Vector3 at = Boss.transform.position;
		Run("wait 0.5");
		// The same position half a second later shows the boss is standing and not running.
		Assert.Equal(at, Boss.transform.position);

		Assert.False(Shown("UI Root/FailCutIn/_tex"));
		Run("wait 5");
		Assert.True(Shown("UI Root/FailCutIn/_tex"));
		Assert.Equal(0f, Time.timeScale);
		Run("wait 6");
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal("defeat", Sprite("UI Root/ClearDefeat/_messageSprite"));
	}

	[Fact]
	public void ZombieKingsMissileSmearsTheZombieScreen()
	{
		StartStage10(17, 82);
		Func<int> splats = () => new[] { 1, 2, 3 }.Count(i => Shown("Main Camera/ZombieScreen/Splat " + i));
		PlayUntil(() => Boss != null && Boss.IsNoramlAttackCheck(1.5f));
		int before = splats();
		// Waits up to 30 seconds for a new splat, then up to 30 more for that splat to clear.
		for (int i = 0; i < 60 && splats() == before; i++) Run("wait 0.5");
		string smear = "Main Camera/ZombieScreen/Splat " + new[] { 1, 2, 3 }.First(i => Shown("Main Camera/ZombieScreen/Splat " + i));
		for (int i = 0; i < 60 && Shown(smear); i++) Run("wait 0.5");
		Assert.False(Shown(smear));
	}
}
