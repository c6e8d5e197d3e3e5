/*
 * Provides XY-plane geometry helpers for MicroStation: an even-odd ray test for point-in-polygon,
 * offsetting of an open polyline into a closed band and of a closed vertex ring into an inner
 * ring, Douglas-Peucker simplification, and building a closed complex shape element from a vertex
 * array. OffsetBoundaryAreaXY calls IsInsidePolygonXY to decide whether each shifted corner must
 * be mirrored. DouglasPeuckerXY converts its tolerance through UorInMU before recursing, with
 * PerpLenghtXY as the distance measure. Vertex lists are treated as open rings: the code adds the
 * closing edge from the last vertex back to the first itself. UorInMU and CreateComplexShape read
 * whichever DGN model is active at the moment they run.
 */
using Bentley.MstnPlatformNET;
using Bentley.DgnPlatformNET;
using Bentley.GeometryNET;
using Bentley.DgnPlatformNET.Elements;

using System.Collections.Generic;
using System.Linq;
using System;
using System.Runtime.InteropServices;

namespace orthotiles
{
    /// <summary>
    /// Stateless helpers; the only outside state is the active file and model, which the properties
    /// at the end look up on every access.
    /// </summary>
    public static class Topology
    {
        /// <summary>
        /// Determinates if given point is inside of polygon on XY plane
        /// </summary>
        /// <param name="point">3d point of interes</param>
        /// <param name="polygonVertices">list of vertices of polygon</param>
        /// <returns></returns>
        public static bool IsInsidePolygonXY(DPoint3d point, List<DPoint3d> polygonVertices)
        {
            bool isInside = false;
            // The ray runs from the point towards +X, at the point's own Y, to a very large X, so
            // every edge it crosses lies to the right of the point.
            DPoint3d rayOut = new DPoint3d(long.MaxValue, point.Y);
            DSegment3d ray = new DSegment3d(point, rayOut);
            DSegment3d side = new DSegment3d();
            DPoint3d pCommon;
            double factor0, factor1;
            int intersectionCount = 0;

            // Tests edges between consecutive vertices; the closing edge from the last vertex to
            // the first is tested separately after the loop.
            for (int i = 0; i < polygonVertices.Count-1; i++)
            {
                side.StartPoint = polygonVertices[i];
                side.EndPoint = polygonVertices[i + 1];
                // A crossing counts only when it lies strictly inside both the ray and the edge
                // (fractions between 0 and 1, exclusive), so a ray passing exactly through a
                // vertex adds nothing. Example: point (1,1) in the square (0,0),(2,0),(2,2),(0,2)
                // crosses only edge (2,0)-(2,2), at fraction 0.5; the closing edge's line is hit
                // at a negative ray fraction, so the count is 1 and the point is inside.
                if (DSegment3d.IntersectXY(ray, side, out factor0, out pCommon, out factor1, out _)
                    && factor0 > 0 && factor0 < 1 && factor1 > 0 && factor1 < 1)
                {
                    ++intersectionCount;
                }
            }

            // Closing edge from the last vertex back to the first; this needs a non-empty list.
            side.StartPoint = polygonVertices[polygonVertices.Count - 1];
            side.EndPoint = polygonVertices[0];
            if (DSegment3d.IntersectXY(ray, side, out factor0, out pCommon, out factor1, out _)
                && factor0 > 0 && factor0 < 1 && factor1 > 0 && factor1 < 1)
            {
                ++intersectionCount;
            }
            // if is insection occured odd number of times it means that point is inside
            if (intersectionCount % 2 != 0)
            {
                isInside = true;
            }

            return isInside;
        }

        /// <summary>
        /// Creates polygon offset line from inserted vertices list
        /// </summary>
        /// <param name="vertList">list of 3d points</param>
        /// <param name="offset">value of offset</param>
        /// <returns></returns>
        public static DPoint3d[] OffsetBoundaryLineXY(List<DPoint3d> vertList, double offset)
        {
            // Builds a closed outline around an open polyline at distance offset on both sides.
            // Indices 0..count-1 hold the left side in polyline order and count..2*count-1 hold
            // the right side in reverse order, so reading the array in order walks out along the
            // left and back along the right. Example with count 4: left corners go to slots
            // 0,1,2,3 and right corners to 7,6,5,4. At least two vertices are needed.
            int count = vertList.Count;
            DPoint3d[] outVertices = new DPoint3d[count * 2];
            DSegment3d lineA = new DSegment3d();
            DSegment3d lineB = new DSegment3d();
            DPoint3d startPointA = new DPoint3d();
            DPoint3d endPointA = new DPoint3d();
            DPoint3d startPointB = new DPoint3d();
            DPoint3d endPointB = new DPoint3d();
            DPoint3d pCommon;
            double param0, param1;

            // Offsetting boundary line inside of tile on first line
            DVector3d refVector1 = new DVector3d(vertList[0], vertList[1]);
            lineA = new DSegment3d(vertList[0], vertList[1]);
            // The fraction -offset/lengthXY steps backwards from the first vertex along the first
            // segment, so the outline extends offset beyond the start in XY; for a 10-unit segment
            // and offset 2 the fraction is -0.2.
            DPoint3d tmpPoint = lineA.PointAtFraction((offset / refVector1.MagnitudeXY) * (-1.0));

            DVector3d leftVect1 = refVector1.Rotate90CCWXY();
            DVector3d rightVect1 = refVector1.Rotate90CWXY();
            // For a level segment the factor Magnitude/MagnitudeXY is 1, so the side shift is
            // exactly offset. If the rotated vector carries the segment's Z, the factor makes its
            // XY part equal offset: for segment (3,0,4) and offset 1 the length becomes 5/3,
            // giving (0,1,4/3). Only X and Y of these vectors are used.
            leftVect1.TryScaleToLengthInPlace(offset * refVector1.Magnitude / refVector1.MagnitudeXY);
            rightVect1.TryScaleToLengthInPlace(offset * refVector1.Magnitude / refVector1.MagnitudeXY);

            // Only X and Y are written, so the Z of the start and end cap corners stays at the
            // array default of zero.
            outVertices[0].X = tmpPoint.X + leftVect1.X;
            outVertices[0].Y = tmpPoint.Y + leftVect1.Y;
            // The right-hand start corner goes to the last slot, so it closes the outline back to
            // index 0.
            outVertices[count * 2 - 1].X = tmpPoint.X + rightVect1.X;
            outVertices[count * 2 - 1].Y = tmpPoint.Y + rightVect1.Y;

            // Offsetting boundary line inside of tile -> 2nd line to next one before last
            for (int i = 1; i < count - 1; i++)
            {
                // For an interior vertex i, the incoming segment (i-1 to i) and the outgoing
                // segment (i to i+1) are each shifted sideways by offset, and their crossing
                // becomes the mitred corner.
                refVector1 = new DVector3d(vertList[i - 1], vertList[i]);
                DVector3d refVector2 = new DVector3d(vertList[i], vertList[i + 1]);
                leftVect1 = refVector1.Rotate90CCWXY();
                rightVect1 = refVector1.Rotate90CWXY();
                DVector3d leftVect2 = refVector2.Rotate90CCWXY();
                DVector3d rightVect2 = refVector2.Rotate90CWXY();

                leftVect1.TryScaleToLengthInPlace(offset * refVector1.Magnitude / refVector1.MagnitudeXY);
                rightVect1.TryScaleToLengthInPlace(offset * refVector1.Magnitude / refVector1.MagnitudeXY);
                leftVect2.TryScaleToLengthInPlace(offset * refVector2.Magnitude / refVector2.MagnitudeXY);
                rightVect2.TryScaleToLengthInPlace(offset * refVector2.Magnitude / refVector2.MagnitudeXY);

                startPointA.X = vertList[i - 1].X + leftVect1.X;
                startPointA.Y = vertList[i - 1].Y + leftVect1.Y;
                endPointA.X = vertList[i].X + leftVect1.X;
                endPointA.Y = vertList[i].Y + leftVect1.Y;

                startPointB.X = vertList[i].X + leftVect2.X;
                startPointB.Y = vertList[i].Y + leftVect2.Y;
                endPointB.X = vertList[i + 1].X + leftVect2.X;
                endPointB.Y = vertList[i + 1].Y + leftVect2.Y;

                lineA = new DSegment3d(startPointA, endPointA);
                lineB = new DSegment3d(startPointB, endPointB);
                // param0 and param1 are not checked, so the crossing is accepted even when it lies
                // on the extension of either shifted segment, as on the outer side of a bend. When
                // IntersectXY returns false, the shifted copy of vertex i on the incoming segment
                // is used instead.
                bool areIntersecting = DSegment3d.IntersectXY(lineA, lineB,
                                                              out param0, out pCommon, out param1, out _);
                if(!areIntersecting)
                {
                    outVertices[i] = endPointA;
                }
                else
                {
                    outVertices[i] = pCommon;
                }

                // The same construction with the clockwise perpendicular gives the right-side
                // corner, which is stored mirrored at 2*count-1-i.
                startPointA.X = vertList[i - 1].X + rightVect1.X;
                startPointA.Y = vertList[i - 1].Y + rightVect1.Y;
                endPointA.X = vertList[i].X + rightVect1.X;
                endPointA.Y = vertList[i].Y + rightVect1.Y;

                startPointB.X = vertList[i].X + rightVect2.X;
                startPointB.Y = vertList[i].Y + rightVect2.Y;
                endPointB.X = vertList[i + 1].X + rightVect2.X;
                endPointB.Y = vertList[i + 1].Y + rightVect2.Y;

                lineA = new DSegment3d(startPointA, endPointA);
                lineB = new DSegment3d(startPointB, endPointB);
                areIntersecting = DSegment3d.IntersectXY(lineA, lineB,
                                                         out param0, out pCommon, out param1, out _);
                if (!areIntersecting)
                {
                    outVertices[2 * count - 1 - i] = endPointA;
                }
                else
                {
                    outVertices[2 * count - 1 - i] = pCommon;
                }
            }

            // Offsetting boundary line inside of tile last line
            refVector1 = new DVector3d(vertList[count - 2], vertList[count - 1]);
            lineA = new DSegment3d(vertList[count - 2], vertList[count - 1]);
            // The fraction 1 + offset/lengthXY extends past the last vertex by offset in XY,
            // matching the start cap. Its two corners land in the adjacent middle slots count-1
            // and count, which joins the left run to the right run.
            tmpPoint = lineA.PointAtFraction(1.0 + offset / refVector1.MagnitudeXY);
            
            leftVect1 = refVector1.Rotate90CCWXY();
            rightVect1 = refVector1.Rotate90CWXY();
            leftVect1.TryScaleToLengthInPlace(offset * refVector1.Magnitude / refVector1.MagnitudeXY);
            rightVect1.TryScaleToLengthInPlace(offset * refVector1.Magnitude / refVector1.MagnitudeXY);

            outVertices[count - 1].X = tmpPoint.X + leftVect1.X;
            outVertices[count - 1].Y = tmpPoint.Y + leftVect1.Y;
            outVertices[count].X = tmpPoint.X + rightVect1.X;
            outVertices[count].Y = tmpPoint.Y + rightVect1.Y;

            return outVertices;
        }

        /// <summary>
        /// Creates offsetted polygon with given vertices and given offset
        /// </summary>
        /// <param name="vertList">list of 2d points</param>
        /// <param name="offset">offset from horizontal position</param>
        /// <returns></returns>
        public static DPoint3d[] OffsetBoundaryAreaXY(List<DPoint3d> vertList, double offset)
        {
            // Treats vertList as a closed ring with no repeated last vertex and returns one
            // shifted corner per vertex, in the same order. Each corner is the crossing of the two
            // edges meeting at that vertex after both are shifted offset to their left
            // (counter-clockwise perpendicular). The first and last vertices wrap around to use
            // the closing edge.
            int count = vertList.Count;
            DPoint3d[] outVertices = new DPoint3d[count];
            DSegment3d lineA = new DSegment3d();
            DSegment3d lineB = new DSegment3d();
            DPoint3d startPointA = new DPoint3d();
            DPoint3d endPointA = new DPoint3d();
            DPoint3d startPointB = new DPoint3d();
            DPoint3d endPointB = new DPoint3d();
            DPoint3d pCommon;
            double param0, param1;

            // Offsetting first boundary
            DVector3d previousToCurrentVector = new DVector3d(vertList[count - 1], vertList[0]);
            DVector3d currentToNextVector = new DVector3d(vertList[0], vertList[1]);
            DVector3d rotatePreviousToCurrentVector = previousToCurrentVector.Rotate90CCWXY();
            DVector3d rotateCurrentToNextVector = currentToNextVector.Rotate90CCWXY();

            rotatePreviousToCurrentVector.TryScaleToLengthInPlace(offset * previousToCurrentVector.Magnitude / previousToCurrentVector.MagnitudeXY);
            rotateCurrentToNextVector.TryScaleToLengthInPlace(offset * currentToNextVector.Magnitude / currentToNextVector.MagnitudeXY);

            startPointA.X = vertList[count - 1].X + rotatePreviousToCurrentVector.X;
            startPointA.Y = vertList[count - 1].Y + rotatePreviousToCurrentVector.Y;
            endPointA.X = vertList[0].X + rotatePreviousToCurrentVector.X;
            endPointA.Y = vertList[0].Y + rotatePreviousToCurrentVector.Y;

            startPointB.X = vertList[0].X + rotateCurrentToNextVector.X;
            startPointB.Y = vertList[0].Y + rotateCurrentToNextVector.Y;
            endPointB.X = vertList[1].X + rotateCurrentToNextVector.X;
            endPointB.Y = vertList[1].Y + rotateCurrentToNextVector.Y;

            lineA = new DSegment3d(startPointA, endPointA);
            lineB = new DSegment3d(startPointB, endPointB);
            bool intersect = DSegment3d.IntersectXY(lineA, lineB,
                                                    out param0, out pCommon, out param1, out _);
            
            // If IntersectXY returns false, the shifted vertex on the incoming edge is kept;
            // otherwise the crossing is used whatever its fractions.
            if (!intersect)
            {
                outVertices[0] = endPointA;
            }
            else
            {
                outVertices[0] = pCommon;
            }

            // Inverting offsetted boundary point if it's outside of polygon
            if(IsInsidePolygonXY(outVertices[0], vertList) == false)
            {
                previousToCurrentVector = new DVector3d(vertList[0], outVertices[0]);
                previousToCurrentVector = previousToCurrentVector.Rotate90CWXY();
                previousToCurrentVector = previousToCurrentVector.Rotate90CWXY();
                outVertices[0].X = previousToCurrentVector.X + vertList[0].X;
                outVertices[0].Y = previousToCurrentVector.Y + vertList[0].Y;
            }

            // Offsetting boundary from 2nd to next before last
            for(int i = 1; i < count - 1; i++)
            {
                // Interior vertices use their immediate neighbours, then go through the same
                // intersect, fallback and mirror steps as vertex 0.
                previousToCurrentVector = new DVector3d(vertList[i - 1], vertList[i]);
                currentToNextVector = new DVector3d(vertList[i], vertList[i + 1]);
                rotatePreviousToCurrentVector = previousToCurrentVector.Rotate90CCWXY();
                rotateCurrentToNextVector = currentToNextVector.Rotate90CCWXY();

                rotatePreviousToCurrentVector.TryScaleToLengthInPlace(offset * previousToCurrentVector.Magnitude / previousToCurrentVector.MagnitudeXY);
                rotateCurrentToNextVector.TryScaleToLengthInPlace(offset * currentToNextVector.Magnitude / currentToNextVector.MagnitudeXY);

                startPointA.X = vertList[i - 1].X + rotatePreviousToCurrentVector.X;
                startPointA.Y = vertList[i - 1].Y + rotatePreviousToCurrentVector.Y;
                endPointA.X = vertList[i].X + rotatePreviousToCurrentVector.X;
                endPointA.Y = vertList[i].Y + rotatePreviousToCurrentVector.Y;

                startPointB.X = vertList[i].X + rotateCurrentToNextVector.X;
                startPointB.Y = vertList[i].Y + rotateCurrentToNextVector.Y;
                endPointB.X = vertList[i + 1].X + rotateCurrentToNextVector.X;
                endPointB.Y = vertList[i + 1].Y + rotateCurrentToNextVector.Y;

                lineA = new DSegment3d(startPointA, endPointA);
                lineB = new DSegment3d(startPointB, endPointB);
                intersect = DSegment3d.IntersectXY(lineA, lineB,
                                                   out param0, out pCommon, out param1, out _);

                if (!intersect)
                {
                    outVertices[i] = endPointA;
                }
                else
                {
                    outVertices[i] = pCommon;
                }
                // The inside test runs against the original vertices, not the shifted ones, so its
                // strict-crossing rule decides the flip.
                if (IsInsidePolygonXY(outVertices[i], vertList) == false)
                {
                    previousToCurrentVector = new DVector3d(vertList[i], outVertices[i]);
                    previousToCurrentVector = previousToCurrentVector.Rotate90CWXY();
                    previousToCurrentVector = previousToCurrentVector.Rotate90CWXY();
                    outVertices[i].X = previousToCurrentVector.X + vertList[i].X;
                    outVertices[i].Y = previousToCurrentVector.Y + vertList[i].Y;
                }
            }

            // Offsetting last boundary
            previousToCurrentVector = new DVector3d(vertList[count - 2], vertList[count - 1]);
            // The last vertex's outgoing edge is the closing edge back to vertex 0.
            currentToNextVector = new DVector3d(vertList[count - 1], vertList[0]);
            rotatePreviousToCurrentVector = previousToCurrentVector.Rotate90CCWXY();
            rotateCurrentToNextVector = currentToNextVector.Rotate90CCWXY();

            rotatePreviousToCurrentVector.TryScaleToLengthInPlace(offset * previousToCurrentVector.Magnitude / previousToCurrentVector.MagnitudeXY);
            rotateCurrentToNextVector.TryScaleToLengthInPlace(offset * currentToNextVector.Magnitude / currentToNextVector.MagnitudeXY);

            startPointA.X = vertList[count - 2].X + rotatePreviousToCurrentVector.X;
            startPointA.Y = vertList[count - 2].Y + rotatePreviousToCurrentVector.Y;
            endPointA.X = vertList[count - 1].X + rotatePreviousToCurrentVector.X;
            endPointA.Y = vertList[count - 1].Y + rotatePreviousToCurrentVector.Y;

            startPointB.X = vertList[count - 1].X + rotateCurrentToNextVector.X;
            startPointB.Y = vertList[count - 1].Y + rotateCurrentToNextVector.Y;
            endPointB.X = vertList[0].X + rotateCurrentToNextVector.X;
            endPointB.Y = vertList[0].Y + rotateCurrentToNextVector.Y;

            lineA = new DSegment3d(startPointA, endPointA);
            lineB = new DSegment3d(startPointB, endPointB);
            intersect = DSegment3d.IntersectXY(lineA, lineB,
                                               out param0, out pCommon, out param1, out _);

            if (!intersect)
            {
                outVertices[count - 1] = endPointA;
            }
            else
            {
                outVertices[count - 1] = pCommon;
            }

            if(IsInsidePolygonXY(outVertices[count-1], vertList) == false)
            {
                previousToCurrentVector = new DVector3d(vertList[count - 1], outVertices[count - 1]);
                previousToCurrentVector = previousToCurrentVector.Rotate90CWXY();
                previousToCurrentVector = previousToCurrentVector.Rotate90CWXY();
                outVertices[count - 1].X = previousToCurrentVector.X + vertList[count - 1].X;
                outVertices[count - 1].Y = previousToCurrentVector.Y + vertList[count - 1].Y;
            }

            return outVertices;
        }

        /// <summary>
        /// Retrieves UOR to master unit ratio from active DGN model.
        /// </summary>
        /// <returns>master unit ratio</returns>
        public static double UorInMU()
        {
            // UorPerMaster is the number of units of resolution in one master unit of the active
            // model; multiplying a master-unit length by it gives UORs.
            return model.GetModelInfo().UorPerMaster;
        }

        /// <summary>
        /// performs the Douglas-Peucker alghorithm to simplify polygon
        /// </summary>
        /// <param name="initialPoints">Points defining the polygon</param>
        /// <param name="tolerance">The tolerance [in MU] when simplifying, can be 0.1-0.25</param>
        /// <returns>the simplified list of polygon points</returns>
        public static List<DPoint3d> DouglasPeuckerXY(List<DPoint3d> initialPoints, double tolerance)
        {

            // A null list, or one with three points or fewer, comes back as the same reference
            // with no simplification.
            if (initialPoints == null || initialPoints.Count <= 3)
            {
                return initialPoints;
            }
            // The tolerance arrives in master units and is converted to UORs, so the points are
            // expected in UORs too; for example, 0.1 MU at 1000 UOR per master becomes 100.
            tolerance *= UorInMU();

            int first = 0;
            int last = initialPoints.Count - 1;

            List<int> indexs = new List<int>();
            indexs.Add(first);
            indexs.Add(last);
            // Trailing exact copies of the first point, as in a closed ring, are stepped over so
            // the base chord is not zero length; PerpLenghtXY would return NaN against such a
            // chord and nothing would be kept. The list needs at least one point that is not Equal
            // to the first.
            while (initialPoints[first].Equals(initialPoints[last]))
            {
                last--;
            }
            // When duplicates were skipped, the original last index stays in the result alongside
            // the new end, so a closed ring stays closed; any duplicates between those two indices
            // are dropped.
            if (last != initialPoints.Count - 1)
            {
                indexs.Add(last);
            }
            DouglasPeucker(initialPoints, first, last, tolerance, ref indexs);

            List<DPoint3d> res = new List<DPoint3d>();
            // Indexes are gathered in recursion order, so sorting restores input order. Each index
            // appears once, because every recursive call picks from strictly inside its own range.
            indexs.Sort();

            foreach (int i in indexs)
            {
                res.Add(initialPoints[i]);
            }
            return res;
        }

        /// <summary>
        /// internal recurse
        /// </summary>
        private static void DouglasPeucker(List<DPoint3d> points, int firstPoint, int lastPoint, double tolerance, ref List<int> pointIndexToKeep)
        {
            // Finds the interior point farthest from the chord firstPoint-lastPoint in XY; on a
            // tie, the earliest index wins because the comparison is strict.
            double maxDistance = 0;
            double distance = 0;
            int indexFurtherPoint = 0;

            for (int i = firstPoint + 1; i < lastPoint; i++)
            {
                distance = PerpLenghtXY(points[firstPoint], points[lastPoint], points[i]);
                if (distance > maxDistance)
                {
                    maxDistance = distance;
                    indexFurtherPoint = i;
                }
            }

            // Above tolerance, the farthest point is kept and both halves are simplified around
            // it; otherwise every point strictly between the ends is dropped. A range with no
            // interior points leaves maxDistance at 0 and stops the recursion.
            if (maxDistance > tolerance)
            {
                pointIndexToKeep.Add(indexFurtherPoint);

                DouglasPeucker(points, firstPoint, indexFurtherPoint, tolerance, ref pointIndexToKeep);
                DouglasPeucker(points, indexFurtherPoint, lastPoint, tolerance, ref pointIndexToKeep);
            }
        }

        /// <summary>
        /// returns the perpendicular distance from a Point3d to a line
        /// </summary>
        public static double PerpLenghtXY(DPoint3d a, DPoint3d b, DPoint3d c)
        {
            // Gives the distance from c to the infinite line through a and b in XY, not to the
            // segment: the numerator is the absolute line equation evaluated at c, and the
            // denominator is the XY length of a-b. Example: a (0,0), b (4,0), c (2,3) gives 12/4 =
            // 3. If a and b coincide in XY, both parts are zero and the result is NaN.
            double top = Math.Abs((a.Y - b.Y) * c.X + (b.X - a.X) * c.Y + (a.X * b.Y - b.X * a.Y));
            double bottom = Math.Sqrt(Math.Pow(a.Y - b.Y, 2) + Math.Pow(b.X - a.X, 2));
            return top / bottom;
        }

        public static ComplexShapeElement CreateComplexShape(DPoint3d[] vertices)
        {
            // Builds a closed shape in the active model from one line per consecutive vertex pair
            // plus a closing line from the last vertex to the first, so a repeated first vertex at
            // the end would add a zero-length line. The element is only constructed here; the
            // caller owns it and decides whether to add it to the model.
            ComplexShapeElement element = new ComplexShapeElement(model, null);
            DSegment3d segment = new DSegment3d();
    
            for (int i = 0; i < vertices.Length - 1; i++)
            {
                segment.StartPoint = vertices[i];
                segment.EndPoint = vertices[i + 1];
                LineElement l = new LineElement(model, null, segment);
                element.AddComponentElement(l);
                l.Dispose();
            }

            segment.StartPoint = vertices[vertices.Length - 1];
            segment.EndPoint = vertices[0];
            LineElement lelem = new LineElement(model, null, segment);
            element.AddComponentElement(lelem);
            lelem.Dispose();

            return element;
        }

        public static DVector3d VectorMultiplication(DVector3d vector1, DVector3d vector2)
        {
            // Computes the cross product vector1 × vector2 component by component; for example,
            // (1,0,0) × (0,1,0) = (0,0,1). Swapping the arguments negates the result.
            DVector3d retVal = new DVector3d();
            retVal.X = vector1.Y * vector2.Z - vector2.Y * vector1.Z;
            retVal.Y = vector2.X * vector1.Z - vector1.X * vector2.Z;
            retVal.Z = vector1.X * vector2.Y - vector2.X * vector1.Y;

            return retVal;
        }

        /// <summary>
        /// These properties are expression-bodied, so each use asks the session for the file or
        /// model active at that moment rather than caching one.
        /// </summary>
        private static DgnFile file => Session.Instance.GetActiveDgnFile();
        private static DgnModel model => Session.Instance.GetActiveDgnModel();
    }
}
