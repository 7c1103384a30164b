using UnityEngine;

namespace RocketChips
{
	/// <summary>
	/// An EditionComponent for a zone target, selected in its edition manager while the editor draws it selected.
	/// </summary>
	public abstract class EditionComponent_ZoneTarget : MonoBehaviour
	{
		/// <summary>
		/// The zone target edited.
		/// </summary>
		public ZoneTarget zoneTarget;

		/// <summary>
		/// The edition zone target manager, null when there is none.
		/// </summary>
		protected abstract EditionComponent_ZoneTargetManager EditionZoneTargetManager { get; }

		void OnDrawGizmosSelected()
		{
			if (EditionZoneTargetManager != null) {
				EditionZoneTargetManager.SelectTarget(this);
			}
		}
	}
}
