/*
 * Works out the steel material grade for one strake. Strength groups AA and SSA return grade A at
 * once. Every other group is sorted into Hsh or ExtraHsh steel, and position flags and allowances
 * are gathered through StrakeConn queries against the ModelManager resolved from the container.
 * All of these values are then handed to MaterialGradeCalculation. The strake is also stored in
 * m_strake, state shared with the rest of the partial class.
 */
namespace Csrs.RuleEngine
{
    using Csrs.Common.CommonEntities.Enumeration;
    using Csrs.DataModel.Entities;
    using Csrs.DataModelModule;
    using Csrs.Modeler;
    using Microsoft.Practices.Unity;
    using System;

    public partial class MaterialGradeProcedure
    {
        public MaterialGradeProcedure()
        {
        }

        public MaterialGrade MaterialGradeCalc(StrakeModel strake)
        {
            // The flags start false and the allowances start at 0, so a member outside the hoop,
            // chafe or tanker-deck cases passes these defaults.
            MaterialGrade materialGrade;
            SteelType steelType;
            bool isHoop = false;
            bool isY1Continuous = false;
            bool isExposed = false;
            bool isOutside05L = false;
            double y1MaxAllow = 0;
            double A60MaxAllow = 0;
            bool isUpperChafeStrake = false;

            // The data manager is resolved by name and passed to every StrakeConn query below.
            IDataQueryAPI dataManager = Csrs.Common.CsrsFrameworkHelper.ResolveContainerObject<ModelManager>("ModelManager");
            // m_strake is set before the early return, so it holds this strake even when grade A
            // comes back.
            m_strake = strake;

            if (strake.StrengthGroup.ToString() == "AA" || strake.StrengthGroup.ToString() == "SSA")
            {
                return MaterialGrade.A;
            }

            // Groups A, B, D and E count as Hsh; any other group not caught above falls to
            // ExtraHsh.
            if (strake.StrengthGroup.ToString() == "A" || strake.StrengthGroup.ToString() == "B" || strake.StrengthGroup.ToString() == "D" || strake.StrengthGroup.ToString() == "E")
            {
                steelType = SteelType.Hsh;
            }
            else
            {
                steelType = SteelType.ExtraHsh;
            }


            if (strake.MemberType.Value == StrakeTypes.TopChafeStrake || strake.MemberType.Value == StrakeTypes.TopChafeStrake2)
            {
                // Only the two top chafe strake types are checked for the upper-chafe case.
                isUpperChafeStrake = StrakeConn.IsUpperChafeStrake(dataManager, strake);
            }

            if (strake.MemberType.Value == StrakeTypes.Hoop)
            {
                isHoop = StrakeConn.IsHoop(dataManager, strake);
                isY1Continuous = StrakeConn.IsY1Continuous(dataManager, strake);
            }

            isExposed = StrakeConn.IsExposed(dataManager, strake);

            // Because of the null-conditional, an unset ship type never equals Tanker, so the deck
            // values stay at their defaults.
            if (Csrs.Common.CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").ProjectModel.ShipType.Value?.ToShipType() == ShipType.Tanker)
            {
                if (strake.MemberType.Value == StrakeTypes.Deck)
                {
                    isOutside05L = StrakeConn.IsOutside05L(dataManager, strake);

                    y1MaxAllow = StrakeConn.GetMaxAllowY1(dataManager, strake);
                    A60MaxAllow = StrakeConn.GetMaxAllowA60(dataManager, strake);
                }
            }

            // The arguments are positional, so their order must match MaterialGradeCalculation's
            // parameters; thickness is cast to double.
            materialGrade = MaterialGradeCalculation(strake.MemberType.Value.Value, steelType, (double)strake.Thickness.Value,
            StrakeConn.ShipData.Lbp,
            StrakeConn.GetPanel(strake).Breadth,
            StrakeConn.GetDistanceFromBaseLine(dataManager, strake),
            StrakeConn.IsFracturedCapable(dataManager, strake),
            isExposed, isOutside05L,
            strake.Y12ndM, strake.A60, y1MaxAllow, A60MaxAllow,
            StrakeConn.GetOuterBottomAdjacentStrake(dataManager, strake, strake.MemberType.Value.Value),
            StrakeConn.GetBottomCollerplate(dataManager, strake),
            isHoop, isY1Continuous, isUpperChafeStrake);

            return materialGrade;
        }
    }
}
