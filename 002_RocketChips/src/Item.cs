using System;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// A way for the rocket to interact with elements of its environment.
/// To implement by sub classes
/// </summary>
[AddComponentMenu("RocketChipsPrototype/Item/Item")]
public abstract class Item : MonoBehaviour
{
	/// <summary>
	/// Do what the item does with the rocket
	/// </summary>
	/// <param name="a_rRocket">The rocket that just picked up the item</param>
	public virtual void OnPickedUp(Rocket a_rRocket)
	{
	}
}
