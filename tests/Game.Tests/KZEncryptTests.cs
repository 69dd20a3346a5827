using Xunit;

public class KZEncryptTests : GameTest
{
	[Fact]
	public void SavedValuesComeBackAndAreNeverEmpty()
	{
		string coin = KZEncrypt.SetStr("1200");
		Assert.NotEqual("1200", coin);
		Assert.Equal(1200, KZEncrypt.GetInt(coin));
		Assert.Equal("true", KZEncrypt.GetStr(KZEncrypt.SetStr("true")));
		Assert.NotEmpty(KZEncrypt.SetStr(""));
		Assert.Equal("", KZEncrypt.GetStr(KZEncrypt.SetStr("")));
	}
}
