/*
 * Declares five snap types, and None comes first so it is the default.
 */
using UnityEngine;

namespace selsavio {
    public enum gkESnapType
    {
        None,
        ClampByMinBounds,
        ClampByMaxBounds,
        SnapRangeMax,
        SnapRangeMin,
    }

}
