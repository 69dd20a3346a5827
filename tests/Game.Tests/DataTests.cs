/*
 * Checks that ID_OK's text is "OK" under Traditional Chinese, then restores English.
 */
using UnityEngine;
using Xunit;

public class DataTests : GameTest
{
	[Fact]
	public void TextFollowsTheLanguage()
	{
		try
		{
			ZGLocalize.MyLanguage = SystemLanguage.ChineseTraditional;
			Assert.Equal("OK", ZGLocalize.Text("ID_OK"));
		}
		finally
		{
			ZGLocalize.MyLanguage = SystemLanguage.English;
		}
	}
}
