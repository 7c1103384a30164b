using UnityEngine;

namespace RocketChips
{
	/// <summary>
	/// A target the viewpoint can interpolate to; never use directly this class, use instead RocketChips.InterpolatedViewpointTarget which manages smooth transition between ViewpointTarget.
	/// </summary>
	[AddComponentMenu("RocketChips/ViewpointTarget")]
	public class ViewpointTarget : ZoneTarget
	{
		/// <summary>
		/// Size scale of the camera when reaching this viewpoint.
		/// </summary>
		public float sizeScale = 1f;

		/// <summary>
		/// The viewpoint target manager.
		/// </summary>
		protected override ZoneTargetManager ZoneTargetManager { get { return SceneManagers.Instance.viewpointTargetManager; } }
	}
}
