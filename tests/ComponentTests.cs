/*
 * Checks single components one at a time. Each test starts a fresh scene with
 * StandInHost.NewScene, builds it from plain GameObjects and advances it with StandInHost.Step,
 * one fixed frame of 0.02 seconds per step, as the worked numbers assume. The camera, door,
 * crosser, gear and animation setup are each judged by what their transform or animation state
 * reads after a known count of frames.
 */
using UnityEngine;
using Xunit;

public class ComponentTests
{
	/// <summary>
	/// Creates a named object at a world position and returns the new component of type T added to
	/// it.
	/// </summary>
	private static T Make<T>(string a_sName, Vector3 a_f3Position) where T : Component
	{
		GameObject loObject = new GameObject(a_sName);
		loObject.transform.position = a_f3Position;
		return loObject.AddComponent<T>();
	}

	[Fact]
	public void FollowingCameraBlendsToItsOffsetThenKeepsIt()
	{
		StandInHost.NewScene(true);
		GameObject loTarget = new GameObject("Target");
		loTarget.transform.position = new Vector3(10, 0, 0);
		FollowingCamera loCamera = Make<FollowingCamera>("Camera", Vector3.zero);
		Assert.NotNull(loCamera.GetComponent<Camera>());
		loCamera.targetObject = loTarget;
		loCamera.targetOffset = 2;
		// The camera blends for one second toward target x 10 plus offset 2, which is 12. After 25
		// frames (0.5 s) it stands halfway, at 6. Once the blend ends it keeps the offset, so one
		// frame after the target jumps to 20 it reads 22.
		loCamera.Follow(1);
		StandInHost.Step(25);
		Assert.Equal(6f, loCamera.transform.position.x, 3);
		StandInHost.Step(25);
		loTarget.transform.position = new Vector3(20, 0, 0);
		StandInHost.Step(1);
		Assert.Equal(22f, loCamera.transform.position.x, 3);
	}

	[Fact]
	public void RocketDoorClosesAndOpensByScalingY()
	{
		StandInHost.NewScene(true);
		RocketDoor loDoor = Make<RocketDoor>("Door", Vector3.zero);
		loDoor.transform.localScale = new Vector3(1, 2, 1);
		// The frame before CloseDoor runs the door once with the y scale of 2 already set.
		StandInHost.Step(1);
		loDoor.CloseDoor();
		// Closing from y 2 reads 1 after 25 frames and 0 after 51, and the door then reports
		// closed. Opening returns it to 2 within 25 frames and back to Idle.
		StandInHost.Step(25);
		Assert.Equal(1f, loDoor.transform.localScale.y, 3);
		StandInHost.Step(26);
		Assert.True(loDoor.IsDoorClosed);
		Assert.Equal(0f, loDoor.transform.localScale.y);
		loDoor.OpenDoor();
		StandInHost.Step(25);
		Assert.Equal(2f, loDoor.transform.localScale.y);
		Assert.Equal(RocketDoor.EDoorAnimationState.Idle, loDoor.DoorAnimationState);
	}

	[Fact]
	public void LaunchCrosserMovesLeftForItsDuration()
	{
		StandInHost.NewScene(true);
		LaunchCrosserRetractation loCrosser = Make<LaunchCrosserRetractation>("Crosser", Vector3.zero);
		loCrosser.Retract();
		// 50 frames move the crosser to x -1. After 250 frames in all it rests near -3, within one
		// decimal, and no longer retracts.
		StandInHost.Step(50);
		Assert.Equal(-1f, loCrosser.transform.localPosition.x, 3);
		StandInHost.Step(200);
		Assert.Equal(-3f, loCrosser.transform.localPosition.x, 1);
		Assert.False(loCrosser.IsRetracting);
	}

	[Fact]
	public void RotateGearTurnsAboutItsLocalZ()
	{
		StandInHost.NewScene(true);
		GameObject loParent = new GameObject("Parent");
		loParent.transform.rotation = Quaternion.Euler(new Vector3(0, 90, 0));
		RotateGear loGear = Make<RotateGear>("Gear", Vector3.zero);
		loGear.transform.parent = loParent.transform;
		loGear.transform.localRotation = Quaternion.identity;
		loGear.angularVelocity = 90;
		// At 90 degrees per second, 50 frames give a quarter turn about the local Z axis,
		// untouched by the parent's 90-degree turn about Y.
		StandInHost.Step(50);
		Assert.InRange(Quaternion.Angle(loGear.transform.localRotation, Quaternion.Euler(new Vector3(0, 0, 90))), 0f, 1f);
	}

	[Fact]
	public void AnimSetupSetsTheSpeedAndPosesTheDefaultClip()
	{
		StandInHost.NewScene(true);
		GameObject loObject = new GameObject("Animated");
		// The object stays inactive until the clip and the AnimSetup fields are set, so AnimSetup
		// only runs once they are in place.
		loObject.SetActive(false);
		Animation loAnimation = loObject.AddComponent<Animation>();
		loAnimation.clip = new AnimationClip { name = "Lift" };
		loAnimation.clip.SetCurve("", typeof(Transform), "localPosition.y", AnimationCurve.Linear(0, 0, 2, 4));
		loAnimation.AddClip(loAnimation.clip, "Lift");
		AnimSetup loSetup = loObject.AddComponent<AnimSetup>();
		loSetup.animStart = 0.25f;
		loSetup.animSpeed = 2;
		loObject.SetActive(true);
		StandInHost.Step(1);
		// The curve rises linearly from 0 to 4 over 2 seconds. An animStart of 0.25 of that clip
		// is 0.5 s, which poses y at 1, and the clip is left stopped.
		Assert.Equal(2f, loAnimation["Lift"].speed);
		Assert.Equal(1f, loObject.transform.localPosition.y, 3);
		Assert.False(loAnimation.isPlaying);
	}
}
