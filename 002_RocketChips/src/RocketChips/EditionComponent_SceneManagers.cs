using UnityEngine;

namespace RocketChips
{
	/// <summary>
	/// Gives access to the edition managers of the scene, in edit mode too.
	/// </summary>
	[AddComponentMenu("RocketChips/EditionComponent_SceneManagers")]
	[ExecuteInEditMode]
	public class EditionComponent_SceneManagers : MonoBehaviour
	{
		/// <summary>
		/// The instance, set in Awake.
		/// </summary>
		private static EditionComponent_SceneManagers instance;

		/// <summary>
		/// The instance, set in Awake.
		/// </summary>
		public static EditionComponent_SceneManagers Instance { get { return instance; } }

		/// <summary>
		/// The edition rocket target manager.
		/// </summary>
		public EditionComponent_RocketTargetManager editionRocketTargetManager;

		/// <summary>
		/// The edition viewpoint target manager.
		/// </summary>
		public EditionComponent_ViewpointTargetManager editionViewpointTargetManager;

		void Awake()
		{
			instance = this;
		}
	}
}
