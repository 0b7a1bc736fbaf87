using System;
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
        /// and (strength) deck from the centre line to the side, the side shell (Y, Z in mm); one EPP
        /// a strake; bottom and deck material zones, the net neutral axis at mid depth (3 m).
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
            var types = new[] { StrakeTypes.Bottom, StrakeTypes.SideShell, StrakeTypes.StrengthDeck };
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
                epp.SectionID.Value = 7;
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
            root.PrincipleParticularsModel.MouldedDepth.Value = 6;
            section.SectProp_Net = new SectionalProperties();
            section.SectProp_Net.m_NAz = 3;
            section.MaterialZone = new Csrs.Common.StructuralObjects.ObservableCollectionExtention<MaterialZone>();
            foreach (var name in new[] { "Bottom", "Deck" })
            {
                var zone = new MaterialZone();
                zone.Zone.Value = name;
                zone.Material = material;
                section.MaterialZone.Add(zone);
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

        /// <summary>Runs RuleManager's ultimate strength calculator on the half box (with what addTo adds) and returns its results.</summary>
        static UltimateResidualModel UltimateStrengthOfHalfBox(Action<Root, SectionModel> addTo = null)
        {
            Csrs.Tests.Modeler.ModelerSectionTests.PlaceCursors();
            Csrs.Tests.Modeler.ModelerSectionTests.RegisterServices();
            Root root = RuleManagerTests.NewProject();
            SectionModel section = HalfBox(root);
            root.PrincipleParticularsModel.DoubleBottomHeight.Value = 1.5;
            addTo?.Invoke(root, section);
            var manager = (RuleManager)RuleManagerTests.RuleManagerOfTheModule();
            var flags = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
            var calculator = (HullGirderUltimateCalculator)typeof(RuleManager).GetMethod("GetHullGirderUltimateCalculator", flags).Invoke(manager, null);

            section.Accept(calculator);

            var strength = (HullGirderUltimateStrength)typeof(HullGirderUltimateCalculator).GetField("m_hullGirderUltimateStrength", flags).GetValue(calculator);
            return (UltimateResidualModel)typeof(HullGirderUltimateStrength).GetProperty("UltimateResidualResults", flags).GetValue(strength);
        }

        [Fact]
        public void BoxGirder_HoggingAndSaggingUltimateMomentsAreNearTheFirstYieldMoment_TheSideShellYieldsAndTheBilgeIsAHardCorner()
        {
            var results = UltimateStrengthOfHalfBox();

            // The moment-curvature curve runs from 3 chiY down in both directions; the hogging
            // capacity is its maximum, the sagging one its minimum (CSR Pt 1 Ch 5 App 1, 2.2).
            var summary = results.Summary.Values.First();
            double hogging = summary.MU_Max_Hogging, sagging = -summary.MU_Max_Sagging;
            Assert.True(hogging > 0 && sagging > 0, hogging + " / " + sagging);
            // The whole box (the half model counts twice off the centre line): I = 2 (8 x 0.02 x 3^2)
            // + 2 x 0.02 x 6^3 / 12 = 3.6 m4, Z = I / 3 = 1.2 m3, Z ReH = 282000 kNm. The flanges
            // yield fully (deck and bottom at the hard corners' ReH), the side shell element sits
            // on the neutral axis: MU about 0.9 Z ReH.
            double firstYield = 1.2 * 235e3;
            Assert.InRange(hogging / firstYield, 0.8, 1.1);
            Assert.InRange(sagging / firstYield, 0.8, 1.1);
            // The project's double bottom (1.5 m) raises the hogging capacity's partial factor:
            // gammaDB 1.15, gammaR = gammaM gammaDB (CSR Pt 1 Ch 5 Sec 2). (Mended: the assessment read
            // a new, empty principal particulars model, so gammaDB was always 1.)
            Assert.Equal(1.15, summary.GammaDB_Hogging, 9);
            Assert.Equal(1.0, summary.GammaDB_Sagging, 9);
            Assert.Equal(1.1 * 1.15, summary.GammaR_Hogging, 9);

            // The side shell between the two hard corners is a stiffened plate element; a stocky
            // plate's buckling curve reaches sigmaCR5 = Phi ReHp (CSR Pt 1 Ch 5 App 1, 2.3.7).
            // (Mended: the curve held sigmaCR5 / ReHp, a ratio, which the stress lookup read as
            // N/mm2, so the plate failed at 1 N/mm2.)
            var side = results.StiffPlateEleList.Single();
            Assert.Equal(235, side.BucklingStressStrain.Values.Max(), 6);
            Assert.Equal(235, Math.Abs(side.CalcOutputData.SigmaE), 6);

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

        [Fact]
        public void BoxGirderWithAThickerBottom_TheNeutralAxisSearchBalancesTheSectionInBothDirections()
        {
            var results = UltimateStrengthOfHalfBox((root, section) =>
            {
                // The bottom 30 mm, the deck and sides 20 mm: the elastic neutral axis drops to
                // (0.24 x 0 + 0.24 x 3 + 0.16 x 6) / 0.64 = 2.625 m.
                section.StrakeList[0].Thickness.Value = 30;
                section.StrakeList[0].EppList[0].PlateThkMax = new Csrs.Common.Base.DataAttribute<double>(30);
                LocalScantlingResultsModel.Instance.LSStrakes[0].TgrsOff.Value = 30;
                section.SectProp_Net.m_NAz = 2.625;
            });

            var summary = results.Summary.Values.First();
            double hogging = summary.MU_Max_Hogging, sagging = -summary.MU_Max_Sagging;
            // The elements (both halves): the bottom corner 2 x 120000 mm2 of bottom at z 0 and
            // 2 x 8000 of side at 0.2 m, the deck corner 2 x 80000 at 6 m and 2 x 8000 at 5.8 m, the
            // side between them 2 x 104000 at 3 m. First yield is at the deck, the fibre farthest
            // from the 2.625 m axis: I = 2 x 1880440 mm2 m2, MY = 235 I / 3.375 = 261868 kNm. Fully
            // plastic, the axis sits at the side element, which balances the flanges at 90 N/mm2:
            // MP = 2 x 235 (120000 x 3 + 8000 x 2.8 + 80000 x 3 + 8000 x 2.8) = 303056 kNm. (Mended:
            // the strain had the sign opposite to the curves (compression positive) and to the
            // search's steps, so the axis ran away from balance and the curve got no point: 0.)
            Assert.InRange(hogging, 261868.0, 303057.0);
            Assert.InRange(sagging, 261868.0, 303057.0);
            // Every element's curve here yields alike in tension and compression (the hard corners'
            // elasto-plastic curve, the stocky side plate's buckling curve reaching ReH), so the
            // curve is odd in the curvature and the two capacities are equal despite the unequal
            // flanges; only a compressed element that buckles below yield would part them.
            Assert.Equal(hogging, sagging, 3);
        }

        [Fact]
        public void SideLongitudinal_TheStiffenerElementTakesItsProfileFromTheProjectsLibrary()
        {
            var results = UltimateStrengthOfHalfBox((root, section) =>
            {
                // A 200 x 10 flat bar in the project's stiffener library, numbered as the library
                // screen numbers a profile it takes in (1).
                var flat = new StiffenersModel();
                flat.StiffProfID.Value = 1;
                flat.ProfileType.Value = StiffenerProfileType.FLAT;
                flat.DW.Value = 200;
                flat.TW.Value = 10;
                root.ProjectLibrary.StiffenersList = new Csrs.Common.StructuralObjects.ObservableCollectionExtention<StiffenersModel> { flat };
                // A longitudinal of that profile on the side shell 1.5 m above the bottom: the side
                // shell's EPP ends there and a second one runs on to the deck.
                var side = section.StrakeList[1];
                side.EppList[0].EndZ.Value = 1500;
                var upper = new EPPModel();
                upper.ID.Value = 4;
                upper.RefGeomID.Value = 2;
                upper.SectionID.Value = 7;
                upper.EPPLabel.Value = "4";
                upper.PlatingType = StiffenerPlatingTypes.Longitudinal;
                upper.StartY.Value = 4000; upper.StartZ.Value = 1500;
                upper.EndY.Value = 4000; upper.EndZ.Value = 6000;
                upper.PlateThkMax = new Csrs.Common.Base.DataAttribute<double>(20);
                upper.MaterialID.Value = 1;
                side.EppList.Add(upper);
                section.EppList.Add(upper);
                section.EppIDlistForStrakeID[2] = new List<int> { 2, 4 };
                var stiffener = new StiffenerProperty();
                stiffener.StiffenerID.Value = 10;
                stiffener.SectionID.Value = 7;
                stiffener.StiffProfile.Value = 1;
                stiffener.StiffenerY.Value = 4000; stiffener.StiffenerZ.Value = 1500;
                stiffener.MaterialID.Value = 1;
                section.StiffenersList.Add(stiffener);
                section.EppListForStiffenerID[10] = new List<int> { 2, 4 };
                section.StiffenerIDListForStrakeID = new Dictionary<int, List<int>> { { 2, new List<int> { 10 } } };
                var scantling = new LSStiffener();
                scantling.StiffenerID.Nvalue = 10;
                scantling.CorrosionAddition.Nvalue = 0;
                LocalScantlingResultsModel.Instance.LSStiffeners.Add(scantling);
            });

            // The stiffener element takes its profile from the project's library: the flange shear
            // area is the profile's web thickness less half the corrosion addition, 10 mm. (Mended:
            // the assessment read a new, empty project library, whose stiffener list is null, so
            // the element identification threw and the section got no ultimate capacity at all.)
            var element = results.OrdStiffEleList.Single();
            Assert.Equal("10", element.StiffenerId.Value);
            Assert.Equal(10, element.ShearAreaOfFlange, 9);

            // Its attached plating is walked from the stiffener's root, (4000, 1500) on the side
            // shell, to each of its plates' other ends (CSR Pt 1 Ch 5 App 1: a stiffener element is
            // the stiffener with its attached plate): every plate starts there and lies on the side
            // shell, the plate area is their sum of S t, and the element's area is that plus the
            // flat bar's 200 x 10 = 2000 mm2. (Mended: the element's position was set nowhere, so
            // the walk started at (0, 0), off the section: the plates got no area and the element
            // carried no plate.)
            Assert.NotEmpty(element.PlateDetails);
            foreach (var plate in element.PlateDetails)
            {
                Assert.Equal(4000, plate.StartY.Value, 9);
                Assert.Equal(1500, plate.StartZ.Value, 9);
                Assert.Equal(4000, plate.EndY.Value, 9);
                Assert.InRange(plate.EndZ.Value, 0.0, 6000.0);
            }
            double attached = element.PlateDetails.Sum(p => p.S.Value * p.Thickness.Value);
            Assert.True(attached > 0);
            Assert.Equal(attached, element.AreaPn50.Value, 6);
            Assert.Equal(200 * 10 + attached, element.Area.Value, 6);

            // Its load-end shortening curves (CSR Pt 1 Ch 5 App 1, 2.3) are finite at every strain, and
            // a flat bar takes the flat bar's web buckling (CR4, 2.3.6), not the flanged one (CR3):
            // sigmaE4 = 160000 (tw / hw)^2 = 160000 (10 / 200)^2 = 400 N/mm2, so CR4 > 0 once the
            // strain is. (Mended: the web height was read from the flange width, 0 for a flat bar, and
            // the web thickness was set nowhere, so the torsional curve CR2 was NaN and so was the
            // element's stress; and the flat bar branch tested a profile member nothing sets.)
            foreach (var step in element.SigmaCR1)
            {
                Assert.True(step.Value.All(v => !double.IsNaN(v) && !double.IsInfinity(v)), step.Key + ": " + string.Join(", ", step.Value));
                Assert.Equal(0, step.Value[2]);
                if (step.Key > 0)
                    Assert.True(step.Value[3] > 0, step.Key + ": " + string.Join(", ", step.Value));
            }
        }
    }
}
