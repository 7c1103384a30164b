using UnityEngine;

/// <summary>
/// Just sends a trigger to the attached rigidbody.
/// This is a dirty work-around : triggers do not send their enter event to its parent rigidbodies
/// so we have to catch the event and send it to the parent.
/// </summary>
[AddComponentMenu("RocketChipsPrototype/Helper/CallOnTriggerEnterOnAttachedRigidbody")]
public class CallOnTriggerEnterOnAttachedRigidbody : MonoBehaviour
{
	/// <summary>
	/// OnTriggerEnter is called when a Collider enters the trigger.
	/// </summary>
	void OnTriggerEnter(Collider a_rCollider)
	{
		// The rigidbody is found through this object's own collider. The other collider is
		// forwarded, as in a normal OnTriggerEnter.
		Rigidbody loRigidBody = collider.attachedRigidbody;
		if (loRigidBody != null) {
			// SendMessage by default requires a receiver on the rigidbody's object.
			loRigidBody.SendMessage("OnTriggerEnter", a_rCollider);
		}
	}
}
