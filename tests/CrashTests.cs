/*
 * Drives pooled vehicles into place with GameTest.Drive, makes two of them touch with the collide
 * command, then checks the vehicles' scripts, their graph events and the clones they make. A
 * faster vehicle behind a slower one, in its own lane or a shared one, takes the slower one's
 * speed. Vehicles meeting at the crossroad explode and, once a game runs, end it. Waits let the
 * test see the horn, smoke and explosion go away.
 */
using UnityEngine;
using Xunit;

public class CrashTests : GameTest
{
	/// <summary>
	/// Every traffic light's graph; a crash between crossing lanes is expected to send each of them
	/// isTrue exactly once.
	/// </summary>
	static readonly string[] Lights = { "lightUp", "lightDown", "lightLeft", "lightRight", "lightTrainUp", "lightTrainDown" };

	// Job 4: a faster vehicle that runs into a slower one ahead in its lane takes its speed, stops and hoots.
	[Fact]
	public void AFasterVehicleQueuesBehindASlowerOne()
	{
		Drive("VehicleUp1a", 8.5f, 0f, 10f);
		// Up1b starts 5 units behind Up1a (z -5 against 0) at twice its speed, so it is the one
		// that catches up and should drop to Up1a's 10.
		Drive("VehicleUp1b", 8.5f, -5f, 20f);
		Run("collide VehicleUp1a VehicleUp1b");
		Assert.Equal(10f, Script<SpeedControll>("VehicleUp1b").GetSpeed());
		Assert.Equal(new[] { "StopAfterCollision" }, Fsm("VehicleUp1b").Fsm.events);
		Assert.Empty(Fsm("VehicleUp1a").Fsm.events);
		Assert.True(GameObject.Find("Horn(Clone)") || GameObject.Find("Horn2(Clone)"));
		// Either horn clone may have been made; 1.02 s later neither should be left.
		Run("wait 1.02");
		Assert.False(GameObject.Find("Horn(Clone)") || GameObject.Find("Horn2(Clone)"));
	}

	[Fact]
	public void SharedLanesQueueToo()
	{
		Drive("VehicleLeftDowna", -5f, -10f, 10f);
		// VehicleLeftDowna and VehicleDown1a both run at x -5, so this lane is shared; the rear
		// one is expected to queue, not explode.
		Drive("VehicleDown1a", -5f, -12f, 20f);
		Run("collide VehicleLeftDowna VehicleDown1a");
		Assert.Equal(10f, Script<SpeedControll>("VehicleDown1a").GetSpeed());
		Assert.Equal(new[] { "StopAfterCollision" }, Fsm("VehicleDown1a").Fsm.events);
		Assert.Null(GameObject.Find("explosion(Clone)"));
	}

	[Fact]
	public void CrossingLanesMeetingInsideTheCrossroadExplodeAndTheFirstCrashEndsTheGame()
	{
		// Without SetGameOverFalse no game runs, and the next test shows a crash then gives no
		// GameOver.
		Run("send SpawnManager SetGameOverFalse");
		Drive("VehicleUp1a", 8.5f, 2f, 10f);
		// Up1 at x 8.5 and Left at z 4.7 meet inside the crossroad, so this is a crash between
		// crossing lanes.
		Drive("VehicleLefta", 9f, 4.7f, 10f);
		Run("collide VehicleUp1a VehicleLefta");
		Assert.NotNull(GameObject.Find("explosion(Clone)"));
		Assert.NotNull(GameObject.Find("crashSfx(Clone)"));
		Assert.Contains("Crash", Fsm("VehicleUp1a").Fsm.events);
		Assert.Contains("Crash", Fsm("VehicleLefta").Fsm.events);
		foreach (string light in Lights) Assert.Equal(new[] { "isTrue" }, Fsm(light).Fsm.events);
		// Both cars get Crash, but GameOver must reach the SpawnManager only once.
		Assert.Single(Fsm("SpawnManager").Fsm.events.FindAll(e => e == "GameOver"));

		Run("wait 0.5");
		// Half a second on, the smoke clone has stopped emitting; 3.1 s after the crash the
		// explosion clone is gone.
		Assert.False((GameObject.Find("Fluffy Smoke Large(Clone)").GetComponent(typeof(ParticleEmitter)) as ParticleEmitter).emit);
		Run("wait 2.6");
		Assert.Null(GameObject.Find("explosion(Clone)"));
	}

	[Fact]
	public void NoGameOverBeforeAGameRunsOutsideTheCrossroadOrDuringATsunami()
	{
		Drive("VehicleUp1a", 8.5f, 2f, 10f);
		Drive("VehicleLefta", 9f, 4.7f, 10f);
		Run("collide VehicleUp1a VehicleLefta");
		Assert.NotNull(GameObject.Find("explosion(Clone)"));
		Assert.DoesNotContain("GameOver", Fsm("SpawnManager").Fsm.events);

		Run("send SpawnManager RestartGame");
		Drive("VehicleUp1a", 8.5f, -40f, 10f);
		Drive("VehicleRighta", 8.5f, -40f, 10f);
		// Both vehicles sit at z -40, far outside the crossroad; waiting 3.1 s first lets the
		// earlier explosion clear, so the Null check sees only this crash.
		Run("wait 3.1", "collide VehicleUp1a VehicleRighta");
		Assert.Null(GameObject.Find("explosion(Clone)"));
		Assert.Empty(Fsm("VehicleRighta").Fsm.events);

		// With the tsunami flag set, a crossing crash gives neither an explosion nor GameOver.
		WaitRandomSeconds.instance.tsunami = true;
		Drive("VehicleUp1b", 8.5f, 2f, 10f);
		Drive("VehicleLefta", 9f, 4.7f, 10f);
		Run("collide VehicleUp1b VehicleLefta");
		Assert.Null(GameObject.Find("explosion(Clone)"));
		Assert.DoesNotContain("GameOver", Fsm("SpawnManager").Fsm.events);
	}
}
