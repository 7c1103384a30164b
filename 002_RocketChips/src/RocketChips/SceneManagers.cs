using UnityEngine;

namespace RocketChips
{
	/// <summary>
	/// Gives access to the managers of the scene.
	/// </summary>
	[AddComponentMenu("RocketChips/SceneManagers")]
	public class SceneManagers : MonoBehaviour
	{
		/// <summary>
		/// The instance, set in Awake.
		/// </summary>
		private static SceneManagers instance;

		/// <summary>
		/// The instance, set in Awake.
		/// </summary>
		public static SceneManagers Instance { get { return instance; } }

		/// <summary>
		/// The rocket target manager.
		/// </summary>
		public RocketTargetManager rocketTargetManager;

		/// <summary>
		/// The viewpoint target manager.
		/// </summary>
		public ViewpointTargetManager viewpointTargetManager;

		void Awake()
		{
			instance = this;
		}
	}
}
