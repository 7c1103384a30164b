using UnityEngine;

namespace RocketChips
{
	/// <summary>
	/// An EditionComponent for folowing a rocket target
	/// </summary>
	[ExecuteInEditMode]
	[AddComponentMenu("RocketChips/EditionComponent_FollowRocketTarget")]
	public class EditionComponent_FollowRocketTarget : EditionComponent_FollowZoneTarget
	{
		/// <summary>
		/// The edition rocket target manager
		/// </summary>
		protected override EditionComponent_ZoneTargetManager EditionZoneTargetManager
		{
			get
			{
				// Returns null instead of throwing when no EditionComponent_SceneManagers instance
				// exists, since this component also runs in edit mode.
				if (EditionComponent_SceneManagers.Instance == null) {
					return null;
				}
				return EditionComponent_SceneManagers.Instance.editionRocketTargetManager;
			}
		}

		/// <summary>
		/// Updates the follow of the EditionComponent_RocketTarget to its associated EditionComponent_ZoneTarget.
		/// </summary>
		/// <param name="followedTarget">The target</param>
		protected override void UpdateFollow(EditionComponent_ZoneTarget followedTarget)
		{
			// Copies only the world position. The moved transform keeps its own rotation and
			// scale.
			transformToMoveInEditor.position = followedTarget.transform.position;
		}
	}
}
