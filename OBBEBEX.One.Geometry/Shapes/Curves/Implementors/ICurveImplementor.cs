/*
 * Declares what a curve backend must supply: end and mid points, length, parametric range,
 * evaluation by parameter, bounding boxes, and conversions between parameter, point and length
 * fraction.
 */
namespace OBBEBEX.One.Geometry.Shapes.Curves.Implementors
{
    public interface ICurveImplementor
    {
        Point3D StartPoint { get; }
        Point3D MidPoint { get; }
        Point3D EndPoint { get; }

        bool IsLinear { get; }
        double Length { get; }
        Interval ParametricRange { get; }

        /// <summary>
        /// Besides the returned distance, a point and a parameter come back through the ref
        /// arguments, so callers must pass assigned variables.
        /// </summary>
        double Distance(Point3D point, ref Point3D pointOnCurve, ref double paramOnCurve);

        Point3D Evaluate(double param);
        Vector3D EvaluateTangent(double param);

        Rect3D GetBounding();
        OrientedRect3D GetBounding(CoordinateSystem lsys);

        double GetParameterAtPoint(Point3D point);
        double GetParameterAtLengthFraction(double lengthFraction);
        double GetLengthFractionAtParameter(double param);
    }
}
