using Galdalor.Sesam.HydroMesh.Geometries;
using Galdalor.Sesam.HydroMesh.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Galdalor.Sesam.HydroMesh.Solvers
{
    /// <summary>
    /// Fills a patch's interior nodes from its boundary nodes.
    /// </summary>
    public static class MeshingSolver
    {
        private const int MaxIterations = 5000;
        private const double Tolerance = 1E-7;

        /// <summary>
        /// Unless the method is UseEdgeCurve, the boundary nodes are first spaced along their edges
        /// by the boundary conditions. The interior is interpolated between the edges and, for
        /// Poisson, smoothed by the elliptic equations.
        /// </summary>
        public static void CreateMesh(SurfaceMeshPatch patch)
        {
            if (patch.StretchMethod != StretchMethod.UseEdgeCurve)
                SpaceBoundaryNodes(patch);
            patch.InitiateMesh(patch.ValidToInitiateMeshByRows());
            if (patch.Algorithm == MeshingAlgorithmOptions.Poisson)
                Smooth(patch);
        }

        private static void SpaceBoundaryNodes(SurfaceMeshPatch patch)
        {
            var edges = patch.GetBoundaryElements();
            // Condition i is for the edge from corner i to corner i + 1: row 0, the last column, and
            // backwards the last row and column 0.
            var spaced = edges.Select((edge, k) => LinearSplineInterpolator.PointsAt(edge, Fractions(edge.Count, patch.BoundaryConditions[(4 - k) % 4], patch.StretchMethod, k == 1 || k == 2))).ToList();
            for (int c = 0; c < patch.Columns; c++)
            {
                patch[0, c] = spaced[0][c];
                patch[patch.Rows - 1, c] = spaced[2][c];
            }
            for (int r = 0; r < patch.Rows; r++)
            {
                patch[r, 0] = spaced[1][r];
                patch[r, patch.Columns - 1] = spaced[3][r];
            }
        }

        /// <summary>
        /// Node positions (0 to 1) along an edge whose cells grow geometrically. The stretch factor
        /// is the ratio of the largest cell to the smallest, the growth ratio that of neighbour
        /// cells; the direction says where the small cells are, read from the edge's end when backwards.
        /// </summary>
        private static List<double> Fractions(int pointCount, PatchBoundaryCondition condition, StretchMethod method, bool backwards)
        {
            var cells = pointCount - 1;
            var center = (cells - 1) / 2.0;
            var fromCenter = condition.Direction == StretchDirection.GrowingFromCenter || condition.Direction == StretchDirection.ShrinkingFromCenter;
            var span = fromCenter ? center : cells - 1;
            var ratio = method == StretchMethod.GrowthRatio
                ? condition.StretchGrowthRatio
                : span > 0 ? Math.Pow(condition.StretchP, 1 / span) : 1;

            var fractions = new List<double> { 0 };
            for (int k = 0; k < cells; k++)
            {
                var exponent = fromCenter ? Math.Abs(k - center) : k;
                if (condition.Direction == StretchDirection.Shrinking || condition.Direction == StretchDirection.ShrinkingFromCenter)
                    exponent = -exponent;
                fractions.Add(fractions[k] + Math.Pow(ratio, exponent));
            }
            return fractions.Select(f => backwards ? 1 - f / fractions[cells] : f / fractions[cells]).OrderBy(f => f).ToList();
        }

        /// <summary>
        /// Gauss-Seidel on the elliptic grid equations
        /// a x_cc - 2b x_cr + g x_rr + J^2 (P x_c + Q x_r) = 0 in the X-Y plane, with c the column
        /// and r the row index. The control terms attract lines: Q = -RadialA exp(-RadialC r) draws
        /// the rows toward row 0, P = -CircumferentialA exp(-CircumferentialC c) the columns toward
        /// column 0.
        /// </summary>
        private static void Smooth(SurfaceMeshPatch patch)
        {
            int rows = patch.Rows, columns = patch.Columns;
            var x = new double[rows, columns];
            var y = new double[rows, columns];
            for (int i = 0; i < rows; i++)
                for (int j = 0; j < columns; j++)
                {
                    x[i, j] = patch[i, j].X;
                    y[i, j] = patch[i, j].Y;
                }
            var size = patch[0, 0].DistanceTo(patch[rows - 1, columns - 1]) + patch[0, columns - 1].DistanceTo(patch[rows - 1, 0]);

            for (int iteration = 0; iteration < MaxIterations; iteration++)
            {
                var change = 0.0;
                for (int i = 1; i < rows - 1; i++)
                {
                    var q = -patch.RadialA * Math.Exp(-patch.RadialC * i);
                    for (int j = 1; j < columns - 1; j++)
                    {
                        var p = -patch.CircumferentialA * Math.Exp(-patch.CircumferentialC * j);
                        var xc = (x[i, j + 1] - x[i, j - 1]) / 2;
                        var yc = (y[i, j + 1] - y[i, j - 1]) / 2;
                        var xr = (x[i + 1, j] - x[i - 1, j]) / 2;
                        var yr = (y[i + 1, j] - y[i - 1, j]) / 2;
                        var a = xr * xr + yr * yr;
                        var b = xc * xr + yc * yr;
                        var g = xc * xc + yc * yc;
                        var jacobian = xc * yr - xr * yc;
                        // Limited so that a control term alone can at most triple the next cell.
                        var rowControl = Math.Max(-g, Math.Min(g, jacobian * jacobian * q));
                        var columnControl = Math.Max(-a, Math.Min(a, jacobian * jacobian * p));
                        var xcr = (x[i + 1, j + 1] - x[i + 1, j - 1] - x[i - 1, j + 1] + x[i - 1, j - 1]) / 4;
                        var ycr = (y[i + 1, j + 1] - y[i + 1, j - 1] - y[i - 1, j + 1] + y[i - 1, j - 1]) / 4;
                        var newX = (a * (x[i, j + 1] + x[i, j - 1]) + g * (x[i + 1, j] + x[i - 1, j]) - 2 * b * xcr + columnControl * xc + rowControl * xr) / (2 * (a + g));
                        var newY = (a * (y[i, j + 1] + y[i, j - 1]) + g * (y[i + 1, j] + y[i - 1, j]) - 2 * b * ycr + columnControl * yc + rowControl * yr) / (2 * (a + g));
                        change = Math.Max(change, Math.Abs(newX - x[i, j]) + Math.Abs(newY - y[i, j]));
                        x[i, j] = newX;
                        y[i, j] = newY;
                    }
                }
                if (change < Tolerance * size) break;
            }

            for (int i = 1; i < rows - 1; i++)
                for (int j = 1; j < columns - 1; j++)
                    patch[i, j] = new Point3D(x[i, j], y[i, j], patch[i, j].Z);
        }
    }
}
