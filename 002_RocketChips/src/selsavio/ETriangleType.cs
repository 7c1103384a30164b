/*
 * Declares two triangle kinds, and Isoceles is the default value 0.
 */
using UnityEngine;

namespace selsavio {
    public enum ETriangleType {
        Isoceles,
        Equilateral,
    }
}
