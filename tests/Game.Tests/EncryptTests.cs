using Xunit;

public class EncryptTests : GameTest
{
	[Fact]
	public void DesRoundTripGivesTheTextBack()
	{
		string secret = TSEncrypt.EncryptDES("coins=1200", "zigzag12");
		Assert.NotEqual("coins=1200", secret);
		Assert.Equal("coins=1200", TSEncrypt.DecryptDES(secret, "zigzag12"));
	}
}
