/*
 * Plays a meteor shower from purchase to its end. Points buy a shower, graph variables start a
 * game with one to spend, and clicking the button sets the meteor flag and readies the vehicle on
 * the road for the wave. Meteors land inside the crossroad area and the camera shakes; about ten
 * seconds later flags, tags and the vehicle are put back and meteors cleared.
 */
using UnityEngine;
using Xunit;

public class MeteorTests : GameTest
{
	// Job 9: buy a shower, its button shows, meteors fall on the crossroad for ten seconds, then all is put back.
	[Fact]
	public void ABoughtMeteorShowerFallsOnTheCrossroadAndTheGameStartsAgain()
	{
		// The counter text and the first Meteor digit are checked after a 1.7 s wait.
		Run("pref GatheredPoints 1500", "send MenuCamera BuyMeteor", "wait 1.7");
		Assert.Equal(1, PlayerPrefs.GetInt("MeteorBought"));
		Assert.Equal("1x", (Get("MeteorCounterTXT").GetComponent(typeof(TextMesh)) as TextMesh).text);
		Assert.Equal("digit1", Material("Meteor0"));

		// A running game with BPause shown and one shower to spend makes the meteor button appear.
		Run("active BPause true", "send SpawnManager SetGamePlayeStarted true", "var SpawnManager MeteorsAmount 1", "wait 0.02");
		Assert.True(Get("MeteorButton").activeSelf);
		Drive("VehicleDown2a", -8.5f, 10f, 10f);
		Run("send SpawnManager ClickMeteorButton", "wait 0.02");
		Assert.True(WaitRandomSeconds.instance.meteor);
		Assert.False(Get("MeteorButton").activeSelf);
		Assert.Equal(0, PlayerPrefs.GetInt("MeteorBought"));
		Assert.Equal(0, Fsm("SpawnManager").FsmVariables.GetFsmInt("MeteorsAmount").Value);
		Assert.Contains("waitForTsunamiToEnd", Fsm("SpawnManager").Fsm.events);
		// The click retags the vehicle on the road ReadyForTsunami and leaves it non-kinematic.
		Assert.Equal("ReadyForTsunami", Get("VehicleDown2a").tag);
		Assert.False(Get("VehicleDown2a").rigidbody.isKinematic);

		Run("wait 3.9");
		// 3.9 s in, the camera has no tween yet; five to eight meteors have landed, each with x in
		// -45..45 and z in -35..40; 0.2 s later the camera shakes.
		Assert.Null(Get("Main Camera").GetComponent(typeof(iTween)));
		int meteors = 0;
		foreach (GameObject go in Engine.Objects)
			if (go.name == "Meteor(Clone)")
			{
				meteors++;
				Assert.InRange(go.transform.position.x, -45f, 45f);
				Assert.InRange(go.transform.position.z, -35f, 40f);
			}
		Assert.InRange(meteors, 5, 8);
		Run("wait 0.2");
		Assert.NotNull(Get("Main Camera").GetComponent(typeof(iTween)));

		Run("wait 6");
		Assert.False(WaitRandomSeconds.instance.meteor);
		Assert.False(WaitRandomSeconds.instance.tsunami);
		Assert.Contains("StartsGame", Fsm("SpawnManager").Fsm.events);
		// The vehicle is taken off the road and gets its lane tag VD2 back.
		Assert.False(Get("VehicleDown2a").activeSelf);
		Assert.Equal("VD2", Get("VehicleDown2a").tag);
		Run("wait 3.1");
		// The meteor clones are gone 3.1 s after that.
		Assert.Null(GameObject.Find("Meteor(Clone)"));
	}
}
