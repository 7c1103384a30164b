/*
 * Moves the camera along X only, keeping it a set offset ahead of a target once Follow is called.
 * Until then LateUpdate leaves the camera alone. After each call, the gap between camera and
 * target eases from its value at call time to the offset over the given duration, then stays
 * fixed. Y and Z are never changed.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class FollowingCamera : MonoBehaviour
{
	public GameObject targetObject;

	public float targetOffset;

	private float m_fFollowInterpolationTimer;

	private float m_fFollowInterpolationDuration = 1.0f;

	private bool m_bIsFollowing;

	private float m_fInitialXDistance;

	// Use this for initialization
	void Start()
	{
	}

	void LateUpdate()
	{
		if (m_bIsFollowing) {
			Vector3 newPos = transform.position;
			if (m_fFollowInterpolationTimer < m_fFollowInterpolationDuration) {
				m_fFollowInterpolationTimer = Mathf.Min(m_fFollowInterpolationTimer + Time.deltaTime, m_fFollowInterpolationDuration);
				// The gap eases from the recorded initial distance toward -targetOffset. With a
				// distance of 5, an offset of 2 and half the time elapsed, Lerp gives 1.5, so the
				// camera sits at targetX - 1.5.
				newPos.x = targetObject.transform.position.x - Mathf.Lerp(m_fInitialXDistance, -targetOffset, m_fFollowInterpolationTimer / m_fFollowInterpolationDuration);
			} else {
				// A duration of 0 skips the interpolation and comes straight here, so the timer is
				// never divided by zero.
				newPos.x = targetObject.transform.position.x + targetOffset;
			}
			transform.position = newPos;
		}
	}

	public void Follow(float a_fInterpolationDuration)
	{
		m_bIsFollowing = true;
		m_fFollowInterpolationDuration = a_fInterpolationDuration;
		m_fFollowInterpolationTimer = 0f;
		// Measured at call time so the move starts from where the camera stands, without a jump.
		m_fInitialXDistance = targetObject.transform.position.x - this.transform.position.x;
	}
}
