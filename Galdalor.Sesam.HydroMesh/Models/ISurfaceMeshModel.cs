/*
 * Declares a surface mesh model made of waterlines, splitting curves, the patches edited on it and
 * their mirrored copies, and an outer boundary of type None, Circular or Rectangular. Callers
 * change the curves, the patches and the boundary through its Change, Add, Remove and Update
 * members.
 */
using Galdalor.Sesam.HydroMesh.Geometries;
using System.Collections.Generic;

namespace Galdalor.Sesam.HydroMesh.Models
{

	public interface ISurfaceMeshModel
	{
		IList<Polyline> Waterlines { get; }
		/// <summary>
		/// SurfaceMeshPatch derives from MeshPatchBase, so mirrored patches share a base type with
		/// RealizedPatches.
		/// </summary>
		IList<SurfaceMeshPatch> MirroredPatches { get; }

		IList<Polyline> PatchSplittingCurves { get; }

		IList<MeshPatchBase> RealizedPatches { get; }

		double MinimumAspectRatio { get; set; }

		SurfaceBoundaryType SurfaceBoundaryType { get; }

		double ChannelLength { get; }

		double ChannelWidth { get; }

		double ChannelDepth { get; }

		double SurfaceRadius { get; }

		double StructureLength { get; }

		string Name { get; }

		bool IsSymmetric { get; }

		void ChangeBoundaryType(SurfaceBoundaryType type);

		void ChangeChannelSize(double length, double width, double depth);

		void ChangeSurfaceRadius(double radius);

		void ChangeChannelMeshResolution(int m, int n);

		IList<SurfaceMeshPatch> CheckPatches();


		Polyline AddEllipticalSplittingCurve(Point3D startPoint, Point3D endPoint, Point3D pointOnCurve);

		void AddPatchSplittingCurve(Polyline curveToAdd);

		void RemovePatchSplittingCurve(Polyline curveToRemove);

		Polyline UpdatePatchSplittingCurve(Polyline editingCurve, int nodeIndex, Point3D originalPosition, Point3D newPosition);
		void RemovePatch(SurfaceMeshPatch patch);

		void UpdatePatchCornerPoint(SurfaceMeshPatch patch, int cornerIndex, Point3D originalPosition, Point3D newPosition);

		/// <summary>
		/// The six values match the SurfaceMeshPatch properties Rows, Columns, RadialA, RadialC,
		/// CircumferentialA and CircumferentialC. On that class, setting Rows or Columns resizes
		/// the grid and leaves the interior empty until UpdateMesh runs.
		/// </summary>
		bool UpdatePatchParameters(SurfaceMeshPatch patch, int rows, int columns, double radialA, double radialC, double circumferentialA, double circumferentialC);

		void UpdatePatchBoundaryConditions(SurfaceMeshPatch patch);
		Rectangle CalculateExtent();

		void MirrorPatches();

		SurfaceMeshPatch SelectPatch(Point3D insidePoint, double distance, out int nearestCornerIndex);

		SurfaceMeshPatch CreatePatch(Point3D insidePoint, double distance, out int nearestCornerIndex);

		void RotatePatch(SurfaceMeshPatch patch, int index);

		void Reset();

		bool FillContains(Point3D testPoint);

		void AddPatch(SurfaceMeshPatch patch);

		void ClearMirroredPatches();
	}
}
