/*
 * Checks when SubScene loads its named scene additively, depending on its runtime load setting and
 * on play or edit mode. Results are read from StandInHost's lists of loaded levels and logged
 * errors. Load restores the component's private fields while its object is inactive, so Awake sees
 * them as it would after scene loading. The editor event test removes its static handlers
 * afterwards so later tests never receive them.
 */
using System.Collections.Generic;
using SydeLin.AdditiveScenes;
using UnityEngine;
using Xunit;

// The stand-in's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class SubSceneTests
{
	/// <summary>
	/// A SubScene as a scene file holds it: its fields restored before Awake.
	/// </summary>
	private static SubScene Load(SubScene.RuntimeLoadSettings a_eSettings, string a_sSceneName, bool a_bIsPlaying)
	{
		StandInHost.NewScene(a_bIsPlaying);
		GameObject loObject = new GameObject("SubScene");
		loObject.SetActive(false);
		SubScene loSubScene = loObject.AddComponent<SubScene>();
		// Both private fields are restored before activation, so Awake reads the restored values.
		StandInHost.Restore(loSubScene, "_runtimeLoadSettings", a_eSettings);
		StandInHost.Restore(loSubScene, "_loadLevelAdditiveSceneName", a_sSceneName);
		loObject.SetActive(true);
		return loSubScene;
	}

	[Fact]
	public void LoadLevelAdditiveLoadsAtTheEndOfTheFirstFrame()
	{
		Load(SubScene.RuntimeLoadSettings.LoadLevelAdditive, "Forest", true);
		// Activation alone loads nothing; the scene appears once the first frame ends.
		Assert.Empty(StandInHost.levelsLoadedAdditive);
		StandInHost.Step(1);
		Assert.Equal(new[] { "Forest" }, StandInHost.levelsLoadedAdditive);
		Assert.Empty(StandInHost.loggedErrors);
	}

	[Fact]
	public void AsyncWithoutProLicenseLogsAndLoadsSynchronously()
	{
		// Without a Pro license the async request logs one error naming it and falls back to the
		// synchronous load.
		Load(SubScene.RuntimeLoadSettings.LoadLevelAdditiveAsync, "Forest", true);
		StandInHost.Step(1);
		Assert.Equal(new[] { "Forest" }, StandInHost.levelsLoadedAdditive);
		Assert.Empty(StandInHost.levelsLoadedAdditiveAsync);
		Assert.Contains("Unity Pro license", Assert.Single(StandInHost.loggedErrors));
	}

	[Theory]
	[InlineData(SubScene.RuntimeLoadSettings.BakeIntoScene, true)]
	[InlineData(SubScene.RuntimeLoadSettings.DontLoad, true)]
	[InlineData(SubScene.RuntimeLoadSettings.LoadLevelAdditive, false)]
	public void BakedNotLoadedOrEditModeLoadsNothing(SubScene.RuntimeLoadSettings a_eSettings, bool a_bIsPlaying)
	{
		Load(a_eSettings, "Forest", a_bIsPlaying);
		// Two frames give any deferred load time to run, yet none happens for the baked,
		// not-loaded or edit-mode cases.
		StandInHost.Step(2);
		Assert.Empty(StandInHost.levelsLoadedAdditive);
		Assert.Empty(StandInHost.loggedErrors);
	}

	[Fact]
	public void LoadAdditiveWithoutSceneNameLogsAndReturnsFalse()
	{
		SubScene loSubScene = Load(SubScene.RuntimeLoadSettings.DontLoad, null, true);
		// With no scene name the call fails and logs one error about the missing filename.
		Assert.False(loSubScene.LoadAdditive(false));
		Assert.Contains("no scene filename", Assert.Single(StandInHost.loggedErrors));
		Assert.Empty(StandInHost.levelsLoadedAdditive);
	}

	[Fact]
	public void EditorEventsOnConstructionResetAndDestroy()
	{
		List<string> loEvents = new List<string>();
		System.Action<SubScene> loConstructed = a_rSubScene => loEvents.Add("constructor");
		System.Action<SubScene> loReset = a_rSubScene => loEvents.Add("reset");
		System.Action<SubScene> loDestroyed = a_rSubScene => loEvents.Add("destroy");
		SubScene.SubSceneConstructor += loConstructed;
		SubScene.SubSceneReset += loReset;
		SubScene.SubSceneOnDestroy += loDestroyed;
		try {
			StandInHost.NewScene(false);
			SubScene loSubScene = new GameObject("SubScene").AddComponent<SubScene>();
			// In edit mode, adding the component raises the constructor event and then the reset
			// event. Destroy is deferred, so the destroy event only comes after a frame.
			Assert.Equal(new[] { "constructor", "reset" }, loEvents);
			Object.Destroy(loSubScene);
			StandInHost.Step(1);
			Assert.Equal(new[] { "constructor", "reset", "destroy" }, loEvents);
		} finally {
			// The events are static, so the handlers are removed even when an assertion fails.
			SubScene.SubSceneConstructor -= loConstructed;
			SubScene.SubSceneReset -= loReset;
			SubScene.SubSceneOnDestroy -= loDestroyed;
		}
	}
}
