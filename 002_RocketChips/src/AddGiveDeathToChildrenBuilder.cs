/*
 * On Awake, attaches a GiveDeath component to each active object in this hierarchy, itself
 * included, that holds a MeshCollider.
 */
using UnityEngine;

public class AddGiveDeathToChildrenBuilder : MonoBehaviour
{
	void Awake()
	{
		MeshCollider[] loColliders = GetComponentsInChildren<MeshCollider>();
		foreach (MeshCollider loCollider in loColliders) {
			loCollider.gameObject.AddComponent<GiveDeath>();
		}
	}
}
