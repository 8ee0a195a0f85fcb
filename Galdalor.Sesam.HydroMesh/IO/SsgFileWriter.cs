/*
 * Writes the header, the rotation-first flag, the six transformation values and the symmetry. The
 * model follows in the same line layout that PlnFileReader.Read parses, with the given tank number
 * as every patch's seventh value.
 */
using Galdalor.Sesam.HydroMesh.Models;
using Galdalor.Sesam.HydroMesh.Utils;
using System.IO;
using System.Linq;

namespace Galdalor.Sesam.HydroMesh.IO
{
    /// <summary>
    /// Writes a dry hull file: the TransformationParameters and the Symmetry used, then the
    /// section model in the .pln layout.
    /// </summary>
    internal static class SsgFileWriter
    {
        public static void Write(string fileName, ISectionModel model, int tank, TransformationParameters parameters, Symmetry symmetry)
        {
            using var writer = new StreamWriter(fileName);
            writer.WriteLine(SsgFileReader.Header);
            writer.WriteLine(parameters.RotationFirst ? 1 : 0);
            writer.WriteLine(Numbers(parameters.DeltaX, parameters.DeltaY, parameters.DeltaZ, parameters.RotationX, parameters.RotationY, parameters.RotationZ));
            // The enum is written by its name through ToString.
            writer.WriteLine(symmetry);
            writer.WriteLine(model.Name);
            writer.WriteLine(model.IsSymmetry ? 1 : 0);
            writer.WriteLine(Numbers(model.ApX, model.FpX));
            writer.WriteLine(model.Patches.Count);
            foreach (var patch in model.Patches)
            {
                writer.WriteLine(patch.Name);
                // Resolutions are point counts; subtracting 1 gives back the panel counts the
                // SectionPatch constructor takes, so 11 points are written as 10.
                writer.WriteLine(Numbers(patch.OriginalOrientationFlag, patch.Intersection, patch.LongitudeResolution - 1, patch.GirthResolution - 1,
                    patch.LongitudeRatio, patch.GirthRatio, tank));
                writer.WriteLine(patch.NumberOfSections);
                foreach (var section in patch)
                {
                    writer.WriteLine(section.NumberOfPoints);
                    foreach (var point in section)
                        writer.WriteLine(Numbers(point.X, point.Y, point.Z));
                }
            }
        }

        private static string Numbers(params double[] values)
        {
            // The "R" format gives text that parses back to the same double.
            return string.Join(" ", values.Select(x => ParserHelper.FormatDouble("R", x)));
        }
    }
}
