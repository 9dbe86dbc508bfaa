/*
 * Sends single events to button and vehicle objects and checks what each script changes: the
 * feedback mail's text in the log, the weather buttons' colours, a vehicle's kinematic flag and
 * its collider's size and centre.
 */
using UnityEngine;
using Xunit;

public class FeedbackAndButtonTests : GameTest
{
	// Job 17: the feedback mail opens with the device and the OS in its body.
	[Fact]
	public void TheFeedbackMailNamesTheDeviceAndOs()
	{
		Run("send BFeedback ShowEmailComposer");
		Assert.Contains("Mail composer: to office@velnenia.example | TrafficVille 3D Android Feedback", Log);
		// No device model is known here, so the body reads Unknown beside the engine's OS string.
		Assert.Contains("Device: Unknown\niOS Version: " + SystemInfo.operatingSystem, Log);
	}

	// Job 18: the weather buttons, a vehicle's body and its collider sizes.
	[Fact]
	public void TheChosenWeatherButtonTurnsYellow()
	{
		Run("send MenuCamera SetToYellow BSnow");
		Assert.Equal(Color.yellow, Get("BSnow").renderer.material.color);
		// Only one weather button stays yellow; choosing another turns the rest back to white.
		Run("send MenuCamera SetToYellow BRain");
		Assert.Equal(Color.white, Get("BSnow").renderer.material.color);
		Assert.Equal(Color.white, Get("BSun").renderer.material.color);
		Assert.Equal(Color.yellow, Get("BRain").renderer.material.color);
	}

	[Fact]
	public void KinematicIsSwitchedExceptDuringATsunami()
	{
		Drive("VehicleUp2a", 4.8f, 0f, 10f);
		Run("send VehicleUp2a DisableKin");
		Assert.False(Get("VehicleUp2a").rigidbody.isKinematic);
		Run("send VehicleUp2a EnableKin");
		Assert.True(Get("VehicleUp2a").rigidbody.isKinematic);
		// After key t, which the test's name ties to a tsunami, EnableKin no longer makes the body
		// kinematic.
		Run("send VehicleUp2a DisableKin", "key t", "send VehicleUp2a EnableKin");
		Assert.False(Get("VehicleUp2a").rigidbody.isKinematic);
	}

	[Fact]
	public void TheColliderFitsTheBody()
	{
		Drive("VehicleLefta", 60f, 4.7f, 10f);
		BoxCollider box = Get("VehicleLefta").collider as BoxCollider;
		Run("send VehicleLefta ChangeColliderSizeIfHatchback");
		// Sizes are compared as Vector3 strings: a hatchback shortens the box depth from 1.27 to
		// 0.97 and moves its centre 0.12 along z.
		Assert.Equal("(1, 0.4, 0.97)", box.size.ToString());
		Assert.Equal("(0, 0, 0.12)", box.center.ToString());
		Run("send VehicleLefta ChangeColliderSizeIfLeftRightNormal");
		Assert.Equal("(2, 0.4, 2.3)", box.size.ToString());
		Run("send VehicleLefta ResetColliderSizeForLeft");
		// ResetColliderSizeForLeft brings back the 1.27 depth that Scene.Build gives every pooled
		// vehicle.
		Assert.Equal("(1, 0.4, 1.27)", box.size.ToString());
	}
}
