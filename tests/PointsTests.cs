/*
 * Checks how a finished game's car and tram counts are added to the stored points, and how the
 * shop shows the total both as TextMesh text and as per-digit materials. It also covers the
 * tsunami counter and the increase animation digits. Each step drives the scene through the
 * GameTest helpers, then reads back prefs, text, materials and transforms.
 */
using UnityEngine;
using Xunit;

public class PointsTests : GameTest
{
	/// <summary>
	/// Reads the TextMesh text of the named object, casting the component found by type.
	/// </summary>
	static string Text(string name) { return (Get(name).GetComponent(typeof(TextMesh)) as TextMesh).text; }

	// Job 11: a game's score adds to the gathered points, and the shop shows them in its text and digits.
	[Fact]
	public void TheGamesScoreIsGatheredAndTheShopShowsIt()
	{
		// 480 stored points plus 30 cars plus 12 trams gives the 522 expected below.
		Run("pref GatheredPoints 480", "var MenuCamera AmountCars 30", "var MenuCamera AmountTrams 12", "send MenuCamera SetGatheredPoints");
		Assert.Equal(522, PlayerPrefs.GetInt("GatheredPoints"));

		// Half a second after key 2 the IncreaseP marker is at full scale. 1.1 s later it has
		// shrunk to zero and moved, and the text and digits show 522 padded to six figures.
		Run("key 2", "wait 0.5");
		Assert.Equal(Vector3.one.ToString(), Get("IncreaseP").transform.localScale.ToString());
		Run("wait 1.1");
		Assert.Equal("000522", Text("PointsTXT"));
		Assert.Equal("000522", ScoreDigits());
		Assert.Equal(Vector3.zero.ToString(), Get("IncreaseP").transform.localScale.ToString());
		Assert.Equal("(25.708, 16.802, 6.028)", Get("IncreaseP").transform.localPosition.ToString());

		// 12 bought tsunamis show as "12x", and the two digit objects hold the figures in order.
		Run("pref TsunamisBought 12", "key 1", "wait 1.7");
		Assert.Equal("12x", Text("TsunamiCounterTXT"));
		Assert.Equal("digit2", Material("Tsunami0"));
		Assert.Equal("digit1", Material("Tsunami1"));
		Assert.True(Get("Tsunami1").activeSelf);

		// 1500 fills all four increase digits; 500 is padded with a leading zero to 0500.
		AudioListenerControll.instance.IncreasePointsAnimation();
		Run("send MenuCamera UpdateIncreaseAnim 1500");
		for (int i = 0; i < 4; i++) Assert.Equal("digit" + "1500"[i], Material("IncreasePoints" + i));
		Run("send MenuCamera UpdateIncreaseAnim 500");
		for (int i = 0; i < 4; i++) Assert.Equal("digit" + "0500"[i], Material("IncreasePoints" + i));
	}

	/// <summary>
	/// Counts under a million are padded to six figures. 2000000 stays whole in the text, while the
	/// digits stop at 999999.
	/// </summary>
	[Theory]
	[InlineData(7, "000007", "000007")]
	[InlineData(31, "000031", "000031")]
	[InlineData(905, "000905", "000905")]
	[InlineData(4096, "004096", "004096")]
	[InlineData(65535, "065535", "065535")]
	[InlineData(123456, "123456", "123456")]
	[InlineData(2000000, "2000000", "999999")]
	public void TheShopShowsUpToSixFigures(int points, string text, string digits)
	{
		Run("send MenuCamera SetScoreFont 888888", "pref GatheredPoints " + points, "key 2", "wait 1.6");
		Assert.Equal(text, Text("PointsTXT"));
		Assert.Equal(digits, ScoreDigits());
	}
}
