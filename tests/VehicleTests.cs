/*
 * Checks the vehicle script. It covers where SetFurtherPosition puts a vehicle behind its lane's
 * start, and how a vehicle asks the spawn manager for the next one only once. That request is held
 * back by a fire truck in the lane or by the created-next flag. The speed setter and the one- and
 * two-second waits are also checked.
 */
using UnityEngine;
using Xunit;

public class VehicleTests : GameTest
{
	/// <summary>
	/// Reads the vehicle script of the named object.
	/// </summary>
	SpeedControll Up1(string v) { return Script<SpeedControll>(v); }

	// Job 3: the lane's first vehicle stays put the first time; the others go behind the start, less far as the game speeds up.
	[Fact]
	public void SetFurtherPositionPutsAVehicleBehindItsLanesStart()
	{
		Run("active VehicleUp1a true", "active VehicleUp1b true", "wait 0.02");
		float start = Get("VehicleUp1a").transform.position.z;
		// The first call leaves VehicleUp1a where it is, while VehicleUp1b goes 35 to 55 back on
		// z.
		Run("send VehicleUp1a SetFurtherPosition", "send VehicleUp1b SetFurtherPosition");
		Assert.Equal(start, Get("VehicleUp1a").transform.position.z);
		float behind = start - Get("VehicleUp1b").transform.position.z;
		Assert.InRange(behind, 35f, 55f);

		// A second call on VehicleUp1a now moves it back too, so a vehicle stays put only the
		// first time.
		Run("send VehicleUp1a SetFurtherPosition");
		Assert.InRange(start - Get("VehicleUp1a").transform.position.z, 35f, 55f);
	}

	[Theory]
	[InlineData("VehicleDown1b", true, 10f, 15f)]
	[InlineData("VehicleRightUpb", false, -20f, -15f)]
	[InlineData("VehicleLeftb", false, 15f, 20f)]
	public void EachDirectionGoesBehindItsOwnWayAndLessFarWhenFaster(string vehicle, bool alongZ, float min, float max)
	{
		Run("active " + vehicle + " true", "wait 0.02");
		// At 2.3 times speed the offsets come out smaller. The axis and sign show each direction's
		// own way: Down along +z, RightUp along -x, Left along +x.
		WaitRandomSeconds.instance.carSpeedMultiplyer = 2.3f;
		Vector3 start = Get(vehicle).transform.position;
		Run("send " + vehicle + " SetCarMultiplyer", "send " + vehicle + " SetFurtherPosition");
		Vector3 moved = Get(vehicle).transform.position - start;
		Assert.InRange(alongZ ? moved.z : moved.x, min, max);
	}

	[Fact]
	public void AVehicleAsksForTheNextOnceUnlessAFireTruckHoldsTheLane()
	{
		Run("active VehicleUp1a true", "active VehicleUp2a true", "wait 0.02");
		// Two CreateNewV1 calls raise the request once, and the created-next flag is then set.
		Run("send VehicleUp1a CreateNewV1", "send VehicleUp1a CreateNewV1", "wait 0.02");
		Assert.Single(Fsm("SpawnManager").Fsm.events.FindAll(e => e == "CreateVeh1UpAfterWaiting"));
		Assert.True(Up1("VehicleUp1a").GetCreatedNext());
		// Clearing the flag and waiting 5 s lets a second request through.
		Run("send VehicleUp1a createdNextToFalse", "send VehicleUp1a WaitRandomSecondVeh1Up", "wait 5");
		Assert.Equal(2, Fsm("SpawnManager").Fsm.events.FindAll(e => e == "CreateVeh1UpAfterWaiting").Count);

		// With a fire truck in Up2 no request is raised. DisableTruck UP2 clears the flag, and the
		// next call gets through.
		CreateFireTruck.instance.FireTruckUp2 = true;
		Run("send VehicleUp2a CreateNewV2", "send VehicleUp2a WaitRandomSecondVeh2Up", "wait 5");
		Assert.DoesNotContain("CreateVeh2UpAfterWaiting", Fsm("SpawnManager").Fsm.events);
		Run("send VehicleUp2a DisableTruck UP2");
		Assert.False(CreateFireTruck.instance.FireTruckUp2);
		Run("send VehicleUp2a CreateNewV2", "wait 0.02");
		Assert.Contains("CreateVeh2UpAfterWaiting", Fsm("SpawnManager").Fsm.events);
	}

	[Fact]
	public void SetCreatedNextIsWhatGetCreatedNextReadsAndHoldsTheNextBack()
	{
		// Setting the flag by hand blocks the request just as an earlier one would.
		Run("active VehicleUp1a true", "wait 0.02", "send VehicleUp1a SetCreatedNext true");
		Assert.True(Up1("VehicleUp1a").GetCreatedNext());
		Run("send VehicleUp1a CreateNewV1", "wait 0.02");
		Assert.DoesNotContain("CreateVeh1UpAfterWaiting", Fsm("SpawnManager").Fsm.events);
		Run("send VehicleUp1a SetSpeed 12.5");
		Assert.Equal(12.5f, Up1("VehicleUp1a").GetSpeed());
	}

	[Fact]
	public void WaitsAnswerTheVehiclesFsm()
	{
		// Both waits start together. At 0.98 s neither has answered, at 1.02 s only the one-second
		// wait has, and at 2.02 s both have, in order.
		Run("active VehicleUp1a true", "wait 0.02", "send VehicleUp1a Wait1Second", "send VehicleUp1a Wait2Seconds", "wait 0.98");
		Assert.Empty(Fsm("VehicleUp1a").Fsm.events);
		Run("wait 0.04");
		Assert.Equal(new[] { "after1wait" }, Fsm("VehicleUp1a").Fsm.events);
		Run("wait 1");
		Assert.Equal(new[] { "after1wait", "after2wait" }, Fsm("VehicleUp1a").Fsm.events);
	}
}
