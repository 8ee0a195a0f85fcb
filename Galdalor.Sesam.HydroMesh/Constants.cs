/*
 * Holds shared message text, numeric tolerances and default meshing settings used across the
 * mesher.
 */
using Galdalor.Sesam.HydroMesh.Models;

namespace Galdalor.Sesam.HydroMesh
{
    public static class Constants
    {
        public const string ERROR_STREAM_IS_CLOSED = "The underlying stream which FemWriter uses is closed.";
        public const string ERROR_INVALID_MATRIX_MULTIPLICATION = "The number of columns in matrix1 is not same as the number of rows in matrix2";

        public const double MATH_EPSILON = 0.000001;
        /// <summary>
        /// A second, finer tolerance: 1e-9 against the 1e-6 of MATH_EPSILON.
        /// </summary>
        public const double MATH_EPSILON_H = 0.000000001;

        /// <summary>
        /// Static rather than const, so any code can reassign it at run time and every later reader
        /// sees the new value; the same holds for DEFAULT_ASPECT_RATIO.
        /// </summary>
        public static double CURVE_LENGTH_TOLERANCE = 0.0001;

        public const double PATCH_MIN_DIAGONAL = 0.0001;
        public const int DEFAULT_SURFACE_RADIUS = 5;
        public const int MINIMUM_PATCH_ELEMENTS = 5;
        public const int DEFAULT_SURFACE_WIDTH = 10;
        public const int DEFAULT_SURFACE_HEIGHT = 5;
        public const int DEFAULT_SURFACE_DEPTH = 5;
        public const int DEFAULT_SURFACE_MESH_ROWS = 16;
        public const int DEFAULT_SURFACE_MESH_COLUMNS = 16;
        public const double DEFAULT_POISSON_A = 0;
        public const double DEFAULT_POISSON_C = 0;

        public const double DEFAULT_STRETCH_P = 1.0;
        public const double DEFAULT_STRETCH_Q = 1.0;
        public const StretchMethod DEFAULT_STRETCH_METHOD = HydroMesh.Models.StretchMethod.StretchFactor;
        public const double DEFAULT_STRETCH_GROWTHRATIO = 1.0;
        /// <summary>
        /// Name of the defaults file that MeshWorker reads, and rewrites in its regression auto
        /// mode, used as a path relative to the working directory.
        /// </summary>
        public const string DEFAULT_FILE_NAME = "defaults";
        public static double DEFAULT_ASPECT_RATIO = 0.03;
        public const double ELEMENT_TO_LENGTH_ASPECT_RATIO = 0.001;
        public const int NUMBER_OF_POINTS_ON_BOUNDARY = 74;
    }
}
