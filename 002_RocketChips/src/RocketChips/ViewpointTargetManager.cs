using UnityEngine;

namespace RocketChips
{
	/// <summary>
	/// Manager on viewpoints <see cref="RocketChips.ZoneTargetManager"/>.
	/// </summary>
	[AddComponentMenu("RocketChips/ViewpointTargetManager")]
	public class ViewpointTargetManager : ZoneTargetManager
	{
		/// <summary>
		/// The interpolated viewpoint target.
		/// </summary>
		public InterpolatedViewpointTarget InterpolatedViewpointTarget { get { return InterpolatedTarget as InterpolatedViewpointTarget; } }
	}
}
