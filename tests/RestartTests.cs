/*
 * Checks the restart path. A click on the game-over collider asks for a restart. RestartGame
 * resets the light text, speed multiplier, fire-truck flag and game-over flag, and returns a
 * moved, resized vehicle to its queue. RestartGame2 starts the game and clears the tsunami flag.
 * The test also times the delayed game over and checks that the semaphore restart reaches all six
 * lights.
 */
using UnityEngine;
using Xunit;

public class RestartTests : GameTest
{
	// Job 6: a click asks to restart; RestartGame clears the texts, the fire trucks and the speed, and puts every vehicle back.
	[Fact]
	public void RestartGamePutsEveryVehicleBackInItsQueue()
	{
		Run("click GameOverColliderClick");
		Assert.Equal(new[] { "clicktorestart" }, Fsm("SpawnManager").Fsm.events);

		(Get("LightU").GetComponent(typeof(TextMesh)) as TextMesh).text = "GO";
		WaitRandomSeconds.instance.carSpeedMultiplyer = 2f;
		CreateFireTruck.instance.FireTruckDown1 = true;
		// Two picks take VehicleUp1a out of the queue; it is then driven, scaled and sent the
		// collider and position messages.
		Run("send SpawnManager ChooseUp1Obj", "send SpawnManager ChooseUp1Obj");
		Drive("VehicleUp1a", 8.5f, 0f, 10f);
		Get("VehicleUp1a").transform.localScale = Vector3.one;
		Run("send VehicleUp1a ChangeColliderSizeIfLeftRightNormal", "send VehicleUp1a SetFurtherPosition");

		Run("send SpawnManager RestartGame", "wait 0.02");
		Assert.Equal(string.Empty, (Get("LightU").GetComponent(typeof(TextMesh)) as TextMesh).text);
		Assert.Equal(1f, WaitRandomSeconds.instance.carSpeedMultiplyer);
		Assert.False(CreateFireTruck.instance.FireTruckDown1);
		Assert.False(WaitRandomSeconds.instance.gameOverBool);
		Assert.False(Get("VehicleUp1a").activeSelf);
		// Restart puts back the vehicle's z scale, collider size and first-time flag, so a later
		// placement treats it as fresh.
		Assert.Equal(2.401508f, Get("VehicleUp1a").transform.localScale.z);
		Assert.Equal(new Vector3(1f, 0.4f, 1.27f).ToString(), (Get("VehicleUp1a").collider as BoxCollider).size.ToString());
		Assert.True(Script<SpeedControll>("VehicleUp1a").firsttime);
		// The vehicle comes out first again, so restart returned it to the front of the Up1 queue.
		Run("send SpawnManager ChooseUp1Obj");
		Assert.Equal("VehicleUp1a", Fsm("SpawnManager").FsmVariables.GetFsmGameObject("Up1OK").Value.name);
	}

	[Fact]
	public void RestartGame2StartsTheGameAndTheGameOverWaitsThreeAndAHalfSeconds()
	{
		Fsm("SpawnManager").FsmVariables.GetFsmBool("tsunami").Value = true;
		Run("send SpawnManager RestartGame2");
		Assert.Equal(new[] { "StartsGame" }, Fsm("SpawnManager").Fsm.events);
		Assert.False(Fsm("SpawnManager").FsmVariables.GetFsmBool("tsunami").Value);

		// Waiting 3.48 s and then 0.04 s brackets the 3.5 s delay before GameOver.
		Run("send SpawnManager DelayGameOver", "wait 3.48");
		Assert.DoesNotContain("GameOver", Fsm("SpawnManager").Fsm.events);
		Run("wait 0.04");
		Assert.Contains("GameOver", Fsm("SpawnManager").Fsm.events);

		Run("send MenuCamera RestartSemaphors");
		foreach (string light in new[] { "lightUp", "lightDown", "lightLeft", "lightRight", "lightTrainUp", "lightTrainDown" })
			Assert.Equal(new[] { "isTrue" }, Fsm(light).Fsm.events);
	}
}
