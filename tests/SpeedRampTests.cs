/*
 * Checks the spawn manager's speed loops. After each period the car and train multipliers grow by
 * their percentages, compounding, and a vehicle copies the current values. A score above 450
 * lengthens the period and lowers the step.
 */
using Xunit;

public class SpeedRampTests : GameTest
{
	/// <summary>
	/// Short handle on the shared spawn script whose multipliers the loops change.
	/// </summary>
	WaitRandomSeconds Spawn { get { return WaitRandomSeconds.instance; } }

	// Job 5: the loops raise the multipliers by the percentage every 15 s, and a vehicle takes them.
	[Fact]
	public void TheLoopsRaiseTheMultipliersAndAVehicleTakesThem()
	{
		// At 14.9 s nothing has changed. Just past 15 s the car multiplier is 1 × 1.1 and the
		// train one 1 × 1.2; after another 15 s they compound to 1.21 and 1.44.
		Run("send SpawnManager SetPercentage 10", "send SpawnManager SetTimeLoop 1",
			"send SpawnManager SetTrainPercentage 20", "send SpawnManager SetTrainTimeLoop 1", "wait 14.9");
		Assert.Equal(1f, Spawn.carSpeedMultiplyer);
		Assert.Equal(1f, Spawn.trainSpeedMultiplyer);
		Run("wait 0.2");
		Assert.Equal(1.1f, Spawn.carSpeedMultiplyer, 4);
		Assert.Equal(1.2f, Spawn.trainSpeedMultiplyer, 4);
		Run("wait 15");
		Assert.Equal(1.21f, Spawn.carSpeedMultiplyer, 4);
		Assert.Equal(1.44f, Spawn.trainSpeedMultiplyer, 4);

		Run("active train true", "wait 0.02", "send train SetCarMultiplyer", "send train SetTrainMultiplyer");
		Assert.Equal(Spawn.carSpeedMultiplyer, Script<SpeedControll>("train").carSpeedMultiplyer);
		Assert.Equal(Spawn.trainSpeedMultiplyer, Script<SpeedControll>("train").trainSpeedMultiplyer);
	}

	[Fact]
	public void AboveAScoreOf450TheLoopsTake25SecondsAt3PercentUpToTheLimit()
	{
		// 400 cars plus 51 trams gives 451, above 450, so the given 10 percent is not used: the
		// first step comes after 25 s and gives 1.03.
		Run("var MenuCamera AmountCars 400", "var MenuCamera AmountTrams 51",
			"send SpawnManager SetPercentage 10", "send SpawnManager SetTimeLoop 1",
			"send SpawnManager SetTrainPercentage 10", "send SpawnManager SetTrainTimeLoop 1", "wait 24.9");
		Assert.Equal(1f, Spawn.carSpeedMultiplyer);
		Assert.Equal(1f, Spawn.trainSpeedMultiplyer);
		Run("wait 0.2");
		Assert.Equal(1.03f, Spawn.carSpeedMultiplyer, 4);
		Assert.Equal(1.03f, Spawn.trainSpeedMultiplyer, 4);

		// 50 s covers two 25 s periods, yet only one step is expected, 3.99 × 1.03, after which
		// the value is held.
		Spawn.carSpeedMultiplyer = 3.99f;
		Run("wait 50");
		Assert.Equal(3.99f * 1.03f, Spawn.carSpeedMultiplyer, 4);
	}
}
