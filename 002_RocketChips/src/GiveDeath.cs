/*
 * Trigger that kills a rocket whose child collider enters it, latching once the rocket has taken
 * the hit.
 */
using UnityEngine;

public class GiveDeath : MonoBehaviour
{
	private bool m_bHasGivenDeath;

	void OnTriggerEnter(Collider a_rCollider)
	{
		if (!m_bHasGivenDeath) {
			Transform loParent = a_rCollider.transform.parent;
			Rocket loRocket = loParent != null ? loParent.GetComponent<Rocket>() : null;
			if (loRocket != null) {
				loRocket.GiveDeath();
				// Latches only if the rocket accepted the hit; a boosted or not yet launched
				// rocket leaves the trigger armed.
				m_bHasGivenDeath = loRocket.IsRocketHit;
				loRocket.StartDeath();
			}
		}
	}
}
