// Stands in for the maker's GALDALOR.Sesam.Commons library, which cannot be had: only the members HydroMesh calls.
using GALDALOR.Sesam.Commons.ElementModel;
using GALDALOR.Sesam.Commons.Geometry;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace GALDALOR.Sesam.Commons.IO
{
    /// <summary>
    /// The FEM file a superelement is read from.
    /// </summary>
    public class SuperElementProvider
    {
        public SuperElementProvider(string fileName)
        {
            FileName = fileName;
        }

        public string FileName { get; }
    }
}

namespace GALDALOR.Sesam.Commons.IO.NET
{
    /// <summary>
    /// A superelement read from a FEM file: nodes (GCOORD), shell elements (GELMNT1) and pressure
    /// loads (BQDP), each keyed by its internal number. Other cards are skipped.
    /// </summary>
    public class SuperElementModel
    {
        public Dictionary<int, Point3d> Nodes { get; } = new Dictionary<int, Point3d>();
        public Dictionary<int, Plate> Plates { get; } = new Dictionary<int, Plate>();
        public List<PressureLoad> PressureLoads { get; } = new List<PressureLoad>();

        public static SuperElementModel Load(IO.SuperElementProvider provider, object a, object b, object c, bool d)
        {
            var model = new SuperElementModel();
            string name = null;
            var fields = new List<double>();
            foreach (var line in File.ReadLines(provider.FileName).Append("IEND"))
            {
                if (line.Trim().Length == 0)
                    continue;
                // A card starts with its name in columns 1-8; continuation lines start with blanks.
                if (!char.IsWhiteSpace(line[0]))
                {
                    model.Add(name, fields);
                    name = line.Length > 8 ? line.Substring(0, 8).Trim() : line.Trim();
                    fields.Clear();
                }
                // The fields are 16 characters wide from column 9 on.
                if (name == "GCOORD" || name == "GELMNT1" || name == "BQDP")
                    for (var start = 8; start < line.Length; start += 16)
                    {
                        var field = line.Substring(start, Math.Min(16, line.Length - start)).Trim();
                        if (field.Length > 0)
                            fields.Add(double.Parse(field, NumberStyles.Float, CultureInfo.InvariantCulture));
                    }
            }
            return model;
        }

        // GCOORD NODENO X Y Z; GELMNT1 ELNOX ELNO ELTYP ELTYAD NODIN1..n; BQDP LLC ELTYP ELTYAD ELNO ...
        void Add(string name, List<double> f)
        {
            if (name == "GCOORD" && f.Count >= 4)
                Nodes[(int)f[0]] = new Point3d(f[1], f[2], f[3]);
            else if (name == "GELMNT1" && f.Count > 4 && Plate.FemElementTypes.TryGetValue((int)f[2], out var type))
                Plates[(int)f[1]] = new Plate { ElementType = type, NodeIndices = f.Skip(4).Select(x => (int)x).ToList() };
            else if (name == "BQDP" && f.Count >= 4)
                PressureLoads.Add(new PressureLoad { LoadCase = (int)f[0], ElementNumber = (int)f[3] });
        }
    }
}
