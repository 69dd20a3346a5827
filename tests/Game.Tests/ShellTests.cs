/*
 * Checks the screens around play: boot and the opening cartoon, title, lobby, character change,
 * options, language, help, the first-run tutorial and the back key. Each test drives the game with
 * Run command strings and searches the screen text they return. Some tests restart the host or
 * reload data to check what was kept. Home reaches the lobby and closes its attendance board,
 * while TalkThrough taps through a dialogue.
 */
using UnityEngine;
using Xunit;

public class ShellTests : GameTest
{
	const string Popup = "Popup UI(Clone)", Talk = "tap Tutorial Panel depth 1000(Clone) Clk_Talk";
	readonly KZPlayerData data = KZPlayerData.GetInstance();

	// the lobby home with today's attendance taken and its board closed
	static void Home()
	{
		Lobby();
		Run("tap " + Popup + " KZAttendEvent.Clk_Attend", "tap " + Popup + " KZAttendEvent.Clk_Attend", "wait 1");
	}

	// taps the tutorial dialogue through to its end
	static void TalkThrough()
	{
		// Taps at most five times, and stops as soon as the panel's own active flag is off.
		for (int i = 0; i < 5 && HostCommands.Find("Tutorial Panel depth 1000(Clone)").activeSelf; i++) Run(Talk);
	}

	[Fact]
	public void BootPlaysTheOpeningCartoonOnceThenTheTitle()
	{
		Assert.Contains("no account is signed in", Boot);
		Assert.Contains("_text \"The demon lord awakes and monsters flood the world.\"", Run("wait 1", "screen"));
		string s = Run("tap Cartoon Clk_Next", "wait 2", "screen");
		Assert.Contains("TouchToScreen", s);
		Assert.DoesNotContain("Cartoon", s);
		Assert.Contains("bgm_main", Driver.PlayedClips);
		// Boot alone gives ZIG the W001 weapon in his first slot.
		Assert.Equal("W001", data.GetCharacter(enumKZCHARACTER.ZIG)._weaponList[0].Code);

		// After a restart the title comes up without the cartoon, so having seen it persists.
		HostCommands.Start(Folder, 1);
		Assert.Contains("TouchToScreen", Run("wait 2", "screen"));
	}

	[Fact]
	public void TitleGoesToTheLobbyOnlyOnceItsTweensHavePlayed()
	{
		Run("wait 2", "tap Cartoon Clk_Next", "wait 2", "tap UI Root TouchToScreen", "wait 2");
		Assert.Equal("MainMenu", Application.loadedLevelName);
		// Only this second tap, made once the title's tweens have had time to play, moves on to
		// the lobby.
		Run("tap UI Root TouchToScreen", "wait 2");
		Assert.Equal("Lobby", Application.loadedLevelName);
		Assert.Contains("titleLabel \"Choose a Character\"", Run("screen UI Root"));
	}

	[Fact]
	public void LobbyHomeFillsTheTopBarAndGivesTheFirstVisitGems()
	{
		string s = Lobby();
		Assert.Contains("characterUI [lobby_zig]", s);
		Assert.Contains("talkBoxLabel \"Let's go on an adventure!\"", s);
		// Carriage returns are stripped so the multi-line match works with either line ending; the
		// top bar reads level, star, coin, gem, and its 300 gems are the first-visit gift.
		Assert.Contains("level \"1\"\n    star \"0\"\n    coin \"0\"\n    jem \"300\"", s.Replace("\r", ""));
		Assert.Contains("_label \"300\"", s);
		Assert.Contains("Title \"Attendance Event\"", s);
	}

	[Fact]
	public void ChangingToZagEquipsHisFirstItemsAndSaves()
	{
		Home();
		string s = Run("tap UI Root Clk_Charcter", "tap UI Root Clk_SelectOk_ZAG", "screen UI Root");
		Assert.Contains("characterUI [lobby_zag]", s);

		// The restart and reload show that the switch was saved along with ZAG's first weapon.
		HostCommands.Start(Folder, 1);
		data.Init();
		data.Load();
		Assert.Equal(enumKZCHARACTER.ZAG, data.PlayerCharacterType);
		Assert.Equal("S001", data.PlayerCharacter.GetItem(enumKZItemType.WEAPON).Code);
	}

	[Fact]
	public void OptionsSwitchMusicAndSoundsOff()
	{
		Home();
		Assert.Contains("_titleLabel \"Options\"", Run("tap UI Root Clk_OPtion", "screen " + Popup));
		string s = Run("tap " + Popup + " KZPopup.Clk_BgmSound", "tap " + Popup + " KZPopup.Clk_EffectSound", "screen " + Popup + "/_option");
		Assert.Contains("_bgmOffSprite", s);
		Assert.Contains("_effectOnOffSprite", s);
		Assert.False(ZGOPTION.BGMSOUND || ZGOPTION.EFFECTSOUND);

		// The clip count is taken after both sounds are off, so opening the shop must add no clip.
		int heard = Driver.PlayedClips.Count;
		Assert.DoesNotContain("_option", Run("tap " + Popup + " KZPopup.Clk_CloseOption", "tap UI Root Clk_Shop", "screen " + Popup));
		Assert.Equal(heard, Driver.PlayedClips.Count);
	}

	[Fact]
	public void LanguageChangeRewritesTheTexts()
	{
		Home();
		Run("tap UI Root Clk_OPtion", "tap " + Popup + " KZPopup.Clk_Language", "tap " + Popup + " KZLanguage.Clk_Change KOR");
		Assert.Contains("Desc \"Change the language?\"", Run("screen " + Popup));
		string s = Run("tap " + Popup + " KZConfirm.Clk_Yes", "screen UI Root");
		Assert.Contains("charBtLabel \"캐릭터\"", s);
		// The choice is kept in PlayerPrefs under the key LanGuage.
		Assert.Equal("KOR", PlayerPrefs.GetString("LanGuage"));
	}

	[Fact]
	public void HelpShowsOneTabAtATimeAndCreditsShow()
	{
		Home();
		// Opening the Piece tab has to hide the game-control tab.
		string s = Run("tap UI Root Clk_OPtion", "tap " + Popup + " KZPopup.Clk_Help", "tap " + Popup + " KZHelp.Clk_Menu helpTras/Piece", "screen " + Popup);
		Assert.Contains("piece_we \"Weapon Pieces\"", s);
		Assert.DoesNotContain("gameControlTrs", s);
		s = Run("tap " + Popup + " KZHelp.Clk_Back", "tap " + Popup + " KZPopup.Clk_Credit", "screen " + Popup);
		Assert.DoesNotContain("helpTras", s);
		Assert.Contains("CreditTrs\n    Title \"Credits\"", s.Replace("\r", ""));
	}

	[Fact]
	public void FirstRunTutorialLeadsThroughTheLobby()
	{
		Assert.Contains("\"ZAG, the demon lord's monsters are back!\"", Run("wait 2", "tap Cartoon Clk_Next", "wait 4", "tap UI Root TouchToScreen", "wait 3", "screen"));
		TalkThrough();
		Assert.Contains("    Step1", Run("screen UI Root"));
		Run("tap UI Root Clk_SelectOk_ZIG");
		TalkThrough();
		Run("wait 2");
		Assert.Equal("PlayScene", Application.loadedLevelName);
		// Entering the tutorial stage grants 50 coins and 5 potions.
		Assert.Equal(new[] { 50, 5 }, new[] { data.Coin, data.Potion });

		// the tutorial stage ends in the lobby, where the tutorial goes on
		KZLoading.LoadLevel("Lobby", null, 1f);
		Run("wait 2");
		// The lobby tutorial expects these taps in this order, with any dialogue cleared before
		// each one.
		foreach (string tap in new[] { "Clk_Upgrade", "Clk_ChangeWeapon", "Clk_CloseInven", "Clk_EnchantWeapon", "Clk_Lobby", "Clk_Start", "Clk_Stage1" })
		{
			TalkThrough();
			Run("tap UI Root " + tap, "wait 3");
		}
		TalkThrough();
		Assert.Contains("    Step9", Run("screen UI Root"));
		// The Y under TUTORIAL_PLAY marks the tutorial as finished.
		Assert.Equal("Y", PlayerPrefs.GetString("TUTORIAL_PLAY"));

		// the tutorial's enchant took its 50 coins; the next one costs 100 and is no longer held back
		data.Coin = 100;
		// With exactly 100 coins the second enchant goes through, giving +2.
		Assert.Contains("\"+2 Wooden Sword\"", Run("tap UI Root Clk_Upgrade", "tap UI Root Clk_EnchantWeapon", "screen UI Root/_upgradeUI/sword"));
	}

	[Fact]
	public void BackKeyClosesTheScreenThenAsksToQuit()
	{
		Home();
		// Escape first closes the open shop screen; a second Escape, with only the lobby left,
		// asks to quit.
		string s = Run("tap UI Root Clk_Shop", "key Escape", "screen UI Root");
		Assert.Contains("_lobbyUI", s);
		Assert.DoesNotContain("_shopUI", s);
		Assert.Contains("Desc \"Quit the game?\"", Run("key Escape", "screen " + Popup));
		Run("tap " + Popup + " KZConfirm.Clk_Yes");
		Assert.True(Driver.QuitRequested);
	}

	[Fact]
	public void BackKeyDoesNotOfferToQuitDuringTheFirstRunTutorial()
	{
		Run("wait 2", "tap Cartoon Clk_Next", "wait 4", "tap UI Root TouchToScreen", "wait 3");
		TalkThrough();
		// During the first-run tutorial, Escape opens no quit confirmation.
		Assert.DoesNotContain("ConfirmTrs", Run("key Escape", "screen " + Popup));
	}
}
