/*
 * Wraps a curve implementor and forwards geometric queries to it, so callers use one class while
 * the real geometry work is done by whichever ICurveImplementor the constructor received. Most
 * members delegate directly. The normalized-parameter conversions are computed here from
 * ParametricRange. The length-fraction, normalized and point-based evaluations first convert their
 * input to a native parameter, then call Evaluate or EvaluateTangent with it.
 */
using OBBEBEX.One.Geometry.Shapes.Curves.Implementors;

namespace OBBEBEX.One.Geometry.Shapes.Curves
{
    /// <summary>
    /// A Curve that delegates to a curve implementor
    /// </summary>
    public class Curve
    {
        /// <summary>
        /// Assigned only by the constructor, and every member dereferences it, either directly or
        /// through ParametricRange.
        /// </summary>
        private ICurveImplementor implementor;

        public Curve(ICurveImplementor implementor)
        {
            this.implementor = implementor;
        }

        public ICurveImplementor Implementor
        {
            get
            {
                return this.implementor;
            }
        }

        public Point3D StartPoint => this.implementor.StartPoint;
        public Point3D MidPoint => this.implementor.MidPoint;
        public Point3D EndPoint => this.implementor.EndPoint;
        public bool IsLinear => this.implementor.IsLinear;
        public double Length => this.implementor.Length;
        public Interval ParametricRange => this.implementor.ParametricRange;

        /// <summary>
        /// The ref arguments are passed straight through, so the implementor can report the nearest
        /// point and its parameter through them alongside the returned distance.
        /// </summary>
        public double Distance(Point3D point, ref Point3D pointOnCurve, ref double paramOnCurve)
        {
            return this.implementor.Distance(point, ref pointOnCurve, ref paramOnCurve);
        }

        public Point3D Evaluate(double param)
        {
            return this.implementor.Evaluate(param);
        }

        /// <summary>
        /// Converts, then evaluates: with a range of [2, 6], 0.5 becomes 2 + 0.5 * 4 = 4, and
        /// Evaluate(4) is returned.
        /// </summary>
        public Point3D EvaluateAtNormalizedParameter(double normalizedParam)
        {
            return this.Evaluate(this.GetParameterAtNormalizedParameter(normalizedParam));
        }

        public Point3D EvaluateAtLengthFraction(double lengthFraction)
        {
            return this.Evaluate(this.GetParameterAtLengthFraction(lengthFraction));
        }

        public Vector3D EvaluateTangent(double param)
        {
            return this.implementor.EvaluateTangent(param);
        }

        public Vector3D EvaluateTangentAtNormalizedParameter(double normalizedParam)
        {
            return this.EvaluateTangent(this.GetParameterAtNormalizedParameter(normalizedParam));
        }

        public Vector3D EvaluateTangentAtLengthFraction(double lengthFraction)
        {
            return this.EvaluateTangent(this.GetParameterAtLengthFraction(lengthFraction));
        }

        public Rect3D GetBounding()
        {
            return this.implementor.GetBounding();
        }

        public OrientedRect3D GetBounding(CoordinateSystem lsys)
        {
            return this.implementor.GetBounding(lsys);
        }

        public double GetParameterAtPoint(Point3D point)
        {
            return this.implementor.GetParameterAtPoint(point);
        }

        public double GetParameterAtLengthFraction(double lengthFraction)
        {
            return this.implementor.GetParameterAtLengthFraction(lengthFraction);
        }

        /// <summary>
        /// This is a linear map within ParametricRange with no clamping, so values outside 0..1
        /// give parameters outside the range. With infinite bounds, as in Interval.Undefined, any
        /// normalized value of zero or more yields NaN.
        /// </summary>
        public double GetParameterAtNormalizedParameter(double normalizedParam)
        {
            return this.ParametricRange.GetGlobal(normalizedParam);
        }

        public double GetLengthFractionAtParameter(double param)
        {
            return this.implementor.GetLengthFractionAtParameter(param);
        }

        /// <summary>
        /// Chains two implementor calls: the point is first turned into a parameter, then that
        /// parameter into a length fraction.
        /// </summary>
        public double GetLengthFractionAtPoint(Point3D point)
        {
            return this.GetLengthFractionAtParameter(this.GetParameterAtPoint(point));
        }

        public double GetNormalizedParameterAtParameter(double param)
        {
            // Inverse of GetParameterAtNormalizedParameter: param 5 in [2, 6] gives (5 - 2) / 4 =
            // 0.75.
            return this.ParametricRange.GetNormalized(param);
        }
    }
}
