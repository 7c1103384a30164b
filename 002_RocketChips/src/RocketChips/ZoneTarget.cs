using UnityEngine;

namespace RocketChips
{
	/// <summary>
	/// A target in a zone, selected by its manager when the rocket enters its trigger.
	/// </summary>
	public abstract class ZoneTarget : MonoBehaviour
	{
		/// <summary>
		/// The manager selecting this target.
		/// </summary>
		protected abstract ZoneTargetManager ZoneTargetManager { get; }

		/// <summary>
		/// Selects this target when the collider belongs to the rocket, found as MagneticItem finds it.
		/// </summary>
		void OnTriggerEnter(Collider other)
		{
			Rigidbody rigidbody = other.attachedRigidbody;
			if (rigidbody != null && rigidbody.transform.parent != null && rigidbody.transform.parent.GetComponent<Rocket>() != null) {
				ZoneTargetManager.SelectTarget(this);
			}
		}
	}
}
