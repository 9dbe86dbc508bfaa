/*
 * Checks the scripts of the four road lights and two train lights. Green and red swap the lamp
 * colors on the light's box and, for road lights, on the crossroad pole. The FSM gets its answer
 * event after the light's delay, and the sensor collider can be turned off and on.
 */
using UnityEngine;
using Xunit;

public class TrafficLightTests : GameTest
{
	/// <summary>
	/// The dim color of an unlit lamp; lamps 0 and 2 of the box swap between this and white.
	/// </summary>
	static readonly Color Dark = new Color(0.09803922f, 0.09803922f, 0.09803922f, 1f);

	// Job 1: each light's script, its box (and the crossroad's pole), its FSM's answer after the delay, its sensor.
	[Theory]
	[InlineData("lightUp", "BoxUp", "traffic_lights_euUP", 0.75f, "sensorUp")]
	[InlineData("lightDown", "BoxDown", "traffic_lights_euDOWN", 0.75f, "sensorDown")]
	[InlineData("lightLeft", "BoxLeft", "traffic_lights_euLeft", 0.75f, "sensorLeft")]
	[InlineData("lightRight", "BoxRight", "traffic_lights_euRight", 0.75f, "sensorRight")]
	[InlineData("lightTrainUp", "BoxTrainUp", null, 0.25f, "sensorTrainUp")]
	[InlineData("lightTrainDown", "BoxTrainDown", null, 0.25f, "sensorTrainDown")]
	public void SwitchesTheBoxAndAnswersTheFsm(string light, string box, string pole, float delay, string sensor)
	{
		Material[] lamps = Get(box + "/Mesh").renderer.materials;
		Assert.Equal(Color.white, lamps[0].color);
		Assert.Equal(Dark, lamps[2].color);

		Run("send " + light + " SwitchLightToG true");
		Assert.Equal(Color.white, lamps[2].color);
		Assert.Equal(Dark, lamps[0].color);
		if (pole != null) Assert.Equal(Color.white, Get(pole + "/Mesh 1").renderer.materials[4].color);
		// Running to 0.04 s short of the delay and then 0.06 s more brackets the moment the answer
		// is sent: 0.75 s for road lights, 0.25 s for train lights.
		Engine.Run(delay - 0.04f);
		Assert.Empty(Fsm(light).Fsm.events);
		Run("wait 0.06");
		Assert.Equal(new[] { "backFromGreenToListener" }, Fsm(light).Fsm.events);

		Run("send " + light + " SwitchLightToR false", "wait " + delay);
		Assert.Equal(Color.white, lamps[0].color);
		Assert.Equal(Dark, lamps[2].color);
		if (pole != null) Assert.Equal(Dark, Get(pole + "/Mesh 1").renderer.materials[4].color);
		// The red answer is the second event, after the green one.
		Assert.Equal("backFromRedToListener", Fsm(light).Fsm.events[1]);

		Run("send " + light + " DisableCollider");
		Assert.False(Get(sensor).collider.enabled);
		Run("send " + light + " EnableCollider");
		Assert.True(Get(sensor).collider.enabled);
	}
}
