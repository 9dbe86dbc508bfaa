/*
 * Checks the sound option's branch in the menu FSM and the main camera's audio as the listener is
 * turned on and off. With sound on, it checks a train's and a fire truck's sounds and the truck's
 * fade-out. With the TrSoundOff pref set, it checks that a train, a vehicle crash and an explosion
 * leave no sound playing or spawned.
 */
using UnityEngine;
using Xunit;

public class SoundTests : GameTest
{
	// Job 12: the sound option, the listener, and a vehicle's sounds while sound is on.
	[Fact]
	public void SoundPlaysOnlyWhileItIsOn()
	{
		Run("send MenuCamera CheckSoundOption");
		Assert.Equal(new[] { "donothing" }, Fsm("MenuCamera").Fsm.events);
		Run("send MenuCamera TurnListenerOn");
		Assert.True(Get("Main Camera").audio.isPlaying);
		Run("send MenuCamera TurnListenerOff");
		Assert.False(Get("Main Camera").audio.isPlaying);

		// The objects are activated and given a frame before the play messages are sent.
		Run("active train true", "active FTUp2 true", "wait 0.02", "send train PLayTrainStart", "send FTUp2 FTFadeIn", "send train PlayHornOnQueue");
		Assert.True(Get("train").audio.isPlaying);
		Assert.True(Get("FTUp2").audio.isPlaying);
		Assert.NotNull(GameObject.Find("TrainHorn(Clone)"));
		// Either horn clone passes.
		Assert.True(GameObject.Find("Horn(Clone)") || GameObject.Find("Horn2(Clone)"));
		// 4.4 s into the fade-out the truck is still active at low volume; by 5.6 s both it and
		// its child model are off.
		Run("send FTUp2 TFFadeOut", "wait 4.4");
		Assert.True(Get("FTUp2").activeSelf);
		Assert.InRange(Get("FTUp2").audio.volume, 0.05f, 0.15f);
		Run("wait 1.2");
		Assert.False(Get("FTUp2").activeSelf);
		Assert.False(Get("FTUp2/fire truck").activeSelf);
	}

	[Fact]
	public void WithSoundOffNothingPlays()
	{
		Run("pref TrSoundOff 1", "send MenuCamera CheckSoundOption");
		Assert.Equal(new[] { "passTurnSoundOff" }, Fsm("MenuCamera").Fsm.events);

		Drive("trainDown", 0f, 0f, 10f);
		Drive("VehicleUp1a", 8.5f, 0f, 10f);
		Drive("VehicleUp1b", 8.5f, -5f, 20f);
		// The first collision is between two vehicles in the same lane; VehicleUp1b is expected to
		// answer it with StopAfterCollision.
		Run("send trainDown PLayTrain", "send trainDown PLayTrainStart", "send trainDown PlayHornOnQueue", "send trainDown FTFadeIn", "collide VehicleUp1a VehicleUp1b");
		Drive("VehicleLefta", 9f, 4.7f, 10f);
		// Game over is cleared before the cross-lane crash, which must still make an explosion but
		// no crash sound.
		Run("send SpawnManager SetGameOverFalse", "collide VehicleUp1a VehicleLefta");
		Assert.NotNull(GameObject.Find("explosion(Clone)"));
		Assert.False(Get("trainDown").audio.isPlaying);
		foreach (string sound in new[] { "Horn(Clone)", "Horn2(Clone)", "TrainHorn(Clone)", "crashSfx(Clone)" }) Assert.Null(GameObject.Find(sound));
		Assert.Equal(new[] { "StopAfterCollision" }, Fsm("VehicleUp1b").Fsm.events);
	}
}
