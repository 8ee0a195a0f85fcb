using System;
using System.Collections.Generic;

namespace OBBEBEX.One.Geometry
{
    /// <summary>
    /// An axis-aligned box stored in the local axes of a rotating coordinate system. All public
    /// points are converted to global coordinates on read.
    /// </summary>
    public struct OrientedRect3D
    {
        //------------------------------------------
        //
        //  Constructors
        //
        //------------------------------------------

        #region Constructors

        /// <summary>
        /// Creates a new OrientedRect3D with the specified coordinate system
        /// </summary>
        /// <param name="system"></param>
        public OrientedRect3D(CoordinateSystem system)
        {
            this.coordinateSystem = system;
            // Starts empty, so the first Union with a point defines the box.
            this.rectInInternalCoordinateSystem = Rect3D.Empty;
        }

        /// <summary>
        /// Creates a new OrientedRect3D with the specified coordinate system and one point
        /// </summary>
        /// <param name="system"></param>
        /// <param name="point"></param>
        public OrientedRect3D(CoordinateSystem system, Point3D point)
        {
            this.coordinateSystem = system;
            // Corners are stored in local coordinates, so extents are measured along the system
            // axes and not the global ones.
            this.rectInInternalCoordinateSystem = new Rect3D(system.TransformFromGlobalCoordinateSystem(point));
        }

        /// <summary>
        /// Creates a new OrientedRect3D with the specified coordinate system and two points
        /// </summary>
        /// <param name="system"></param>
        /// <param name="point1"></param>
        /// <param name="point2"></param>
        public OrientedRect3D(CoordinateSystem system, Point3D point1, Point3D point2)
        {
            this.coordinateSystem = system;
            this.rectInInternalCoordinateSystem = new Rect3D(system.TransformFromGlobalCoordinateSystem(point1), system.TransformFromGlobalCoordinateSystem(point2));
        }

        /// <summary>
        /// Private constructor to create a new instance of OrientedRect3D
        /// </summary>
        /// <param name="system"></param>
        /// <param name="rectInInternalSystem"></param>
        private OrientedRect3D(CoordinateSystem system, Rect3D rectInInternalSystem)
        {
            this.coordinateSystem = system;
            this.rectInInternalCoordinateSystem = rectInInternalSystem;
        }
        #endregion Constructors

        // The following fields define the rectangle: an axis aligned rectangle expressed in the local coordinate system
        // Internal implementation
        internal readonly Rect3D rectInInternalCoordinateSystem;
        /// <summary>
        /// The system only rotates, so the box's position lives entirely in the local rectangle.
        /// </summary>
        internal readonly CoordinateSystem coordinateSystem;

        /// <summary>
        /// Minimum point 
        /// </summary>
        public Point3D P1 { get { return this.coordinateSystem.TransformToGlobalCoordinateSystem(this.rectInInternalCoordinateSystem.P1); } }

        /// <summary>
        /// Maximum point 
        /// </summary>
        public Point3D P2 { get { return this.coordinateSystem.TransformToGlobalCoordinateSystem(this.rectInInternalCoordinateSystem.P2); } }

        /// <summary>
        /// Center point 
        /// </summary>
        public Point3D Center { get { return this.coordinateSystem.TransformToGlobalCoordinateSystem(this.rectInInternalCoordinateSystem.Center); } }

        /// <summary>
        /// Determines if the OrientedRectangle is empty
        /// </summary>
        public bool IsEmpty { get { return this.rectInInternalCoordinateSystem.IsEmpty; } }

        /// <summary>
        /// Location of the OrientedRectangle expressed in global coordinates
        /// </summary>
        public Point3D Location { get { return coordinateSystem.TransformToGlobalCoordinateSystem(this.rectInInternalCoordinateSystem.Location); } }

        /// <summary>
        /// Sizes are measured along the local axes and are not the global extents of the rotated
        /// box.
        /// </summary>
        public double SizeX { get { return this.rectInInternalCoordinateSystem.SizeX; } }

        public double SizeY { get { return this.rectInInternalCoordinateSystem.SizeY; } }

        public double SizeZ { get { return this.rectInInternalCoordinateSystem.SizeZ; } }

        public CoordinateSystem LocalSystem
        {
            get { return this.coordinateSystem; }
        }

        /// <summary>
        /// Return the union of a collection of points.
        /// </summary>
        /// <param name="system"></param>
        /// <param name="points"></param>
        /// <returns>Rectangle containing all the points.</returns>
        public static OrientedRect3D Union(CoordinateSystem system, IEnumerable<Point3D> points)
        {
            // These zero starts are never used as bounds. The first point overwrites them, which
            // the flag below tracks.
            double xMin = 0;
            double yMin = 0;
            double zMin = 0;
            double xMax = 0;
            double yMax = 0;
            double zMax = 0;
            bool first = true;

            foreach (Point3D globalPoint in points)
            {
                // Min and max are taken in local coordinates. Taking them in global coordinates
                // would give a box aligned to the global axes instead.
                Point3D point = system.TransformFromGlobalCoordinateSystem(globalPoint);
                double x = point.X;
                double y = point.Y;
                double z = point.Z;

                if (first)
                {
                    xMin = xMax = x;
                    yMin = yMax = y;
                    zMin = zMax = z;
                    first = false;
                }
                else
                {
                    if (x < xMin)
                    {
                        xMin = x;
                    }

                    if (x > xMax)
                    {
                        xMax = x;
                    }

                    if (y < yMin)
                    {
                        yMin = y;
                    }

                    if (y > yMax)
                    {
                        yMax = y;
                    }

                    if (z < zMin)
                    {
                        zMin = z;
                    }

                    if (z > zMax)
                    {
                        zMax = z;
                    }
                }
            }

            // With no points the result is empty in the system passed in, so that later unions
            // grow along its axes.
            if (first)
            {
                return new OrientedRect3D(system);
            }

            // The local extremes are turned back to global coordinates only because the public
            // constructor converts them to local again. The round trip can add floating-point
            // error.
            return new OrientedRect3D(system, system.TransformToGlobalCoordinateSystem(new Point3D(xMin, yMin, zMin)), system.TransformToGlobalCoordinateSystem(new Point3D(xMax, yMax, zMax)));
        }

        /// <summary>
        /// Grows the rectangle to include the point.
        /// </summary>
        public static void Union(ref OrientedRect3D orientedRect, Point3D point)
        {
            // Union is done in local space, so the box grows only along the system's axes.
            orientedRect = new OrientedRect3D(orientedRect.coordinateSystem, Rect3D.Union(orientedRect.rectInInternalCoordinateSystem, orientedRect.coordinateSystem.TransformFromGlobalCoordinateSystem(point)));
        }

        /// <summary>
        /// Returns the rectangle grown to include the point.
        /// </summary>
        public static OrientedRect3D Union(OrientedRect3D orientedRect, Point3D point)
        {
            Union(ref orientedRect, point);
            return orientedRect;
        }

        /// <summary>
        /// Offsets the given rectangle by the specified offset amounts.
        /// </summary>
        /// <param name="orientedRect"></param>
        /// <param name="offsetX">
        /// The amount on the x-axis to offset the rectangle.  If positive, resulting rectangle is to the right
        /// of the source, if negative - to the left.
        /// </param>
        /// <param name="offsetY">
        /// The amount on the y-axis to offset the rectangle.  If positive, resulting rectangle is to the
        /// right of the source, if negative - to the left.
        /// </param>
        /// <param name="offsetZ">
        /// The amount to offset the rectangle.  If positive, resulting rectangle is above source,
        /// else below.
        /// </param>
        /// <returns></returns>
        public static void Offset(ref OrientedRect3D orientedRect, double offsetX, double offsetY, double offsetZ)
        {
            // Offsets are along the local axes, not the global ones. For example, offsetX=1 moves
            // the box one unit along LocalSystem.X.
            orientedRect = new OrientedRect3D(orientedRect.coordinateSystem, Rect3D.Offset(orientedRect.rectInInternalCoordinateSystem, offsetX, offsetY, offsetZ));
        }

        /// <summary>
        /// Offsets the given rectangle by the specified offset amounts.
        /// </summary>
        /// <param name="rect"></param>
        ///<param name="offsetVector">
        /// The amount to offset the rectangle.  If the Vectors are positive, resulting rect is up or to the right
        /// of source, otherwise down or to the left.
        /// </param>
        public static void Offset(ref OrientedRect3D rect, Vector3D offsetVector)
        {
            Offset(ref rect, offsetVector.X, offsetVector.Y, offsetVector.Z);
        }

        /// <summary>
        /// Offsets the given rectangle by the specified offset amounts.
        /// </summary>
        /// <param name="rect"></param>
        ///<param name="offsetVector">
        /// The amount to offset the rectangle.  If the Vectors are positive, resulting rect is up or to the right
        /// of source, otherwise down or to the left.</param>
        public static OrientedRect3D Offset(OrientedRect3D rect, Vector3D offsetVector)
        {
            Offset(ref rect, offsetVector.X, offsetVector.Y, offsetVector.Z);
            return rect;
        }

        /// <summary>
        /// Offsets the given rectangle by the specified offset amounts.
        /// </summary>
        /// <param name="rect"></param>
        /// <param name="offsetX">
        /// The amount on the x-axis to offset the rectangle.  If positive, resulting rectangle is to the right
        /// of the source, if negative - to the left.
        /// </param>
        /// <param name="offsetY">
        /// The amount on the y-axis to offset the rectangle.  If positive, resulting rectangle is to the
        /// right of the source, if negative - to the left.
        /// </param>
        /// <param name="offsetZ">
        /// The amount to offset the rectangle.  If positive, resulting rectangle is above source,
        /// else below.
        /// </param>
        /// <returns></returns>
        public static OrientedRect3D Offset(OrientedRect3D rect, double offsetX, double offsetY, double offsetZ)
        {
            Offset(ref rect, offsetX, offsetY, offsetZ);
            return rect;
        }

        /// <summary>
        /// Compares two OrientedRect3D's for exact equality.
        /// </summary>
        /// <param name="rect1">rect to compare to rect2.</param>
        /// <param name="rect2">rect to compare to rect1.</param>
        /// <returns></returns>
        public static bool operator ==(OrientedRect3D rect1, OrientedRect3D rect2)
        {
            // Exact comparison of both fields. Two empty boxes in different systems are unequal
            // here, but Equals treats them as equal.
            return rect1.coordinateSystem == rect2.coordinateSystem && rect1.rectInInternalCoordinateSystem == rect2.rectInInternalCoordinateSystem;
        }

        /// <summary>
        /// Compares two OrientedRect3D's for exact non-equality.
        /// </summary>
        /// <param name="rect1">rect to compare to rect2.</param>
        /// <param name="rect2">rect to compare to rect1.</param>
        /// <returns></returns>
        public static bool operator !=(OrientedRect3D rect1, OrientedRect3D rect2)
        {
            return !(rect1 == rect2);
        }

        /// <summary>
        /// Compares two OrientedRect3D's for equality. Two empty rectangles are equal.
        /// </summary>
        /// <param name="rect1"></param>
        /// <param name="rect2"></param>
        /// <returns></returns>
        public static bool Equals(OrientedRect3D rect1, OrientedRect3D rect2)
        {

            // Every empty box counts as equal whatever its system or stored values, matching the
            // zero hash code below.
            if (rect1.IsEmpty)
            {
                return rect2.IsEmpty;
            }
            else
            {
                return rect1 == rect2;
            }
        }

        /// <summary>
        /// Equals - compares this OrientedRect3D with the passed in object.
        /// </summary>
        /// <returns>
        /// bool - true if the object is an instance of OrientedRect3D and if it's equal to "this".
        /// </returns>
        /// <param name='o'>The object to compare to "this"</param>
        public override bool Equals(object o)
        {
            if (!(o is OrientedRect3D))
            {
                return false;
            }

            return OrientedRect3D.Equals(this, (OrientedRect3D)o);
        }

        /// <summary>
        /// Equals - compares this OrientedRect3D with the passed in OrientedRect3D.
        /// </summary>
        /// <returns>
        /// bool - true if "value" is equal to "this".
        /// </returns>
        /// <param name='value'>The OrientedRect3D to compare to "this"</param>
        public bool Equals(OrientedRect3D value)
        {
            return OrientedRect3D.Equals(this, value);
        }

        /// <summary>
        /// Implements hash code algorithm
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            // Returns 0 for empty boxes, because Equals treats all of them as equal and they must
            // share one hash.
            if (this.IsEmpty)
            {
                return 0;
            }
            else
            {
                // The XOR of both parts is consistent with ==, since both fields take part in it.
                return this.coordinateSystem.GetHashCode() ^ this.rectInInternalCoordinateSystem.GetHashCode();
            }
        }

        /// <summary>
        /// Returns the corners of the rectangle expressed in global coordinates.
        /// </summary>
        public IEnumerable<Point3D> GetCorners()
        {
            foreach (Point3D corner in this.rectInInternalCoordinateSystem.GetCorners())
            {
                yield return this.coordinateSystem.TransformToGlobalCoordinateSystem(corner);
            }
        }

        /// <summary>
        /// Contains - returns true if the Point is within the bounds of this rect.
        /// Note that this point returns true when the point is on the boundary of the Rect.
        /// </summary>
        /// <param name="point">The point to test for containment within the Rect</param>
        public bool Contains(Point3D point)
        {
            // The point is brought into local space, so the test follows the box's rotation.
            // Boundary points count as inside.
            return rectInInternalCoordinateSystem.Contains(this.coordinateSystem.TransformFromGlobalCoordinateSystem(point));
        }

        /// <summary>
        /// Determines if the specified coordinates are inside this rectangle.
        /// </summary>
        /// <param name="x0">X coordinate of the point to test for containment.</param>
        /// <param name="y0">Y coordinate of the point to test for containment.</param>
        /// <param name="z0">Z coordinate of the point to test for containment.</param>
        /// <returns>true if the point is within this rectangle; false otherwise.</returns>
        public bool Contains(double x0, double y0, double z0)
        {
            return Contains(new Point3D(x0, y0, z0));
        }

        private static OrientedRect3D CreateEmptyOrientedRect3D()
        {
            return new OrientedRect3D(CoordinateSystem.Global, Rect3D.Empty);
        }

        /// <summary>
        /// Empty oriented rect.
        /// </summary>
        public static OrientedRect3D Empty { get; } = OrientedRect3D.CreateEmptyOrientedRect3D();

        #region Private Fields and constants

        private const string DimensionCannotBeNegative = "Dimension cannot be negative.";
        private const string InvalidRectFormat = "Invalid Rect3D format.";
        private const string EmptyString = "Empty";

        #endregion Private Fields and constants
    }
}
