using System;
using UnityEngine;
using Xunit;

public class DayAndNightTests : IDisposable
{
	/// <summary>
	/// The runner's zone is kept so that Dispose can restore it.
	/// </summary>
	readonly string zone = Environment.GetEnvironmentVariable("TZ");

	// a time zone where it is that hour now, as a run picks it with TZ
	static void LoadAt(int hour)
	{
		// The offset is reduced to the range -12..11. For example, at hour 19 and UTC hour 5: (14
		// % 24 + 36) % 24 - 12 = -10. The +36 keeps C#'s % from going negative.
		int offset = ((hour - DateTime.UtcNow.Hour) % 24 + 36) % 24 - 12;
		// Etc/GMT zones have an inverted sign, so UTC-10 is named "Etc/GMT+10".
		Environment.SetEnvironmentVariable("TZ", offset == 0 ? "Etc/GMT" : "Etc/GMT" + (offset > 0 ? "-" : "+") + Math.Abs(offset));
		// Without this, DateTime.Now keeps the zone it cached earlier.
		TimeZoneInfo.ClearCachedData();
		Assert.Equal(hour, DateTime.Now.Hour);
		PlayerPrefs.DeleteAll();
		Scene.Load(960, 640);
	}

	public void Dispose()
	{
		Environment.SetEnvironmentVariable("TZ", zone);
		TimeZoneInfo.ClearCachedData();
	}

	// Job 13: from 19:00 to 07:59 the night light, the street lights and the vehicles' lamps are on.
	[Theory]
	[InlineData(19, true)]
	[InlineData(7, true)]
	[InlineData(8, false)]
	public void AtNightTheLightsAreOn(int hour, bool night)
	{
		LoadAt(hour);
		Assert.Equal(!night, Scene.Get("Directional day").activeSelf);
		Assert.Equal(night, Scene.Get("Directional night").light.enabled);
		Assert.Equal(night, Scene.Get("StreetLight1/Spotlight").light.enabled);
		Commands.Run("active VehicleRighta true");
		// This lets the lamps' script run after the vehicle is activated.
		Commands.Run("wait 0.02");
		foreach (string lamp in new[] { "VehicleRighta/LampL", "VehicleRighta/LampR" })
		{
			Assert.Equal(night, Scene.Get(lamp).activeSelf);
			Assert.Equal(night, Scene.Get(lamp).light.enabled);
			Assert.Equal(night ? 2.5f : 1f, Scene.Get(lamp).light.intensity);
		}
	}
}
