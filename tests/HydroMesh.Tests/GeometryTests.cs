/*
 * Checks the geometry helpers: the rotation order, offset and inverse of PlnToSsgTransformer, the
 * axis a zero-angle Quaternion reports, Polyline winding and even-odd containment, and the
 * CoordinateSystem and OrientedRect3D types reached through the G alias. All coordinate
 * comparisons go through AssertNear, which rounds to nine decimals.
 */
using System.Collections.Generic;
using System.Linq;
using Galdalor.Sesam.HydroMesh.Geometries;
using Galdalor.Sesam.HydroMesh.Utils;
using Xunit;
using G = OBBEBEX.One.Geometry;

namespace HydroMesh.Tests;

public class GeometryTests
{
    private static void AssertNear(double x, double y, double z, double ax, double ay, double az)
    {
        Assert.Equal(x, ax, 9);
        Assert.Equal(y, ay, 9);
        Assert.Equal(z, az, 9);
    }

    /// <summary>
    /// The flat list is paired up as x, y, and an odd trailing value is dropped by the integer
    /// division.
    /// </summary>
    private static Polyline Line(params double[] xy)
    {
        return new Polyline(Enumerable.Range(0, xy.Length / 2).Select(i => new Point3D(xy[2 * i], xy[2 * i + 1])).ToList());
    }

    // Heel about X, trim about Y, rotz about Z, applied in that order; the offset is subtracted
    // after the rotations when rotateFirst, before them otherwise.
    [Theory]
    [InlineData(true, 0, 0, 0, 90, 0, 0, 0, 1, 0, 0, 0, 1)]
    [InlineData(true, 0, 0, 0, 0, 90, 0, 0, 0, 1, 1, 0, 0)]
    [InlineData(true, 0, 0, 0, 0, 0, 90, 1, 0, 0, 0, 1, 0)]
    [InlineData(true, 0, 0, 0, 90, 90, 0, 0, 1, 0, 1, 0, 0)]
    [InlineData(true, 1, 2, 3, 0, 0, 90, 1, 0, 0, -1, -1, -3)]
    [InlineData(false, 1, 2, 3, 0, 0, 90, 1, 0, 0, 2, 0, -3)]
    public void FromPlnToSsg_RotatesInDegreesInOrderAndSubtractsOffset(bool rotateFirst, double dx, double dy, double dz,
        double heel, double trim, double rotz, double px, double py, double pz, double ex, double ey, double ez)
    {
        // In worked rows with rotateFirst, rotz 90 turns (1, 0, 0) into (0, 1, 0), and subtracting
        // (1, 2, 3) gives (-1, -1, -3). Without it, (1, 0, 0) - (1, 2, 3) = (0, -2, -3) is turned
        // into (2, 0, -3). Heel 90 then trim 90 takes (0, 1, 0) to (0, 0, 1) and then to (1, 0,
        // 0).
        var transformer = PlnToSsgTransformer.CreateTransformer(rotateFirst, dx, dy, dz, heel, trim, rotz);

        var result = transformer.FromPlnToSsg(new Point3D(px, py, pz));

        AssertNear(ex, ey, ez, result.X, result.Y, result.Z);
    }

    [Fact]
    public void Quaternion_AxisOfAZeroRotationIsDefined()
    {
        // Although (1, 0, 0) is given, a zero angle is expected to yield the defined axis (0, 1,
        // 0).
        var axis = new Quaternion(new Vector3D(1, 0, 0), 0).Axis;

        AssertNear(0, 1, 0, axis.X, axis.Y, axis.Z);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void FromSsgToPln_UndoesFromPlnToSsg(bool rotateFirst)
    {
        var transformer = PlnToSsgTransformer.CreateTransformer(rotateFirst, 1.5, -2, 3, 10, -20, 35);
        var global = transformer.FromPlnToSsg(new Point3D(4, 5, 6));

        var back = transformer.FromSsgToPln(global);

        AssertNear(4, 5, 6, back.X, back.Y, back.Z);
        // Without this check an identity transform would also pass the round trip.
        Assert.NotEqual(4, global.X, 3);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void Redirect_SetsWindingAndIsClockwiseReportsIt(bool clockwise)
    {
        // The square listed (0,0), (0,1), (1,1), (1,0) winds clockwise. Redirect(true) leaves
        // (0,1) second, while Redirect(false) must reverse the winding, which puts a point with x
        // 1 second.
        var square = Line(0, 0, 0, 1, 1, 1, 1, 0);
        Assert.True(square.IsClockwise());

        square.Redirect(clockwise);

        Assert.Equal(clockwise, square.IsClockwise());
        Assert.Equal(clockwise ? 0 : 1, square[1].X);
    }

    // A U shape: two arms x in [0,1] and [2,3] joined below y = 1; the notch is x in (1,2), y > 1.
    private static Polyline UShape() => Line(0, 0, 3, 0, 3, 3, 2, 3, 2, 1, 1, 1, 1, 3, 0, 3);

    [Theory]
    [InlineData(0.5, 2, true)]
    [InlineData(2.5, 2, true)]
    [InlineData(1.5, 0.5, true)]
    [InlineData(1.5, 2, false)]
    [InlineData(4, 1, false)]
    [InlineData(-1, 0.5, false)]
    public void Contains_PointFollowsEvenOddRule(double x, double y, bool expected)
    {
        // The rows check each arm, the base under the notch, the notch itself and two outside
        // points. The notch point (1.5, 2) lies inside the bounding box but outside the shape.
        Assert.Equal(expected, UShape().Contains(new Point3D(x, y)));
    }

    [Theory]
    [InlineData(1, 0, 0, 1, 0, 1, 0, 1, 0, 0, 0, 1)]
    [InlineData(1, 1, 0, 0, 0, 1, -0.70710678118654757, 0.70710678118654757, 0, 0, 0, 1)]
    [InlineData(0, 0, 1, 0, 0, 0, 1, 0, 0, 0, 1, 0)]
    [InlineData(0, 1, 0, 0, -3, 0, -1, 0, 0, 0, 0, 1)]
    public void CoordinateSystem_BuildsRightHandedAxes(double xx, double xy, double xz, double zx, double zy, double zz,
        double yx, double yy, double yz, double ex, double ey, double ez)
    {
        // Y is expected as z × x, and Z is rebuilt as x × y: for x (1, 1, 0) and z (0, 0, 1), y =
        // (-1, 1, 0)/√2. A zero z, or z (0, -3, 0) parallel to x, must still yield a right-handed
        // frame.
        var system = new G.CoordinateSystem(new G.Vector3D(xx, xy, xz), new G.Vector3D(zx, zy, zz));

        AssertNear(yx, yy, yz, system.Y.X, system.Y.Y, system.Y.Z);
        AssertNear(ex, ey, ez, system.Z.X, system.Z.Y, system.Z.Z);
    }

    [Fact]
    public void CoordinateSystem_TransformsPointsBothWays()
    {
        // With only the x vector (1, 1, 0) given, the point (1, 1, 2) lies on that axis at √2, so
        // its local coordinates are (√2, 0, 2).
        var system = new G.CoordinateSystem(new G.Vector3D(1, 1, 0));

        var local = system.TransformFromGlobalCoordinateSystem(new G.Point3D(1, 1, 2));
        var global = system.TransformToGlobalCoordinateSystem(local);

        AssertNear(System.Math.Sqrt(2), 0, 2, local.X, local.Y, local.Z);
        AssertNear(1, 1, 2, global.X, global.Y, global.Z);
    }

    [Fact]
    public void OrientedRect3D_GrowsAlongItsSystemFromAnEmptyUnion()
    {
        // In the system along (1, 1, 0), local y is (y - x)/√2, and the three points span local x
        // 0 to 2√2, local y 0 to 1/√2 and z 0 to 1. So (1.5, 2, 0.5), with local y 0.5/√2, is
        // inside, and (2, 0, 0.5), with local y -√2, is outside, though an axis-aligned box around
        // the points would contain it.
        var system = new G.CoordinateSystem(new G.Vector3D(1, 1, 0), new G.Vector3D(0, 0, 1));
        var box = G.OrientedRect3D.Union(system, new G.Point3D[0]);
        foreach (var point in new[] { new G.Point3D(0, 0, 0), new G.Point3D(2, 2, 0), new G.Point3D(1, 2, 1) })
            G.OrientedRect3D.Union(ref box, point);

        Assert.True(box.Contains(new G.Point3D(1.5, 2, 0.5)));
        Assert.False(box.Contains(new G.Point3D(2, 0, 0.5)));
    }
}
