using Galdalor.Sesam.HydroMesh.Geometries;
using Galdalor.Sesam.HydroMesh.Models;
using Galdalor.Sesam.HydroMesh.Serialization;
using Galdalor.Sesam.HydroMesh.Utils;
using GALDALOR.Sesam.Commons.IO.NET;
using System.Collections.Generic;
using System.Linq;

namespace Galdalor.Sesam.HydroMesh.IO
{
    /// <summary>
    /// Finds the waterlines of a FEM model from its wet elements, those loaded by the dummy
    /// hydro pressure.
    /// </summary>
    public class WaterLineFromFEMFileBuilder
    {
        readonly SuperElementModel _model;
        readonly PlnToSsgTransformer _transformer;
        readonly bool _ignoreAllDry;

        /// <summary>
        /// With ignoreAllDry, wet elements that lie wholly above the water after the transformation
        /// are skipped without an InconsistenPressure error.
        /// </summary>
        public WaterLineFromFEMFileBuilder(SuperElementModel model, PlnToSsgTransformer transformer, bool ignoreAllDry)
        {
            _model = model;
            _transformer = transformer;
            _ignoreAllDry = ignoreAllDry;
        }

        public SurfaceMeshModelSetting CreateSurfaceMeshSetting(DefaultValues defaults)
        {
            ErrorHandler.Instance.Clear();
            return CreateSettings(defaults, CreateWaterlines(defaults.Lcno));
        }

        /// <summary>
        /// Cuts every wet element at z = 0 in global coordinates and joins the pieces.
        /// </summary>
        List<IWaterline> CreateWaterlines(List<int> loadCases)
        {
            var wetElements = _model.PressureLoads.Where(x => loadCases.Contains(x.LoadCase)).Select(x => x.ElementNumber).Distinct().ToList();
            if (wetElements.Count == 0)
                Log(Error.Type.NoDummyHydroPressureFound);
            var pieces = new List<IWaterline>();
            foreach (var number in wetElements)
            {
                if (!_model.Plates.TryGetValue(number, out var plate) || !ElementHelper.IsSupportedElement(plate))
                {
                    Log(Error.Type.UnsupportedElements);
                    continue;
                }
                var corners = ElementHelper.GetCornerNodeIndices(plate);
                var points = corners.Select(x => _model.Nodes[x]).Select(n => _transformer.FromPlnToSsg(new Point3D(n.X, n.Y, n.Z))).ToList();
                if (points.All(x => MathUtil.IsClose(x.Z, 0)))
                    Log(Error.Type.ElementInWaterLinePlane);
                else if (points.All(x => x.Z > -Constants.MATH_EPSILON))
                {
                    if (!_ignoreAllDry)
                        Log(Error.Type.InconsistenPressure);
                }
                else
                    pieces.AddRange(Cut(corners, points));
            }
            var waterlines = new List<IWaterline>();
            while (pieces.Any())
            {
                var line = new Waterline(null, null, WaterlineOrientation.Port);
                line.ConcatenateWaterlines(pieces);
                waterlines.Add(line);
            }
            return waterlines;
        }

        /// <summary>
        /// The element's crossings of z = 0, each edge taken from its lower node number so that
        /// neighbours find the same point; consecutive crossings pair into pieces.
        /// </summary>
        static IEnumerable<IWaterline> Cut(List<int> corners, List<Point3D> points)
        {
            var crossings = new List<Point3D>();
            for (var i = 0; i < points.Count; i++)
            {
                var j = (i + 1) % points.Count;
                var crossing = corners[i] < corners[j] ? points[i].GetWaterlinePoint(points[j]) : points[j].GetWaterlinePoint(points[i]);
                if (crossing != null && !crossings.Any(x => x.DistanceTo(crossing) < Constants.MATH_EPSILON_H))
                    crossings.Add(crossing);
            }
            for (var i = 0; i + 1 < crossings.Count; i += 2)
            {
                var piece = new Waterline(null, null, WaterlineOrientation.Port);
                piece.Points.AddRange(new[] { crossings[i], crossings[i + 1] });
                yield return piece;
            }
        }

        static void Log(Error.Type type)
        {
            ErrorHandler.Instance.LogError(new Error(type));
        }

        /// <summary>
        /// Fills the setting as the editor does for a section model: symmetry, length and centre
        /// from the waterline points, symmetry switched off by Isx or Isy equal to 0.
        /// </summary>
        SurfaceMeshModelSetting CreateSettings(IDefaultValues defaultValues, List<IWaterline> waterlines)
        {
            var settings = new SurfaceMeshModelSetting();
            settings.MinimumAspectRatio = defaultValues.MinAspect;
            if (defaultValues.CircleCenter == 1)
                settings.StructureCenterDefault = new Point3D(0, 0, 0);
            settings.TransformationParameters = _transformer.Parameters;
            SsgFileReader.AddWaterlines(settings, waterlines, defaultValues);
            return settings;
        }
    }
}
