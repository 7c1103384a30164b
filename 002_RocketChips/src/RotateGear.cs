using System;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Rotates the gear.
/// </summary>
public class RotateGear : MonoBehaviour
{
	/// <summary>
	/// The angular velocity in degree per second
	/// </summary>
	public float angularVelocity = 1;

	/// <summary>
	/// Update is called every fixed framerate frame, if the MonoBehaviour is enabled.
	/// </summary>
	void FixedUpdate()
	{
		// Right-multiplying turns the gear about its own local z axis. For example, 90 deg/s with
		// 0.02 s steps gives 1.8 degrees per step.
		transform.rotation *= Quaternion.Euler(Vector3.forward * angularVelocity * Time.fixedDeltaTime);
	}
}
