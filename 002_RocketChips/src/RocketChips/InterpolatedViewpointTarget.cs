using UnityEngine;

namespace RocketChips
{
	/// <summary>
	/// An interpolated target which also interpolates the size scale of the followed viewpoints.
	/// </summary>
	[AddComponentMenu("RocketChips/InterpolatedViewpointTarget")]
	public class InterpolatedViewpointTarget : InterpolatedZoneTarget
	{
		/// <summary>
		/// The viewpoint target the transition goes to.
		/// </summary>
		private ViewpointTarget followedViewpointTarget;

		/// <summary>
		/// The size scale at the beginning of the transition.
		/// </summary>
		private float beginTransitionScale;

		/// <summary>
		/// The current size scale.
		/// </summary>
		private float sizeScale = 1f;

		/// <summary>
		/// The current size scale.
		/// </summary>
		public float SizeScale { get { return sizeScale; } }

		protected override void OnClear()
		{
			followedViewpointTarget = null;
			// sizeScale is deliberately not reset, so the last scale persists after a clear.
			beginTransitionScale = 0f;
		}

		protected override void OnStartTransition(ZoneTarget zoneTarget)
		{
			followedViewpointTarget = zoneTarget as ViewpointTarget;
			// The current scale is captured so a transition starting mid-way blends from where the
			// previous one left off.
			beginTransitionScale = sizeScale;
		}

		protected override void OnStopTransition()
		{
		}

		protected override void OnUpdateTransition(float transitionPercent)
		{
			// At 0 this gives the start scale and at 1 the target's scale. For example, going from
			// 1 to 2 at 0.5 gives 1.5.
			sizeScale = Mathf.Lerp(beginTransitionScale, followedViewpointTarget.sizeScale, transitionPercent);
		}

		protected override void OnUpdateFollowing(ZoneTarget zoneTarget)
		{
			// While following, the target's current sizeScale is copied every call, so later
			// changes apply immediately.
			sizeScale = (zoneTarget as ViewpointTarget).sizeScale;
		}
	}
}
