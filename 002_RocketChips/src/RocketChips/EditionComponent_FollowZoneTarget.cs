using UnityEngine;

namespace RocketChips
{
	/// <summary>
	/// An EditionComponent moving a transform, in edit mode, to the target selected in its edition manager.
	/// </summary>
	public abstract class EditionComponent_FollowZoneTarget : MonoBehaviour
	{
		/// <summary>
		/// The transform moved to the selected target in the editor.
		/// </summary>
		public Transform transformToMoveInEditor;

		/// <summary>
		/// The edition zone target manager, null when there is none.
		/// </summary>
		protected abstract EditionComponent_ZoneTargetManager EditionZoneTargetManager { get; }

		void Update()
		{
			if (!Application.isPlaying && EditionZoneTargetManager != null && EditionZoneTargetManager.SelectedTarget != null) {
				UpdateFollow(EditionZoneTargetManager.SelectedTarget);
			}
		}

		/// <summary>
		/// Places transformToMoveInEditor at the target's position and rotation.
		/// </summary>
		/// <param name="followedTarget">The target</param>
		protected virtual void UpdateFollow(EditionComponent_ZoneTarget followedTarget)
		{
			transformToMoveInEditor.position = followedTarget.transform.position;
			transformToMoveInEditor.rotation = followedTarget.transform.rotation;
		}
	}
}
