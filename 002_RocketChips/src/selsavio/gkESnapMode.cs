/*
 * Declares two snap modes with no explicit values, so BiDirectionnal is 0.
 */
using UnityEngine;

namespace selsavio {
    public enum gkESnapMode
    {
        BiDirectionnal,
        IfAbsInferior
    }
}
