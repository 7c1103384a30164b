using UnityEngine;

namespace selsavio {
	public static class gkPrefabBuilderUtility {
		/// <summary>
		/// Instantiates the prefab under the parent's transform and returns the clone's component.
		/// </summary>
		public static T BuildPrefab<T>(T prefab, Component parent) where T : Component {
			T clone = (T)Object.Instantiate(prefab);
			clone.transform.parent = parent.transform;
			return clone;
		}
	}
}
