namespace Csrs.RuleEngine
{
    using System;
    using Csrs.Common;
    using Csrs.Common.CommonEntities.Enumeration;
    using Csrs.DataModel.Entities;
    using Csrs.DataModelModule;

    /// <summary>
    /// The grading step of the material grade procedure and the form its callers name it by.
    /// </summary>
    public partial class MaterialGradeProcedure
    {
        /// <summary>The strake MaterialGradeCalc grades, whose position the grading step reads.</summary>
        private StrakeModel m_strake;

        /// <summary>
        /// The material grade of a strake (the form StrakeCalculator calls).
        /// </summary>
        public MaterialGrade GetMaterialGrade(StrakeModel strake)
        {
            return MaterialGradeCalc(strake);
        }

        /// <summary>
        /// The grade of the strake by its member type, steel, thickness and position along the
        /// ship (x/L), from MaterialGradeFormula_July2012's x/L tables; the position inputs of
        /// those tables come from the model's queries for the strake. The other inputs the
        /// procedure gathers (breadth, distance from the base line, exposure, the 0.5L, Y1 and A60
        /// checks, the hoop and chafe strake checks) have no part in these tables.
        /// </summary>
        private MaterialGrade MaterialGradeCalculation(StrakeTypes strakeType, SteelType steelType, double thickness, double lbp, double breadth,
            double distanceFromBaseLine, bool isFractureCapable, bool isExposed, bool isOutside05L, double y1, double a60, double y1MaxAllow,
            double a60MaxAllow, StrakeTypes outerBottomAdjacentStrake, bool isBottomCollarPlate, bool isHoop, bool isY1Continuous, bool isUpperChafeStrake)
        {
            IDataQueryAPI api = CsrsFrameworkHelper.ResolveContainerObject<ModelManager>("ModelManager");
            int sectionId = m_strake.SectionID.Value;
            int strakeId = m_strake.StrakeID.Value;
            SectionModel section = LongModelinglModel.Instance.GetSection(sectionId);
            double ruleLength = PrincipleParticularsModel.Instance.RuleLength.Value;
            double xl = section == null || ruleLength == 0 ? 0 : section.X.Value / ruleLength;
            double zMin = Math.Min(m_strake.StartZ.Value, m_strake.EndZ.Value);
            double zMax = Math.Max(m_strake.StartZ.Value, m_strake.EndZ.Value);
            return MaterialGradeFormula_July2012.CalcMaterialGradeOnXLRange(strakeType, steelType, thickness, lbp, xl,
                api.GetCoamingLengthByStrakeId(sectionId, strakeId), api.IsDoubleBottomOverFullBreadth(sectionId, strakeId),
                api.IsSingleSkinBulkCarrier(sectionId, strakeId), api.IsSingleSideStrake(sectionId, strakeId), zMin, zMax,
                api.GetSideFrameLengthByStrakeId(sectionId, strakeId), api.GetZIntersectSideShellAndBilgeHopperPlating(sectionId, strakeId),
                api.IsUppermostStrakeOfLongBLHD(sectionId, strakeId, strakeType), api.IsUppermostSlopedStrakeOfTopWingStrake(sectionId, strakeId),
                api.StrakeOfStringerPlateInStrengthDeck(sectionId, strakeId), api.DeckStrakeInWayOfLBH(sectionId, strakeId),
                api.IsShearStrakeAttachedToMdk(sectionId, strakeId));
        }
    }

    /// <summary>
    /// The strake queries of the material grade procedure, answered from the model.
    /// </summary>
    internal static class StrakeConn
    {
        /// <summary>The ship's length between perpendiculars.</summary>
        public static ShipDataInfo ShipData => new ShipDataInfo { Lbp = PrincipleParticularsModel.Instance.LengthBetweenPerpendiculars.Value };

        internal class ShipDataInfo
        {
            public double Lbp { get; set; }
        }

        internal class PanelInfo
        {
            public double Breadth { get; set; }
        }

        /// <summary>The breadth of the panel (the moulded breadth of the ship) the strake lies in.</summary>
        public static PanelInfo GetPanel(StrakeModel strake) => new PanelInfo { Breadth = PrincipleParticularsModel.Instance.MouldedBreadth.Value };

        public static bool IsUpperChafeStrake(IDataQueryAPI api, StrakeModel strake) => api.IsUppermostSlopedStrakeOfTopWingStrake(strake.SectionID.Value, strake.StrakeID.Value);

        public static bool IsHoop(IDataQueryAPI api, StrakeModel strake) => strake.MemberType.Value == StrakeTypes.Hoop;

        /// <summary>The strake continues beyond its section (it has strakes before and after it).</summary>
        public static bool IsY1Continuous(IDataQueryAPI api, StrakeModel strake) =>
            api.GetPreceedingStrakeId(strake.SectionID.Value, strake.StrakeID.Value) > 0 && api.GetSucceedingStrakeId(strake.SectionID.Value, strake.StrakeID.Value) > 0;

        public static bool IsExposed(IDataQueryAPI api, StrakeModel strake) => api.IsExposedDeck(strake.SectionID.Value, strake.StrakeID.Value);

        /// <summary>The strake's section lies outside the 0.4L amidships (x/L below 0.3 or above 0.7).</summary>
        public static bool IsOutside05L(IDataQueryAPI api, StrakeModel strake)
        {
            SectionModel section = LongModelinglModel.Instance.GetSection(strake.SectionID.Value);
            double l = PrincipleParticularsModel.Instance.RuleLength.Value;
            double xl = section == null || l == 0 ? 0 : section.X.Value / l;
            return xl < 0.3 || xl > 0.7;
        }

        /// <summary>The largest thickness of the strakes next to it, the limit of its Y1.</summary>
        public static double GetMaxAllowY1(IDataQueryAPI api, StrakeModel strake) => api.GetMaxThicknessOfAdjacentStrakesByStrakeId(strake.SectionID.Value, strake.StrakeID.Value);

        public static double GetMaxAllowA60(IDataQueryAPI api, StrakeModel strake) => api.GetMaxThicknessOfAdjacentStrakesByStrakeId(strake.SectionID.Value, strake.StrakeID.Value);

        /// <summary>The height of the strake's lowest point above the base line (m).</summary>
        public static double GetDistanceFromBaseLine(IDataQueryAPI api, StrakeModel strake) => Math.Min(strake.StartZ.Value, strake.EndZ.Value) / 1000;

        public static bool IsFracturedCapable(IDataQueryAPI api, StrakeModel strake) => api.IsOuterShell(strake.SectionID.Value, strake.StrakeID.Value);

        /// <summary>The member type of the strake next to it (the strake itself when it has none).</summary>
        public static StrakeTypes GetOuterBottomAdjacentStrake(IDataQueryAPI api, StrakeModel strake, StrakeTypes type)
        {
            int adjacent = api.GetSucceedingStrakeId(strake.SectionID.Value, strake.StrakeID.Value);
            return adjacent > 0 ? api.GetStrakeTypeByStrakeId(strake.SectionID.Value, adjacent) : type;
        }

        public static bool GetBottomCollerplate(IDataQueryAPI api, StrakeModel strake) => api.IsDoubleBottomOverFullBreadth(strake.SectionID.Value, strake.StrakeID.Value);
    }
}
