/*
 * Holds a U,V parameter pair on a surface; the setters are private, so the values are fixed at
 * construction.
 */
namespace OBBEBEX.One.Geometry.Shapes.Surfaces
{
    public struct ParamUV
    {
        public ParamUV(double u, double v)
        {
            this.U = u;
            this.V = v;
        }

        public double U { get; private set; }
        public double V { get; private set; }
    }
}
