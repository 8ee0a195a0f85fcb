/*
 * Builds NurbsCurve objects by handing each construction to an injected implementor factory and
 * wrapping the implementor it returns in a new NurbsCurve. Arguments that are already curves are
 * unwrapped to their Implementor first, so the backend only ever receives implementor objects,
 * never NurbsCurve wrappers. The class keeps no state beyond that factory reference and does no
 * validation of its own. Every geometric rule, such as valid degrees, knot counts or tolerances,
 * is left to the backend.
 */
namespace OBBEBEX.One.Geometry.Shapes.Curves
{
    using OBBEBEX.One.Geometry.Shapes.Curves.Implementors;
    using System.Collections.Generic;
    using System.Linq;

    public class NurbsCurveFactory
    {
        /// <summary>
        /// The sole collaborator, assigned only in the constructor and used by every creation
        /// method, so all curves from one NurbsCurveFactory come from the same backend.
        /// </summary>
        private INurbsCurveImplementorFactory nurbsCurveImplementorFactory;

        /// <summary>
        /// Stores the given factory without a null check, so a null argument first shows up as a
        /// NullReferenceException on the first creation call.
        /// </summary>
        public NurbsCurveFactory(INurbsCurveImplementorFactory implementorFactory)
        {
            nurbsCurveImplementorFactory = implementorFactory;
        }

        /// <summary>
        /// Control points, knots, weights and degree are forwarded unchanged, and any consistency
        /// between their counts is left to the backend.
        /// </summary>
        public NurbsCurve CreateNurbsCurve(IEnumerable<Point3D> controlPoints, IEnumerable<double> knotVector, IEnumerable<double> weights, int degree)
        {
            return new NurbsCurve(nurbsCurveImplementorFactory.CreateNurbsCurve(controlPoints, knotVector, weights, degree));
        }

        /// <summary>
        /// Unlike CreateBSpline, no knot vector is passed in, and producing it is left to the
        /// backend.
        /// </summary>
        public NurbsCurve CreateBSplineUniformKnotVector(IEnumerable<Point3D> controlPoints, int degree)
        {
            return new NurbsCurve(nurbsCurveImplementorFactory.CreateBSplineUniformKnotVector(controlPoints, degree));
        }

        public NurbsCurve CreateBSpline(IEnumerable<Point3D> controlPoints, IEnumerable<double> knotVector, int degree)
        {
            return new NurbsCurve(nurbsCurveImplementorFactory.CreateBSpline(controlPoints, knotVector, degree));
        }

        public NurbsCurve CreateInterpolatingPolynomial(IEnumerable<Point3D> points, ParameterizationType parameterizationType)
        {
            return new NurbsCurve(nurbsCurveImplementorFactory.CreateInterpolatingPolynomial(points, parameterizationType));
        }

        public NurbsCurve CreateCompositeBezierCurveFromLocalLagrangeInterpolation(int degree, IEnumerable<Point3D> points, ParameterizationType pType)
        {
            return new NurbsCurve(nurbsCurveImplementorFactory.CreateCompositeBezierCurveFromLocalLagrangeInterpolation(degree, points, pType));
        }

        public NurbsCurve CreateBezierCurveFromLagrangeInterpolation(IEnumerable<Point3D> points, ParameterizationType pType)
        {
            return new NurbsCurve(nurbsCurveImplementorFactory.CreateBezierCurveFromLagrangeInterpolation(points, pType));
        }

        public NurbsCurve CreateBezierCurveFromTwoPointsAndNormals(Point3D start, Point3D end, Vector3D startNormal, Vector3D endNormal, ParameterizationType parameterizationType)
        {
            return new NurbsCurve(nurbsCurveImplementorFactory.CreateBezierCurveFromTwoPointsAndNormals(start, end, startNormal, endNormal, parameterizationType));
        }

        public NurbsCurve CreateLineTwoPoints(Point3D start, Point3D end)
        {
            return new NurbsCurve(nurbsCurveImplementorFactory.CreateLineTwoPoints(start, end));
        }

        public NurbsCurve CreatePolylineFromASetOfPoints(IEnumerable<Point3D> polygonChain)
        {
            return new NurbsCurve(nurbsCurveImplementorFactory.CreatePolylineFromASetOfPoints(polygonChain));
        }

        /// <summary>
        /// The curve is unwrapped via Implementor, so a null curve throws NullReferenceException
        /// here before the backend is reached. The same holds for every method taking a NurbsCurve.
        /// </summary>
        public NurbsCurve CreatePolylineForCurveApproximation(NurbsCurve curve, double epsilon)
        {
            return new NurbsCurve(nurbsCurveImplementorFactory.CreatePolylineForCurveApproximation(curve.Implementor, epsilon));
        }

        public NurbsCurve CreateCircleFromCenterAndRadius(Point3D center, Point3D pointOnRadius, Point3D pointOnPlane)
        {
            return new NurbsCurve(nurbsCurveImplementorFactory.CreateCircleFromCenterAndRadius(center, pointOnRadius, pointOnPlane));
        }

        public NurbsCurve CreateCircleFromPlaneAndRadius(Point3D center, Vector3D normal, double radius)
        {
            return new NurbsCurve(nurbsCurveImplementorFactory.CreateCircleFromPlaneAndRadius(center, normal, radius));
        }

        public NurbsCurve CreateCircleFromThreePoints(Point3D p1, Point3D p2, Point3D p3)
        {
            return new NurbsCurve(nurbsCurveImplementorFactory.CreateCircleFromThreePoints(p1, p2, p3));
        }

        public NurbsCurve CreateCircularArcFromThreePoints(Point3D p1, Point3D p2, Point3D p3)
        {
            return new NurbsCurve(nurbsCurveImplementorFactory.CreateCircularArcFromThreePoints(p1, p2, p3));
        }

        /// <summary>
        /// The radius sits between the second and third points in the parameter list, and it is
        /// forwarded in that same position.
        /// </summary>
        public NurbsCurve CreateCircularArcFromThreePointsAndRadius(Point3D P1, Point3D P2, double Radius, Point3D P3)
        {
            return new NurbsCurve(nurbsCurveImplementorFactory.CreateCircularArcFromThreePointsAndRadius(P1, P2, Radius, P3));
        }

        /// <summary>
        /// Both input curves are unwrapped and forwarded together with their picked points and the
        /// radius. The result is one new curve wrapping whatever implementor the backend returns.
        /// </summary>
        public NurbsCurve CreateCircularFillet(NurbsCurve curve1, Point3D pointOnCurve1, NurbsCurve curve2, Point3D pointOnCurve2, double radius)
        {
            return new NurbsCurve(nurbsCurveImplementorFactory.CreateCircularFillet(curve1.Implementor, pointOnCurve1, curve2.Implementor, pointOnCurve2, radius));
        }

        public NurbsCurve CreateEllipseFromCenterAndAxesEnds(Point3D center, Point3D axis1End, Point3D axis2End)
        {
            return new NurbsCurve(nurbsCurveImplementorFactory.CreateEllipseFromCenterAndAxesEnds(center, axis1End, axis2End));
        }

        public NurbsCurve CreateEllipticArcFromCenterAndEndPoints(Point3D center, Point3D endPoint1, Point3D endPoint2, bool shortArc)
        {
            return new NurbsCurve(nurbsCurveImplementorFactory.CreateEllipticArcFromCenterAndEndPoints(center, endPoint1, endPoint2, shortArc));
        }

        public NurbsCurve CreateHermiteSplineForPolygonApproximation(NurbsCurve curve, int degree, Vector3D startTangent, Vector3D endTangent, int segmentCount)
        {
            return new NurbsCurve(nurbsCurveImplementorFactory.CreateHermiteSplineForPolygonApproximation(curve.Implementor, degree, startTangent, endTangent, segmentCount));
        }

        public NurbsCurve CreateCubicSplineForPolygonApproximation(NurbsCurve curve, Vector3D startTangent, Vector3D endTangent, double tolerance)
        {
            return new NurbsCurve(nurbsCurveImplementorFactory.CreateCubicSplineForPolygonApproximation(curve.Implementor, startTangent, endTangent, tolerance));
        }

        /// <summary>
        /// When the caller omits representationContinuityOrder, the default C1Continuity is
        /// forwarded. The periodic variant below uses the same default but takes no end directions.
        /// </summary>
        public NurbsCurve CreateShapePreservingSpline(IEnumerable<Point3D> points, VariableDegreeSplineType variableDegreeSplineType, ParameterizationType parameterizationType, Vector3D startDirection, Vector3D endDirection, RepresentationContinuityOrder representationContinuityOrder = RepresentationContinuityOrder.C1Continuity)
        {
            return new NurbsCurve(nurbsCurveImplementorFactory.CreateShapePreservingSpline(points, variableDegreeSplineType, parameterizationType, startDirection, endDirection, representationContinuityOrder));
        }

        public NurbsCurve CreatePeriodicShapePreservingSpline(IEnumerable<Point3D> points, VariableDegreeSplineType variableDegreeSplineType, ParameterizationType parameterizationType, RepresentationContinuityOrder representationContinuityOrder = RepresentationContinuityOrder.C1Continuity)
        {
            return new NurbsCurve(nurbsCurveImplementorFactory.CreatePeriodicShapePreservingSpline(points, variableDegreeSplineType, parameterizationType, representationContinuityOrder));
        }

        public NurbsCurve Join(IEnumerable<NurbsCurve> curves, bool reparameterizeCurves)
        {
            // ToList enumerates the input once, before the backend call, so the backend never
            // re-runs a lazy source. An empty sequence becomes an empty list, and a null element
            // throws NullReferenceException here.
            var implementors = curves.Select(nurbsCurve => nurbsCurve.Implementor).ToList();
            // reparameterizeCurves is forwarded as given, and the joined result is wrapped in one
            // new NurbsCurve.
            return new NurbsCurve(nurbsCurveImplementorFactory.Join(implementors, reparameterizeCurves));
        }

        public NurbsCurve CreateSubset(NurbsCurve curve, double paramStart, double paramEnd)
        {
            // The parameter bounds go through unchanged, with no check here that paramStart is
            // below paramEnd or that both lie within the curve's ParametricRange.
            return new NurbsCurve(nurbsCurveImplementorFactory.CreateSubset(curve.Implementor, paramStart, paramEnd));
        }
    }
}
