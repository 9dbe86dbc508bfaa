/*
 * Saves game scores through the MenuCamera graph's variables and events, then reads the ten HST
 * text meshes as the board to check their order, the ten-row limit, the showing and hiding of the
 * board and the score report's log lines.
 */
using UnityEngine;
using Xunit;

public class HighScoreTests : GameTest
{
	/// <summary>
	/// The ten rows joined by commas, so unused rows show as empty fields.
	/// </summary>
	static string Board()
	{
		string[] rows = new string[10];
		for (int i = 0; i < 10; i++) rows[i] = (Get("HST" + i).GetComponent(typeof(TextMesh)) as TextMesh).text;
		return string.Join(",", rows);
	}

	/// <summary>
	/// A game's saved score is cars plus trams: 30 and 12 save 42, 100 and 1 save 101.
	/// </summary>
	void Score(int cars, int trams) { Run("var MenuCamera AmountCars " + cars, "var MenuCamera AmountTrams " + trams, "send MenuCamera SetNewHS"); }

	// Job 15: Game Center is asked at start; a game's score is saved; the board shows the best, and hides again.
	[Fact]
	public void TheBoardShowsTheSavedScoresBestFirst()
	{
		Assert.Contains("Social: authenticate", Log);
		Score(30, 12);
		Score(5, 0);
		Score(100, 1);
		Run("send MenuCamera ShowLeaderBoard");
		Assert.Equal("101,42,5,,,,,,,", Board());
		Assert.False(Get("MainButtons").activeSelf);
		Assert.True(Get("HSBack").activeSelf);
		Run("send MenuCamera HideLeaderBoard");
		// IndexOf equal to LastIndexOf means the leaderboard was shown no more than once.
		Assert.Equal(Log.IndexOf("Social: show leaderboard"), Log.LastIndexOf("Social: show leaderboard"));
		Assert.True(Get("MainButtons").activeSelf);
		Assert.False(Get("HSBack").activeSelf);

		Run("send MenuCamera ReportScore 101");
		Assert.Contains("Social: report score 101 to score", Log);
		// The report is expected to fail here and say so in the log.
		Assert.Contains("Failed to report score", Log);
	}

	[Fact]
	public void OnlyTheTenBestAreKept()
	{
		foreach (int s in new[] { 50, 10, 120, 70, 30, 110, 90, 20, 60, 100, 40, 80 }) Score(s, 0);
		Run("send MenuCamera ShowLeaderBoard");
		Assert.Equal("120,110,100,90,80,70,60,50,40,30", Board());
		// 35 beats the lowest kept score, 30, and takes its place; 5 is below all ten and is
		// dropped.
		Score(35, 0);
		Score(5, 0);
		Run("send MenuCamera ShowLeaderBoard");
		Assert.Equal("120,110,100,90,80,70,60,50,40,35", Board());
	}
}
