using System;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// An item that can be picked up by the rocket's magnet
/// </summary>
[AddComponentMenu("RocketChipsPrototype/Item/MagneticItem")]
public class MagneticItem : MonoBehaviour
{
	/// <summary>
	/// The duration of the animation of the item when the rocket enters in trigger
	/// </summary>
	public float magnetismDuration = 0.25f;

	/// <summary>
	/// The max distance between the item and the rocket to definitly picking up the item
	/// </summary>
	public float pickingRadius = 0.1f;

	/// <summary>
	/// The rocket that picked the item up
	/// </summary>
	private Rocket m_rRocketThatPickedItem;

	/// <summary>
	/// The state of the magnetic item.
	/// </summary>
	private EState m_eState;

	/// <summary>
	/// The velocity used for attracting the item according to the rocket
	/// </summary>
	private Vector3 m_f3AttractionVelocity;

	/// <summary>
	/// The item that is attached to the GameObject
	/// </summary>
	private Item m_rItem;

	/// <summary>
	/// The remaing time of attraction before picking
	/// </summary>
	private float m_fAttractionTimeRemaining;

	/// <summary>
	/// The state of the magnetic item.
	/// </summary>
	public enum EState
	{
		/// <summary>
		/// Nothing particular happens with the item
		/// </summary>
		Idle,
		/// <summary>
		/// The item is attracted by the rocket
		/// </summary>
		Attraction,
		/// <summary>
		/// The item gets picked up
		/// </summary>
		Picking,
	}

	#region MonoBehaviour implementation
	void Awake()
	{
		// An Item must sit on the same GameObject, because StartPicking calls it without a null
		// check.
		m_rItem = GetComponent<Item>();
	}

	void Update()
	{
		if (m_eState == EState.Attraction) {
			if (UpdateAttraction()) {
				StartPicking();
			}
		}
	}

	void OnTriggerEnter(Collider a_rCollider)
	{
		// Only an Idle item reacts, so further triggers during attraction neither restart it nor
		// switch rockets.
		if (m_eState == EState.Idle) {
			Rigidbody loRigidbody = a_rCollider.attachedRigidbody;
			// The Rocket is expected on the parent of the collider's rigidbody, so both links are
			// checked first.
			if (loRigidbody != null && loRigidbody.transform.parent != null) {
				Rocket loRocket = loRigidbody.transform.parent.GetComponent<Rocket>();
				if (loRocket != null) {
					StartAttraction(loRocket);
				}
			}
		}
	}
	#endregion
	/// <summary>
	/// Starts the magnetism of the item to the specified rocket.
	/// </summary>
	/// <param name="a_rRocket">The rocket.</param>
	private void StartAttraction(Rocket a_rRocket)
	{
		m_eState = EState.Attraction;
		m_rRocketThatPickedItem = a_rRocket;
		// The SmoothDamp smooth time starts at magnetismDuration and shrinks every frame,
		// tightening the pull over time.
		m_fAttractionTimeRemaining = magnetismDuration;
	}

	/// <summary>
	/// Updates the item's attraction to the rocket.
	/// </summary>
	/// <returns><c>true</c>, when the item must be picked up <c>else</c>.</returns>
	private bool UpdateAttraction()
	{
		Vector3 loPosition = transform.position;
		Vector3 loRocketPosition = m_rRocketThatPickedItem.transform.position;
		// Z is flattened to the item's own, so only x and y distances count toward the picking
		// radius.
		loRocketPosition.z = loPosition.z;
		loPosition = Vector3.SmoothDamp(loPosition, loRocketPosition, ref m_f3AttractionVelocity, m_fAttractionTimeRemaining);
		m_fAttractionTimeRemaining -= Time.deltaTime;
		transform.position = loPosition;

		// Compared squared to avoid a square root. A radius of 0.1 compares against 0.01.
		if ((loPosition - loRocketPosition).sqrMagnitude < pickingRadius * pickingRadius) {
			return true;
		}

		return false;
	}

	/// <summary>
	/// Starts the item picking.
	/// </summary>
	private void StartPicking()
	{
		// Picking is set before OnPickedUp, so Update no longer attracts the item. The effect is
		// applied once, then the object is destroyed.
		m_eState = EState.Picking;
		m_rItem.OnPickedUp(m_rRocketThatPickedItem);
		StopPicking();
	}

	/// <summary>
	/// Stops the item picking.
	/// </summary>
	private void StopPicking()
	{
		Destroy(gameObject);
	}
}
