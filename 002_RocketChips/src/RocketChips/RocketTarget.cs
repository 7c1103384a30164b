using UnityEngine;

namespace RocketChips
{
	/// <summary>
	/// SceneManagers.Instance must exist whenever ZoneTargetManager is read.
	/// </summary>
	[AddComponentMenu("RocketChips/RocketTarget")]
	public class RocketTarget : ZoneTarget
	{
		/// <summary>
		/// The rocket target manager.
		/// </summary>
		protected override ZoneTargetManager ZoneTargetManager { get { return SceneManagers.Instance.rocketTargetManager; } }
	}
}
