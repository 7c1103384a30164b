using UnityEngine;

namespace RocketChips
{
	/// <summary>
	/// Manager on viewpoint EditionComponents <see cref="EditionComponent_ZoneTargetManager"/>.
	/// </summary>
	[AddComponentMenu("RocketChips/EditionComponent_ViewpointTargetManager")]
	public class EditionComponent_ViewpointTargetManager : EditionComponent_ZoneTargetManager
	{
	}
}
