using UnityEngine;

namespace RocketChips
{
	/// <summary>
	/// Manager on rocket target EditionComponents <see cref="EditionComponent_ZoneTargetManager"/>.
	/// </summary>
	[AddComponentMenu("RocketChips/EditionComponent_RocketTargetManager")]
	public class EditionComponent_RocketTargetManager : EditionComponent_ZoneTargetManager
	{
	}
}
