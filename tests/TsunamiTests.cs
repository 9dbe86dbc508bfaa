/*
 * Checks buying a tsunami or a meteor shower with points, the tsunami button's visibility, the
 * wave's run from the button click to its end, and the push the wave's colliders give vehicles.
 * During the wave, the vehicles, fire truck and train are retagged and made non-kinematic, and the
 * pause button's collider is off. Afterwards they are put back, the camera returns, and the game
 * starts again.
 */
using UnityEngine;
using Xunit;

public class TsunamiTests : GameTest
{
	// what the graphs do when a game starts: the pause button and the game's state
	void Play() { Run("active BPause true", "send SpawnManager SetGamePlayeStarted true"); }

	// Job 8: buy a tsunami, its button shows, the wave turns the vehicles loose, and when it is gone all is put back.
	[Fact]
	public void ABoughtTsunamiSweepsTheCrossroadAndTheGameStartsAgain()
	{
		// 1600 points less the 1500 price leaves 100, and one tsunami is recorded in both the pref
		// and the menu FSM.
		Run("pref GatheredPoints 1600", "send MenuCamera BuyTsunami");
		Assert.Equal(1, PlayerPrefs.GetInt("TsunamisBought"));
		Assert.Equal(100, PlayerPrefs.GetInt("GatheredPoints"));
		Assert.Equal(1, Fsm("MenuCamera").FsmVariables.GetFsmInt("TsunamisAmount").Value);
		Assert.NotNull(GameObject.Find("Coin(Clone)"));
		// After 1.7 s the shop text and digits show the new totals.
		Run("wait 1.7");
		Assert.Equal("000100", (Get("PointsTXT").GetComponent(typeof(TextMesh)) as TextMesh).text);
		Assert.Equal("1x", (Get("TsunamiCounterTXT").GetComponent(typeof(TextMesh)) as TextMesh).text);
		Assert.Equal("digit1", Material("Tsunami0"));

		Play();
		// With the game started and one tsunami held, the button shows.
		Run("var SpawnManager TsunamisAmount 1", "wait 0.02");
		Assert.True(Get("TsunamiButton").activeSelf);
		Drive("VehicleUp1a", 8.5f, 0f, 10f);
		// A train is scheduled before the click, so the test can later see that its creation event
		// is not raised during the wave.
		Run("active FTD1 true", "active train true", "send SpawnManager WaitRandomSecondTrainUp", "send SpawnManager ClickTsunemiButton", "wait 0.02");
		Assert.True(WaitRandomSeconds.instance.tsunami);
		Assert.False(Get("TsunamiButton").activeSelf);
		// Using the tsunami takes it from both the pref and the FSM count.
		Assert.Equal(0, PlayerPrefs.GetInt("TsunamisBought"));
		Assert.Equal(0, Fsm("SpawnManager").FsmVariables.GetFsmInt("TsunamisAmount").Value);
		Assert.Contains("waitForTsunamiToEnd", Fsm("SpawnManager").Fsm.events);
		foreach (string loose in new[] { "VehicleUp1a", "FTD1", "train" })
		{
			Assert.Equal("ReadyForTsunami", Get(loose).tag);
			Assert.False(Get(loose).rigidbody.isKinematic);
		}
		Assert.False(Get("BPause").collider.enabled);
		Assert.NotNull(Get("Main Camera").GetComponent(typeof(iTween)));
		// Two seconds in, the wave sound is loud and the wave has moved below 290 on x.
		Run("wait 2");
		Assert.True(GameObject.Find("TsunamiSFX(Clone)").audio.volume > 0.3f);
		Assert.True(Get("Tsunami").transform.position.x < 290f);

		// 30 s later the wave is over. Tags and kinematic state are back, the vehicles are off,
		// the camera is at its rest position, and the game has started again.
		Run("wait 30");
		Assert.DoesNotContain("CreateTrainUpAfterWaiting", Fsm("SpawnManager").Fsm.events);
		Assert.False(Get("Tsunami").activeSelf);
		Assert.False(WaitRandomSeconds.instance.tsunami);
		Assert.True(Get("BPause").collider.enabled);
		Assert.Contains("StartsGame", Fsm("SpawnManager").Fsm.events);
		foreach (string back in new[] { "VehicleUp1a", "FTD1", "train" }) Assert.False(Get(back).activeSelf);
		Assert.Equal("VU1", Get("VehicleUp1a").tag);
		Assert.Equal("FireTruck", Get("FTD1").tag);
		Assert.Equal("TrainUp", Get("train").tag);
		Assert.True(Get("VehicleUp1a").rigidbody.isKinematic);
		Assert.Equal("(0.435, 40, -20.147)", Get("Main Camera").transform.localPosition.ToString());
		// The sound clone is gone 6 s after that.
		Run("wait 6");
		Assert.Null(GameObject.Find("TsunamiSFX(Clone)"));
	}

	[Fact]
	public void WithTooFewPointsNothingIsBoughtAndTheButtonStaysHidden()
	{
		// 1499 is one short of the 1500 price of both items, so each purchase logs an alert and
		// nothing changes.
		Run("pref GatheredPoints 1499", "send MenuCamera BuyTsunami", "send MenuCamera BuyMeteor");
		Assert.Contains("Alert: Not enough Points | You need 1500 Points to get the Tsunami.", Log);
		Assert.Contains("Alert: Not enough Points | You need 1500 Points to get the Meteor Shower.", Log);
		Assert.Equal(1499, PlayerPrefs.GetInt("GatheredPoints"));
		Assert.Equal(0, PlayerPrefs.GetInt("TsunamisBought"));
		Assert.Null(GameObject.Find("Coin(Clone)"));

		// The button stays hidden while no game is started, even with a tsunami held, and also
		// when a game is started but none is held.
		Run("var SpawnManager TsunamisAmount 1", "wait 0.02");
		Assert.False(Get("TsunamiButton").activeSelf);
		Play();
		Run("var SpawnManager TsunamisAmount 0", "wait 0.02");
		Assert.False(Get("TsunamiButton").activeSelf);
	}

	[Fact]
	public void TheWavePushesTheVehiclesItHits()
	{
		Drive("VehicleUp1a", 8.5f, 12f, 10f);
		Drive("VehicleUp1b", 8.5f, 0f, 10f);
		Drive("VehicleUp1c", 8.5f, 0f, 10f);
		// The Push collider is expected to set the velocity to x -20, z 20.
		Run("key t", "collide VehicleUp1a Push");
		Vector3 push = Get("VehicleUp1a").rigidbody.velocity;
		Assert.Equal(-20f, push.x);
		Assert.Equal(20f, push.z);

		// CubePush is expected to give VehicleUp1a 60 along z and VehicleUp1b -60 along x.
		Run("collide VehicleUp1a CubePush", "collide VehicleUp1b CubePush");
		Assert.Equal(60f, Get("VehicleUp1a").rigidbody.velocity.z);
		Assert.Equal(-60f, Get("VehicleUp1b").rigidbody.velocity.x);

		// Water turns off the vehicle's FSM, frees all rigidbody constraints and sets its x
		// velocity to -10.
		Run("collide VehicleUp1c Water");
		Assert.False(Fsm("VehicleUp1c").enabled);
		Assert.Equal(RigidbodyConstraints.None, Get("VehicleUp1c").rigidbody.constraints);
		Assert.Equal(-10f, Get("VehicleUp1c").rigidbody.velocity.x);
	}
}
