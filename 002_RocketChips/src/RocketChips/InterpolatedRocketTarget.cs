/*
 * Rocket variant of InterpolatedZoneTarget that adds no behavior, only its own menu entry.
 */
using UnityEngine;

namespace RocketChips
{
	[AddComponentMenu("RocketChips/InterpolatedRocketTarget")]
	public class InterpolatedRocketTarget : InterpolatedZoneTarget
	{
	}
}
