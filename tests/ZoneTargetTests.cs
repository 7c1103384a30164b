/*
 * Checks how viewpoint and rocket targets are chosen and followed. In play mode, the rocket's body
 * entering a target's zone selects that target. The ViewpointTargetManager's interpolated target
 * then blends over one second of 0.02-second frames, from where it stands to the selected position
 * and size scale, and afterwards follows the target exactly. In edit mode, the edition components
 * move a camera or a marker onto whichever target is selected in the editor. Scenes are built
 * under an inactive root so every field is in place before Awake.
 */
using RocketChips;
using UnityEngine;
using Xunit;

public class ZoneTargetTests
{
	/// <summary>
	/// Creates a named object under a parent at a world position and returns the new component
	/// added to it.
	/// </summary>
	private static T Make<T>(string a_sName, Transform a_rParent, Vector3 a_f3Position) where T : Component
	{
		GameObject loObject = new GameObject(a_sName);
		loObject.transform.parent = a_rParent;
		loObject.transform.position = a_f3Position;
		return loObject.AddComponent<T>();
	}

	[Fact]
	public void RocketEnteringAZoneSelectsItAndTheInterpolatedTargetBlendsThenFollows()
	{
		RocketScene loScene = RocketScene.Build();
		ViewpointTarget loTarget = loScene.viewpointTarget;
		InterpolatedViewpointTarget loInterpolated = loScene.sceneManagers.viewpointTargetManager.InterpolatedViewpointTarget;
		Assert.Equal(loScene.sceneManagers.viewpointTargetManager.transform, loInterpolated.transform.parent);
		// Four units above the body the zone is not entered, so the interpolated target stays at
		// the origin. Placed beside the body the target is selected, but the blend has only begun.
		loTarget.transform.position = loScene.body.transform.position + new Vector3(0.2f, 4, 0);
		loScene.Play(1, false);
		Assert.Equal(Vector3.zero, loInterpolated.transform.position);
		loTarget.transform.position = loScene.body.transform.position + new Vector3(0.2f, 0, 0);
		loScene.Play(1, false);
		Assert.Equal(Vector3.zero, loInterpolated.transform.position);
		loScene.Play(25, false);
		Vector3 loTargetPosition = loTarget.transform.position;
		// After 25 of 50 frames the blend is halfway: x is half the target's and the size scale
		// 1.5, between 1 and 2. After 26 more frames it matches the target exactly.
		Assert.Equal(0.5f * loTargetPosition.x, loInterpolated.transform.position.x, 2);
		Assert.Equal(1.5f, loInterpolated.SizeScale, 2);
		loScene.Play(26, false);
		Assert.Equal(loTargetPosition.x, loInterpolated.transform.position.x, 3);
		Assert.Equal(2f, loInterpolated.SizeScale);
		// Once the blend is done, changes to the target are followed within one frame. Replace
		// then shifts the interpolated target by the given offset at once, from x 5 to 6.
		loTarget.sizeScale = 3;
		loTarget.transform.position = new Vector3(5, 5, 0);
		loScene.Play(1, false);
		Assert.Equal(5f, loInterpolated.transform.position.x);
		Assert.Equal(3f, loInterpolated.SizeScale);
		loScene.sceneManagers.viewpointTargetManager.Replace(new Vector2(1, 0));
		Assert.Equal(6f, loInterpolated.transform.position.x);
	}

	[Fact]
	public void TransitionStartedMidWayBlendsFromWhereItStands()
	{
		StandInHost.NewScene(true);
		GameObject loRoot = new GameObject("Scene");
		loRoot.SetActive(false);
		ViewpointTargetManager loManager = Make<ViewpointTargetManager>("Manager", loRoot.transform, Vector3.zero);
		GameObject loPrefabs = new GameObject("Prefabs");
		loPrefabs.SetActive(false);
		// The prefab sits under an inactive object, so it never becomes active itself.
		loManager.interpolatedTargetPrefab = Make<InterpolatedViewpointTarget>("Interpolated", loPrefabs.transform, Vector3.zero);
		ViewpointTarget loFirst = Make<ViewpointTarget>("First", loRoot.transform, new Vector3(10, 0, 0));
		loFirst.sizeScale = 3;
		ViewpointTarget loSecond = Make<ViewpointTarget>("Second", loRoot.transform, new Vector3(0, 10, 0));
		loRoot.SetActive(true);
		loManager.SelectTarget(loFirst);
		// Halfway from the origin at size 1 toward (10, 0) at size 3 reads x 5 and size 2.
		StandInHost.Step(25);
		Assert.Equal(5f, loManager.InterpolatedTargetTransform.position.x, 3);
		Assert.Equal(2f, loManager.InterpolatedViewpointTarget.SizeScale, 3);
		// The second blend starts from (5, 0) at size 2, so halfway to (0, 10) at size 1 gives
		// (2.5, 5) and 1.5.
		loManager.SelectTarget(loSecond);
		StandInHost.Step(25);
		Assert.Equal(2.5f, loManager.InterpolatedTargetTransform.position.x, 3);
		Assert.Equal(5f, loManager.InterpolatedTargetTransform.position.y, 3);
		Assert.Equal(1.5f, loManager.InterpolatedViewpointTarget.SizeScale, 3);
		// Following nothing stops the blend, so y stays at 5.
		loManager.InterpolatedTarget.Follow(null);
		StandInHost.Step(5);
		Assert.Equal(5f, loManager.InterpolatedTargetTransform.position.y, 3);
	}

	[Fact]
	public void EditionTargetSelectedInTheEditorIsFollowedInEditMode()
	{
		StandInHost.NewScene(false);
		GameObject loRoot = new GameObject("Scene");
		loRoot.SetActive(false);
		EditionComponent_SceneManagers loManagers = Make<EditionComponent_SceneManagers>("EditionManagers", loRoot.transform, Vector3.zero);
		loManagers.editionRocketTargetManager = loManagers.gameObject.AddComponent<EditionComponent_RocketTargetManager>();
		loManagers.editionViewpointTargetManager = loManagers.gameObject.AddComponent<EditionComponent_ViewpointTargetManager>();
		ViewpointTarget loViewpoint = Make<ViewpointTarget>("Viewpoint", loRoot.transform, new Vector3(5, 6, 0));
		loViewpoint.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 30));
		loViewpoint.sizeScale = 3;
		loViewpoint.gameObject.AddComponent<EditionComponent_ViewpointTarget>().zoneTarget = loViewpoint;
		Camera loCamera = Make<Camera>("ZoneCamera", loRoot.transform, Vector3.zero);
		// After the viewpoint with sizeScale 3 is followed, this size of 4 reads 12.
		loCamera.orthographicSize = 4;
		EditionComponent_FollowViewpointTarget loFollowViewpoint = Make<EditionComponent_FollowViewpointTarget>("FollowViewpoint", loRoot.transform, Vector3.zero);
		loFollowViewpoint.transformToMoveInEditor = loCamera.transform;
		loFollowViewpoint.cameraZone = loCamera.gameObject.AddComponent<CameraZone>();
		RocketTarget loRocketTarget = Make<RocketTarget>("RocketTarget", loRoot.transform, new Vector3(-2, 1, 0));
		loRocketTarget.gameObject.AddComponent<EditionComponent_RocketTarget>().zoneTarget = loRocketTarget;
		GameObject loMarker = new GameObject("Marker");
		Make<EditionComponent_FollowRocketTarget>("FollowRocket", loRoot.transform, Vector3.zero).transformToMoveInEditor = loMarker.transform;
		loRoot.SetActive(true);

		// Selecting the viewpoint moves the camera to its position and rotation within two frames,
		// while the marker stays put. Selecting the rocket target then moves only the marker.
		StandInHost.selection = loViewpoint.gameObject;
		StandInHost.Step(2);
		Assert.Equal(new Vector3(5, 6, 0), loCamera.transform.position);
		Assert.InRange(Quaternion.Angle(loCamera.transform.rotation, loViewpoint.transform.rotation), 0f, 0.1f);
		Assert.Equal(12f, loCamera.orthographicSize);
		Assert.Equal(Vector3.zero, loMarker.transform.position);

		StandInHost.selection = loRocketTarget.gameObject;
		StandInHost.Step(2);
		Assert.Equal(new Vector3(-2, 1, 0), loMarker.transform.position);
		Assert.Equal(new Vector3(5, 6, 0), loCamera.transform.position);
	}
}
