/*
 * Rocket variant of ZoneTargetManager that adds no behavior, only its own menu entry.
 */
using UnityEngine;

namespace RocketChips
{
	[AddComponentMenu("RocketChips/RocketTargetManager")]
	public class RocketTargetManager : ZoneTargetManager
	{
	}
}
