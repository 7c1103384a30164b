using UnityEngine;

public class GiveDeath : MonoBehaviour
{
	private bool m_bHasGivenDeath;

	void OnTriggerEnter(Collider a_rCollisionInfo)
	{
		if (!m_bHasGivenDeath) {
			Rocket loRocket = a_rCollisionInfo.transform.parent.GetComponent<Rocket>();
			if (loRocket != null) {
				loRocket.GiveDeath();
				// Stays false when the rocket was boosted or not yet flying, so a later contact
				// can still kill it.
				m_bHasGivenDeath = loRocket.IsRocketHit;
				loRocket.StartDeath();
			}
		}
	}
}
