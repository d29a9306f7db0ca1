using UnityEngine;
using Xunit;

public class SmokeTests : Play
{
	[Fact]
	public void LaunchReachesMainMenuWithFirstRunCoins()
	{
		ToMainMenu();
		Assert.Equal(50, PlayerPrefs.GetInt("Coins"));
	}
}
