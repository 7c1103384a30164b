// Does Unity's part for one SubScene: loads it as a scene file holds it, plays one frame in play
// mode and prints what was loaded. Arguments: a RuntimeLoadSettings name and a scene name, either
// of which may be left out.
using System;
using SydeLin.AdditiveScenes;
using UnityEngine;

public static class Program
{
	public static void Main(string[] a_rArguments)
	{
		SubScene.RuntimeLoadSettings loSettings = SubScene.RuntimeLoadSettings.BakeIntoScene;
		string loSceneName = null;
		foreach (string loArgument in a_rArguments) {
			SubScene.RuntimeLoadSettings loParsed;
			if (Enum.TryParse(loArgument, out loParsed)) {
				loSettings = loParsed;
			} else {
				loSceneName = loArgument;
			}
		}

		StandInHost.NewScene(true);
		GameObject loRoot = new GameObject("SubScene");
		loRoot.SetActive(false);
		SubScene loSubScene = loRoot.AddComponent<SubScene>();
		StandInHost.Restore(loSubScene, "_runtimeLoadSettings", loSettings);
		StandInHost.Restore(loSubScene, "_loadLevelAdditiveSceneName", loSceneName);
		loRoot.SetActive(true);
		StandInHost.Step(1);

		foreach (string loLevel in StandInHost.levelsLoadedAdditive) {
			Console.WriteLine(loLevel + " loaded additively (synchronously)");
		}
		foreach (string loLevel in StandInHost.levelsLoadedAdditiveAsync) {
			Console.WriteLine(loLevel + " loaded additively (asynchronously)");
		}
		foreach (string loError in StandInHost.loggedErrors) {
			Console.WriteLine("error: " + loError);
		}
		if (StandInHost.levelsLoadedAdditive.Count + StandInHost.levelsLoadedAdditiveAsync.Count == 0) {
			Console.WriteLine("nothing loaded");
		}
	}
}
