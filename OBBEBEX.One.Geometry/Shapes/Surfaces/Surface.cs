/*
 * Wraps a surface implementor and forwards every query to it: normals by point or by UV parameter,
 * point-to-parameter lookup with or without a hint, and evaluation at a parameter.
 */
using OBBEBEX.One.Geometry.Shapes.Surfaces.Implementors;

namespace OBBEBEX.One.Geometry.Shapes.Surfaces
{
    public class Surface
    {
        private ISurfaceImplementor implementor;

        public Surface(ISurfaceImplementor implementor)
        {
            this.implementor = implementor;
        }

        public ISurfaceImplementor Implementor
        {
            get
            {
                return this.implementor;
            }
        }

        /// <summary>
        /// Takes a position in space rather than a parameter, and forwards it unchanged with no
        /// conversion to ParamUV here.
        /// </summary>
        public Vector3D EvaluateNormalAtPoint(Point3D pos)
        {
            return this.Implementor.EvaluateNormalAtPoint(pos);
        }

        public Vector3D EvaluateNormal(ParamUV param)
        {
            return this.Implementor.EvaluateNormal(param);
        }

        public ParamUV GetParameterFromPoint(Point3D pos)
        {
            return this.Implementor.GetParameterFromPoint(pos);
        }

        public ParamUV GetParameterFromPoint(Point3D pos, ParamUV hint)
        {
            // Same lookup as the overload above, except that the hint is handed to the implementor
            // together with the point.
            return this.Implementor.GetParameterFromPoint(pos, hint);
        }

        public Point3D Evaluate(ParamUV param)
        {
            return this.Implementor.Evaluate(param);
        }
    }
}
