// Plays a rocket run. Each line of standard input is the player: "push N" or "wait N" plays N
// frames of 0.02 s with the Push button held or released, then the state of the run is printed.
using System;
using System.Globalization;
using RocketChips;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		RocketScene loScene = RocketScene.Build();
		int loFrames = 0;
		string loLine;
		while ((loLine = Console.ReadLine()) != null) {
			string[] loWords = loLine.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
			int loCount;
			if (loWords.Length != 2 || (loWords[0] != "push" && loWords[0] != "wait") || !int.TryParse(loWords[1], out loCount) || loCount < 0) {
				Console.WriteLine("cannot read \"" + loLine + "\": expected push N or wait N");
				continue;
			}
			loScene.Play(loCount, loWords[0] == "push");
			loFrames += loCount;
			Print(loScene, loFrames);
		}
	}

	private static void Print(RocketScene a_rScene, int a_iFrames)
	{
		Rocket loRocket = a_rScene.rocket;
		int loGaugesLit = loRocket.fuelGauges.FindAll(a_rGauge => a_rGauge.IsTurnOn).Count;
		InterpolatedViewpointTarget loViewpoint = a_rScene.sceneManagers.viewpointTargetManager.InterpolatedViewpointTarget;
		Console.WriteLine(string.Format(CultureInfo.InvariantCulture,
			"frame {0}: position ({1:F2}, {2:F2}) vertical velocity {3:F2}, engine started {4}, door closed {5}, taken off {6}, fuel {7:F2}, gauges lit {8}, boosted {9}, hit {10}, viewpoint ({11:F2}, {12:F2}) size scale {13:F2}",
			a_iFrames, loRocket.transform.position.x, loRocket.transform.position.y, loRocket.verticalVelocity,
			YesNo(loRocket.HasEngineStarted), YesNo(a_rScene.door.IsDoorClosed), YesNo(loRocket.HasTakenOff), loRocket.fuelTankLevel, loGaugesLit,
			YesNo(loRocket.IsRocketBoosted), YesNo(loRocket.IsRocketHit), loViewpoint.transform.position.x, loViewpoint.transform.position.y, loViewpoint.SizeScale));
	}

	private static string YesNo(bool a_bValue)
	{
		return a_bValue ? "yes" : "no";
	}
}
