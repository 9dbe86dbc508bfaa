/*
 * Checks the spawn manager's per-lane vehicle queues. A lane hands out its vehicles in order, a
 * vehicle added back comes out after the rest, and no two lanes share a queue.
 */
using Xunit;

public class PoolTests : GameTest
{
	// Job 2: a lane hands its six vehicles out in turn, and one put back comes last.
	[Fact]
	public void ChooseHandsOutTheLanesVehiclesInTurnAndAddPutsOneBackAtTheEnd()
	{
		for (int i = 0; i < 6; i++)
		{
			Run("send SpawnManager ChooseLeft2Obj");
			Assert.Equal(Scene.Vehicle(5, i), Fsm("SpawnManager").FsmVariables.GetFsmGameObject("Left2OK").Value.name);
		}
		// Each of the six picks raises the 1stchoose event once.
		Assert.Equal(6, Fsm("SpawnManager").Fsm.events.FindAll(e => e == "1stchoose").Count);

		// Once all six are out, the vehicle added back is the next one chosen.
		Run("send SpawnManager AddToLeft2sArray VehicleLeftc", "send SpawnManager ChooseLeft2Obj");
		Assert.Equal("VehicleLeftc", Fsm("SpawnManager").FsmVariables.GetFsmGameObject("Left2OK").Value.name);
	}

	[Fact]
	public void EachLaneHasItsOwnQueue()
	{
		foreach (string lane in Scene.Lanes)
		{
			// Each lane's first pick is its own first vehicle, found by the lane's index in
			// Scene.Lanes.
			Run("send SpawnManager Choose" + lane + "Obj");
			Assert.Equal(Scene.Vehicle(System.Array.IndexOf(Scene.Lanes, lane), 0), Fsm("SpawnManager").FsmVariables.GetFsmGameObject(lane + "OK").Value.name);
		}
	}
}
