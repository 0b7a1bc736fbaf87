using System.Collections.Generic;
using System.Linq;
using Csrs.Common;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using Csrs.RuleEngine;
using Xunit;

namespace Csrs.Tests
{
    /// <summary>
    /// 017 hull girder ultimate strength: the vertical bending capacity of a section by the
    /// incremental-iterative method (CSR Pt 1 Ch 5 App 1), run as the assessment runs it.
    /// </summary>
    [Collection("Common")]
    public class HullGirderUltimateStrengthTests
    {
        /// <summary>
        /// The starboard half of a box girder 8 m wide and 6 m deep of 20 mm plate (ReH 235): bottom
        /// and deck from the centre line to the side, the side shell (Y, Z in mm); one EPP a strake.
        /// </summary>
        internal static SectionModel HalfBox(Root root)
        {
            var material = new MaterialModel();
            material.MaterialID.Value = 1;
            material.YieldStrength.Value = 235;
            root.ProjectLibrary.MaterialList = new Csrs.Common.StructuralObjects.ObservableCollectionExtention<MaterialModel> { material };
            var section = new SectionModel();
            section.SectionID.Value = 7;
            section.StrakeList = new List<StrakeModel>();
            section.EppList = new List<EPPModel>();
            section.StiffenersList = new List<StiffenerProperty>();
            section.EppIDlistForStrakeID = new Dictionary<int, List<int>>();
            section.EppListForStiffenerID = new Dictionary<int, List<int>>();
            var sides = new[] { new double[] { 0, 0, 4000, 0 }, new double[] { 4000, 0, 4000, 6000 }, new double[] { 4000, 6000, 0, 6000 } };
            var types = new[] { StrakeTypes.Bottom, StrakeTypes.SideShell, StrakeTypes.Deck };
            section.GlobalNodeList = new List<Node>();
            section.GlobalEdgeList = new List<Edge>();
            section.GeometryList = new Csrs.Common.StructuralObjects.ObservableCollectionExtention<GeometryModel>();
            for (int i = 0; i < sides.Length; i++)
            {
                int id = i + 1;
                for (int end = 0; end < 2; end++)
                {
                    var node = new Node();
                    node.NodeID.Value = 2 * id - 1 + end;
                    node.X.Value = 0; node.Y.Value = sides[i][2 * end]; node.Z.Value = sides[i][2 * end + 1];
                    section.GlobalNodeList.Add(node);
                }
                var edge = new Edge();
                edge.EdgeID.Value = id;
                edge.StartNodeID.Value = 2 * id - 1;
                edge.EndNodeID.Value = 2 * id;
                edge.ConnectionType.Value = ConnectionType.Line;
                section.GlobalEdgeList.Add(edge);
                var geometry = new GeometryModel();
                geometry.GeometryID.Value = id;
                geometry.EdgeList = new List<int> { id };
                section.GeometryList.Add(geometry);
                var strake = new StrakeModel();
                strake.StrakeID.Value = id;
                strake.GeometryID.Value = id;
                strake.StrakeCurvePts.Value = new double[] { 0, sides[i][0], sides[i][1], 0, sides[i][2], sides[i][3] };
                strake.StrakePts.Value = strake.StrakeCurvePts.Value;
                strake.SectionID.Value = 7;
                strake.MemberType.Value = types[i];
                strake.StartY.Value = sides[i][0]; strake.StartZ.Value = sides[i][1];
                strake.EndY.Value = sides[i][2]; strake.EndZ.Value = sides[i][3];
                strake.Thickness.Value = 20;
                strake.MaterialID.Value = 1;
                var epp = new EPPModel();
                epp.ID.Value = id;
                epp.RefGeomID.Value = id;
                epp.SectionID = new Csrs.Common.Base.DataAttribute<int>(7);
                epp.EPPLabel.Value = id.ToString();
                epp.PlatingType = StiffenerPlatingTypes.Longitudinal;
                epp.StartY.Value = sides[i][0]; epp.StartZ.Value = sides[i][1];
                epp.EndY.Value = sides[i][2]; epp.EndZ.Value = sides[i][3];
                epp.PlateThkMax = new Csrs.Common.Base.DataAttribute<double>(20);
                epp.MaterialID.Value = 1;
                strake.EppList = new List<EPPModel> { epp };
                section.StrakeList.Add(strake);
                section.EppList.Add(epp);
                section.EppIDlistForStrakeID[id] = new List<int> { id };
            }
            root.LongModelinglModel.SectionList = new Csrs.Common.StructuralObjects.ObservableCollectionExtention<SectionModel> { section };
            // The local scantling results the assessment reads: each strake's offered 20 mm, no corrosion addition.
            LocalScantlingResultsModel.Instance = new LocalScantlingResultsModel();
            foreach (var strake in section.StrakeList)
            {
                var result = new LSStrake();
                result.StrakeID.Value = strake.StrakeID.Value;
                result.TgrsOff.Value = 20;
                result.CorrosionAddition.Value = 0;
                LocalScantlingResultsModel.Instance.LSStrakes.Add(result);
            }
            return section;
        }

        [Fact]
        public void BoxGirder_TheHardCornerAtTheBilgeTakesTwentyPlateThicknessesOfTheBottom()
        {
            Csrs.Tests.Modeler.ModelerSectionTests.PlaceCursors();
            Csrs.Tests.Modeler.ModelerSectionTests.RegisterServices();
            Root root = RuleManagerTests.NewProject();
            SectionModel section = HalfBox(root);
            var manager = (RuleManager)RuleManagerTests.RuleManagerOfTheModule();
            var flags = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
            var calculator = (HullGirderUltimateCalculator)typeof(RuleManager).GetMethod("GetHullGirderUltimateCalculator", flags).Invoke(manager, null);

            section.Accept(calculator);

            var strength = (HullGirderUltimateStrength)typeof(HullGirderUltimateCalculator).GetField("m_hullGirderUltimateStrength", flags).GetValue(calculator);
            var results = (UltimateResidualModel)typeof(HullGirderUltimateStrength).GetProperty("UltimateResidualResults", flags).GetValue(strength);
            // The corner where bottom and side shell meet (Y 4000, Z 0) is a hard corner: the side
            // shell's plate up to 20 t = 400 mm from it (CSR Pt 1 Ch 5 App 1), 400 x 20 mm2 of
            // ReH 235. (Mended: the assessment read a new, empty local scantling results model, so
            // no strake had its thickness and no hard corner was found; and the corners the
            // identification found were dropped for want of their mesh.)
            var corner = results.HardCornerStiffEleList.Single(c => c.Y.Value == 4000 && c.Z.Value == 0);
            Assert.Equal(400 * 20, corner.Area1.Value, 6);
            Assert.Equal(200, corner.CentroidZ1.Value, 6);
            Assert.Equal(235, corner.RehA.Value, 6);
        }
    }
}
