/*
 * On collision, tells the first SurvivorDeparture found on the hit object or its children that it
 * dies.
 */
using UnityEngine;

public class GiveDeathToSurvivor : MonoBehaviour
{
	public void OnCollisionEnter(Collision a_rCollisionInfo)
	{
		SurvivorDeparture loSurvivorDeparture = a_rCollisionInfo.gameObject.GetComponentInChildren<SurvivorDeparture>();
		if (loSurvivorDeparture != null) {
			loSurvivorDeparture.GiveDeath();
		}
	}
}
