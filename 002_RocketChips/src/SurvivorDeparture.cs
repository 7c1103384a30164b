using UnityEngine;

/// <summary>
/// A survivor leaving the rocket, who can be killed once
/// </summary>
[AddComponentMenu("RocketChipsPrototype/Survivor/SurvivorDeparture")]
public class SurvivorDeparture : MonoBehaviour
{
	/// <summary>
	/// Is the survivor dead
	/// </summary>
	private bool m_bIsDead;

	/// <summary>
	/// Kills the survivor once: its child rigidbodies are released to gravity.
	/// </summary>
	public void GiveDeath()
	{
		if (!m_bIsDead) {
			m_bIsDead = true;

			foreach (Rigidbody loRigidbody in GetComponentsInChildren<Rigidbody>()) {
				if (loRigidbody.collider != null) {
					loRigidbody.collider.isTrigger = false;
				}

				loRigidbody.isKinematic = false;
				loRigidbody.useGravity = true;
			}
		}
	}
}
