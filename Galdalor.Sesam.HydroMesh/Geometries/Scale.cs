/*
 * Holds three scaling values, defaulting to 0, 1 and 0, which the patch edge interfaces expose.
 */
namespace Galdalor.Sesam.HydroMesh.Geometries
{
    public class Scale
    {
        public double XMID;
        public double ALWL;
        public double PTY1;

        public Scale(double xmid = 0.0, double alwl = 1.0, double pty1 = 0.0)
        {
            XMID = xmid;
            ALWL = alwl;
            PTY1 = pty1;
        }
    }
}
