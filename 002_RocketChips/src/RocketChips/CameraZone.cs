using UnityEngine;

namespace RocketChips
{
	/// <summary>
	/// Scales the orthographic size of its camera from the size it had at Awake.
	/// </summary>
	[AddComponentMenu("RocketChips/CameraZone")]
	[ExecuteInEditMode]
	[RequireComponent(typeof(Camera))]
	public class CameraZone : MonoBehaviour
	{
		/// <summary>
		/// The orthographic size of the camera at Awake.
		/// </summary>
		private float initialSize;

		/// <summary>
		/// The scale applied to the initial size.
		/// </summary>
		private float controlledSizeScale = 1f;

		/// <summary>
		/// The scale applied to the camera's size at Awake.
		/// </summary>
		public float ControlledSizeScale
		{
			get { return controlledSizeScale; }
			set
			{
				controlledSizeScale = value;
				GetComponent<Camera>().orthographicSize = initialSize * value;
			}
		}

		void Awake()
		{
			initialSize = GetComponent<Camera>().orthographicSize;
		}
	}
}
