using UnityEngine;

namespace RocketChips {
	/// <summary>
	/// An EditionComponent for a rocket target
	/// </summary>
	[AddComponentMenu("RocketChips/EditionComponent_RocketTarget")]
	[ExecuteInEditMode]
	public class EditionComponent_RocketTarget : EditionComponent_ZoneTarget
	{
		/// <summary>
		/// The edition rocket target manager
		/// </summary>
		protected override EditionComponent_ZoneTargetManager EditionZoneTargetManager
		{
			get
			{
				// Without a scene managers instance there is no manager to return, so this yields
				// null.
				if (EditionComponent_SceneManagers.Instance == null) {
					return null;
				}
				return EditionComponent_SceneManagers.Instance.editionRocketTargetManager;
			}
		}
	}
}
