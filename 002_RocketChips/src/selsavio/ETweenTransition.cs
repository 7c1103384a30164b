/*
 * Declares four tween transitions, numbered 0 to 3 in the listed order.
 */
using UnityEngine;

namespace selsavio {
    public enum ETweenTransition {
        MoveBy,
        MoveTo,
        ScaleBy,
        ScaleTo,
    }
}
