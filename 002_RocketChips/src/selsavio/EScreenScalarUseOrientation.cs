/*
 * Declares two orientation choices, with Height as 0 and Width as 1.
 */
using UnityEngine;

namespace selsavio {
	public enum EScreenScalarUseOrientation {
		Height,
		Width,
	}
}
