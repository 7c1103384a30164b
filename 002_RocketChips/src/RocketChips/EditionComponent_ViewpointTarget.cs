using UnityEngine;

namespace RocketChips {
	/// <summary>
	/// An EditionComponent for a viewpoint target
	/// </summary>
	[AddComponentMenu("RocketChips/EditionComponent_ViewpointTarget")]
	[ExecuteInEditMode]
	public class EditionComponent_ViewpointTarget : EditionComponent_ZoneTarget
	{
		/// <summary>
		/// The edition viewpoint target manager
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
				return EditionComponent_SceneManagers.Instance.editionViewpointTargetManager;
			}
		}
	}
}
