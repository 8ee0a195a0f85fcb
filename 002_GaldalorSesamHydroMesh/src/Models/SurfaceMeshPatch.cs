using System;
using Galdalor.Sesam.HydroMesh.Models;

using Galdalor.Sesam.HydroMesh.Geometries;

namespace Galdalor.Sesam.HydroMesh.Models
{
	public enum Orientation
	{
		/// <summary>
		/// Same values as WaterlineOrientation and ISectionPatch.OrientationFlag: 1 is port and -1
		/// is starboard.
		/// </summary>
		None = 0,
		PortSide = 1,
		StarboardSide = -1
	}

	public enum SurfaceBoundaryType
	{
		None = 0,
		Circular = 1,
		Rectangular = 2
	}

	public enum MeshingAlgorithmOptions
	{
		Poisson = 0,          // Poisson will distribute node (even) and discrete the poisson equation
		/// <summary>
		/// Takes the value 1 automatically.
		/// </summary>
		LinearInterpolation
	};

	public enum MeshPatchType
	{
		Neumann = 0,
		FreeSuface = 1,
		Channel = 2
	}

	public class SurfaceMeshPatch : MeshPatchBase
	{
		public SurfaceMeshPatch(double size)
		{
			throw new NotImplementedException();
		}

		public StretchMethod StretchMethod { get; set; } = Constants.DEFAULT_STRETCH_METHOD;
		public MeshingAlgorithmOptions Algorithm { get; set; }
		public double RadialA { get; set; } = Constants.DEFAULT_POISSON_A;
		public double RadialC { get; set; } = Constants.DEFAULT_POISSON_C;
		public double CircumferentialA { get; set; } = Constants.DEFAULT_POISSON_A;
		public double CircumferentialC { get; set; } = Constants.DEFAULT_POISSON_C;
		public PatchBoundaryCondition[] BoundaryConditions { get; set; }

		public override Point3D this[int row, int column]
		{
			get => throw new NotImplementedException();
			set => throw new NotImplementedException();
		}

		public void UpdateMesh()
		{
			throw new NotImplementedException();
		}
	}
}
