/*
 * Checks that RefreshText on the car and tram counters writes the count to the text and lights one
 * digit object per figure. Up to four figures are shown, and any larger count shows as 9999.
 */
using UnityEngine;
using Xunit;

public class ScoreDigitTests : GameTest
{
	/// <summary>
	/// Builds a four-character view of the digit objects. An object that is active with its
	/// renderer on adds its material name after the five-letter "digit" prefix; any other adds "-".
	/// For 42 this gives "42--".
	/// </summary>
	static string Digits(string prefix)
	{
		string shown = string.Empty;
		for (int i = 0; i < 4; i++) shown += Get(prefix + i).activeSelf && Get(prefix + i).renderer.enabled ? Material(prefix + i).Substring(5) : "-";
		return shown;
	}

	// Job 10: the counters' text and digit objects, from one figure to four, and 9999 above that (a game counts up from 0).
	[Theory]
	[InlineData("CarsText", "CarsDigit", "7", "7---")]
	[InlineData("CarsText", "CarsDigit", "42", "42--")]
	[InlineData("CarsText", "CarsDigit", "305", "305-")]
	[InlineData("CarsText", "CarsDigit", "2468", "2468")]
	[InlineData("CarsText", "CarsDigit", "123456", "9999")]
	[InlineData("TramsText", "TramsDigit", "7", "7---")]
	[InlineData("TramsText", "TramsDigit", "42", "42--")]
	[InlineData("TramsText", "TramsDigit", "305", "305-")]
	[InlineData("TramsText", "TramsDigit", "2468", "2468")]
	[InlineData("TramsText", "TramsDigit", "123456", "9999")]
	public void RefreshTextShowsTheCountInTheDigits(string text, string digits, string count, string shown)
	{
		// Refreshing with 0 first gives each case the same starting count.
		Run("send " + text + " RefreshText 0", "send " + text + " RefreshText " + count);
		Assert.Equal(count, (Get(text).GetComponent(typeof(TextMesh)) as TextMesh).text);
		Assert.Equal(shown, Digits(digits));
	}
}
