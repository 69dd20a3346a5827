/*
 * Drives the lobby through text commands sent by Run, starting each test from Lobby() and then
 * checking the screen dumps and the shared KZPlayerData instance. Screen dumps are searched for
 * quoted label text and for sprite names in brackets. Tests often set coins, gems or save fields
 * directly before tapping, so each assertion rests on the amounts set by that test, after the 0
 * coins and 300 gems of a fresh lobby. Purchases, rewards and refusals are checked both on screen
 * and in the data.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LobbyTests : GameTest
{
	readonly KZPlayerData data = KZPlayerData.GetInstance();

	[Fact]
	public void UpgradeEnchantsWithCoinsAndEvolvesWithGemsAtTen()
	{
		Lobby();
		// 2750 coins are exactly enough for ten enchants, since the balance must be 0 after them.
		data.Coin = 2750;
		Run("tap UI Root Clk_Upgrade");
		Run(Enumerable.Repeat("tap UI Root Clk_EnchantWeapon", 10).ToArray());
		Assert.Contains("\"+10 Wooden Sword\"", Run("screen UI Root/_upgradeUI/sword"));
		Assert.Equal(0, data.Coin);

		// An eleventh tap at +10 evolves instead: the sword drops back to +0, its grade becomes 2,
		// and gems go from 300 to 295.
		string s = Run("tap UI Root Clk_EnchantWeapon", "screen UI Root");
		Assert.Contains("\"+0 Wooden Sword\"", s);
		Assert.Contains("jem \"295\"", s);
		Assert.Equal(2, data.PlayerCharacter.GetItem(enumKZItemType.WEAPON).CurrentGrade);
		Assert.Contains("GradeStar[2] [stage_star2]", Run("screen UI Root/_upgradeUI/sword")); // two of three stars
	}

	[Fact]
	public void InventoryBuysAnArtifactWithCoinsAndEquipsIt()
	{
		Lobby();
		data.Coin = 500;
		// 500 coins buy T001 outright and leave 0; the row then offers Equip.
		string s = Run("tap UI Root Clk_Upgrade", "tap UI Root Clk_ChangeAtifact1", "tap UI Root Inven_ButtonCheck T001", "screen UI Root");
		Assert.Contains("\"Purchase complete!\"", s);
		Assert.Contains("ChangLabel \"Equip\"", s);
		Assert.Contains("coin \"0\"", s);
		Assert.Contains("Skill1Value \"30\"", s); // T004's 0.3

		// Tapping the owned artifact again equips it, which closes the inventory grid.
		s = Run("tap UI Root PopUpMessageClose", "tap UI Root Inven_ButtonCheck T001", "screen UI Root");
		Assert.DoesNotContain("inventoryGridTrans", s);
		Assert.Contains("\"Lucky Coin\"", s);
		Assert.DoesNotContain("Lock_BG", s);
		Assert.DoesNotContain("Price \"0\"", s); // an artifact has no enchant price
		Assert.Equal("T001", data.PlayerCharacter.GetItem(enumKZItemType.ARTIFACT1).Code);
	}

	[Fact]
	public void ShopSellsCoinsForGems()
	{
		Lobby();
		// COIN1 trades 10 gems (300 to 290) for 1000 coins.
		string s = Run("tap UI Root Clk_Shop", "tap UI Root BuyShopItem COIN1", "screen UI Root/_topBar", "screen Popup UI(Clone)/CameraTrs");
		Assert.Contains("coin \"1000\"", s);
		Assert.Contains("jem \"290\"", s);
		Assert.Contains("_label \"1000\"", s);
	}

	[Fact]
	public void CashRowGoesToBillingWhichGrantsGemsOnlyWhenPaid()
	{
		Lobby();
		// Unpaid, the cash row leaves gems at 300; once AnswerPaidForTest is true, the same row
		// adds 10.
		Run("tap UI Root Clk_Shop", "tap UI Root BuyShopItem com.allerio.bkzero.1");
		Assert.Equal(300, data.Gem);

		Allerio.HRUnityIAP.AnswerPaidForTest = true;
		Assert.Contains("jem \"310\"", Run("tap UI Root BuyShopItem com.allerio.bkzero.1", "screen UI Root/_topBar"));
	}

	[Fact]
	public void DarkShopSellsPiecesAndClosesTheBoughtRow()
	{
		Lobby();
		data.Coin = 1000;
		Run("tap UI Root Clk_DarkShop");
		KZSvDarkShopData row = KZDarkShopGrid._darkShopList[0];
		Run("tap UI Root BuyDarkShopItem " + row.item);

		// The dark shop is reopened so that its grid is rebuilt; the bought row should then show
		// its owned count and no price or buy button.
		string s = Run("tap UI Root Clk_Lobby", "tap UI Root Clk_DarkShop", "screen UI Root/_darkShopUI/darkShopGrid/" + row.item);
		Assert.Contains("Own Quan \"" + row.cnt + "\"", s);
		Assert.DoesNotContain("Price", s);
		Assert.DoesNotContain("Button", s);
	}

	[Fact]
	public void AchievementPaysItsStepAndTheBoardFindsNoAccount()
	{
		Lobby();
		// 100 coins cover one weapon enchant, which is what lights A004's claim button.
		data.Coin = 100;
		Run("tap UI Root Clk_Upgrade", "tap UI Root Clk_EnchantWeapon", "tap UI Root Clk_Lobby", "tap UI Root Clk_Achievement");
		Assert.Contains("[button_yellow1]", Run("screen UI Root/_achiveUI/achieveGridTrans/A004"));
		Assert.Contains("AchieveDesc \"Achievements: 1 cleared\"", Run("screen Popup UI(Clone)/AchPopUpTrs"));
		// Within 4 seconds the achievement popup must be gone.
		Assert.DoesNotContain("AchieveTrs", Run("wait 4", "screen Popup UI(Clone)/AchPopUpTrs"));
		// Setting A007's count by hand makes it claimable; receiving it pays 3 Zero pieces.
		data.PlayerCharacter.GetAchieve("A007").Count = 1;
		Assert.Contains("RewordLabel \"Zero Piece + 3\"", Run("tap UI Root Clk_Achievement", "screen UI Root/_achiveUI/achieveGridTrans/A007"));
		Run("tap UI Root Achieve_Receive A007");
		Assert.Equal(3, data.Zero);

		// Receiving A004 pays 3 of We01, and the row moves on to the reward text of its next step.
		string s = Run("tap UI Root Achieve_Receive A004", "screen UI Root/_achiveUI/achieveGridTrans/A004");
		Assert.Equal(3, data.We01);
		Assert.Contains("\"Weapon Piece 2 + 5\"", s);
	}

	[Fact]
	public void QuestPaysAClearedQuestOnce()
	{
		Lobby();
		KZSvQuest quest = data.PlayerCharacter._dquestList[0];
		// Forcing the count up to the target makes the first daily quest claimable; the second tap
		// checks that it pays only once, since Coin must equal one RewordCnt.
		quest.Count = quest.TargetCount;
		Run("tap UI Root Clk_Mission", "tap Popup UI(Clone) KZQuest.Receive_Reword " + quest.Type);
		string s = Run("tap Popup UI(Clone) KZQuest.Receive_Reword " + quest.Type, "screen QuestGridTrans/" + quest.Type);
		Assert.Contains("\"Received\"", s);
		Assert.Equal(quest.RewordCnt, data.Coin);

		// Switching to the weekly tab and then pressing Back must leave no QuestTrs in the popup.
		Run("tap Popup UI(Clone) KZQuest.Clk_Week_Quest", "tap Popup UI(Clone) KZQuest.Clk_Back");
		Assert.DoesNotContain("QuestTrs", Run("screen Popup UI(Clone)"));
	}

	[Fact]
	public void FreeCoinPaysWhenTheTimeIsUpAndStartsAgain()
	{
		Lobby();
		Run("tap UI Root Clk_FreeCoin");
		Assert.Equal(0, data.Coin);

		// Setting the timer to 1 lets it run out within the next two-second wait; claiming then
		// pays 200 coins and restarts the timer at 29:59.
		KZFreeCoinTime.time = 1;
		Assert.Contains("\"Free Coins\"", Run("wait 2", "screen UI Root/_lobbyUI"));
		string s = Run("tap UI Root Clk_FreeCoin", "wait 1", "screen UI Root");
		Assert.Contains("coin \"200\"", s);
		Assert.Contains("freeCoinTime \"29:59\"", s);
		// Quitting stores the time left: 1799 seconds, one second under the restarted 30 minutes.
		Run("quit");
		Assert.Equal(1799f, PlayerPrefs.GetFloat("FreeCoinTime", 0f));
	}

	[Fact]
	public void AttendancePaysTheDaysRewardOnceADay()
	{
		Lobby();
		Assert.Contains("\"Attendance Event\"", Run("screen Popup UI(Clone)"));
		// The first claim pays 100 coins; a second claim and a return to the lobby must neither
		// pay again nor reopen the popup.
		Assert.Contains("coin \"100\"", Run("tap Popup UI(Clone) KZAttendEvent.Clk_Attend", "wait 1", "screen UI Root/_topBar"));

		Run("tap Popup UI(Clone) KZAttendEvent.Clk_Attend", "tap UI Root Clk_Lobby");
		Assert.DoesNotContain("\"Attendance Event\"", Run("screen Popup UI(Clone)"));
		Assert.Equal(100, data.Coin);
	}

	[Fact]
	public void CouponShowsTheCharactersCodeAndDownloadOpensTheStore()
	{
		Lobby();
		Assert.Contains("\"KZ-ZIG-2016\"", Run("tap UI Root Clk_Coupon", "screen UI Root/_couponUI"));
		// The store link is seen in the OpenURL line written through Driver.Output.
		Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=com.example.app", Run("tap UI Root Clk_Download"));
	}

	[Fact]
	public void MapOpensTheFirstStageAndGoesToPlayAfterItsCartoon()
	{
		Lobby();
		// Stage 2 is locked on a fresh save, so tapping it opens no stage popup.
		Assert.DoesNotContain("stagePopupUI", Run("tap UI Root Clk_Start", "tap UI Root Clk_Stage2", "screen UI Root"));
		Assert.Contains("[default_stage]", Run("screen StageUI[0]"));
		Assert.Contains("[lock_stage]", Run("screen StageUI[1]"));

		// Choosing Hard on stage 1-1 is expected to show a time limit of 0:33.
		string s = Run("tap UI Root Clk_Stage1", "tap UI Root Clk_Hard", "screen UI Root/_mapUI");
		Assert.Contains("\"Slime Forest 1\"", s);
		Assert.Contains("Stage \"1 - 1\"", s);
		Assert.Contains("TimeLimit \"0:33\"", s);

		Assert.Contains("\"Arrived at Slime Forest.\"", Run("tap UI Root Clk_Go", "screen Cartoon"));
		// Leaving the arrival cartoon loads PlayScene.
		Run("tap Cartoon Clk_Next", "wait 2");
		Assert.Equal("PlayScene", Application.loadedLevelName);
	}

	[Fact]
	public void CartoonListPlaysASeenCartoonAndComesBackToTheList()
	{
		Lobby();
		string s = Run("tap UI Root Clk_OPtion", "tap Popup UI(Clone) KZPopup.Clk_CarToon", "screen CartoonGridTrans");
		Assert.Contains("Code \"OPENING\"", s);
		// Exactly one "View" label may appear: on a fresh save only one cartoon can be played.
		Assert.Single(s.Split("\"View\"").Skip(1));

		Assert.Contains("\"The demon lord awakes", Run("tap Cartoon Item(Clone) KZCartoonItem.Clk_Show_Cartoon", "screen Cartoon"));
		Run("tap Cartoon Clk_Next", "wait 3");
		Assert.Equal("Lobby", Application.loadedLevelName);
		Assert.Contains("\"Cartoons\"", Run("screen Popup UI(Clone)"));
	}

	[Fact]
	public void ShortMoneyOrPiecesGiveTheirPopup()
	{
		Lobby();
		// A fresh save has 0 coins, so the first enchant is refused; gems are zeroed before COIN1,
		// and that refusal leaves coins at 0.
		Assert.Contains("\"Not enough coins.\"", Run("tap UI Root Clk_Upgrade", "tap UI Root Clk_EnchantWeapon", "screen UI Root/_popUpUI"));
		Assert.Contains("\"Not enough Weapon Piece 1.\"", Run("tap UI Root Clk_ChangeWeapon", "tap UI Root Inven_ButtonCheck W003", "screen UI Root/_popUpUI"));
		data.Gem = 0;
		Assert.Contains("\"Not enough gems.\"", Run("tap UI Root Clk_Shop", "tap UI Root BuyShopItem COIN1", "screen UI Root/_popUpUI"));
		Assert.Equal(0, data.Coin);
	}

	[Fact]
	public void EnchantStopsAtTheLastGradeAndGoWantsALevel()
	{
		Lobby();
		KZSvItem sword = data.PlayerCharacter.GetItem(enumKZItemType.WEAPON);
		// Grade 3 at +10 counts as fully upgraded, so the enchant is refused.
		sword.CurrentGrade = 3;
		sword.EnchantValue = 10;
		Assert.Contains("\"This item is fully upgraded.\"", Run("tap UI Root Clk_Upgrade", "tap UI Root Clk_EnchantWeapon", "screen UI Root/_popUpUI"));

		data.PlayerCharacter.GetMap(0).GetStage(0).Grade_HELL = 1;
		// With only a Hell grade set on stage 1, tapping Go before choosing a level gives the
		// choose-a-level popup.
		Assert.Contains("\"Choose a level first.\"", Run("tap UI Root Clk_Start", "tap UI Root Clk_Stage1", "tap UI Root Clk_Go", "screen UI Root/_popUpUI"));
	}
}
