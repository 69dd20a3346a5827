/*
 * Drives stage play through command strings handed to Run and checks the returned screen text, the
 * player character and the saved data. Go puts map, stage and stage level 1 on the character and
 * loads PlayScene, while Play passes through the lobby first. JumpTo walks the block graph one
 * jump at a time. At each step it picks the left or right link with a bounded search (Leads) over
 * active, non-wall blocks and waits out any trap on the chosen block. It stops once the player
 * stands still on a block the predicate accepts, the end screen shows, or 80 steps pass.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class PlayTests : GameTest
{
	/// <summary>
	/// Info is completed by appending a handler name such as Clk_Left, so its trailing dot is part
	/// of every tap built from it; End serves both as a find path and as a screen target.
	/// </summary>
	const string Info = "tap UI Root/PlayerInfo KZPlayerInfoUI.", End = "UI Root/ClearDefeat", Talk = "tap Tutorial Panel depth 1000(Clone) Clk_Talk";
	readonly KZPlayerData data = KZPlayerData.GetInstance();
	/// <summary>
	/// Read again on each use, so after a reload it follows whatever character the data then holds.
	/// </summary>
	KZSvCharacter Zig => data.PlayerCharacter;

	// the stage set on the character and PlayScene loaded, as Clk_Go does
	void Go(int map, int stage)
	{
		Zig.CurrentMap = map;
		Zig.CurrentStage = stage;
		Zig.CurrentStageLevel = 1;
		KZLoading.LoadLevel("PlayScene", null, 1f);
		Run("wait 2");
	}

	void Play(int map, int stage)
	{
		Lobby();
		Go(map, stage);
	}

	static ZGBlock At => ZGBlockManager._currentBlock;
	static bool Ended => HostCommands.Find(End).activeInHierarchy;
	static string Hud => Run("screen UI Root/PlayerInfo");
	static string Clock => Run("screen UI Root/_hourglassProc/_timeLabel");
	static bool Goal(ZGBlock b) => b._blockType == BLOCK_TYPE.GOAL;
	static bool Monster(ZGBlock b) => b._monsterTRS != null;
	/// <summary>
	/// Prefers the left link. It returns the left block if it passes has, else the right block if
	/// that passes, else null.
	/// </summary>
	static ZGBlock Next(ZGBlock b, Func<ZGBlock, bool> has) => b._leftScript != null && has(b._leftScript) ? b._leftScript : b._rightScript != null && has(b._rightScript) ? b._rightScript : null;

	/// <summary>
	/// Succeeds if b, or any block reached through a chain of left and right links from it, passes
	/// to. The walk only crosses active, non-wall blocks. The depth cap of 30 ends the recursion
	/// even if links loop, so a target 31 links away is not found.
	/// </summary>
	static bool Leads(ZGBlock b, Func<ZGBlock, bool> to, int depth = 0) =>
		b != null && b.gameObject.activeSelf && b._blockType != BLOCK_TYPE.WALL && depth < 30
		&& (to(b) || Leads(b._leftScript, to, depth + 1) || Leads(b._rightScript, to, depth + 1));

	// a trap's fire or pikes are up (its animation armed it)
	static bool Up(ZGTrap t) => (bool)typeof(ZGTrap).GetField("_isAttack", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(t);

	// jumps toward the nearest block that `to` picks, else on toward the goal, bumping what stands in the way, until standing on it;
	// a trap is jumped on just as it goes down
	static void JumpTo(Func<ZGBlock, bool> to)
	{
		// The loop goes on while the player is not settled on a target: no current block, still
		// jumping, or on a block to rejects. Passing b => false therefore jumps until the stage
		// ends or 80 steps pass.
		for (int i = 0; i < 80 && !Ended && (At == null || ZGPlayer.player._isJump || !to(At)); i++)
		{
			// Goes left when a target is reachable on the left. Otherwise it goes left only if the
			// right side cannot reach a target and the left side reaches the goal. With no target
			// on either side and the goal only on the right, left is false and the jump goes
			// right.
			bool left = At != null && (Leads(At._leftScript, to) || !Leads(At._rightScript, to) && Leads(At._leftScript, Goal));
			ZGBlock next = At == null ? null : left ? At._leftScript : At._rightScript;
			// Waits in 0.1 s polls, up to 3 s per phase, for the trap to rise and then drop, so
			// the jump lands just after it goes down.
			if (next?.GetComponentInChildren<ZGTrap>() is ZGTrap trap)
			{
				for (int k = 0; k < 30 && !Up(trap); k++) Run("wait 0.1");
				for (int k = 0; k < 30 && Up(trap); k++) Run("wait 0.1");
			}
			// With no current block, only the half-second wait takes effect before the loop
			// condition is checked again.
			Run(At == null ? "" : Info + (left ? "Clk_Left" : "Clk_RIght"), "wait 0.5");
		}
	}

	// one jump at the monster beside the player
	static string Bump() => Run(Info + (Next(At, Monster) == At._leftScript ? "Clk_Left" : "Clk_RIght"), "wait 0.5");

	[Fact]
	public void J23_StageFromGoIsPlayedToItsGoalAndClearedWithStarsAndRewardsSaved()
	{
		Lobby();
		// Enters through the menu taps, as a player would, instead of Go, and passes the stage
		// cartoon before play starts.
		Run("tap UI Root Clk_Start", "tap UI Root Clk_Stage1", "tap UI Root Clk_Normal", "tap UI Root Clk_Go", "tap Cartoon Clk_Next", "wait 2");
		JumpTo(b => false);
		string s = Run("wait 8", "screen " + End);
		Assert.Contains("_timerLabel \"00:24\"", s);
		Assert.Contains("Icon [COIN]", s);
		int coins = data.Coin;
		Assert.Contains("\"Slime Forest 1-2\"", Run("tap " + End + " Clk_Next", "wait 2", "screen UI Root/_stageAction"));

		// Restarting the host and reloading checks that the grade and the coin total were stored,
		// not only held in memory.
		HostCommands.Start(Folder, 1);
		data.Init();
		data.Load();
		Assert.Equal(3, Zig.GetMap(0).GetStage(0).Grade_NORMAL);
		Assert.Equal(coins, data.Coin);
	}

	[Fact]
	public void J24_MonstersHitBackAndBumpedOnesDieForExpUpToALevelUp()
	{
		Play(1, 1);
		// Stops beside a monster; the 3 s wait lets it hit, taking HP from 45 to 38.
		JumpTo(b => Next(b, Monster) != null);
		Run("wait 3");
		Assert.Contains("_hpLabel \"38/45\"", Hud);
		// Joins the bump output with the gauge screen so a single Contains finds the monster HP
		// sprite in either.
		Assert.Contains("HP M Sprite", Bump() + Run("screen UI Root/Gauges"));
		JumpTo(b => b.name == "Any 6");
		Assert.Contains("_levelLabel \"2\"", Hud);
		Assert.Contains("Level Up", Run("screen Popup UI(Clone)/LevelUpTrs"));
		// Sums KILL-type achievement counts, so any recorded kill makes the sum positive.
		Assert.True(Zig._achieveList.Where(a => a != null && a.data.TYPE == ACHIVEMENT_TYPE.KILL).Sum(a => a.Count) > 0);
	}

	[Fact]
	public void J25_CoinsTheChestAndTheAngelsHealAreTaken()
	{
		Play(1, 2);
		JumpTo(b => b.name == "Coin");
		Assert.Contains("_coin \"1\"", Hud);
		JumpTo(b => b.name == "Chest");
		Assert.True(At._chestTRS == null);
		JumpTo(b => b._rightScript?.name == "Angel");
		// HP is set to a known 20 so the heal can be computed. With a MaxHP of 45, for example,
		// the expected value is 20 + (int)13.5 = 33.
		Zig.HP = 20;
		Run(Info + "Clk_RIght", "wait 0.2");
		Assert.Equal(20 + (int)(Zig.MaxHP * 0.3f), Zig.HP);
	}

	[Fact]
	public void J26_TrapsHurtWhenUpAndKillInTimeStagesThenTheTimeLimitEndsInDefeat()
	{
		Play(1, 1);
		// Stops one block short of the trap so HP can be read before landing on it.
		JumpTo(b => b._leftScript?.name == "Trap");
		int hp = Zig.HP;
		JumpTo(b => b.name == "Trap");
		// JumpTo lands just after the trap drops, so the landing costs nothing. Once the trap
		// rises again, 2 s later, 4 HP are lost.
		Assert.Equal(hp, Zig.HP);
		Run("wait 2");
		Assert.Equal(hp - 4, Zig.HP);

		// After a jump left off the trap, the 60 s wait lets the time limit run out, and the
		// defeat screen carries no stars.
		string s = Run(Info + "Clk_Left", "wait 60", "screen " + End);
		Assert.Contains("_messageSprite [defeat]", s);
		Assert.DoesNotContain("Star", s);

		Go(3, 5);
		// This stage opens with a dialogue that has to be dismissed before play. Here the trap
		// landing leaves the stage running, and defeat follows within 5 s.
		Run(Talk);
		JumpTo(b => b.name == "Trap");
		Assert.False(Ended);
		Assert.Contains("_messageSprite [defeat]", Run("wait 5", "screen " + End));
	}

	[Fact]
	public void J27_PotionHealsTheShieldBlocksAndARaisedShieldCounters()
	{
		Lobby();
		// Two potions make the use visible: the count drops to 1 and HP climbs from 38 to 45.
		data.Potion = 2;
		Go(1, 1);
		JumpTo(b => Next(b, Monster) != null);
		Run("wait 3");
		Assert.Contains("_hpLabel \"38/45\"", Hud);
		string s = Run(Info + "Clk_Potion", "screen UI Root/PlayerInfo");
		Assert.Contains("_hpLabel \"45/45\"", s);
		Assert.Contains("_countLabel \"1\"", s);

		Run(Info + "Clk_Shield", "wait 3");
		Assert.Contains("_hpLabel \"44/45\"", Hud);
		// While a monster is still beside the player, drops and re-raises the shield every 0.04 s,
		// up to 60 times. A raise timed to an attack counters, which shows as a 12-damage number
		// and the ZIG_Counter clip.
		for (int i = 0; i < 60 && Next(At, Monster) != null; i++) Run(Info + "Release_Shield", Info + "Clk_Shield", "wait 0.04");
		Assert.Contains("Damage(Clone) \"12\"", Run("screen UI Root/Damages"));
		Assert.Contains("ZIG_Counter", Driver.PlayedClips);
	}

	[Fact]
	public void J28_SixthLetterStartsTheFeverMapWhoseCoinsArePaidBeforeTheStageEnds()
	{
		Lobby();
		// Every fever letter is taken and the E2 one is used before the stage is loaded.
		foreach (KZSvFeverData letter in Zig._feverData) letter.Take();
		Zig._feverData[(int)FEVER_TYPE.E2].Use();
		Go(1, 3);
		JumpTo(b => b.name == "Chest");
		Run("wait 3");
		Assert.NotNull(HostCommands.Find("Pattern_Fever(Clone)"));
		Assert.Contains("_timeLabel \"00:30\"", Run("screen UI Root/_hourglassProc"));

		int coins = data.Coin;
		JumpTo(Goal);
		Run("wait 3");
		// Each goal reached in the fever map pays twice the fever coin count; a count of 10 would
		// add 20.
		Assert.Equal(coins + 2 * KZFeverUI._feverCoinCount, data.Coin);
		Assert.Contains("H [fever_bar]", Run("screen UI Root/Fever"));
		JumpTo(b => false);
		Assert.Contains("_messageSprite [clear]", Run("screen " + End));
	}

	[Fact]
	public void J30_PauseStopsTheClockThenContinuesOrLeavesForTheLobby()
	{
		Play(1, 1);
		Run(Info + "Clk_RIght", "wait 1");
		string clock = Clock;
		string s = Run("tap UI Root ZGUIManager.Clk_Pause", "wait 2", "tap Popup UI(Clone) KZPause.Clk_BgmSound", "screen Popup UI(Clone)/PauseTrs");
		Assert.Contains("CountinueLabel \"Continue\"", s);
		Assert.Contains("_bgmOffSprite", s);
		Assert.Equal(clock, Clock);
		Run("tap Popup UI(Clone) KZPause.Clk_Continue", "wait 1.5");
		// Stores the new reading in clock within the assert, so the options check compares against
		// the time after continuing.
		Assert.NotEqual(clock, clock = Clock);
		Assert.Contains("_titleLabel \"Options\"", Run("tap UI Root ZGUIManager.Clk_Option", "wait 2", "screen Popup UI(Clone)"));
		Assert.Equal(clock, Clock);
		Run("tap Popup UI(Clone) KZPopup.Clk_CloseOption", "wait 1.5");
		Assert.NotEqual(clock, Clock);

		// Escape brings up the pause popup, whose Clk_Out asks for confirmation before leaving.
		Assert.Contains("\"Leave the stage for the lobby?\"", Run("key Escape", "tap Popup UI(Clone) KZPause.Clk_Out", "screen Popup UI(Clone)/ConfirmTrs"));
		Run("tap Popup UI(Clone) KZConfirm.Clk_Yes", "wait 3");
		Assert.Equal("Lobby", Application.loadedLevelName);
	}

	[Fact]
	public void J31_TutorialStageTeachesEachHookInTurnThenEnds()
	{
		// A fresh start passes the cartoon and the title into the first-run tutorial and picks
		// ZIG.
		Run("wait 2", "tap Cartoon Clk_Next", "wait 4", "tap UI Root TouchToScreen", "wait 3", Talk, Talk, "tap UI Root Clk_SelectOk_ZIG", Talk, Talk, "wait 2");
		Func<string, bool> shown = name => HostCommands.Find(name).activeInHierarchy;
		string said = "";
		// Each pass answers whatever the tutorial is waiting for. Dialogue is read and advanced.
		// The potion prompt is met by a trap landing until the trap lesson has been read, and by a
		// potion after that. Shield or counter prompts get 15 raise-and-release cycles. Otherwise
		// the player moves beside a monster or bumps it.
		for (int i = 0; i < 30 && !Ended; i++)
		{
			if (shown("Tutorial Panel depth 1000(Clone)")) said += Run("screen Tutorial Panel depth 1000(Clone)/_textLabel", Talk, "wait 0.2");
			else if (shown("UI Root/TutorialPlay/Potion") && !said.Contains("traps")) { JumpTo(b => b.name == "Trap"); Run("wait 0.5"); }
			else if (shown("UI Root/TutorialPlay/Potion")) Run(Info + "Clk_Potion", "wait 0.5");
			else if (Next(At, Monster) == null) JumpTo(b => Next(b, Monster) != null);
			else if (shown("UI Root/TutorialPlay/Shield") || shown("UI Root/TutorialPlay/Counter"))
				Run(Enumerable.Repeat(new[] { Info + "Clk_Shield", "wait 0.04", Info + "Release_Shield" }, 15).SelectMany(x => x).ToArray());
			else Bump();
		}
		foreach (string step in new[] { "jump along", "attack it", "block attacks", "to counter", "potion", "traps", "ready" }) Assert.Contains(step, said);
		Assert.Contains("_messageSprite [clear]", Run("screen " + End));
		// The first-run tutorial hands out 5 potions (see ShellTests), and one is drunk in this
		// stage, leaving 4.
		Assert.Equal(4, data.Potion);
	}

	// the rules the jobs rest on

	[Fact]
	public void EveryGoalButTheLastAddsAPatternAndOnlyTheLastPatternsPortalClears()
	{
		Play(1, 4);
		string patterns = "";
		while (!Ended && patterns.Length < 200)
		{
			ZGBlock last = At;
			// The target excludes the goal just stood on, so each pass moves on to the next
			// pattern's goal. The 200-character cap ends the loop if the stage never ends.
			JumpTo(b => Goal(b) && b != last);
			patterns += At._pattern.name + (HostCommands.Find("Goal_portal(Clone)") != null ? " portal" : "") + (Ended ? " clear" : "") + ", ";
		}
		Assert.Equal("Pattern_A(Clone), Pattern_B(Clone), Pattern_C(Clone) portal, Pattern_End(Clone) portal clear, ", patterns);
	}

	[Fact]
	public void FallsRespawnOnTheBlockLeftWhileHpLastsThenEndInDefeat()
	{
		Play(1, 1);
		// From 18 HP, the first fall leaves 9 HP and the player alive back on Start; the second
		// fall ends in defeat.
		Zig.HP = 18;
		Run(Info + "Clk_Left", "wait 3");
		Assert.Equal(new object[] { "Start", 9, CHARACTER_STATE_TYPE.LIFE }, new object[] { At.name, Zig.HP, ZGPlayer.player._characterState });
		Assert.False(Ended);
		Run(Info + "Clk_Left", "wait 3");
		Assert.Contains("_messageSprite [defeat]", Run("screen " + End));
	}

	[Fact]
	public void WeakBlockDropsThePlayerOntoTheNextBlockForATenthOfHpAndFiveSeconds()
	{
		Play(1, 2);
		JumpTo(b => b.name == "Weak");
		string s = Run("wait 2.5", "screen UI Root/Damages", "screen UI Root/_hourglassProc");
		// A tenth of 45 HP is 4.5, shown as 4 damage; -5 is the time taken off the hourglass.
		Assert.Contains("Damage_Player(Clone) \"4\"", s);
		Assert.Contains("\"-5\"", s);
		Run("wait 2");
		Assert.Equal(new object[] { "Any 2", CHARACTER_STATE_TYPE.LIFE }, new object[] { At.name, ZGPlayer.player._characterState });
	}

	[Fact]
	public void TimeAndInvisibleStagesExplainThemselvesAndAnyFallEndsThem()
	{
		Play(1, 5);
		Assert.Contains("\"Reach the goal before time runs out!\"", Run("wait 1", "screen Tutorial Panel depth 1000(Clone)"));
		// In a time stage a single fall to the left ends it in defeat; the hidden-block stage
		// below behaves the same way.
		Run(Talk, Info + "Clk_Left", "wait 3");
		Assert.Contains("_messageSprite [defeat]", Run("screen " + End));

		Go(2, 5);
		Assert.Contains("\"The blocks are hidden. They show when you step on them!\"", Run("wait 1", "screen Tutorial Panel depth 1000(Clone)"));
		Run(Talk, Info + "Clk_Left", "wait 3");
		Assert.Contains("_messageSprite [defeat]", Run("screen " + End));
	}
}
