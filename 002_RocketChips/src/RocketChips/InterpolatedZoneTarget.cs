using UnityEngine;

namespace RocketChips
{
	/// <summary>
	/// A target blending from where it stands to the followed ZoneTarget over a transition, then following it.
	/// </summary>
	public abstract class InterpolatedZoneTarget : MonoBehaviour
	{
		/// <summary>
		/// The duration of a transition (in second).
		/// </summary>
		public float transitionDuration = 1f;

		/// <summary>
		/// The followed target, null when following none.
		/// </summary>
		private ZoneTarget followedTarget;

		/// <summary>
		/// Whether the transition to the followed target is running.
		/// </summary>
		private bool isInTransition;

		/// <summary>
		/// The time elapsed in the transition.
		/// </summary>
		private float transitionTimer;

		/// <summary>
		/// The position at the beginning of the transition.
		/// </summary>
		private Vector3 beginTransitionPosition;

		/// <summary>
		/// Starts the transition from the current position to the target; null stops following and clears.
		/// </summary>
		public void Follow(ZoneTarget zoneTarget)
		{
			followedTarget = zoneTarget;
			isInTransition = zoneTarget != null;
			if (zoneTarget == null) {
				OnClear();
				return;
			}
			transitionTimer = 0f;
			beginTransitionPosition = transform.position;
			OnStartTransition(zoneTarget);
		}

		/// <summary>
		/// Moves the target and the beginning of its transition by the movement.
		/// </summary>
		public void Replace(Vector2 movement)
		{
			transform.position += movement;
			beginTransitionPosition += movement;
		}

		void Update()
		{
			if (followedTarget == null) {
				return;
			}
			if (isInTransition) {
				transitionTimer = Mathf.Min(transitionTimer + Time.deltaTime, transitionDuration);
				float transitionPercent = transitionTimer / transitionDuration;
				transform.position = Vector3.Lerp(beginTransitionPosition, followedTarget.transform.position, transitionPercent);
				OnUpdateTransition(transitionPercent);
				if (transitionPercent >= 1f) {
					isInTransition = false;
					OnStopTransition();
				}
			} else {
				transform.position = followedTarget.transform.position;
				OnUpdateFollowing(followedTarget);
			}
		}

		protected virtual void OnClear()
		{
		}

		protected virtual void OnStartTransition(ZoneTarget zoneTarget)
		{
		}

		protected virtual void OnStopTransition()
		{
		}

		protected virtual void OnUpdateTransition(float transitionPercent)
		{
		}

		protected virtual void OnUpdateFollowing(ZoneTarget zoneTarget)
		{
		}
	}
}
