/*
 * Calls each orthotiles.Topology helper once on small point lists and prints the results to the
 * console. The active model's UorPerMaster is set to 1000 first, because UorInMU reads it and
 * DouglasPeuckerXY takes its tolerance in master units.
 */
using Bentley.DgnPlatformNET.Elements;
using Bentley.GeometryNET;
using Bentley.MstnPlatformNET;
using orthotiles;
using System;
using System.Collections.Generic;
using System.Linq;

// The host's part: 1000 UORs per master unit in the active model
Session.Instance.GetActiveDgnModel().GetModelInfo().UorPerMaster = 1000;

List<DPoint3d> square = new List<DPoint3d> { new(0, 0), new(10, 0), new(10, 10), new(0, 10) };
List<DPoint3d> polyline = new List<DPoint3d> { new(0, 0), new(10, 0), new(10, 10) };
// At 1000 UORs per master unit, 0.5 MU is 500 UORs, which drops (5000,100) because it lies only
// 100 from the line (0,0)-(10000,0); 0.05 MU is 50 UORs, which keeps it. (10000,5000) lies on a
// straight run.
List<DPoint3d> survey = new List<DPoint3d> { new(0, 0), new(5000, 100), new(10000, 0), new(10000, 5000), new(10000, 10000) };

// Prints only X and Y; Z is left out.
string Show(IEnumerable<DPoint3d> points) => string.Join(" ", points.Select(p => $"({p.X},{p.Y})"));

Console.WriteLine($"(5,5) inside square: {Topology.IsInsidePolygonXY(new DPoint3d(5, 5), square)}");
Console.WriteLine($"(15,5) inside square: {Topology.IsInsidePolygonXY(new DPoint3d(15, 5), square)}");
Console.WriteLine($"square offset 1 inside: {Show(Topology.OffsetBoundaryAreaXY(square, 1))}");
Console.WriteLine($"polyline band at 1: {Show(Topology.OffsetBoundaryLineXY(polyline, 1))}");
Console.WriteLine($"UORs per master unit: {Topology.UorInMU()}");
Console.WriteLine($"simplified at 0.5 MU: {Show(Topology.DouglasPeuckerXY(survey, 0.5))}");
Console.WriteLine($"simplified at 0.05 MU: {Show(Topology.DouglasPeuckerXY(survey, 0.05))}");
Console.WriteLine($"distance of (3,4) from line (0,0)-(10,0): {Topology.PerpLenghtXY(new(0, 0), new(10, 0), new(3, 4))}");
DVector3d cross = Topology.VectorMultiplication(new(1, 2, 3), new(4, 5, 6));
Console.WriteLine($"(1,2,3) x (4,5,6) = ({cross.X},{cross.Y},{cross.Z})");
// The square's four corners give four sides, and the last side closes back to (0,0).
ComplexShapeElement shape = Topology.CreateComplexShape(square.ToArray());
Console.WriteLine($"complex shape sides: {string.Join(" ", shape.Components.Cast<LineElement>().Select(l => Show(new[] { l.Segment.StartPoint }) + "->" + Show(new[] { l.Segment.EndPoint })))}");
