using System;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Gives to the rocket a quantity of fuel :
/// </summary>
[AddComponentMenu("RocketChipsPrototype/Item/FuelItem")]
public class FuelItem : Item
{
	/// <summary>
	/// The fuel amount to add to the tank
	/// </summary>
	public float fuelAmount = 1;

	/// <summary>
	/// Given the rocket physics
	/// </summary>
	/// <param name="a_rRocket">The rocket that just picked up the item</param>
	public override void OnPickedUp(Rocket a_rRocket)
	{
		GiveFuel(a_rRocket);
	}

	/// <summary>
	/// Gives the fuel to the rocket's tank.
	/// </summary>
	/// <param name="a_rRocket">The rocket.</param>
	void GiveFuel(Rocket a_rRocket)
	{
		// The tank is capped at fuelTankCapacity, so any excess is lost. A refill that leaves fuel
		// in the tank also resets the reserve countdown.
		a_rRocket.GiveFuel(this.fuelAmount);
	}
}
