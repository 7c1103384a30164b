/*
 * Once Retract is called, slides the object left in local space at a fixed speed for a limited
 * time, then stops.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

public class LaunchCrosserRetractation : MonoBehaviour
{
	public float speed = 1.0f;
	public float duration = 3.0f;

	private float m_fRetractTimer;

	private bool m_bIsRetracting;

	/// <summary>
	/// False once the timer reaches duration; with a duration of 3 it moves for about three
	/// seconds, and a later Retract cannot restart it because the timer is never reset.
	/// </summary>
	public bool IsRetracting { get { return m_bIsRetracting && m_fRetractTimer < duration; } }

	#region MonoBehaviour implementation
	void Start()
	{
	}

	void Update()
	{
		if (IsRetracting) {
			Vector3 loPosition = transform.localPosition;
			loPosition += Vector3.left * speed * Time.deltaTime;
			transform.localPosition = loPosition;
			m_fRetractTimer += Time.deltaTime;
		}
	}
	#endregion

	public void Retract()
	{
		if (!IsRetracting) {
			m_bIsRetracting = true;
		}
	}
}
