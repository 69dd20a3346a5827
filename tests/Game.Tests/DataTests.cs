using System;
using UnityEngine;
using Xunit;

public class DataTests : GameTest
{
	[Fact]
	public void CsvRowsReachTheLoadersSetData()
	{
		KZExcelLoader_AttendEvent1 attend = new GameObject("Attend").AddComponent<KZExcelLoader_AttendEvent1>();
		attend.SetData(ZKCSVReader.Read("Excel/AttendEvent1"));
		KZAttendEven1Data[] days = attend.GetData(1);
		Assert.Equal(28, days.Length);
		Assert.Equal(1, days[0].Day);
		Assert.Equal(enumKZSellType.COIN, days[0].Type);
		Assert.Equal(100, days[0].Quan);

		// a loader wired in a prefab reads its own file when it wakes
		KZExcelLoader_BossSKill boss = Driver.Build("Boss: KZExcelLoader_BossSKill\nBoss.KZExcelLoader_BossSKill._file = Excel/BossSkill")[0].GetComponent<KZExcelLoader_BossSKill>();
		KZExcelLoader_BossSKillData[] naga = boss.Find("M040");
		Assert.Equal(3, naga.Length);
		Assert.Equal("WaterDrop", naga[0].AnimationName);
		Assert.True(naga[2].BackMoving);
	}

	[Fact]
	public void TextFollowsTheLanguage()
	{
		try
		{
			ZGLocalize.MyLanguge = SystemLanguage.Korean;
			Assert.Equal("확인", ZGLocalize.Text("ID_OK"));
			ZGLocalize.MyLanguge = SystemLanguage.English;
			Assert.Equal("OK", ZGLocalize.Text("ID_OK"));
			Assert.Equal("Wooden Sword", ZGLocalize.Text("W001"));
			ZGLocalize.MyLanguge = SystemLanguage.Thai;
			Assert.Equal("OK", ZGLocalize.Text("ID_OK"));
		}
		finally
		{
			ZGLocalize.MyLanguge = SystemLanguage.English;
		}
	}

	[Fact]
	public void StageLookupsAnswerFromFirstToLastMap()
	{
		Assert.Equal(33f, ZGDataContainer.GetTimeData(1, 1, enumStageLevel.NORMAL));
		Assert.Equal(30f, ZGDataContainer.GetTimeData(1, 1, enumStageLevel.HARD));
		Assert.Equal(72f, ZGDataContainer.GetTimeData(22, 10, enumStageLevel.HELL));

		tagKZRewardData coin = Array.Find(ZGDataContainer.GetRewardData(1, 1), r => r._type == enumKZSellType.COIN);
		Assert.Equal(60, coin.GetValueToStar(3));
		Assert.Equal(100, coin.GetValueToStar(5));
		Assert.NotEmpty(ZGDataContainer.GetRewardData(22, 10));

		// ZGBlock asks with the map from 1 and the stage from 0
		Assert.Contains(ZGDataContainer.GetMonsterGroup(1, 0), m => m.CODE == "M001");
		Assert.NotEmpty(ZGDataContainer.GetMonsterGroup(22, 9));
		Assert.Equal("M055", ZGDataContainer.GetMonsterBoss(22, 10).CODE);
		Assert.Equal(STAGE_TYPE.Boss, ZGDataContainer.GetStageType(22, 10));
	}

	[Fact]
	public void ItemsAndPopupsAreFoundByTheirCodes()
	{
		ZGExcelData_Item sword = ZGDataContainer.GetExcelData("Weapon", "W001", "SWORD") as ZGExcelData_Item;
		Assert.Equal("SWORD", sword.TYPE);
		Assert.Equal(3, sword.DAMAGE);
		Assert.Equal(ITEM_SKILL.HP_ABSO, (ZGDataContainer.GetExcelData("Weapon", "W003", "SWORD") as ZGExcelData_Item).SKILL_2_TYPE);
		Assert.Null(ZGDataContainer.GetExcelData("Weapon", "", "ARTIFACT"));

		KZExcelLoader_Popup popup = new GameObject("Popup").AddComponent<KZExcelLoader_Popup>();
		popup.SetData(ZKCSVReader.Read("Excel/Popup"));
		Assert.Equal(eumPopupStyle.OK, popup.Find("NO_MONEY").Style);
		Assert.Equal(eumPopupStyle.BUY, popup.Find("ASK_BUY").Style);
		Assert.Null(popup.Find("NOTHING"));
	}
}
