using UnityEngine;
using Xunit;

public class FrontEndTests : GameTest
{
	[Fact]
	public void GameModeAndPlatformStoreTheirFlagsAndDefaults()
	{
		Do("load menu");
		Assert.Equal(0, PlayerPrefs.GetInt(Utils.keyDemoMode));
		Assert.Equal(0, PlayerPrefs.GetInt(Utils.keyDevelopmentMode));
		Assert.Equal(Utils.IOS_FULL_AppStoreURL, PlayerPrefs.GetString(Utils.keyAppStoreURL));
		Assert.Equal(Utils.IOS_FULL_AppStoreURL, PlayerPrefs.GetString(Utils.keyAppStoreURL_Full));
		Assert.Equal(2, PlayerPrefs.GetInt(Utils.keyTextureResolution));
		Assert.Equal(80f, PlayerPrefs.GetFloat(Utils.keyViewDefaultFOV));
	}
}
