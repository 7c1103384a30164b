using System;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Gives to the rocket the ability to make a horizontal boost
/// </summary>
[AddComponentMenu("RocketChipsPrototype/Item/BoostItem")]
public class BoostItem : Item
{
	/// <summary>
	/// Given the rocket physics
	/// </summary>
	/// <param name="a_rRocket">The rocket that just picked up the item</param>
	public override void OnPickedUp(Rocket a_rRocket)
	{
		// Restarts the full boostDuration even if the rocket is already boosted, because
		// Rocket.GiveBoost resets its timer.
		GiveBoost(a_rRocket);
	}

	/// <summary>
	/// Gives the boost to the rocket.
	/// </summary>
	/// <param name="a_rRocket">The rocket.</param>
	void GiveBoost(Rocket a_rRocket)
	{
		a_rRocket.GiveBoost();
	}
}
