/*
 * Drives the two Facebook buttons through graph events and checks prefs, score digits and the log:
 * liking the page pays points only once, and connecting signs in, asks for more permissions later
 * and posts the score.
 */
using UnityEngine;
using Xunit;

public class FacebookTests : GameTest
{
	// Job 16: liking the page gives 500 points once and shows the points the player has.
	[Fact]
	public void LikingThePageGives500PointsOnceAndShowsThem()
	{
		// 1200 saved points plus 500 for liking gives 1700, shown on six digits as 001700.
		Run("pref GatheredPoints 1200", "send LikeUs OpenFacebook");
		Assert.Equal(1700, PlayerPrefs.GetInt("GatheredPoints"));
		Assert.Equal("001700", ScoreDigits());
		Assert.False(Get("LikeUs").activeSelf);
		Assert.Contains("OpenURL http://www.facebook.com/TrafficVille", Log);

		Run("active LikeUs true", "send LikeUs OpenFacebook");
		Assert.Equal(1700, PlayerPrefs.GetInt("GatheredPoints"));
		// A second like still opens the page, giving two OpenURL lines, but pays nothing more.
		Assert.Equal(2, Log.Split("OpenURL").Length - 1);
	}

	[Fact]
	public void ConnectSignsInHidesTheButtonAndSharesTheScore()
	{
		Run("send MenuCamera FBConnect");
		Assert.Contains("Facebook: login asking publish_stream, publish_actions", Log);
		Run("wait 2.02");
		Assert.False(Get("ConnectFB").activeSelf);
		Run("wait 3");
		Assert.Contains("Facebook: reauthorize asking publish_stream for Everyone", Log);

		// 30 cars and 12 trams make the 42 in the posted message.
		Run("var MenuCamera AmountCars 30", "var MenuCamera AmountTrams 12", "send MenuCamera FBShareSCore");
		Assert.Contains("Facebook: post \"I've just scored 42 playing TrafficVille 3D for iOS. Try to beat that!\"", Log);
		Assert.DoesNotContain("Error", Log);
	}
}

/// <summary>
/// Not a GameTest, so the pref can be set before the scene loads.
/// </summary>
public class FacebookPointsGivenTests
{
	[Fact]
	public void LikeUsStaysHiddenAtStartOnceThePointsWereGiven()
	{
		PlayerPrefs.DeleteAll();
		PlayerPrefs.SetInt("500FBPoints", 1);
		Scene.Load(960, 640);
		Assert.False(Scene.Get("LikeUs").activeSelf);
	}
}
