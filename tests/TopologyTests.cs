/*
 * xUnit tests that pin orthotiles.Topology results on small shapes whose answers can be checked by
 * hand. Points are compared in XY after rounding. All tests share Session.Instance, so each test
 * whose result depends on scale sets UorPerMaster on the active model itself rather than relying
 * on a value left by another test.
 */
using Bentley.DgnPlatformNET;
using Bentley.DgnPlatformNET.Elements;
using Bentley.GeometryNET;
using Bentley.MstnPlatformNET;
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace orthotiles.Tests
{
    public class TopologyTests
    {
        private static readonly List<DPoint3d> Square = new List<DPoint3d> { new(0, 0), new(10, 0), new(10, 10), new(0, 10) };

        /// <summary>
        /// Rounds to 9 decimals so that floating noise from offsets and intersections does not fail
        /// the match; the order and count of points must agree, and Z is ignored.
        /// </summary>
        private static void AssertXY(IEnumerable<DPoint3d> actual, params (double X, double Y)[] expected)
        {
            Assert.Equal(expected, actual.Select(p => (Math.Round(p.X, 9), Math.Round(p.Y, 9))));
        }

        private static void SetUorPerMaster(double uorPerMaster)
        {
            // Writes to whichever model is active at the time of the call, so after MakeActive the
            // new model gets the value.
            Session.Instance.GetActiveDgnModel().GetModelInfo().UorPerMaster = uorPerMaster;
        }

        [Fact]
        public void IsInsidePolygonXY_CountsCrossingsOfTheSides()
        {
            Assert.True(Topology.IsInsidePolygonXY(new DPoint3d(5, 5), Square));
            Assert.False(Topology.IsInsidePolygonXY(new DPoint3d(15, 5), Square));
            Assert.False(Topology.IsInsidePolygonXY(new DPoint3d(-5, 5), Square));
        }

        [Fact]
        public void OffsetBoundaryLineXY_BandsPolylineWithEndsExtended()
        {
            List<DPoint3d> polyline = new List<DPoint3d> { new(0, 0), new(10, 0), new(10, 10) };
            // The expected ring runs along the left side from the start moved 1 back, through the
            // inner corner (9,1), to the end moved 1 forward. It then returns along the right side
            // through the outer corner (11,-1).
            AssertXY(Topology.OffsetBoundaryLineXY(polyline, 1), (-1, 1), (9, 1), (9, 11), (11, 11), (11, -1), (-1, -1));
        }

        [Fact]
        public void OffsetBoundaryLineXY_StraightMiddleVertexKeepsItsOffset()
        {
            List<DPoint3d> polyline = new List<DPoint3d> { new(0, 0), new(5, 0), new(10, 0) };
            // A straight middle vertex yields one point on each side, (5,1) and (5,-1), rather
            // than being dropped.
            AssertXY(Topology.OffsetBoundaryLineXY(polyline, 1), (-1, 1), (5, 1), (11, 1), (11, -1), (5, -1), (-1, -1));
        }

        [Fact]
        public void OffsetBoundaryAreaXY_OffsetsPolygonInside()
        {
            AssertXY(Topology.OffsetBoundaryAreaXY(Square, 1), (1, 1), (9, 1), (9, 9), (1, 9));
        }

        [Fact]
        public void OffsetBoundaryAreaXY_PolygonGivenBackwardsIsOffsetInsideToo()
        {
            List<DPoint3d> backwards = Enumerable.Reverse(Square).ToList();
            // Reversed input still shrinks inward, and the result keeps the input's order.
            AssertXY(Topology.OffsetBoundaryAreaXY(backwards, 1), (1, 9), (9, 9), (9, 1), (1, 1));
        }

        [Fact]
        public void UorInMU_ReadsActiveModel()
        {
            SetUorPerMaster(250);
            Assert.Equal(250, Topology.UorInMU());
            // The value follows the newly active model, so UorInMU reads the active model at each
            // call.
            Session.Instance.MakeActive(new DgnFile(), new DgnModel());
            SetUorPerMaster(40);
            Assert.Equal(40, Topology.UorInMU());
        }

        [Fact]
        public void DouglasPeuckerXY_ToleranceIsInMasterUnits()
        {
            SetUorPerMaster(1000);
            List<DPoint3d> points = new List<DPoint3d> { new(0, 0), new(5000, 100), new(10000, 0), new(10000, 5000), new(10000, 10000) };
            AssertXY(Topology.DouglasPeuckerXY(points, 0.5), (0, 0), (10000, 0), (10000, 10000));
            AssertXY(Topology.DouglasPeuckerXY(points, 0.05), (0, 0), (5000, 100), (10000, 0), (10000, 10000));
        }

        [Fact]
        public void DouglasPeuckerXY_ClosedPolygonKeepsCornerBeforeClosingPoint()
        {
            SetUorPerMaster(1);
            List<DPoint3d> closed = new List<DPoint3d>(Square) { new(0, 0) };
            // The repeated first point closes the ring, and the corner (0,10) before it stays.
            AssertXY(Topology.DouglasPeuckerXY(closed, 0.5), (0, 0), (10, 0), (10, 10), (0, 10), (0, 0));
        }

        [Fact]
        public void DouglasPeuckerXY_NullOrThreePointsComeBackAsGiven()
        {
            List<DPoint3d> triangle = Square.Take(3).ToList();
            Assert.Null(Topology.DouglasPeuckerXY(null, 0.5));
            // Assert.Same checks that the very same list instance is returned.
            Assert.Same(triangle, Topology.DouglasPeuckerXY(triangle, 0.5));
        }

        [Fact]
        public void PerpLenghtXY_MeasuresDistanceFromLine()
        {
            Assert.Equal(4, Topology.PerpLenghtXY(new DPoint3d(0, 0), new DPoint3d(10, 0), new DPoint3d(3, 4)), 9);
        }

        [Fact]
        public void CreateComplexShape_ClosesShapeWithLineElements()
        {
            ComplexShapeElement shape = Topology.CreateComplexShape(Square.ToArray());
            List<DSegment3d> sides = shape.Components.Cast<LineElement>().Select(line => line.Segment).ToList();
            AssertXY(sides.Select(side => side.StartPoint), (0, 0), (10, 0), (10, 10), (0, 10));
            AssertXY(sides.Select(side => side.EndPoint), (10, 0), (10, 10), (0, 10), (0, 0));
        }

        [Fact]
        public void VectorMultiplication_GivesCrossProduct()
        {
            Assert.Equal(new DVector3d(-3, 6, -3), Topology.VectorMultiplication(new DVector3d(1, 2, 3), new DVector3d(4, 5, 6)));
        }
    }
}
