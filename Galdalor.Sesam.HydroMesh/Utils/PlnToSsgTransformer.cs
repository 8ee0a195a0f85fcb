/*
 * Converts points between the PLN and SSG coordinate systems using matrices built once from a set
 * of transformation parameters. Every factory overload ends in the constructor, which builds the
 * forward matrix and derives the reverse one from it. The two conversion methods then only
 * multiply a point by the matrix for the requested direction. Parameters can't be changed after
 * construction, so different parameters need a new transformer.
 */
using System;
using Galdalor.Sesam.HydroMesh.Geometries;
using Galdalor.Sesam.HydroMesh.Models;

namespace Galdalor.Sesam.HydroMesh.Utils
{
    /// <summary>
    /// Performs trasformation of coordinate systems which is needed in SESAM
    /// </summary>
    public sealed class PlnToSsgTransformer
    {
        /// <summary>
        /// Built once in the constructor and used by FromPlnToSsg.
        /// </summary>
        private readonly Matrix3D plnToSsgMatrix;
        private readonly Matrix3D ssgToPlnMatrix;

        public PlnToSsgTransformer(TransformationParameters parameters)
        {
            Parameters = parameters;
            plnToSsgMatrix = CreatePlnToSsgTransformationMatrix(parameters);
            // The reverse matrix starts as the forward matrix and is then inverted in place.
            ssgToPlnMatrix = plnToSsgMatrix;
            ssgToPlnMatrix.Invert();
        }
        /// <summary>
        /// Passes the DefaultValues settings on in the same order as the seven-value overload
        /// expects.
        /// </summary>
        public static PlnToSsgTransformer CreateTransformer(DefaultValues defaultValues)
        {
            return CreateTransformer(
                defaultValues.RotateFirst,
                defaultValues.Dx, defaultValues.Dy, defaultValues.Dz,
                defaultValues.Heel, defaultValues.Trim, defaultValues.Rotz
                );
        }

        /// <summary>
        /// Wraps the seven values in a TransformationParameters and delegates to the overload
        /// taking it.
        /// </summary>
        public static PlnToSsgTransformer CreateTransformer(bool rotateFirst,
                                                            double dx, double dy, double dz,
                                                            double heel, double trim, double rotz)
        {
            return CreateTransformer(
                    new TransformationParameters(rotateFirst, dx, dy, dz, heel, trim, rotz)
                );
        }

        public static PlnToSsgTransformer CreateTransformer(TransformationParameters transformationParameters)
        {
            return new PlnToSsgTransformer(transformationParameters);
        }

        /// <summary>
        /// Retrieves or modifies transformation parameters
        /// </summary>
        public TransformationParameters Parameters { get; private set; }

        public Point3D FromPlnToSsg(Point3D point)
        {
            return point * plnToSsgMatrix;
        }

        public Point3D FromSsgToPln(Point3D point)
        {
            return point * ssgToPlnMatrix;
        }

        static private Matrix3D CreatePlnToSsgTransformationMatrix(TransformationParameters parameters)
        {
            // Starting from identity, each call below adds one step, so the call order decides how
            // the steps combine.
            Matrix3D transformationMatrix = Matrix3D.Identity;

            // Rotation and translation generally don't commute, so this flag changes the result
            // whenever both a shift and a rotation are nonzero.
            if (parameters.RotationFirst)
            {
                // In both branches the rotations run about X, then Y, then Z.
                transformationMatrix.Rotate(new Quaternion(new Vector3D(1, 0, 0), parameters.RotationX));
                transformationMatrix.Rotate(new Quaternion(new Vector3D(0, 1, 0), parameters.RotationY));
                transformationMatrix.Rotate(new Quaternion(new Vector3D(0, 0, 1), parameters.RotationZ));
                transformationMatrix.Translate(new Vector3D(-parameters.DeltaX, -parameters.DeltaY, -parameters.DeltaZ));
            }
            else
            {
                // The deltas are negated, so a point at (DeltaX, DeltaY, DeltaZ) moves to the
                // origin here, and the following rotations leave it there.
                transformationMatrix.Translate(new Vector3D(-parameters.DeltaX, -parameters.DeltaY, -parameters.DeltaZ));
                transformationMatrix.Rotate(new Quaternion(new Vector3D(1, 0, 0), parameters.RotationX));
                transformationMatrix.Rotate(new Quaternion(new Vector3D(0, 1, 0), parameters.RotationY));
                transformationMatrix.Rotate(new Quaternion(new Vector3D(0, 0, 1), parameters.RotationZ));
            }

            return transformationMatrix;
        }
    }
}
