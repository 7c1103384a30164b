/*
 * Animates a door by scaling its local Y between zero and its starting height. An interpolation
 * value of 0 means closed and 1 means open. OpenDoor and CloseDoor only set a direction, and
 * Update advances the value each frame at a rate of 1 over the matching duration until it reaches
 * an end, then returns to Idle. Callers poll IsDoorClosed to learn when closing has finished.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

[AddComponentMenu("RocketChipsPrototype/Rocket/RocketDoor")]
public class RocketDoor : MonoBehaviour
{
	public float doorClosingAnimationDuration=1.0f;
	public float doorOpeningAnimationDuration=0.5f;
	public bool startWithDoorOpen = true;

	/// <summary>
	/// Captured in Start; its Y is the height of the fully open door, and X and Z are kept
	/// throughout.
	/// </summary>
	private Vector3 m_f3InitialDoorScale = Vector3.one;

	private float m_fDoorAnimationInterpolation;

	private EDoorAnimationState m_eDoorAnimationState = EDoorAnimationState.Idle;
	
	public Transform survivorEntranceTransform;

	public enum EDoorAnimationState
	{
		Idle,
		Opening,
		Closing,
	}

	#region MonoBehaviour implementation
	void Start()
	{
		m_f3InitialDoorScale = transform.localScale;
		
		if (!startWithDoorOpen) {
			transform.localScale = new Vector3(m_f3InitialDoorScale.x, 0, m_f3InitialDoorScale.z);
			m_fDoorAnimationInterpolation = 0;
		} else {
			m_fDoorAnimationInterpolation = 1;
		}
	}

	void Update()
	{
		Vector3 loScale = m_f3InitialDoorScale;
		switch (m_eDoorAnimationState) {
		case EDoorAnimationState.Opening:
			// With a duration of 0.5 and frames of 0.1 s, each frame adds 0.2, so the door opens
			// in five frames. The clamp makes exactly 1 reachable for the check below, and a
			// duration of 0 opens it in one frame.
			m_fDoorAnimationInterpolation = Mathf.Min(m_fDoorAnimationInterpolation + Time.deltaTime/doorOpeningAnimationDuration, 1.0f);
			if (m_fDoorAnimationInterpolation == 1.0f) {
				m_eDoorAnimationState = EDoorAnimationState.Idle;
			}
			break;
		
		case EDoorAnimationState.Closing:
			// Clamping at 0 lets the value land exactly on 0, which IsDoorClosed needs to report
			// true.
			m_fDoorAnimationInterpolation = Mathf.Max(0.0f, m_fDoorAnimationInterpolation - Time.deltaTime/doorClosingAnimationDuration);
			if (m_fDoorAnimationInterpolation == 0.0f) {
				m_eDoorAnimationState = EDoorAnimationState.Idle;
			}
			break;
		
		case EDoorAnimationState.Idle:
		default:
			// Idle returns before rewriting the scale, so the closed pose set in Start stays
			// untouched.
			return;
		}
		loScale.y = Mathf.Lerp(0, m_f3InitialDoorScale.y, m_fDoorAnimationInterpolation);
		transform.localScale = loScale;
	}
	#endregion

	/// <summary>
	/// Opens the door.
	/// </summary>
	public void OpenDoor()
	{
		// Reversing mid-close continues from the current interpolation instead of restarting from
		// fully closed.
		if (this.m_eDoorAnimationState != EDoorAnimationState.Opening) {
			this.m_eDoorAnimationState = EDoorAnimationState.Opening;
		}
	}

	/// <summary>
	/// Closes the door.
	/// </summary>
	public void CloseDoor()
	{
		if (this.m_eDoorAnimationState != EDoorAnimationState.Closing) {
			this.m_eDoorAnimationState = EDoorAnimationState.Closing;
		}
	}

	/// <summary>
	/// Tells whether or not the door is fully closed
	/// </summary>
	public bool IsDoorClosed { get { return (m_fDoorAnimationInterpolation == 0); } }
	public EDoorAnimationState DoorAnimationState { get { return m_eDoorAnimationState; } }
}
