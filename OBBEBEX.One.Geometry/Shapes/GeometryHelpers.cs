/*
 * Declares shared geometry types: an interface exposing two native pointers, and enums choosing
 * the point parameterization, the variable-degree spline kind and the continuity order.
 */
namespace OBBEBEX.One.Geometry.Shapes
{
    using System;

    public interface ISmartNativePointer
    {
        IntPtr NativePointer { get; }
        IntPtr CounterPointer { get; }
    }

    public enum ParameterizationType
    {
        ChordLength,
        Centripetal,
        Equidistant,
        XParameterization,
        YParameterization,
        ZParameterization
    }

    public enum VariableDegreeSplineType
    {
        C2Cubic,
        C2ShapePreserving,
        G2CubicShapePreserving,
        C1ShapePreserving,
        C1Cubic,
        C1CubicShapePreserving
    }

    public enum RepresentationContinuityOrder
    {
        /// <summary>
        /// As the first member, C1Continuity has value 0 and is the default that
        /// NurbsCurveFactory's shape-preserving methods forward.
        /// </summary>
        C1Continuity,
        C0Continuity
    }
}
