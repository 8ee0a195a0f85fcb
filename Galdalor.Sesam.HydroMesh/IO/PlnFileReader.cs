/*
 * Parses a text section model: a name line, a symmetry flag line, the two perpendicular x
 * positions and the patch count. Each patch then has its name, a line of seven numbers and the
 * section count, and each section has a point count followed by one x y z line per point. Every
 * patch is parsed in full, but only those of the requested tank are kept. ReadSectionModel takes
 * the file, level and load case from the defaults, then moves every point and both perpendiculars
 * into global coordinates through PlnToSsgTransformer. A short file throws EndOfStreamException
 * and a line with the wrong number of values throws FormatException.
 */
using Galdalor.Sesam.HydroMesh.Geometries;
using Galdalor.Sesam.HydroMesh.Models;
using Galdalor.Sesam.HydroMesh.Utils;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Galdalor.Sesam.HydroMesh.IO
{
    /// <summary>
    /// Reads the section model of a .pln file (its lines are described in the README).
    /// </summary>
    public static class PlnFileReader
    {
        /// <summary>
        /// The section model that the defaults name (resolved against the working directory), in
        /// global coordinates: tank 0 is the outer hull at level 0, tank n is cut at Zlevel[n-1].
        /// </summary>
        public static SectionModel ReadSectionModel(IDefaultValues defaults, string workingDirectory, int tank = 0)
        {
            // A missing Zlevel entry gives level 0; with Zlevel = [3.5, 7], tank 2 is cut at 7.
            var zlevel = tank == 0 ? 0 : defaults.Zlevel.ElementAtOrDefault(tank - 1);
            var local = Read(Path.Combine(workingDirectory, defaults.FileName), tank, zlevel);
            var transformer = PlnToSsgTransformer.CreateTransformer(defaults.RotateFirst, defaults.Dx, defaults.Dy, defaults.Dz, defaults.Heel, defaults.Trim, defaults.Rotz);
            // Only the X of each transformed perpendicular is kept.
            var model = new SectionModel(local.Name, local.SymmetrySetting,
                transformer.FromPlnToSsg(new Point3D(local.ApX, 0)).X, transformer.FromPlnToSsg(new Point3D(local.FpX, 0)).X)
            { LoadCaseNumber = defaults.Lcno.ElementAtOrDefault(tank) };
            foreach (var patch in local.Patches)
            {
                patch.Lcno = model.LoadCaseNumber;
                foreach (var section in patch)
                {
                    section.Lcno = model.LoadCaseNumber;
                    // Points are replaced in place through the indexer after Read has set the
                    // section levels, so the level itself is not transformed with them.
                    for (int i = 0; i < section.NumberOfPoints; i++)
                        section[i] = transformer.FromPlnToSsg(section[i]);
                }
                model.AddPatch(patch);
            }
            return model;
        }

        public static SectionModel Read(string fileName, int? tank = null, double zlevel = 0)
        {
            using var reader = new StreamReader(fileName);
            return Read(reader, tank, zlevel);
        }

        /// <summary>
        /// Reads the patches of the given tank (all when null); the sections are cut at zlevel.
        /// </summary>
        public static SectionModel Read(TextReader reader, int? tank = null, double zlevel = 0)
        {
            var name = ReadLine(reader).Trim();
            // Flag 1 gives XZSymmetricOnly; any other value gives Symmetry.None.
            var symmetry = ParserHelper.ParseFlagLine(reader, "symmetry") == 1 ? Symmetry.XZSymmetricOnly : Symmetry.None;
            var perpendiculars = ReadNumbers(reader, 2);
            var model = new SectionModel(name, symmetry, perpendiculars[0], perpendiculars[1]);
            var patchCount = ParserHelper.ParseInt(ReadLine(reader).Trim());
            for (int p = 0; p < patchCount; p++)
            {
                var patchName = ReadLine(reader).Trim();
                // As used below, the seven numbers are the orientation flag, intersection,
                // longitudinal and girth panel counts, the two ratios and the tank number.
                var values = ReadNumbers(reader, 7);
                var orientationFlag = (int)values[0];
                var integers = new[] { values[0], values[1], values[2], values[3], values[6] };
                // The flag, intersection, panel counts and tank must be whole numbers, with the
                // flag in -1..1 and the intersection in 0..2.
                if (integers.Any(x => x != Math.Round(x)) || orientationFlag is < -1 or > 1 || values[1] is < 0 or > 2)
                    throw new FormatException(ParserHelper.Format("invalid patch line of {0}", patchName));
                var sections = new List<ISection>();
                var sectionCount = ParserHelper.ParseInt(ReadLine(reader).Trim());
                for (int s = 0; s < sectionCount; s++)
                {
                    var points = new List<Point3D>();
                    var pointCount = ParserHelper.ParseInt(ReadLine(reader).Trim());
                    for (int i = 0; i < pointCount; i++)
                    {
                        var xyz = ReadNumbers(reader, 3);
                        points.Add(new Point3D(xyz[0], xyz[1], xyz[2]));
                    }
                    // Sections are named after the patch with a 1-based index; the flag is cast
                    // straight to Orientation.
                    var section = new Section(patchName + "_" + (s + 1), WetCondition.None, (Orientation)orientationFlag, points) { Zlevel = zlevel };
                    // Each section takes the one read before it as FwdSection, and SetFwdSection
                    // makes this one that section's AftSection.
                    if (sections.Count > 0) section.SetFwdSection(sections[sections.Count - 1]);
                    sections.Add(section);
                }
                // Skipped patches are still read to the end, so the next patch starts on its own
                // name line.
                if (tank == null || tank == (int)values[6])
                    model.AddPatch(new SectionPatch(patchName, orientationFlag, (int)values[1], (int)values[2], (int)values[3], sections, values[4], values[5]) { Zlevel = zlevel });
            }
            return model;
        }

        internal static double[] ReadNumbers(TextReader reader, int count)
        {
            // Splits on any whitespace with empty entries removed, so extra spaces between or
            // around numbers are allowed.
            var values = ReadLine(reader).Split((char[])null, StringSplitOptions.RemoveEmptyEntries).Select(ParserHelper.ParseDouble).ToArray();
            if (values.Length != count)
                throw new FormatException(ParserHelper.Format("expected {0} numbers, found {1}", count, values.Length));
            return values;
        }

        private static string ReadLine(TextReader reader)
        {
            return reader.ReadLine() ?? throw new EndOfStreamException("unexpected end of the section model");
        }
    }
}
