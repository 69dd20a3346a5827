using UnityEngine;
using Xunit;

public class DataTests : GameTest
{
	[Fact]
	public void TextFollowsTheLanguage()
	{
		try
		{
			ZGLocalize.MyLanguge = SystemLanguage.ChineseTraditional;
			Assert.Equal("OK", ZGLocalize.Text("ID_OK"));
		}
		finally
		{
			ZGLocalize.MyLanguge = SystemLanguage.English;
		}
	}
}
