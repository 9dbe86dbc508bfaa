/*
 * Follows a fire truck's run on the engine's clock: key f holds lane Up1, no new vehicle is asked
 * for there, the lane's edge light flashes, then the truck comes with its own lights and the held
 * vehicle stops being kinematic. The other tests check the random truck of a running game, that
 * none comes once the game is over, and that StopFireTruck and RestartGame put a run out.
 */
using UnityEngine;
using Xunit;

public class FireTruckTests : GameTest
{
	/// <summary>
	/// A lamp counts as lit by its Light component's enabled flag, not by its object being active.
	/// </summary>
	static bool Lit(string light) { return Get(light).light.enabled; }

	// Job 7: key f sends a fire truck up lane Up1: the lane is held, its edge light flashes, then the truck comes with its lights.
	[Fact]
	public void AFireTruckHoldsItsLaneFlashesItsEdgeLightAndComes()
	{
		Drive("VehicleUp1a", 8.5f, 0f, 10f);
		Run("key f");
		Assert.True(CreateFireTruck.instance.FireTruckUp1);
		// While the truck holds the lane, CreateNewV1 gives the SpawnManager no
		// CreateVeh1UpAfterWaiting even 24.9 s on.
		Run("send VehicleUp1a CreateNewV1", "wait 24.9");
		Assert.DoesNotContain("CreateVeh1UpAfterWaiting", Fsm("SpawnManager").Fsm.events);
		Assert.False(Lit("FTEdgeUp1/FireRedL") || Lit("FTEdgeUp1/FireBlueL"));

		Run("wait 5.2");
		// Exactly one edge lamp is lit at a time (xor), and 0.5 s later still one, as they take
		// turns.
		Assert.True(Lit("FTEdgeUp1/FireRedL") ^ Lit("FTEdgeUp1/FireBlueL"));
		Run("wait 0.5");
		Assert.True(Lit("FTEdgeUp1/FireRedL") ^ Lit("FTEdgeUp1/FireBlueL"));
		Assert.False(Get("FTUp1").activeSelf);
		Assert.True(Get("VehicleUp1a").rigidbody.isKinematic);

		Run("wait 15");
		Assert.True(Get("FTUp1").activeSelf);
		// The truck appears at lane Up1's start from Scene.Starts, (8.526993, 0.4561939,
		// -43.73887), rounded here to three places.
		Assert.Equal("(8.527, 0.456, -43.739)", Get("FTUp1").transform.position.ToString());
		Assert.False(Get("VehicleUp1a").rigidbody.isKinematic);
		Assert.False(Lit("FTEdgeUp1/FireRedL") || Lit("FTEdgeUp1/FireBlueL"));
		// Red left and red right alternate, and blue right is lit together with red left.
		Assert.True(Lit("FTUp1/fire truck/FireRedL") ^ Lit("FTUp1/fire truck/FireRedR"));
		Assert.Equal(Lit("FTUp1/fire truck/FireRedL"), Lit("FTUp1/fire truck/FireBlueR"));

		// DisableTruck UP1 clears the lane's held flag.
		Run("send VehicleUp1a DisableTruck UP1");
		Assert.False(CreateFireTruck.instance.FireTruckUp1);
	}

	[Fact]
	public void OnceTheGameRunsAFireTruckComesOnARandomLaneEvery100To160Seconds()
	{
		// At 99.9 s into a game no lane is held, and at 160.1 s exactly one is, so the first truck
		// is picked between 100 and 160 s.
		Run("send SpawnManager SetGameOverFalse", "wait 99.9");
		CreateFireTruck cft = CreateFireTruck.instance;
		bool[] held = { cft.FireTruckUp1, cft.FireTruckUp2, cft.FireTruckDown1, cft.FireTruckDown2, cft.FireTruckLeft1, cft.FireTruckLeft2, cft.FireTruckRight1, cft.FireTruckRight2 };
		Assert.DoesNotContain(true, held);
		Run("wait 60.2");
		held = new[] { cft.FireTruckUp1, cft.FireTruckUp2, cft.FireTruckDown1, cft.FireTruckDown2, cft.FireTruckLeft1, cft.FireTruckLeft2, cft.FireTruckRight1, cft.FireTruckRight2 };
		Assert.Single(System.Array.FindAll(held, h => h));
		int lane = System.Array.IndexOf(held, true);
		Run("wait 46");
		Assert.True(cft.FTUp1GO.activeSelf || cft.FTUp2GO.activeSelf || cft.FTD1GO.activeSelf || cft.FTD2GO.activeSelf
			|| cft.FTL1GO.activeSelf || cft.FTL2GO.activeSelf || cft.FTR1GO.activeSelf || cft.FTR2GO.activeSelf, "lane " + lane);
	}

	[Fact]
	public void NoFireTruckAfterTheGameIsOverAndStopOrRestartPutsThemOut()
	{
		Run("send SpawnManager SetGameOverFalse");
		// Setting gameOverBool by hand ends the game without a crash, so no random truck should
		// follow.
		WaitRandomSeconds.instance.gameOverBool = true;
		Run("wait 161");
		CreateFireTruck cft = CreateFireTruck.instance;
		Assert.False(cft.FireTruckUp1 || cft.FireTruckUp2 || cft.FireTruckDown1 || cft.FireTruckDown2 || cft.FireTruckLeft1 || cft.FireTruckLeft2 || cft.FireTruckRight1 || cft.FireTruckRight2);

		// Key f still sends a truck by hand after the game is over.
		Run("key f", "wait 30.1");
		Assert.True(Lit("FTEdgeUp1/FireRedL") || Lit("FTEdgeUp1/FireBlueL"));
		// StopFireTruck halts the run while only the edge light flashes: 16 s later the truck has
		// still not come.
		cft.StopFireTruck();
		Run("wait 16");
		Assert.False(Get("FTUp1").activeSelf);

		// RestartGame during a run clears the lane flag, keeps the truck inactive and puts the
		// edge lights out.
		Run("key f", "wait 45", "send SpawnManager RestartGame");
		Assert.False(cft.FireTruckUp1);
		Assert.False(Get("FTUp1").activeSelf);
		Assert.False(Lit("FTEdgeUp1/FireRedL") || Lit("FTEdgeUp1/FireBlueL"));
	}
}
