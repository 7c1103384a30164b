using UnityEngine;

namespace RocketChips
{
	/// <summary>
	/// A manager of <c>RocketChips.ZoneTarget</c>, making its interpolated target follow the selected one.
	/// </summary>
	[AddComponentMenu("RocketChips/TargetManager")]
	public abstract class ZoneTargetManager : MonoBehaviour
	{
		/// <summary>
		/// The gameObject containing an InterpolatedZoneTarget that will be instantiated on Awake().
		/// </summary>
		public InterpolatedZoneTarget interpolatedTargetPrefab;

		/// <summary>
		/// The selected ZoneTarget.
		/// </summary>
		private ZoneTarget selectedTarget;

		/// <summary>
		/// The interpolated target.
		/// </summary>
		private InterpolatedZoneTarget interpolatedTarget;

		/// <summary>
		/// The transform of the interpolated target.
		/// </summary>
		public Transform InterpolatedTargetTransform { get { return interpolatedTarget.transform; } }

		/// <summary>
		/// The interpolated target.
		/// </summary>
		public InterpolatedZoneTarget InterpolatedTarget { get { return interpolatedTarget; } }

		/// <summary>
		/// Starts the transition from the current interpolated target to the target.
		/// </summary>
		/// <param name="target">Target.</param>
		public void SelectTarget(ZoneTarget target)
		{
			// The selection is stored first, and the interpolated target is then told to
			// transition toward it.
			selectedTarget = target;
			interpolatedTarget.Follow(selectedTarget);
		}

		/// <summary>
		/// Moves the immediately current target by the movement vector.
		/// </summary>
		public void Replace(Vector2 replaceMovement)
		{
			// This moves only the interpolated target. The selected ZoneTarget stays where it is.
			interpolatedTarget.Replace(replaceMovement);
		}

		/// <summary>
		/// Awake this instance.
		/// </summary>
		void Awake()
		{
			// Built here so it exists before any Start runs. SelectTarget, Replace and both
			// properties dereference it without a null check.
			interpolatedTarget = selsavio.gkPrefabBuilderUtility.BuildPrefab<InterpolatedZoneTarget>(interpolatedTargetPrefab, this);
		}
	}
}
