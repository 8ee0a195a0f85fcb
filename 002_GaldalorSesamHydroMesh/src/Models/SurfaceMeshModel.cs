using Galdalor.Sesam.HydroMesh.Geometries;
using Galdalor.Sesam.HydroMesh.Serialization;
using Galdalor.Sesam.HydroMesh.Utils;
using System;
using System.Collections.Generic;

namespace Galdalor.Sesam.HydroMesh.Models
{
	/// <summary>
	/// The free surface around the waterlines, split into mesh patches.
	/// </summary>
	public class SurfaceMeshModel : ISurfaceMeshModel
	{
		public SurfaceMeshModelSetting setting { get; private set; }

		public IList<Polyline> Waterlines { get; } = new List<Polyline>();
		public IList<SurfaceMeshPatch> MirroredPatches { get; } = new List<SurfaceMeshPatch>();
		public IList<Polyline> PatchSplittingCurves { get; } = new List<Polyline>();
		public IList<MeshPatchBase> RealizedPatches { get; } = new List<MeshPatchBase>();
		public IList<SurfaceMeshPatch> WakePatches { get; } = new List<SurfaceMeshPatch>();

		public double MinimumAspectRatio { get; set; }
		public SurfaceBoundaryType SurfaceBoundaryType { get; private set; }
		public double ChannelLength { get; private set; }
		public double ChannelWidth { get; private set; }
		public double ChannelDepth { get; private set; }
		public double SurfaceRadius { get; private set; }
		public double StructureLength { get; private set; }
		public string Name { get; private set; }
		public bool IsSymmetric => SymmetrySetting != Symmetry.None;
		public Symmetry SymmetrySetting { get; private set; }
		public double Zlevel { get; set; }
		public int NumberOfLongitudinalElements { get; private set; }
		public int NumberOfGirthwiseElements { get; private set; }
		public bool IsWaterlinesRecreated { get; private set; }

		public static SurfaceMeshModel CreateInstanceFrom(SurfaceMeshModelSetting setting, bool isImporting = false, bool modified = false)
		{
			throw new NotImplementedException();
		}

		public static SurfaceMeshModelSetting CreatePersistentSetting(SurfaceMeshModel model)
		{
			throw new NotImplementedException();
		}

		public bool HasPatchesOrMeshLines() { throw new NotImplementedException(); }
		public void ChangeBoundaryType(SurfaceBoundaryType type) { throw new NotImplementedException(); }
		public void ChangeChannelSize(double length, double width, double depth) { throw new NotImplementedException(); }
		public void ChangeSurfaceRadius(double radius) { throw new NotImplementedException(); }
		public void ChangeChannelMeshResolution(int m, int n) { throw new NotImplementedException(); }
		public IList<SurfaceMeshPatch> CheckPatches() { throw new NotImplementedException(); }
		public Polyline AddEllipticalSplittingCurve(Point3D startPoint, Point3D endPoint, Point3D pointOnCurve) { throw new NotImplementedException(); }
		public void AddPatchSplittingCurve(Polyline curveToAdd) { throw new NotImplementedException(); }
		public void RemovePatchSplittingCurve(Polyline curveToRemove) { throw new NotImplementedException(); }
		public Polyline UpdatePatchSplittingCurve(Polyline editingCurve, int nodeIndex, Point3D originalPosition, Point3D newPosition) { throw new NotImplementedException(); }
		public void RemovePatch(SurfaceMeshPatch patch) { throw new NotImplementedException(); }
		public void UpdatePatchCornerPoint(SurfaceMeshPatch patch, int cornerIndex, Point3D originalPosition, Point3D newPosition) { throw new NotImplementedException(); }
		public bool UpdatePatchParameters(SurfaceMeshPatch patch, int rows, int columns, double radialA, double radialC, double circumferentialA, double circumferentialC) { throw new NotImplementedException(); }
		public void UpdatePatchBoundaryConditions(SurfaceMeshPatch patch) { throw new NotImplementedException(); }
		public Rectangle CaculateExtent() { throw new NotImplementedException(); }
		public void MirrorPatches() { throw new NotImplementedException(); }
		public SurfaceMeshPatch SelectPatch(Point3D insidePoint, double distance, out int nearestCornerIndex) { throw new NotImplementedException(); }
		public SurfaceMeshPatch CreatePatch(Point3D insidePoint, double distance, out int nearestCornerIndex) { throw new NotImplementedException(); }
		public void RotatePatch(SurfaceMeshPatch patch, int index) { throw new NotImplementedException(); }
		public void Reset() { throw new NotImplementedException(); }
		public bool FillContains(Point3D testPoint) { throw new NotImplementedException(); }
		public void AddPatch(SurfaceMeshPatch patch) { throw new NotImplementedException(); }
		public void ClearMirroredPatches() { throw new NotImplementedException(); }
	}
}
