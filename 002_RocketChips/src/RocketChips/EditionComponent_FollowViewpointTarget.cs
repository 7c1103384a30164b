using UnityEngine;

namespace RocketChips
{
	/// <summary>
	/// An EditionComponent for folowing a viewpoint target
	/// </summary>
	[AddComponentMenu("RocketChips/EditionComponent_FollowViewpointTarget")]
	[ExecuteInEditMode]
	public class EditionComponent_FollowViewpointTarget : EditionComponent_FollowZoneTarget
	{
		/// <summary>
		/// The camera zone whose size scale is controlled by the followed viewpoint.
		/// </summary>
		public CameraZone cameraZone;

		/// <summary>
		/// The edition viewpoint target manager
		/// </summary>
		protected override EditionComponent_ZoneTargetManager EditionZoneTargetManager
		{
			get
			{
				// Returns null rather than throwing while no scene managers instance exists,
				// because this also runs in edit mode.
				if (EditionComponent_SceneManagers.Instance == null) {
					return null;
				}
				return EditionComponent_SceneManagers.Instance.editionViewpointTargetManager;
			}
		}

		/// <summary>
		/// Updates the follow and applies the size scale of the followed viewpoint to the camera zone.
		/// </summary>
		/// <param name="followedTarget">The target</param>
		protected override void UpdateFollow(EditionComponent_ZoneTarget followedTarget)
		{
			base.UpdateFollow(followedTarget);
			if (cameraZone != null) {
				// The followed target must be an EditionComponent_ViewpointTarget whose zoneTarget
				// is a ViewpointTarget, or a cast yields null here.
				cameraZone.ControlledSizeScale = ((followedTarget as EditionComponent_ViewpointTarget).zoneTarget as ViewpointTarget).sizeScale;
			}
		}
	}
}
