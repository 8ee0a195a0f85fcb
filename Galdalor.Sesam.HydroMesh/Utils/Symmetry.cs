namespace Galdalor.Sesam.HydroMesh.Utils
{
    public enum Symmetry
    {
        None = 0,
        YZSymmetricOnly = 1,
        XZSymmetricOnly = 2,         // even for xz symmetric only case, we need to take the real part y>0 and only handle y>0.
        /// <summary>
        /// Flag values combine, so DoubleSymmetric is 3, meaning both planes are set.
        /// </summary>
        DoubleSymmetric = YZSymmetricOnly + XZSymmetricOnly
    }

    public static class SymmetryExtensions
    {
        public static bool IsXZsymmetric(this Symmetry symmetry)
        {
            return (symmetry & Symmetry.XZSymmetricOnly) != 0;
        }

        public static bool IsYZsymmetric(this Symmetry symmetry)
        {
            return (symmetry & Symmetry.YZSymmetricOnly) != 0;
        }
    }
}
