using System.Collections.Generic;
using System.Linq;
using Galdalor.Sesam.HydroMesh.Models;
using Galdalor.Sesam.HydroMesh.Solvers;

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
		private Point3D[,] nodes;
		private readonly double size;

		/// <summary>
		/// size is one ship length in the patch's coordinates, the unit of the Poisson control
		/// terms. The patch starts as a square of that side on z = 0 from the origin, with the
		/// default rows and columns of evenly spaced nodes.
		/// </summary>
		public SurfaceMeshPatch(double size)
		{
			this.size = size;
			nodes = new Point3D[Constants.DEFAULT_SURFACE_MESH_ROWS, Constants.DEFAULT_SURFACE_MESH_COLUMNS];
			for (int r = 0; r < Rows; r++)
				for (int c = 0; c < Columns; c++)
					nodes[r, c] = new Point3D(size * c / (Columns - 1), size * r / (Rows - 1));
			BoundaryConditions = new[] { new PatchBoundaryCondition(), new PatchBoundaryCondition(), new PatchBoundaryCondition(), new PatchBoundaryCondition() };
		}

		public StretchMethod StretchMethod { get; set; } = Constants.DEFAULT_STRETCH_METHOD;
		public MeshingAlgorithmOptions Algorithm { get; set; }
		public double RadialA { get; set; } = Constants.DEFAULT_POISSON_A;
		public double RadialC { get; set; } = Constants.DEFAULT_POISSON_C;
		public double CircumferentialA { get; set; } = Constants.DEFAULT_POISSON_A;
		public double CircumferentialC { get; set; } = Constants.DEFAULT_POISSON_C;
		public PatchBoundaryCondition[] BoundaryConditions { get; set; }

		/// <summary>
		/// Setting Rows or Columns resizes the grid. A complete boundary is divided anew along its
		/// edges; the interior is empty until UpdateMesh.
		/// </summary>
		public override int Rows
		{
			get => nodes.GetLength(0);
			set => Resize(value, Columns);
		}

		public override int Columns
		{
			get => nodes.GetLength(1);
			set => Resize(Rows, value);
		}

		public override Point3D this[int row, int column]
		{
			get => nodes[row, column];
			set => nodes[row, column] = value;
		}

		/// <summary>
		/// Spaces the boundary nodes by the stretch method and fills the interior again.
		/// </summary>
		public void UpdateMesh()
		{
			Scale(1 / size);
			MeshingSolver.CreateMesh(this);
			Scale(size);
		}

		private void Scale(double factor)
		{
			for (int r = 0; r < Rows; r++)
				for (int c = 0; c < Columns; c++)
					if (nodes[r, c] != null)
						nodes[r, c] = new Point3D(factor * nodes[r, c].X, factor * nodes[r, c].Y, nodes[r, c].Z);
		}

		private void Resize(int rows, int columns)
		{
			if (rows == Rows && columns == Columns) return;
			var edges = GetBoundaryElements();
			nodes = new Point3D[rows, columns];
			if (edges.Any(edge => edge.Contains(null))) return;

			var first = Divide(edges[0], columns);
			var last = Divide(edges[2], columns);
			for (int c = 0; c < columns; c++)
			{
				nodes[0, c] = first[c];
				nodes[rows - 1, c] = last[c];
			}
			first = Divide(edges[1], rows);
			last = Divide(edges[3], rows);
			for (int r = 0; r < rows; r++)
			{
				nodes[r, 0] = first[r];
				nodes[r, columns - 1] = last[r];
			}
		}

		private static List<Point3D> Divide(List<Point3D> edge, int count)
		{
			return edge.Count == count ? edge : LinearSplineInterpolator.DivideCurve(edge, count);
		}
	}
}
