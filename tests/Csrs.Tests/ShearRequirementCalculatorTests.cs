using System.Collections.Generic;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.StructuralObjects;
using Csrs.DataModel.Entities;
using Csrs.RuleEngine;
using Xunit;

namespace Csrs.Tests
{
    /// <summary>017 rule engine: the shear requirement of a strake (ShearRequirementCalculator).</summary>
    [Collection("Common")]
    public class ShearRequirementCalculatorTests
    {
        [Fact]
        public void ShearRequirement_AGirderStrakeOfABallastTankIsAssessedWithoutFailing()
        {
            var root = RuleManagerTests.NewProject();
            root.ProjectModel.ShipType.Value = ShipType.BulkCarrier;
            RuleManagerTests.RuleManagerOfTheModule();
            Csrs.Common.AppContext.Instance.RuleVersion = EnumRuleVersions.BV_Common;
            var material = new MaterialModel();
            material.MaterialID.Value = 7;
            material.Reh.Value = 235;
            root.ProjectLibrary.MaterialList = new ObservableCollectionExtention<MaterialModel> { material };
            // A double bottom (bottom at z 0, inner bottom at 2000 mm) and its girder strake 3, which bounds ballast tank 21.
            var section = new SectionModel();
            section.SectionID.Value = 5;
            section.X.Value = 100;
            var bottom = new StrakeModel();
            bottom.StrakeID.Value = 1;
            bottom.MemberType.Value = StrakeTypes.Bottom;
            var innerBottom = new StrakeModel();
            innerBottom.StrakeID.Value = 2;
            innerBottom.MemberType.Value = StrakeTypes.InnerBottom;
            innerBottom.StartZ.Value = 2000;
            innerBottom.EndZ.Value = 2000;
            var girder = new StrakeModel();
            girder.StrakeID.Value = 3;
            girder.StrakeName.Value = "Girder 3";
            girder.MemberType.Value = StrakeTypes.FloorAndGirder;
            girder.MaterialID.Value = 7;
            section.StrakeList = new List<StrakeModel> { bottom, innerBottom, girder };
            section.StrakeIDListForSpaceID = new Dictionary<int, List<int>> { { 3, new List<int> { 3 } } };
            section.CompartmentIDForSpaceID = new Dictionary<int, int> { { 3, 21 } };
            root.LongModelinglModel.SectionList = new ObservableCollectionExtention<SectionModel> { section };
            var tank = new CompartmentInformation();
            tank.CompartmentID.Value = 21;
            tank.ContentType.Value = ContentType.Ballast;
            root.CompartmentInformationModel.CompInfoColl = new ObservableCollectionExtention<CompartmentInformation> { tank };
            var result = new LSStrake();

            new ShearRequirementCalculator(5, result).Calculate(girder);

            // The strake's load point (LCPCalculation_Griders) lies past 0.7 L, so the slamming step runs for the tank;
            // the slamming shear piece (PlateLocalScantling.GirderShear) is not built and the base step gives 0, and the girder
            // load-set tables hold no bulk carrier row: the requirement stays 0, and the assessment did not fail.
            Assert.False(result.IsAssessmentFailed.Value);
            Assert.Equal(0, result.T_shrn50.Value);
        }
    }
}
