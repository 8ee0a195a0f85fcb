using Galdalor.Sesam.HydroMesh.Geometries;
using Galdalor.Sesam.HydroMesh.Serialization;
using Galdalor.Sesam.HydroMesh.Solvers;
using Galdalor.Sesam.HydroMesh.Utils;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Galdalor.Sesam.HydroMesh.Models
{
	/// <summary>
	/// The free surface around the waterlines, split into mesh patches. The waterlines, the
	/// splitting curves and the boundary (a circle or a channel, cut at the symmetry planes) divide
	/// the water into regions; a patch covers a region, its four corners on the region's outline.
	/// </summary>
	public class SurfaceMeshModel : ISurfaceMeshModel
	{
		/// <summary>
		/// The region outline (counterclockwise) and the indices of the four corners in it.
		/// </summary>
		private class PatchShape
		{
			public List<Point3D> Outline;
			public int[] Corners;
		}

		private readonly Dictionary<SurfaceMeshPatch, PatchShape> shapes = new Dictionary<SurfaceMeshPatch, PatchShape>();
		private Point3D center = new Point3D(0, 0);

		public SurfaceMeshModelSetting setting { get; private set; }

		public IList<Polyline> Waterlines { get; } = new List<Polyline>();
		public IList<SurfaceMeshPatch> MirroredPatches { get; } = new List<SurfaceMeshPatch>();
		public IList<Polyline> PatchSplittingCurves { get; } = new List<Polyline>();
		public IList<MeshPatchBase> RealizedPatches { get; } = new List<MeshPatchBase>();
		public IList<SurfaceMeshPatch> WakePatches { get; } = new List<SurfaceMeshPatch>();

		public double MinimumAspectRatio { get; set; } = Constants.DEFAULT_ASPECT_RATIO;
		public SurfaceBoundaryType SurfaceBoundaryType { get; private set; } = SurfaceBoundaryType.Circular;
		public double ChannelLength { get; private set; }
		public double ChannelWidth { get; private set; }
		public double ChannelDepth { get; private set; }
		public double SurfaceRadius { get; private set; }
		public double StructureLength { get; private set; }
		public string Name { get; internal set; }
		public bool IsSymmetric => SymmetrySetting != Symmetry.None;
		public Symmetry SymmetrySetting { get; private set; }
		public double Zlevel { get; set; }
		public int NumberOfLongitudinalElements { get; private set; }
		public int NumberOfGirthwiseElements { get; private set; }
		public bool IsWaterlinesRecreated { get; private set; }
		/// <summary>
		/// The water inside the waterlines is meshed (a tank), not the water around them.
		/// </summary>
		public bool InsideWaterlines { get; private set; }

		// Points nearer than this are one point; curve ends nearer than SnapDistance to a curve end on it.
		private double Tolerance => 1e-6 * Math.Max(1, StructureLength * Math.Max(SurfaceRadius, ChannelLength));
		private double SnapDistance => 0.02 * Math.Max(StructureLength, 1e-3);

		/// <summary>
		/// Builds the model from a setting; only when importing are its splitting curves and
		/// patches taken over. Null for no setting.
		/// </summary>
		public static SurfaceMeshModel CreateInstanceFrom(SurfaceMeshModelSetting setting, bool isImporting = false, bool modified = false)
		{
			if (setting == null)
				return null;
			var model = new SurfaceMeshModel
			{
				setting = setting,
				MinimumAspectRatio = setting.MinimumAspectRatio,
				SurfaceBoundaryType = setting.SurfaceBoundaryType,
				SurfaceRadius = setting.SurfaceRadius,
				ChannelLength = setting.ChannelLength,
				ChannelWidth = setting.ChannelWidth,
				ChannelDepth = setting.ChannelDepth,
				NumberOfLongitudinalElements = setting.NumberOfLongitudinalElements,
				NumberOfGirthwiseElements = setting.NumberOfGirthwiseElements,
				StructureLength = setting.StructureLength,
				SymmetrySetting = setting.SymmetrySetting,
				Zlevel = setting.Zlevel,
				InsideWaterlines = setting.InsideWaterlines,
				IsWaterlinesRecreated = modified || setting.NeedsToRecreateWaterlines,
			};
			var center = setting.CenterOfCircle == CircleCenter.CenterOfStructure && setting.StructureCenter != null
				? setting.StructureCenter
				: setting.StructureCenterDefault ?? new Point3D(0, 0);
			model.center = new Point3D(model.SymmetrySetting.IsYZsymmetric() ? 0 : center.X, model.SymmetrySetting.IsXZsymmetric() ? 0 : center.Y, model.Zlevel);
			foreach (var waterline in setting.Waterlines)
				model.Waterlines.Add(waterline);
			if (isImporting)
			{
				foreach (var curve in setting.SplitCurves)
					model.PatchSplittingCurves.Add(curve);
				foreach (var patchSetting in setting.Patches ?? new List<MeshPatchSetting>())
				{
					var patch = model.CreatePatchFrom(patchSetting);
					if (patch != null)
						model.RealizedPatches.Add(patch);
				}
			}
			return model;
		}

		public static SurfaceMeshModelSetting CreatePersistentSetting(SurfaceMeshModel model)
		{
			var old = model.setting ?? new SurfaceMeshModelSetting();
			return new SurfaceMeshModelSetting
			{
				TransformationParameters = old.TransformationParameters,
				SymmetrySetting = model.SymmetrySetting,
				Waterlines = model.Waterlines.Select(Copy).ToList(),
				SplitCurves = model.PatchSplittingCurves.Select(Copy).ToList(),
				Patches = model.RealizedPatches.Select(model.CreatePatchSetting).Where(p => p != null).ToList(),
				SurfaceBoundaryType = model.SurfaceBoundaryType,
				SurfaceRadius = model.SurfaceRadius,
				ChannelLength = model.ChannelLength,
				ChannelWidth = model.ChannelWidth,
				ChannelDepth = model.ChannelDepth,
				NumberOfLongitudinalElements = model.NumberOfLongitudinalElements,
				NumberOfGirthwiseElements = model.NumberOfGirthwiseElements,
				MinimumAspectRatio = model.MinimumAspectRatio,
				StructureCenter = old.StructureCenter,
				StructureCenterDefault = old.StructureCenterDefault,
				StructureLength = model.StructureLength,
				CenterOfCircle = old.CenterOfCircle,
				Zlevel = model.Zlevel,
				InsideWaterlines = model.InsideWaterlines,
			};
		}

		public bool HasPatchesOrMeshLines()
		{
			return RealizedPatches.Count > 0 || PatchSplittingCurves.Count > 0;
		}

		#region Boundary

		public void ChangeBoundaryType(SurfaceBoundaryType type)
		{
			Reset();
			SurfaceBoundaryType = type;
			if (setting != null)
				setting.SurfaceBoundaryType = type;
		}

		public void ChangeChannelSize(double length, double width, double depth)
		{
			Reset();
			ChannelLength = length;
			ChannelWidth = width;
			ChannelDepth = depth;
			if (setting != null)
			{
				setting.ChannelLength = length;
				setting.ChannelWidth = width;
				setting.ChannelDepth = depth;
			}
		}

		public void ChangeSurfaceRadius(double radius)
		{
			Reset();
			SurfaceRadius = radius;
			if (setting != null)
				setting.SurfaceRadius = radius;
		}

		/// <summary>
		/// The elements of the channel's walls and bottom: m along the channel, n around it.
		/// </summary>
		public void ChangeChannelMeshResolution(int m, int n)
		{
			NumberOfLongitudinalElements = m;
			NumberOfGirthwiseElements = n;
			if (setting != null)
			{
				setting.NumberOfLongitudinalElements = m;
				setting.NumberOfGirthwiseElements = n;
			}
		}

		/// <summary>
		/// The outline of the water's outer edge, counterclockwise: a circle of SurfaceRadius ship
		/// lengths or a channel of ChannelLength by ChannelWidth ship lengths round the centre, cut
		/// at y = 0 and x = 0 as the symmetry says.
		/// </summary>
		public List<Point3D> BoundaryOutline()
		{
			var outline = new List<Point3D>();
			var xz = SymmetrySetting.IsXZsymmetric();
			var yz = SymmetrySetting.IsYZsymmetric();
			if (SurfaceBoundaryType == SurfaceBoundaryType.Rectangular)
			{
				double a = ChannelLength * StructureLength / 2, b = ChannelWidth * StructureLength / 2;
				double x0 = yz ? center.X : center.X - a, y0 = xz ? center.Y : center.Y - b;
				outline.Add(new Point3D(x0, y0, Zlevel));
				outline.Add(new Point3D(center.X + a, y0, Zlevel));
				outline.Add(new Point3D(center.X + a, center.Y + b, Zlevel));
				outline.Add(new Point3D(x0, center.Y + b, Zlevel));
			}
			else if (SurfaceBoundaryType == SurfaceBoundaryType.Circular)
			{
				var radius = SurfaceRadius * StructureLength;
				var from = yz && !xz ? -Math.PI / 2 : 0;
				var to = xz && !yz ? Math.PI : yz ? Math.PI / 2 : 2 * Math.PI;
				var count = Constants.NUMBER_OF_POINTS_ON_BOUNDARY;
				for (int i = 0; i < count; i++)
				{
					var angle = from + (to - from) * i / (SymmetrySetting == Symmetry.None ? count : count - 1);
					outline.Add(new Point3D(center.X + radius * Math.Cos(angle), center.Y + radius * Math.Sin(angle), Zlevel));
				}
				if (SymmetrySetting == Symmetry.DoubleSymmetric)
					outline.Add(new Point3D(center.X, center.Y, Zlevel));
			}
			return outline;
		}

		/// <summary>
		/// The outer channel walls and bottom as one patch, when the boundary is a channel with a
		/// depth; null otherwise.
		/// </summary>
		internal SurfaceMeshPatch CreateChannelPatch()
		{
			if (SurfaceBoundaryType != SurfaceBoundaryType.Rectangular || ChannelDepth <= 0 || StructureLength <= 0)
				return null;
			double a = ChannelLength * StructureLength / 2, b = ChannelWidth * StructureLength / 2, bottom = Zlevel - ChannelDepth * StructureLength;
			var xz = SymmetrySetting.IsXZsymmetric();
			var girth = new List<Point3D> { new Point3D(0, center.Y - b, Zlevel), new Point3D(0, xz ? center.Y : center.Y - b, bottom),
				new Point3D(0, center.Y + b, bottom), new Point3D(0, center.Y + b, Zlevel) }.Skip(xz ? 1 : 0).ToList();
			var x0 = SymmetrySetting.IsYZsymmetric() ? center.X : center.X - a;
			var patch = new SurfaceMeshPatch(1.0) { Rows = NumberOfGirthwiseElements + 1, Columns = NumberOfLongitudinalElements + 1 };
			var around = LinearSplineInterpolator.DivideCurve(girth, patch.Rows);
			for (int r = 0; r < patch.Rows; r++)
				for (int c = 0; c < patch.Columns; c++)
					patch[r, c] = new Point3D(x0 + (center.X + a - x0) * c / (patch.Columns - 1), around[r].Y, around[r].Z);
			return patch;
		}

		public Rectangle CalculateExtent()
		{
			var points = BoundaryOutline().Concat(Waterlines.SelectMany(w => w.Points)).Concat(PatchSplittingCurves.SelectMany(c => c.Points)).ToList();
			if (points.Count == 0)
				return new Rectangle(0, 0, 0, 0);
			return new Rectangle(points.Min(p => p.X), points.Min(p => p.Y), points.Max(p => p.X), points.Max(p => p.Y));
		}

		/// <summary>
		/// True for a point of the water that is meshed: inside the boundary, and outside the
		/// waterlines (inside them for a tank).
		/// </summary>
		public bool FillContains(Point3D testPoint)
		{
			var boundary = BoundaryOutline();
			if (boundary.Count < 3 || !new Polyline(boundary).Contains(testPoint))
				return false;
			return Waterlines.Any(w => w.Count > 2 && w.Contains(testPoint)) == InsideWaterlines;
		}

		/// <summary>
		/// Meshes the water on the other side of the waterlines; the caller resets the model first.
		/// </summary>
		public void SwitchActiveArea()
		{
			InsideWaterlines = !InsideWaterlines;
			if (setting != null)
				setting.InsideWaterlines = InsideWaterlines;
		}

		#endregion

		#region Regions

		// The regions the waterlines, splitting curves and boundary divide the meshed water into.
		private List<SurfaceRegion> Regions()
		{
			var boundary = BoundaryOutline();
			if (boundary.Count < 3)
				return new List<SurfaceRegion>();
			var curves = new List<List<Point3D>> { boundary.Concat(new[] { boundary[0] }).ToList() };
			foreach (var waterline in Waterlines.Where(w => w.Count > 1))
			{
				// A waterline that does not end on the boundary (a half hull on y = 0) is closed.
				var points = waterline.Points.ToList();
				if (!OnCurve(boundary, points[0], closed: true) || !OnCurve(boundary, points[points.Count - 1], closed: true))
					points.Add(points[0]);
				curves.Add(points);
			}
			curves.AddRange(PatchSplittingCurves.Where(c => c.Count > 1).Select(c => c.Points.ToList()));
			foreach (var curve in curves.Skip(1))
				if (SurfaceRegion.Distance(curve[0], curve[curve.Count - 1]) > Tolerance)
				{
					curve[0] = Snap(curve[0], curves, curve);
					curve[curve.Count - 1] = Snap(curve[curve.Count - 1], curves, curve);
				}
			return SurfaceRegion.Find(curves, Tolerance).Where(r => FillContains(r.InsidePoint())).ToList();
		}

		// An end near another curve is moved onto it.
		private Point3D Snap(Point3D end, List<List<Point3D>> curves, List<Point3D> own)
		{
			var nearest = end;
			var distance = SnapDistance;
			foreach (var curve in curves.Where(c => c != own))
				for (int i = 0; i + 1 < curve.Count; i++)
				{
					var segment = new[] { curve[i], curve[i + 1] };
					var point = SurfaceRegion.At(segment, SurfaceRegion.Project(segment, end));
					var d = SurfaceRegion.Distance(point, end);
					if (d < distance)
					{
						distance = d;
						nearest = point;
					}
				}
			return nearest;
		}

		private bool OnCurve(IList<Point3D> curve, Point3D point, bool closed = false)
		{
			var count = closed ? curve.Count : curve.Count - 1;
			for (int i = 0; i < count; i++)
			{
				var segment = new[] { curve[i], curve[(i + 1) % curve.Count] };
				if (SurfaceRegion.Distance(SurfaceRegion.At(segment, SurfaceRegion.Project(segment, point)), point) < SnapDistance)
					return true;
			}
			return false;
		}

		#endregion

		#region Splitting curves

		public void AddPatchSplittingCurve(Polyline curveToAdd)
		{
			if (curveToAdd == null || curveToAdd.Count < 2)
				return;
			curveToAdd.Type = PolylineType.PatchSplittingCurve;
			PatchSplittingCurves.Add(curveToAdd);
		}

		/// <summary>
		/// Half an ellipse whose one axis is the line from start to end, through pointOnCurve.
		/// Null when the point lies beyond the ends of that axis.
		/// </summary>
		public Polyline AddEllipticalSplittingCurve(Point3D startPoint, Point3D endPoint, Point3D pointOnCurve)
		{
			var a = SurfaceRegion.Distance(startPoint, endPoint) / 2;
			if (a <= Tolerance)
				return null;
			double ux = (endPoint.X - startPoint.X) / (2 * a), uy = (endPoint.Y - startPoint.Y) / (2 * a);
			double mx = (startPoint.X + endPoint.X) / 2, my = (startPoint.Y + endPoint.Y) / 2;
			var s = (pointOnCurve.X - mx) * ux + (pointOnCurve.Y - my) * uy;
			var t = -(pointOnCurve.X - mx) * uy + (pointOnCurve.Y - my) * ux;
			if (Math.Abs(s) >= a || Math.Abs(t) <= Tolerance)
				return null;
			var b = t / Math.Sqrt(1 - s * s / (a * a));
			var points = new List<Point3D>();
			var count = Constants.NUMBER_OF_POINTS_ON_BOUNDARY / 2;
			for (int i = 0; i <= count; i++)
			{
				var angle = Math.PI - Math.PI * i / count;
				double p = a * Math.Cos(angle), q = b * Math.Sin(angle);
				points.Add(new Point3D(mx + p * ux - q * uy, my + p * uy + q * ux, startPoint.Z));
			}
			points[0] = new Point3D(startPoint.X, startPoint.Y, startPoint.Z);
			points[count] = new Point3D(endPoint.X, endPoint.Y, endPoint.Z);
			var curve = new Polyline(points, PolylineType.PatchSplittingCurve) { Shape = PolylineShape.Arc };
			PatchSplittingCurves.Add(curve);
			return curve;
		}

		public void RemovePatchSplittingCurve(Polyline curveToRemove)
		{
			PatchSplittingCurves.Remove(curveToRemove);
		}

		/// <summary>
		/// Moves a node of a splitting curve or a waterline; the patches on the curve follow their
		/// regions. The same curve is returned.
		/// </summary>
		public Polyline UpdatePatchSplittingCurve(Polyline editingCurve, int nodeIndex, Point3D originalPosition, Point3D newPosition)
		{
			var z = editingCurve[nodeIndex].Z;
			EditCurve(editingCurve, () => editingCurve[nodeIndex] = new Point3D(newPosition.X, newPosition.Y, z), originalPosition, newPosition);
			return editingCurve;
		}

		/// <summary>
		/// Puts a new node at index (Count appends); the patches on the curve follow their regions.
		/// </summary>
		public void InsertCurveNode(Polyline curve, int index, Point3D position)
		{
			var point = new Point3D(position.X, position.Y, curve.Count > 0 ? curve[0].Z : Zlevel);
			EditCurve(curve, () => curve.Points.Insert(index, point), null, null);
		}

		/// <summary>
		/// Removes a node unless fewer than two would be left; the patches on the curve follow.
		/// </summary>
		public bool RemoveCurveNode(Polyline curve, int index)
		{
			if (curve.Count <= 2)
				return false;
			EditCurve(curve, () => curve.Points.RemoveAt(index), null, null);
			return true;
		}

		// A patch on the edited curve takes the outline of the region its middle lies in after the
		// edit; its corners go to the nearest outline points (a corner at from goes to to), a
		// corner on the curve to the nearest one still on it.
		private void EditCurve(Polyline curve, Action edit, Point3D from, Point3D to)
		{
			var touched = RealizedPatches.OfType<SurfaceMeshPatch>().Where(p => !(p is MergedSurfaceMeshPatch))
				.Where(p => ShapeOf(p).Outline.Any(x => OnCurve(curve.Points, x))).ToList();
			var middles = touched.Select(Middle).ToList();
			var onCurve = touched.Select(p => ShapeOf(p).Corners.Select(k => OnCurve(curve.Points, ShapeOf(p).Outline[k])).ToArray()).ToList();
			edit();
			if (touched.Count == 0)
				return;
			var regions = Regions();
			for (int i = 0; i < touched.Count; i++)
			{
				var region = regions.FirstOrDefault(r => r.Contains(middles[i]));
				if (region == null || region.Holes.Count > 0)
					continue;
				var shape = ShapeOf(touched[i]);
				var outline = region.Outline.Points.Select(p => new Point3D(p.X, p.Y, Zlevel)).ToList();
				var all = Enumerable.Range(0, outline.Count).ToList();
				var alongCurve = all.Where(k => OnCurve(curve.Points, outline[k])).ToList();
				var corners = shape.Corners.Select(k => shape.Outline[k])
					.Select(p => from != null && SurfaceRegion.Distance(p, from) < Tolerance ? to : p)
					.Select((p, j) => (onCurve[i][j] && alongCurve.Count > 0 ? alongCurve : all).OrderBy(k => SurfaceRegion.Distance(outline[k], p)).First()).ToArray();
				shapes[touched[i]] = InOrder(corners, outline.Count) ? new PatchShape { Outline = outline, Corners = corners } : ChooseCorners(region);
				Mesh(touched[i]);
			}
			Remirror();
		}

		#endregion

		#region Patches

		/// <summary>
		/// A click at a corner of a patch gives that patch and corner, a click inside a patch that
		/// patch; a click inside a region without a patch makes one there. Null elsewhere.
		/// </summary>
		public SurfaceMeshPatch CreatePatch(Point3D insidePoint, double distance, out int nearestCornerIndex)
		{
			var existing = SelectPatch(insidePoint, distance, out nearestCornerIndex);
			if (existing != null)
				return existing;
			var region = Regions().FirstOrDefault(r => r.Contains(insidePoint));
			if (region == null || region.Holes.Count > 0)
				return null;
			var patch = new SurfaceMeshPatch(ShipLength);
			shapes[patch] = ChooseCorners(region);
			Mesh(patch);
			RealizedPatches.Add(patch);
			Remirror();
			nearestCornerIndex = NearestCorner(patch, insidePoint, distance);
			return patch;
		}

		/// <summary>
		/// The patch with a corner within distance of the point (nearestCornerIndex that corner), or
		/// else the patch the point lies in (nearestCornerIndex -1).
		/// </summary>
		public SurfaceMeshPatch SelectPatch(Point3D insidePoint, double distance, out int nearestCornerIndex)
		{
			var patches = RealizedPatches.OfType<SurfaceMeshPatch>().ToList();
			foreach (var patch in patches)
			{
				nearestCornerIndex = NearestCorner(patch, insidePoint, distance);
				if (nearestCornerIndex >= 0)
					return patch;
			}
			nearestCornerIndex = -1;
			return patches.FirstOrDefault(p => Outline(p).Contains(insidePoint));
		}

		public void AddPatch(SurfaceMeshPatch patch)
		{
			RealizedPatches.Add(patch);
			Remirror();
		}

		public void RemovePatch(SurfaceMeshPatch patch)
		{
			RealizedPatches.Remove(patch);
			WakePatches.Remove(patch);
			shapes.Remove(patch);
			Remirror();
		}

		/// <summary>
		/// Turns the grid on its outline: corner index becomes corner 0. Rows and columns stay.
		/// </summary>
		public void RotatePatch(SurfaceMeshPatch patch, int index)
		{
			if (patch is MergedSurfaceMeshPatch)
				return;
			var shape = ShapeOf(patch);
			shape.Corners = Enumerable.Range(0, 4).Select(k => shape.Corners[(k + index % 4 + 4) % 4]).ToArray();
			Mesh(patch);
			Remirror();
		}

		/// <summary>
		/// Moves a corner to the point of the outline nearest newPosition between its two
		/// neighbours.
		/// </summary>
		public void UpdatePatchCornerPoint(SurfaceMeshPatch patch, int cornerIndex, Point3D originalPosition, Point3D newPosition)
		{
			if (patch is MergedSurfaceMeshPatch)
				return;
			var shape = ShapeOf(patch);
			var outline = shape.Outline;
			var previous = shape.Corners[(cornerIndex + 3) % 4];
			var segments = Enumerable.Range(0, (shape.Corners[(cornerIndex + 1) % 4] - previous + outline.Count) % outline.Count)
				.Select(k => (previous + k) % outline.Count).ToList();
			var nearest = segments.Select(i => new { i, t = SurfaceRegion.Project(new[] { outline[i], outline[(i + 1) % outline.Count] }, newPosition) })
				.OrderBy(x => SurfaceRegion.Distance(SurfaceRegion.At(new[] { outline[x.i], outline[(x.i + 1) % outline.Count] }, x.t), newPosition)).First();
			var point = SurfaceRegion.At(new[] { outline[nearest.i], outline[(nearest.i + 1) % outline.Count] }, nearest.t);
			var corner = SurfaceRegion.Distance(point, outline[nearest.i]) < Tolerance ? nearest.i : (nearest.i + 1) % outline.Count;
			if (SurfaceRegion.Distance(point, outline[corner]) >= Tolerance)
			{
				outline.Insert(nearest.i + 1, point);
				shape.Corners = shape.Corners.Select(k => k > nearest.i ? k + 1 : k).ToArray();
				corner = nearest.i + 1;
			}
			if (shape.Corners.Contains(corner))
				return;
			shape.Corners[cornerIndex] = corner;
			Mesh(patch);
			Remirror();
		}

		/// <summary>
		/// False when nothing changes, for a merged patch and for fewer than two rows or columns.
		/// </summary>
		public bool UpdatePatchParameters(SurfaceMeshPatch patch, int rows, int columns, double radialA, double radialC, double circumferentialA, double circumferentialC)
		{
			if (patch is MergedSurfaceMeshPatch || rows < 2 || columns < 2)
				return false;
			if (patch.Rows == rows && patch.Columns == columns && MathUtil.IsClose(patch.RadialA, radialA) && MathUtil.IsClose(patch.RadialC, radialC)
				&& MathUtil.IsClose(patch.CircumferentialA, circumferentialA) && MathUtil.IsClose(patch.CircumferentialC, circumferentialC))
				return false;
			ShapeOf(patch);
			patch.Rows = rows;
			patch.Columns = columns;
			patch.RadialA = radialA;
			patch.RadialC = radialC;
			patch.CircumferentialA = circumferentialA;
			patch.CircumferentialC = circumferentialC;
			Mesh(patch);
			Remirror();
			return true;
		}

		public void UpdatePatchBoundaryConditions(SurfaceMeshPatch patch)
		{
			if (patch is MergedSurfaceMeshPatch)
				return;
			Mesh(patch);
			Remirror();
		}

		/// <summary>
		/// The patches that overlap another or have an element whose shortest side is less than
		/// MinimumAspectRatio times its longest.
		/// </summary>
		public IList<SurfaceMeshPatch> CheckPatches()
		{
			var patches = RealizedPatches.OfType<SurfaceMeshPatch>().ToList();
			var bad = patches.Where(HasThinElement).ToList();
			for (int i = 0; i < patches.Count; i++)
				for (int j = i + 1; j < patches.Count; j++)
					if (Overlap(patches[i], patches[j]) || Overlap(patches[j], patches[i]))
					{
						if (!bad.Contains(patches[i])) bad.Add(patches[i]);
						if (!bad.Contains(patches[j])) bad.Add(patches[j]);
					}
			return bad;
		}

		private bool HasThinElement(MeshPatchBase patch)
		{
			for (int r = 0; r + 1 < patch.Rows; r++)
				for (int c = 0; c + 1 < patch.Columns; c++)
				{
					var corners = new[] { patch[r, c], patch[r, c + 1], patch[r + 1, c + 1], patch[r + 1, c] };
					var sides = Enumerable.Range(0, 4).Select(k => corners[k].DistanceTo(corners[(k + 1) % 4])).ToList();
					if (sides.Min() < MinimumAspectRatio * sides.Max())
						return true;
				}
			return false;
		}

		// Some element middle of the first patch lies inside the second.
		private static bool Overlap(MeshPatchBase first, MeshPatchBase second)
		{
			var outline = Outline(second);
			var extent = outline.CalculateExtent();
			for (int r = 0; r + 1 < first.Rows; r++)
				for (int c = 0; c + 1 < first.Columns; c++)
				{
					var middle = CellMiddle(first, r, c);
					if (middle.X > extent.MinX && middle.X < extent.MaxX && middle.Y > extent.MinY && middle.Y < extent.MaxY && outline.Contains(middle))
						return true;
				}
			return false;
		}

		/// <summary>
		/// Copies of the patches mirrored as the FEM file holds them: y to -y for XZ symmetry, and
		/// for double symmetry also (-x, -y) and (-x, y).
		/// </summary>
		public void MirrorPatches()
		{
			MirroredPatches.Clear();
			var signs = new List<int[]>();
			if (SymmetrySetting.IsXZsymmetric())
				signs.Add(new[] { 1, -1 });
			if (SymmetrySetting == Symmetry.DoubleSymmetric)
			{
				signs.Add(new[] { -1, -1 });
				signs.Add(new[] { -1, 1 });
			}
			foreach (var sign in signs)
				foreach (var patch in RealizedPatches)
				{
					var copy = new SurfaceMeshPatch(1.0) { Rows = patch.Rows, Columns = patch.Columns };
					for (int r = 0; r < patch.Rows; r++)
						for (int c = 0; c < patch.Columns; c++)
							copy[r, c] = new Point3D(sign[0] * patch[r, c].X, sign[1] * patch[r, c].Y, patch[r, c].Z);
					MirroredPatches.Add(copy);
				}
		}

		public void ClearMirroredPatches()
		{
			MirroredPatches.Clear();
		}

		private void Remirror()
		{
			if (MirroredPatches.Count > 0)
				MirrorPatches();
		}

		/// <summary>
		/// Removes the patches and the splitting curves.
		/// </summary>
		public void Reset()
		{
			RealizedPatches.Clear();
			WakePatches.Clear();
			MirroredPatches.Clear();
			PatchSplittingCurves.Clear();
			shapes.Clear();
		}

		/// <summary>
		/// True when the two patches share a whole edge with the same nodes.
		/// </summary>
		public bool CanMergePatches(SurfaceMeshPatch first, SurfaceMeshPatch second)
		{
			return first != second && RealizedPatches.Contains(first) && RealizedPatches.Contains(second) && Join(first, second) != null;
		}

		/// <summary>
		/// Replaces two patches that share a whole edge by one grid; null when they do not.
		/// </summary>
		public MergedSurfaceMeshPatch MergePatches(SurfaceMeshPatch first, SurfaceMeshPatch second)
		{
			if (!CanMergePatches(first, second))
				return null;
			var merged = new MergedSurfaceMeshPatch(Join(first, second), first, second) { MpNumber = first.MpNumber };
			var index = RealizedPatches.IndexOf(first);
			RealizedPatches.Remove(first);
			RealizedPatches.Remove(second);
			RealizedPatches.Insert(Math.Min(index, RealizedPatches.Count), merged);
			Remirror();
			return merged;
		}

		/// <summary>
		/// Puts the two patches of a merged patch back in its place and returns them.
		/// </summary>
		public IList<SurfaceMeshPatch> UnmergePatch(MergedSurfaceMeshPatch patch)
		{
			var index = RealizedPatches.IndexOf(patch);
			if (index < 0)
				return new List<SurfaceMeshPatch>();
			RealizedPatches.RemoveAt(index);
			foreach (var part in patch.Parts.Reverse())
				RealizedPatches.Insert(index, part);
			Remirror();
			return patch.Parts.ToList();
		}

		// The nodes of both patches in one grid, the first turned so its last column is the
		// second's first column; null when no turn of the two makes them meet.
		private Point3D[,] Join(MeshPatchBase first, MeshPatchBase second)
		{
			var a = Grid(first);
			for (int i = 0; i < 4; i++, a = Turn(a))
			{
				var b = Grid(second);
				for (int j = 0; j < 4; j++, b = Turn(b))
				{
					int rows = a.GetLength(0), columns = a.GetLength(1);
					if (b.GetLength(0) != rows || Enumerable.Range(0, rows).Any(r => a[r, columns - 1].DistanceTo(b[r, 0]) > Tolerance))
						continue;
					var joined = new Point3D[rows, columns + b.GetLength(1) - 1];
					for (int r = 0; r < rows; r++)
						for (int c = 0; c < joined.GetLength(1); c++)
							joined[r, c] = c < columns ? a[r, c] : b[r, c - columns + 1];
					return joined;
				}
			}
			return null;
		}

		private static Point3D[,] Grid(MeshPatchBase patch)
		{
			var grid = new Point3D[patch.Rows, patch.Columns];
			for (int r = 0; r < patch.Rows; r++)
				for (int c = 0; c < patch.Columns; c++)
					grid[r, c] = patch[r, c];
			return grid;
		}

		// A quarter turn that keeps the elements' orientation.
		private static Point3D[,] Turn(Point3D[,] grid)
		{
			int rows = grid.GetLength(0), columns = grid.GetLength(1);
			var turned = new Point3D[columns, rows];
			for (int r = 0; r < columns; r++)
				for (int c = 0; c < rows; c++)
					turned[r, c] = grid[rows - 1 - c, r];
			return turned;
		}

		#endregion

		#region Patch geometry

		// Four corners on the region's outline: the sharpest turns, a junction of curves counting
		// as a turn of half a radian more; the longest side is halved while there are fewer than
		// four. Edge 0 is the side nearest a waterline.
		private PatchShape ChooseCorners(SurfaceRegion region)
		{
			var points = region.Outline.Points.Select(p => new Point3D(p.X, p.Y, Zlevel)).ToList();
			var junctions = region.Junctions.ToList();
			var count = points.Count;
			var scores = Enumerable.Range(0, count).Select(i =>
			{
				var u = points[i] - points[(i + count - 1) % count];
				var v = points[(i + 1) % count] - points[i];
				return Math.Abs(Math.Atan2(u.X * v.Y - u.Y * v.X, u.X * v.X + u.Y * v.Y)) + (junctions[i] ? 0.5 : 0);
			}).ToList();
			var corners = Enumerable.Range(0, count).Where(i => scores[i] >= 0.5).OrderByDescending(i => scores[i]).Take(4).OrderBy(i => i).ToList();
			if (corners.Count == 0)
				corners.Add(scores.IndexOf(scores.Max()));
			while (corners.Count < 4)
			{
				var lengths = Enumerable.Range(0, corners.Count).Select(k => SideLength(points, corners[k], corners[(k + 1) % corners.Count])).ToList();
				var side = lengths.IndexOf(lengths.Max());
				var from = corners[side];
				var half = lengths[side] / 2;
				var walked = 0.0;
				var i = from;
				while (walked + points[i].DistanceTo(points[(i + 1) % points.Count]) < half)
				{
					walked += points[i].DistanceTo(points[(i + 1) % points.Count]);
					i = (i + 1) % points.Count;
				}
				var segment = new[] { points[i], points[(i + 1) % points.Count] };
				var fraction = (half - walked) / segment[0].DistanceTo(segment[1]);
				var pick = fraction < 0.5 ? i : (i + 1) % points.Count;
				if (fraction > 0.25 && fraction < 0.75 || corners.Contains(pick))
				{
					points.Insert(i + 1, SurfaceRegion.At(segment, fraction));
					corners = corners.Select(k => k > i ? k + 1 : k).ToList();
					pick = i + 1;
				}
				corners.Add(pick);
				corners.Sort();
			}
			var nearest = Enumerable.Range(0, 4).OrderBy(k => DistanceToWaterlines(points[MiddleIndex(points, corners[k], corners[(k + 1) % 4])])).First();
			return new PatchShape { Outline = points, Corners = Enumerable.Range(0, 4).Select(k => corners[(k + nearest) % 4]).ToArray() };
		}

		private static double SideLength(List<Point3D> points, int from, int to)
		{
			var length = 0.0;
			for (int i = from; i != to || length == 0; i = (i + 1) % points.Count)
				length += points[i].DistanceTo(points[(i + 1) % points.Count]);
			return length;
		}

		private static int MiddleIndex(List<Point3D> points, int from, int to)
		{
			return (from + ((to - from + points.Count) % points.Count) / 2) % points.Count;
		}

		private double DistanceToWaterlines(Point3D point)
		{
			return Waterlines.SelectMany(w => w.Points).Select(p => SurfaceRegion.Distance(p, point)).DefaultIfEmpty(0).Min();
		}

		// A patch made elsewhere is taken as it is: its outline is its boundary nodes.
		private PatchShape ShapeOf(SurfaceMeshPatch patch)
		{
			if (!shapes.TryGetValue(patch, out var shape))
			{
				shape = shapes[patch] = new PatchShape
				{
					Outline = patch.BoundaryRing().Select(p => new Point3D(p.X, p.Y, p.Z)).ToList(),
					Corners = new[] { 0, patch.Columns - 1, patch.Columns + patch.Rows - 2, 2 * patch.Columns + patch.Rows - 3 }
				};
			}
			return shape;
		}

		// One ship length, the unit in which a patch meshes itself, as the automatic mesher does, so
		// the Poisson control terms mean the same.
		private double ShipLength => StructureLength > 0 ? StructureLength : 1;

		// The boundary nodes are spread evenly along the four outline pieces between the corners.
		private void Mesh(SurfaceMeshPatch patch)
		{
			var shape = ShapeOf(patch);
			var edges = Enumerable.Range(0, 4).Select(k => Piece(shape, k)).ToList();
			int rows = patch.Rows, columns = patch.Columns;
			var first = LinearSplineInterpolator.DivideCurve(edges[0], columns);
			var right = LinearSplineInterpolator.DivideCurve(edges[1], rows);
			var last = LinearSplineInterpolator.DivideCurve(edges[2], columns);
			var left = LinearSplineInterpolator.DivideCurve(edges[3], rows);
			for (int c = 0; c < columns; c++)
			{
				patch[0, c] = first[c];
				patch[rows - 1, c] = last[columns - 1 - c];
			}
			for (int r = 0; r < rows; r++)
			{
				patch[r, columns - 1] = right[r];
				patch[r, 0] = left[rows - 1 - r];
			}
			patch.UpdateMesh();
		}

		private static List<Point3D> Piece(PatchShape shape, int side)
		{
			var i = shape.Corners[side];
			var piece = new List<Point3D> { shape.Outline[i] };
			do
			{
				i = (i + 1) % shape.Outline.Count;
				piece.Add(shape.Outline[i]);
			} while (i != shape.Corners[(side + 1) % 4]);
			return piece;
		}

		// Distinct corners that follow each other round the outline.
		private static bool InOrder(int[] corners, int count)
		{
			var offsets = corners.Select(k => (k - corners[0] + count) % count).ToList();
			return offsets[1] > 0 && offsets[2] > offsets[1] && offsets[3] > offsets[2];
		}

		private static Polyline Outline(MeshPatchBase patch)
		{
			return new Polyline(patch.BoundaryRing());
		}

		private static Point3D CellMiddle(MeshPatchBase patch, int r, int c)
		{
			var nodes = new[] { patch[r, c], patch[r, c + 1], patch[r + 1, c + 1], patch[r + 1, c] };
			return new Point3D(nodes.Average(p => p.X), nodes.Average(p => p.Y), nodes.Average(p => p.Z));
		}

		private static Point3D Middle(MeshPatchBase patch)
		{
			return CellMiddle(patch, (patch.Rows - 2) / 2, (patch.Columns - 2) / 2);
		}

		private static int NearestCorner(MeshPatchBase patch, Point3D point, double distance)
		{
			var corners = patch.CornerPoints;
			var nearest = Enumerable.Range(0, 4).OrderBy(k => SurfaceRegion.Distance(corners[k], point)).First();
			return SurfaceRegion.Distance(corners[nearest], point) <= distance ? nearest : -1;
		}

		private SurfaceMeshPatchSetting CreateSurfacePatchSetting(SurfaceMeshPatch patch)
		{
			var shape = ShapeOf(patch);
			return new SurfaceMeshPatchSetting
			{
				MpNumber = patch.MpNumber,
				Algorithm = patch.Algorithm,
				BoundaryConditions = patch.BoundaryConditions,
				Rows = patch.Rows,
				Columns = patch.Columns,
				RadialA = patch.RadialA,
				RadialC = patch.RadialC,
				CircumferentialA = patch.CircumferentialA,
				CircumferentialC = patch.CircumferentialC,
				StretchMethod = patch.StretchMethod,
				Outline = shape.Outline.Select(p => new Point3D(p.X, p.Y, p.Z)).ToList(),
				Corners = shape.Corners.ToArray(),
			};
		}

		private MeshPatchSetting CreatePatchSetting(MeshPatchBase patch)
		{
			if (patch is MergedSurfaceMeshPatch merged)
				return new MergedSurfaceMeshPatchSetting { MpNumber = merged.MpNumber, Patches = merged.Parts.Select(CreatePatchSetting).ToList() };
			return patch is SurfaceMeshPatch surfacePatch ? CreateSurfacePatchSetting(surfacePatch) : null;
		}

		private SurfaceMeshPatch CreatePatchFrom(MeshPatchSetting patchSetting)
		{
			if (patchSetting is MergedSurfaceMeshPatchSetting merged)
			{
				var parts = merged.Patches.Select(CreatePatchFrom).ToList();
				var nodes = parts.Count == 2 && !parts.Contains(null) ? Join(parts[0], parts[1]) : null;
				return nodes == null ? null : new MergedSurfaceMeshPatch(nodes, parts[0], parts[1]) { MpNumber = merged.MpNumber };
			}
			if (!(patchSetting is SurfaceMeshPatchSetting s) || s.Outline == null || s.Corners == null || s.Corners.Length != 4 || s.Rows < 2 || s.Columns < 2)
				return null;
			var patch = new SurfaceMeshPatch(ShipLength)
			{
				Rows = s.Rows,
				Columns = s.Columns,
				MpNumber = s.MpNumber,
				Algorithm = s.Algorithm,
				RadialA = s.RadialA,
				RadialC = s.RadialC,
				CircumferentialA = s.CircumferentialA,
				CircumferentialC = s.CircumferentialC,
				StretchMethod = s.StretchMethod,
			};
			if (s.BoundaryConditions != null && s.BoundaryConditions.Length == 4)
				patch.BoundaryConditions = s.BoundaryConditions;
			shapes[patch] = new PatchShape { Outline = s.Outline, Corners = s.Corners };
			Mesh(patch);
			return patch;
		}

		private static Polyline Copy(Polyline line)
		{
			return new Polyline(line.Points.Select(p => new Point3D(p.X, p.Y, p.Z)).ToList(), line.Type) { Shape = line.Shape };
		}

		#endregion
	}
}
