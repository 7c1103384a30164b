/*
 * Declares six named units for a scalar, numbered zero upward as listed.
 */
using UnityEngine;

namespace selsavio {
	public enum EScreenScalarUnit {
		Pixel,
		ScreenPercent,
		ScreenHeightPercent,
		ScreenWidthPercent,
		ScreenMaxDimensionPercent,
		ScreenMinDimensionPercent,
	}
}
