using UnityEngine;

namespace RocketChips
{
	/// <summary>
	/// A manager of <c>RocketChips.EditionComponent_ZoneTarget</c>, holding the one selected in the editor.
	/// </summary>
	public abstract class EditionComponent_ZoneTargetManager : MonoBehaviour
	{
		/// <summary>
		/// The selected EditionComponent_ZoneTarget.
		/// </summary>
		private EditionComponent_ZoneTarget selectedTarget;

		/// <summary>
		/// The selected EditionComponent_ZoneTarget.
		/// </summary>
		public EditionComponent_ZoneTarget SelectedTarget { get { return selectedTarget; } }

		/// <summary>
		/// Selects the target.
		/// </summary>
		public void SelectTarget(EditionComponent_ZoneTarget target)
		{
			selectedTarget = target;
		}
	}
}
