using Galdalor.Sesam.HydroMesh.Geometries;
using Galdalor.Sesam.HydroMesh.Models;
using Galdalor.Sesam.HydroMesh.Utils;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Galdalor.Sesam.HydroMesh.IO
{
    /// <summary>
    /// Writes patches as a FEM file: nodes and 4-node shell elements numbered as
    /// ConnectivityMatrixHelper.ConnectMatrix lays them out, mirrored copies included.
    /// </summary>
    public static class FemWriter
    {
        // FEM type number of the 4-node flat shell element (QUAD4).
        const int QuadElementType = 24;

        public static void WriteMeshFile(string fileName, Symmetry symmetry, IList<MeshPatchBase> patches)
        {
            using (var writer = new StreamWriter(fileName))
            {
                WriteCard(writer, "IDENT", 1, SuperElementType(fileName), 3);
                var nodes = new List<Point3D>();
                AddNodes(nodes, patches, 1, 1);
                if (symmetry.IsXZsymmetric())
                    AddNodes(nodes, patches, 1, -1);
                if (symmetry == Symmetry.DoubleSymmetric)
                {
                    AddNodes(nodes, patches, -1, -1);
                    AddNodes(nodes, patches, -1, 1);
                }
                for (var i = 0; i < nodes.Count; i++)
                    WriteCard(writer, "GNODE", i + 1, i + 1, 6, 123456);
                for (var i = 0; i < nodes.Count; i++)
                    WriteCard(writer, "GCOORD", i + 1, nodes[i].X, nodes[i].Y, nodes[i].Z);
                var connectivity = ConnectivityMatrixHelper.ConnectMatrix(symmetry, patches);
                for (var i = 0; i + 3 < connectivity.Count; i += 4)
                {
                    var element = i / 4 + 1;
                    WriteCard(writer, "GELMNT1", element, element, QuadElementType, 0,
                        connectivity[i], connectivity[i + 1], connectivity[i + 2], Math.Abs(connectivity[i + 3]));
                }
            }
        }

        static void AddNodes(List<Point3D> nodes, IList<MeshPatchBase> patches, int xSign, int ySign)
        {
            foreach (var patch in patches)
                for (var row = 0; row < patch.Rows; row++)
                    for (var column = 0; column < patch.Columns; column++)
                    {
                        var point = patch[row, column];
                        nodes.Add(new Point3D(xSign * point.X, ySign * point.Y, point.Z));
                    }
        }

        // The superelement type is the number of a "...T<N>.FEM" file name, else 1.
        static int SuperElementType(string fileName)
        {
            var part = FemFileReader.PartOfFEMFileNameToReplace(Path.GetFileName(fileName));
            return part.Length > 5 ? ParserHelper.ParseInt(part.Substring(1, part.Length - 5)) : 1;
        }

        /// <summary>
        /// The card name in columns 1-8, then four 16-character fields a line; continuation lines
        /// start with 8 blanks. Every field is written as a real.
        /// </summary>
        static void WriteCard(TextWriter writer, string name, params double[] fields)
        {
            var line = new StringBuilder(name.PadRight(8));
            for (var i = 0; i < fields.Length; i++)
            {
                if (i > 0 && i % 4 == 0)
                {
                    writer.WriteLine(line.ToString());
                    line.Clear().Append(' ', 8);
                }
                line.Append(ParserHelper.FormatDouble(fields[i]).PadLeft(16));
            }
            writer.WriteLine(line.ToString());
        }
    }
}
