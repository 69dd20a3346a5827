/*
 * Stores a character choice, currencies, a bought weapon and one stage grade, saves, restarts the
 * host and loads again. It then checks that each value came back, that the same instance is kept,
 * and that the total grade count is exactly that single grade of 3.
 */
using Xunit;

public class SaveTests : GameTest
{
	[Fact]
	public void LoadAfterARestartGivesBackWhatWasSaved()
	{
		KZPlayerData data = KZPlayerData.GetInstance();
		data.Init();
		data.SelectCharacter(enumKZCHARACTER.ZAG);
		data.Coin = 1234;
		data.Gem = 56;
		data.Potion = 5;
		data.We01 = 3;
		KZSvCharacter zag = data.PlayerCharacter;
		zag._weaponList[0] = new KZSvItem();
		zag._weaponList[0].Code = "S001";
		zag.SetCurrentWeapon("S001").isBuy = true;
		zag.GetMap(0).GetStage(1).Grade_NORMAL = 3;
		data.Save();

		HostCommands.Start(Folder, 1);
		data.Init();
		data.Load();

		Assert.Same(data, KZPlayerData.GetInstance());
		Assert.Equal(enumKZCHARACTER.ZAG, data.PlayerCharacterType);
		Assert.Equal(new[] { 1234, 56, 5, 3 }, new[] { data.Coin, data.Gem, data.Potion, data.We01 });
		Assert.Equal("S001", data.PlayerCharacter.GetItem(enumKZItemType.WEAPON).Code);
		Assert.True(data.PlayerCharacter.GetItem(enumKZItemType.WEAPON).isBuy);
		Assert.Equal(3, data.PlayerCharacter.totalGradeCount);
	}
}
