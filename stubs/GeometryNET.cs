// Stand-in for Bentley.GeometryNET, which no registry serves: a small working replacement of the
// geometry types that orthotiles.Topology uses, with only the members it calls, computing for real.
using System;

namespace Bentley.GeometryNET
{
    /// <summary>
    /// Point in 3d space, equal to another with the same coordinates
    /// </summary>
    public record struct DPoint3d(double X, double Y, double Z)
    {
        public DPoint3d(double x, double y) : this(x, y, 0)
        {
        }
    }

    /// <summary>
    /// Vector in 3d space
    /// </summary>
    public record struct DVector3d(double X, double Y, double Z)
    {
        /// <summary>
        /// Vector from start to end
        /// </summary>
        public DVector3d(DPoint3d start, DPoint3d end) : this(end.X - start.X, end.Y - start.Y, end.Z - start.Z)
        {
        }

        public double Magnitude => Math.Sqrt(X * X + Y * Y + Z * Z);

        public double MagnitudeXY => Math.Sqrt(X * X + Y * Y);

        public DVector3d Rotate90CCWXY() => new DVector3d(-Y, X, Z);

        public DVector3d Rotate90CWXY() => new DVector3d(Y, -X, Z);

        /// <summary>
        /// Scales the whole vector to given length, false for a zero vector
        /// </summary>
        public bool TryScaleToLengthInPlace(double length)
        {
            double magnitude = Magnitude;
            if (magnitude == 0)
            {
                return false;
            }
            X *= length / magnitude;
            Y *= length / magnitude;
            Z *= length / magnitude;
            return true;
        }
    }

    /// <summary>
    /// Line segment from start point to end point
    /// </summary>
    public record struct DSegment3d(DPoint3d StartPoint, DPoint3d EndPoint)
    {
        /// <summary>
        /// Point at given fraction of the segment, beyond its ends below 0 and above 1
        /// </summary>
        public DPoint3d PointAtFraction(double fraction)
        {
            DVector3d direction = new DVector3d(StartPoint, EndPoint);
            return new DPoint3d(StartPoint.X + fraction * direction.X,
                                StartPoint.Y + fraction * direction.Y,
                                StartPoint.Z + fraction * direction.Z);
        }

        /// <summary>
        /// Crossing of the two unbounded lines on XY plane: fraction and point on each; false when they are parallel
        /// </summary>
        public static bool IntersectXY(DSegment3d segment0, DSegment3d segment1,
                                       out double fraction0, out DPoint3d point0, out double fraction1, out DPoint3d point1)
        {
            DVector3d direction0 = new DVector3d(segment0.StartPoint, segment0.EndPoint);
            DVector3d direction1 = new DVector3d(segment1.StartPoint, segment1.EndPoint);
            DVector3d between = new DVector3d(segment0.StartPoint, segment1.StartPoint);
            double cross = direction0.X * direction1.Y - direction0.Y * direction1.X;

            // parallel lines (cross is 0) leave fractions and points not finite
            fraction0 = (between.X * direction1.Y - between.Y * direction1.X) / cross;
            fraction1 = (between.X * direction0.Y - between.Y * direction0.X) / cross;
            point0 = segment0.PointAtFraction(fraction0);
            point1 = segment1.PointAtFraction(fraction1);
            return cross != 0;
        }
    }
}
