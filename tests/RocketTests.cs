using RocketChips;
using UnityEngine;
using Xunit;

public class RocketTests
{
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
		Assert.Equal(loVelocity + 10 * 0.02f * (11f - 9.8f), loRocket.verticalVelocity, 3);
		Assert.Equal(loX + 10 * 0.02f, loRocket.transform.position.x, 3);
		Assert.True((loRocket.transform.rotation * Vector3.right).y * loRocket.verticalVelocity > 0);

		StandInHost.deviceType = DeviceType.Handheld;
		StandInHost.touchCount = 1;
		loVelocity = loRocket.verticalVelocity;
		loScene.Play(10, false);
		Assert.Equal(loVelocity + 10 * 0.02f * (11f - 9.8f), loRocket.verticalVelocity, 3);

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
		Assert.Equal(loLevel - 50 * 0.02f * loRocket.fuelConsumption, loRocket.fuelTankLevel, 3);
		Assert.Equal(2, GaugesLit(loRocket));
		Assert.Equal(1f, loRocket.fuelGauges[1].light.intensity);
		Assert.Equal(0f, loRocket.fuelGauges[2].light.intensity);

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
		for (int loFrame = 0; loFrame < 30; loFrame++) {
			loScene.Play(1, true);
			RocketLight loReserve = loRocket.fuelReserveGauge;
			Assert.Equal(loReserve.IsTurnOn ? 1f : 0f, loReserve.light.intensity);
			loSeenOn |= loReserve.IsTurnOn;
			loSeenOff |= !loReserve.IsTurnOn;
		}
		Assert.True(loSeenOn && loSeenOff);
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
		loScene.Play(1, true);
		Assert.Equal(loVelocity - 0.02f * 9.8f, loRocket.verticalVelocity, 3);
	}
}
