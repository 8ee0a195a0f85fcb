/*
 * Declares evaluation of points and normals by UV parameter, normals at a 3D point, and the
 * reverse mapping from a point to UV, optionally given a hint.
 */
namespace OBBEBEX.One.Geometry.Shapes.Surfaces.Implementors
{
    public interface ISurfaceImplementor
    {
        Vector3D EvaluateNormalAtPoint(Point3D pos);
        Vector3D EvaluateNormal(ParamUV paramUv);
        ParamUV GetParameterFromPoint(Point3D pos);
        ParamUV GetParameterFromPoint(Point3D pos, ParamUV hint);

        Point3D Evaluate(ParamUV paramUv);
    }
}
