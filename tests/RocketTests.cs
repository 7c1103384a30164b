/*
 * Drives the rocket example end to end through RocketScene, whose Play(frames, pushed) advances
 * fixed 0.02-second frames with the push input held or released. Tests start either from a freshly
 * built scene on the pad or from Flying, which kicks the engine awake and waits out the take-off.
 * They then check the rocket's velocity, position, fuel level and lights against values traced
 * from gravity 9.8, thrust 11 and the rocket's own fields. Pickups and the obstacle are moved
 * beside the body so the next frame's contacts reach them, or their trigger events are sent
 * directly through StandInHost.
 */
using RocketChips;
using UnityEngine;
using Xunit;

public class RocketTests
{
	/// <summary>
	/// Each kick is one pushed frame followed by one released frame, so every kick counts as a
	/// separate push.
	/// </summary>
	private static void Kick(RocketScene a_rScene, int a_iKicks)
	{
		for (int loKick = 0; loKick < a_iKicks; loKick++) {
			a_rScene.Play(1, true);
			a_rScene.Play(1, false);
		}
	}

	/// <summary>
	/// The example's scene, its rocket flown off the pad.
	/// </summary>
	private static RocketScene Flying()
	{
		RocketScene loScene = RocketScene.Build();
		// Four kicks start the engine, and 160 more frames carry the rocket through the take-off
		// animations into flight.
		Kick(loScene, 4);
		loScene.Play(160, false);
		Assert.True(loScene.rocket.HasTakenOff);
		return loScene;
	}

	private static int GaugesLit(Rocket a_rRocket)
	{
		return a_rRocket.fuelGauges.FindAll(a_rGauge => a_rGauge.IsTurnOn).Count;
	}

	[Fact]
	public void KicksStartTheEngineThenTheDoorClosesAndTheCrosserRetracts()
	{
		RocketScene loScene = RocketScene.Build();
		// Three kicks are not enough. The fourth starts the engine, which at once sets the door
		// closing and the crosser retracting.
		Kick(loScene, 3);
		Assert.False(loScene.rocket.HasEngineStarted);
		Kick(loScene, 1);
		Assert.True(loScene.rocket.HasEngineStarted);
		Assert.Equal(RocketDoor.EDoorAnimationState.Closing, loScene.door.DoorAnimationState);
		Assert.True(loScene.launchCrosser.IsRetracting);
		loScene.Play(50, false);
		Assert.True(loScene.door.IsDoorClosed);
		Assert.True(loScene.launchCrosser.transform.localPosition.x < 0);
	}

	[Fact]
	public void HeldPushCountsOnceAndEnergyDissipates()
	{
		RocketScene loScene = RocketScene.Build();
		// Twenty held frames count as a single push. The 300 idle frames that follow let that push
		// fade, so three later kicks still fall short of the four needed.
		loScene.Play(20, true);
		loScene.Play(1, false);
		Assert.False(loScene.rocket.HasEngineStarted);
		loScene.Play(300, false);
		Kick(loScene, 3);
		Assert.False(loScene.rocket.HasEngineStarted);
	}

	[Fact]
	public void TakeOffAnimationsDriveTheClimbUntilFlight()
	{
		RocketScene loScene = RocketScene.Build();
		Kick(loScene, 4);
		// 52 frames after the engine starts, both the rocket's and the camera's take-off
		// animations are playing. 50 frames later the climb has reached a vertical velocity of 1.5
		// without taking off, and 52 more bring take-off.
		loScene.Play(52, false);
		Assert.True(loScene.rocket.takeOffAnimation.isPlaying);
		Assert.True(loScene.mainCamera.animation.isPlaying);
		loScene.Play(50, false);
		Assert.Equal(1.5f, loScene.rocket.verticalVelocity, 3);
		Assert.False(loScene.rocket.HasTakenOff);
		loScene.Play(52, false);
		Assert.True(loScene.rocket.HasTakenOff);
	}

	[Fact]
	public void FlightPushesAgainstGravityMovesRightBumpsDownAndTilts()
	{
		RocketScene loScene = Flying();
		Rocket loRocket = loScene.rocket;
		float loVelocity = loRocket.verticalVelocity;
		float loX = loRocket.transform.position.x;
		loScene.Play(10, true);
		// Pushing adds thrust 11 against gravity 9.8. Ten frames of 0.02 s therefore raise the
		// velocity by 0.2 × 1.2 = 0.24, while x advances 0.2, one unit per second. The rocket's
		// right axis tilts the same way it moves vertically.
		Assert.Equal(loVelocity + 10 * 0.02f * (11f - 9.8f), loRocket.verticalVelocity, 3);
		Assert.Equal(loX + 10 * 0.02f, loRocket.transform.position.x, 3);
		Assert.True((loRocket.transform.rotation * Vector3.right).y * loRocket.verticalVelocity > 0);

		// On a handheld device a single touch counts as pushing, even with the push argument
		// false.
		StandInHost.deviceType = DeviceType.Handheld;
		StandInHost.touchCount = 1;
		loVelocity = loRocket.verticalVelocity;
		loScene.Play(10, false);
		Assert.Equal(loVelocity + 10 * 0.02f * (11f - 9.8f), loRocket.verticalVelocity, 3);

		// At y 20 the rocket is above the view, and one frame replaces its vertical velocity with
		// viewportBumpVelocity.
		loRocket.transform.position = new Vector3(loRocket.transform.position.x, 20, 0);
		loScene.Play(1, false);
		Assert.Equal(loRocket.viewportBumpVelocity, loRocket.verticalVelocity);
	}

	[Fact]
	public void FuelIsConsumedAndShownByTheGauges()
	{
		RocketScene loScene = Flying();
		Rocket loRocket = loScene.rocket;
		float loLevel = loRocket.fuelTankLevel;
		loScene.Play(50, false);
		// Fifty frames burn 50 × 0.02 × fuelConsumption. The level left lights two gauges: the
		// second at full intensity and the third dark.
		Assert.Equal(loLevel - 50 * 0.02f * loRocket.fuelConsumption, loRocket.fuelTankLevel, 3);
		Assert.Equal(2, GaugesLit(loRocket));
		Assert.Equal(1f, loRocket.fuelGauges[1].light.intensity);
		Assert.Equal(0f, loRocket.fuelGauges[2].light.intensity);

		// At level 20 the second gauge dims to between 0.5 and 0.9 after one frame and is dark
		// five frames later.
		loRocket.fuelTankLevel = 20;
		loScene.Play(1, false);
		Assert.InRange(loRocket.fuelGauges[1].light.intensity, 0.5f, 0.9f);
		loScene.Play(5, false);
		Assert.Equal(0f, loRocket.fuelGauges[1].light.intensity);
	}

	[Fact]
	public void ReserveBlinksThenEveryLightGoesOffAndPushFails()
	{
		RocketScene loScene = Flying();
		Rocket loRocket = loScene.rocket;
		loRocket.fuelTankLevel = 0.01f;
		bool loSeenOn = false;
		bool loSeenOff = false;
		// With 0.01 left no gauge is lit, and over 30 pushed frames the reserve gauge both turns
		// on and off, its intensity matching its on state in every frame.
		for (int loFrame = 0; loFrame < 30; loFrame++) {
			loScene.Play(1, true);
			Assert.Equal(0, GaugesLit(loRocket));
			RocketLight loReserve = loRocket.fuelReserveGauge;
			Assert.Equal(loReserve.IsTurnOn ? 1f : 0f, loReserve.light.intensity);
			loSeenOn |= loReserve.IsTurnOn;
			loSeenOff |= !loReserve.IsTurnOn;
		}
		Assert.True(loSeenOn && loSeenOff);
		// The reserve outlasts 560 more frames but not 580. Ten frames after it runs out, every
		// light is dark.
		loScene.Play(560, true);
		Assert.False(loRocket.IsRunningOutOfFuel);
		loScene.Play(20, true);
		Assert.True(loRocket.IsRunningOutOfFuel);
		loScene.Play(10, true);
		Assert.Equal(0, GaugesLit(loRocket));
		Assert.False(loRocket.rocketLights[0].IsTurnOn);
		Assert.Equal(0f, loRocket.rocketLights[0].light.intensity);
		Assert.Equal(0f, loRocket.fuelReserveGauge.light.intensity);

		float loVelocity = loRocket.verticalVelocity;
		// With no fuel a push gives no thrust, so one frame only subtracts 0.02 × 9.8.
		loScene.Play(1, true);
		Assert.Equal(loVelocity - 0.02f * 9.8f, loRocket.verticalVelocity, 3);
	}

	/// <summary>
	/// Places an object beside the rocket's body, where the next frame's contacts reach it.
	/// </summary>
	private static void BesideBody(RocketScene a_rScene, Component a_rObject)
	{
		// The object goes 0.3 units to the right of the body.
		a_rObject.transform.position = a_rScene.body.transform.position + new Vector3(0.3f, 0, 0);
	}

	[Fact]
	public void FuelPickupIsDrawnToTheRocketAndRefillsIt()
	{
		RocketScene loScene = Flying();
		float loLevel = loScene.rocket.fuelTankLevel;
		BesideBody(loScene, loScene.fuelItem);
		loScene.Play(1, false);
		// After the first frame the pickup has not arrived yet, so only consumption counts. By the
		// sixteenth frame it has been drawn in and its fuelAmount added, which lights four gauges.
		Assert.Equal(loLevel - 0.02f * loScene.rocket.fuelConsumption, loScene.rocket.fuelTankLevel, 3);
		loScene.Play(15, false);
		Assert.Equal(loLevel - 16 * 0.02f * loScene.rocket.fuelConsumption + loScene.fuelItem.fuelAmount, loScene.rocket.fuelTankLevel, 3);
		Assert.Equal(4, GaugesLit(loScene.rocket));
	}

	[Fact]
	public void RefillIsCappedAndBringsTheLightsBack()
	{
		RocketScene loScene = Flying();
		Rocket loRocket = loScene.rocket;
		loRocket.fuelTankLevel = 0.01f;
		loScene.Play(1, true);
		Assert.True(loRocket.fuelReserveGauge.IsTurnOn);
		// Refuelling turns the reserve gauge's light off one frame later.
		loRocket.GiveFuel(10);
		loScene.Play(1, true);
		Assert.Equal(0f, loRocket.fuelReserveGauge.light.intensity);

		loRocket.fuelTankLevel = 0;
		// After 620 empty frames the lights are out. GiveFuel(500) caps the level at
		// fuelTankCapacity and relights them at once, and the next frame lights all five gauges.
		loScene.Play(620, true);
		Assert.Equal(0f, loRocket.rocketLights[0].light.intensity);
		loRocket.GiveFuel(500);
		Assert.Equal(loRocket.fuelTankCapacity, loRocket.fuelTankLevel);
		Assert.Equal(1f, loRocket.rocketLights[0].light.intensity);
		loScene.Play(1, true);
		Assert.Equal(5, GaugesLit(loRocket));
	}

	[Fact]
	public void BoostPickupSpeedsTheRocketForItsDuration()
	{
		RocketScene loScene = Flying();
		Rocket loRocket = loScene.rocket;
		BesideBody(loScene, loScene.boostItem);
		// After 16 frames the rocket is boosted. For the next 10 frames x moves at
		// horizontalBoostedVelocity, and the boost has ended within 50 more.
		loScene.Play(16, false);
		Assert.True(loRocket.IsRocketBoosted);
		float loX = loRocket.transform.position.x;
		loScene.Play(10, false);
		Assert.Equal(loX + 10 * 0.02f * loRocket.horizontalBoostedVelocity, loRocket.transform.position.x, 3);
		loScene.Play(50, false);
		Assert.False(loRocket.IsRocketBoosted);
	}

	[Fact]
	public void ObstacleKillsTheFlyingRocketOnce()
	{
		RocketScene loScene = Flying();
		Rocket loRocket = loScene.rocket;
		Assert.NotNull(loScene.obstacle.GetComponent<GiveDeath>());
		BesideBody(loScene, loScene.obstacle);
		// A hit turns the body into a dynamic, non-trigger rigidbody under gravity, carrying the
		// rocket's horizontalNormalVelocity and verticalVelocity. It also enables the Explode
		// animation and the particle emitter, and from then on pushes no longer move the rocket's
		// transform.
		loScene.Play(1, false);
		Assert.True(loRocket.IsRocketHit);
		Rigidbody loBody = loScene.body.GetComponent<Rigidbody>();
		Assert.False(loBody.isKinematic || loScene.body.isTrigger);
		Assert.True(loBody.useGravity);
		Assert.Equal(loRocket.horizontalNormalVelocity, loBody.velocity.x);
		Assert.Equal(loRocket.verticalVelocity, loBody.velocity.y);
		Assert.True(loRocket.animation["Explode"].enabled);
		Assert.True(loRocket.GetComponentInChildren<ParticleEmitter>().emit);
		Vector3 loPosition = loRocket.transform.position;
		loScene.Play(5, true);
		Assert.Equal(loPosition, loRocket.transform.position);
	}

	[Fact]
	public void BoostedOrGroundedRocketSurvivesAnObstacle()
	{
		RocketScene loScene = RocketScene.Build();
		// On the pad the obstacle does nothing. A collider with no rocket is then sent in, and the
		// call passes without an exception.
		StandInHost.SendTriggerEnter(loScene.obstacle, loScene.body);
		Assert.False(loScene.rocket.IsRocketHit);
		StandInHost.SendTriggerEnter(loScene.obstacle, new GameObject("Stone").AddComponent<Collider>());
		loScene = Flying();
		// A boost protects the flying rocket. Sixty frames later it has worn off, and the same
		// trigger kills it.
		loScene.rocket.GiveBoost();
		StandInHost.SendTriggerEnter(loScene.obstacle, loScene.body);
		Assert.False(loScene.rocket.IsRocketHit);
		loScene.Play(60, false);
		StandInHost.SendTriggerEnter(loScene.obstacle, loScene.body);
		Assert.True(loScene.rocket.IsRocketHit);
	}

	[Fact]
	public void GiveDeathToSurvivorKillsTheSurvivorHit()
	{
		StandInHost.NewScene(true);
		Collider loSurvivor = new GameObject("Survivor").AddComponent<Collider>();
		loSurvivor.gameObject.AddComponent<SurvivorDeparture>();
		GameObject loLimb = new GameObject("Limb");
		loLimb.transform.parent = loSurvivor.transform;
		Rigidbody loLimbBody = loLimb.AddComponent<Rigidbody>();
		loLimbBody.isKinematic = true;
		loLimb.AddComponent<Collider>().isTrigger = true;
		Collider loHazard = new GameObject("Hazard").AddComponent<Collider>();
		loHazard.gameObject.AddComponent<GiveDeathToSurvivor>();
		// The collision frees the survivor's child bodies: the kinematic trigger limb becomes a
		// dynamic, solid rigidbody under gravity.
		StandInHost.SendCollisionEnter(loHazard, loSurvivor);
		Assert.False(loLimbBody.isKinematic || loLimbBody.collider.isTrigger);
		Assert.True(loLimbBody.useGravity);
	}

	[Fact]
	public void TriggerIsForwardedToItsRigidbody()
	{
		RocketScene loScene = RocketScene.Build();
		GameObject loItem = new GameObject("Item");
		loItem.AddComponent<FuelItem>().fuelAmount = 10;
		loItem.AddComponent<MagneticItem>();
		loItem.AddComponent<Rigidbody>().isKinematic = true;
		GameObject loTrigger = new GameObject("Trigger");
		loTrigger.transform.parent = loItem.transform;
		loTrigger.AddComponent<Collider>().isTrigger = true;
		loTrigger.AddComponent<CallOnTriggerEnterOnAttachedRigidbody>();
		// The child trigger passes its enter on to the item on its rigidbody. The pickup then
		// reaches the rocket within 20 frames, leaving the tank at 50.
		StandInHost.SendTriggerEnter(loTrigger.GetComponent<Collider>(), loScene.body);
		loScene.Play(20, false);
		Assert.Equal(50f, loScene.rocket.fuelTankLevel);
	}
}
