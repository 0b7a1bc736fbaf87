using System;
using System.Linq;
using System.Collections.Generic;

using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.StructuralObjects;
using Csrs.DataModel.Entities;

namespace Csrs.RuleEngine
{
    public partial class PlateLocalScantling : LocalScantling
    {
        /// <summary>
        /// Calculates the load set dependents.
        /// </summary>
        /// <param name="structureType">The structure type.</param>
        /// <param name="loadSet">The load set.</param>
        public override void CalculateLoadSetDependents(IStructureType structureType, LoadSet loadSet)
        {
            // The cast throws InvalidCastException when the structure type is not an EPPModel.
            var eppModel = (EPPModel)structureType;
            AlphaCalc(loadSet.LoadType, eppModel.BendingCapacity.Value, eppModel.EPPFrameSystem.Value);
            BetaCalc(loadSet.LoadType, eppModel.BendingCapacity.Value, eppModel.EPPFrameSystem.Value);
            CaMaxCalc(loadSet.LoadType, eppModel.BendingCapacity.Value, eppModel.EPPFrameSystem.Value);
            // Surface loads take the whole load set and the load point height, while the three
            // calls above use only the load set id, rule length and EPP type.
            SiCalc(loadSet, eppModel.MemberType.Value, DataQueryAPIs.GetShipType());
        }

        /// <summary>
        /// Alphas the P calc.
        /// </summary>
        /// <param name="s">The s.</param>
        /// <param name="lepp">The lepp.</param>
        public void AlpaPCalc(double s, double lepp)
        {
            Alpha.Value = AlphaHelper.CalculateAlphaP(s, lepp);
        }

        /// <summary>
        /// Alpha_s the calc.
        /// </summary>
        /// <param name="loadType">Type of the load.</param>
        /// <param name="benEfficiency">The ben efficiency.</param>
        /// <param name="platingType">Type of the plating.</param>
        public void AlphaCalc(LoadType loadType, double benEfficiency, StiffenerPlatingTypes platingType)
        {
            Alphas.Value = AlphaHelper.CalculateAlpha(loadType, benEfficiency, platingType);
        }

        /// <summary>
        /// Sloshings the alpha calc.
        /// </summary>
        /// <param name="region">The region.</param>
        /// <param name="benEfficiency">The ben efficiency.</param>
        /// <param name="platingType">Type of the plating.</param>
        public void SloshingAlphaCalc(List<EnumCompartmentRegion> region, double benEfficiency, StiffenerPlatingTypes platingType)
        {
            AlphaSlosh.Value = AlphaHelper.CalculateAlpha(region, benEfficiency, platingType);
        }

        /// <summary>
        /// Beta_s the calc.
        /// </summary>
        /// <param name="loadType">Type of the load.</param>
        /// <param name="benEfficiency">The ben efficiency.</param>
        /// <param name="platingType">Type of the plating.</param>
        public void BetaCalc(LoadType loadType, double benEfficiency, StiffenerPlatingTypes platingType)
        {
            Betas.Value = AlphaHelper.CalculateBeta(loadType, benEfficiency, platingType);
        }

        /// <summary>
        /// Sloshings the beta calc.
        /// </summary>
        /// <param name="region">The region.</param>
        /// <param name="benEfficiency">The ben efficiency.</param>
        public void SloshingBetaCalc(List<EnumCompartmentRegion> region, double benEfficiency)
        {
            BetaSlosh.Value = AlphaHelper.CalculateBeta(region, benEfficiency);
        }

        /// <summary>
        /// Cas the max calc.
        /// </summary>
        /// <param name="loadType">Type of the load.</param>
        /// <param name="benEfficiency">The ben efficiency.</param>
        /// <param name="platingType">Type of the plating.</param>
        public void CaMaxCalc(LoadType loadType, double benEfficiency, StiffenerPlatingTypes platingType)
        {
            CaMax.Value = AlphaHelper.CalculateCaMax(loadType, benEfficiency, platingType);
        }

        /// <summary>
        /// Sis the calc.
        /// </summary>
        /// <param name="loadSet">The load set.</param>
        /// <param name="strakeType">Type of the strake.</param>
        /// <param name="shipType">Type of the ship.</param>
        public void SiCalc(LoadSet loadSet, StrakeTypes strakeType, ShipType shipType)
        {
            // Only the loading scenario with the maximum sag and hog deflection load set gets the
            // fixed factor 1.15; every other combination takes its factor from the strake and ship
            // type.
            if ((EnumDesignLoadScenario)loadSet.LoadScenario == EnumDesignLoadScenario.Loading && (EnumLoadSetId)loadSet.Id == EnumLoadSetId.Loading_bending_max_deflection_sag_and_hog)
            {
                Si.Value = 1.15;
            }
            else
            {
                Si.Value = AlphaHelper.CalculateSi(strakeType, shipType);
            }
        }

        /// <summary>
        /// Cas the calc.
        /// </summary>
        /// <param name="sigmaHg">The sigma hg.</param>
        /// <param name="reh">The reh.</param>
        public override void Cacalc(double sigmaHg, double reh)
        {
            // Alphas, Betas and CaMax must be set by AlphaCalc, BetaCalc and CaMaxCalc before this
            // runs, because their current values feed the Ca formula.
            Ca.Value = AlphaHelper.CalculateCa(sigmaHg, reh, Alphas.Value, Betas.Value, CaMax.Value);
        }

        /// <summary>
        /// Cas the calc.
        /// </summary>
        /// <param name="sigmaHgSloshing">The sigma hg sloshing.</param>
        /// <param name="reh">The reh.</param>
        public override void CacalcSloshing(double sigmaHgSloshing, double reh)
        {
            // The sloshing Ca is capped at 0.8 whatever the load type, unlike the non-sloshing Ca,
            // whose cap comes from CaMaxCalc.
            const double CsMax = 0.8;

            CaSloshingMax.Value = CsMax;
            // AlphaSlosh and BetaSlosh must already hold results from the sloshing alpha and beta
            // calculations.
            CaSloshing.Value = AlphaHelper.CalculateCa(sigmaHgSloshing, reh, AlphaSlosh.Value, BetaSlosh.Value, CaSloshingMax.Value);
        }

        /// <summary>
        /// Nets the thickness calc.
        /// </summary>
        /// <param name="p">The p.</param>
        /// <param name="s">The s.</param>
        /// <param name="reh">The reh.</param>
        public override void NetThicknessCalc(double p, double s, double reh)
        {
            // This uses Alpha, Si and Ca as they stand, so AlpaPCalc, SiCalc and Cacalc have to
            // run first for the current load set.
            Treq.Value = AlphaHelper.CalculateNetThickness(Alpha.Value, s, p, Si.Value, Ca.Value, reh);
            TraceMessage(String.Format("\r\nCa:{0}, Treq:{1}", Ca.Value, Treq.Value));
        }

        /// <summary>
        /// Mins the thickness.
        /// </summary>
        /// <param name="shipType">Type of the ship.</param>
        /// <param name="attachedcomp">The attachedcomp.</param>
        /// <param name="strake">The strake.</param>
        /// <param name="region">The region.</param>
        /// <param name="l">The l.</param>
        /// <param name="s">The s.</param>
        /// <returns></returns>
        public override DataAttribute<double> MinThickness(ShipType shipType, List<CompartmentInformation> attachedcomp, StrakeModel strake,
            List<EnumCompartmentRegion> region, double l, double s)
        {
            bool IsSameCompartment = false;
            DataAttribute<double> tmin = DataAttribute.CreateInstance(0.0); // Minimum required thickness according to Pt 3, Ch 9, Sec 1, 5.1.2

            // Set up lists of compartment type and content type from information on attached compartments
            List<CompartmentType> compType = new List<CompartmentType>();
            List<ContentType> contType = new List<ContentType>();
            // With no attached compartment list the minimum thickness stays at its initial 0.0, so
            // it never raises the required thickness.
            if (attachedcomp != null)
            {
                foreach (CompartmentInformation CompInfo in attachedcomp)
                {
                    compType.Add(CompInfo.CompartmentType.CompartmentType1);
                    contType.Add(CompInfo.ContentType.Value);
                }

                // Only a plate with exactly two attached compartments of the same compartment type
                // counts as separating the same compartment; one, three or more compartments
                // always leave the flag false.
                if (attachedcomp.Count == 2 && attachedcomp[0].CompartmentTypeId.Value == attachedcomp[1].CompartmentTypeId.Value)
                {
                    IsSameCompartment = true;
                }

                // The compartment and content type lists are built in the same loop, so index i of
                // each refers to the same attached compartment.
                tmin = MinimumThicknessFormula_July2012.MinimumNetThicknessPlating(shipType, compType, strake.StrakeType, region, contType, l, s, strake.StartY.Value, strake.EndY.Value, IsSameCompartment);
            }

            return tmin;
        }

        /// <summary>
        /// Calculates the special thickness std.
        /// </summary>
        /// <param name="sectionID">The section ID.</param>
        /// <param name="strake">The strake.</param>
        /// <param name="strakeResults">The strake results.</param>
        /// <returns></returns>
        public DataAttribute<double> CalculateSpecialThickness(int sectionID, StrakeModel strake, ICollection<LSStrake> strakeResults)
        {
            DataAttribute<double> tspl = DataAttribute.CreateInstance(0.0, "Required Net thickness due to special requirements, t-spl", "mm");

            // Strake types with no entry in the decision table keep the 0.0 special thickness
            // built above, not an exception.
            if (sm_SpecialReqDecisionTable.ContainsKey(strake.StrakeType.StrakeType1))
            {
                tspl = sm_SpecialReqDecisionTable[strake.StrakeType.StrakeType1](sectionID, strake, strakeResults);
            }

            return tspl;
        }

        /// <summary>
        /// Calculates the special width.
        /// </summary>
        /// <param name="sectionId">The section id.</param>
        /// <param name="strake">The strake.</param>
        /// <returns></returns>
        public double CalculateSpecialWidth(int sectionId, StrakeModel strake)
        {
            bool IsCalculationValid = true;
            double l = 0;

            // For a longitudinal bulkhead the special width is only worked out when the section
            // and corrugation type pass the vertical check; otherwise 0 is returned.
            if (strake.StrakeType.StrakeType1 == StrakeTypes.LongitudinalBulkhead)
            {
                // need to check whether the section is a frame which has a corrugation type of vertical.
                IsCalculationValid = LocalScantlingInformation.IsVertical(sectionId, strake.CorrugationType.Value);
            }

            if (IsCalculationValid)
            {
                l = AlphaHelper.CalculateSpecialW(strake.StrakeType.StrakeType1, m_ruleLength, strake.IsLongitudinal.Value);
            }

            return l;
        }

        /// <summary>
        /// Calculates the special radius.
        /// </summary>
        /// <param name="sectionID">The section ID.</param>
        /// <param name="strake">The strake.</param>
        /// <param name="tnet_off">The tnet off.</param>
        /// <returns></returns>
        public double CalculateSpecialRadius(int sectionID, StrakeModel strake, double tnet_off)
        {
            // The radius of the section for this corrugation type is passed with the net offered
            // thickness, so the result depends on the section as well as the strake type.
            var radius = AlphaHelper.CalculateSpecialR(strake.StrakeType.StrakeType1, tnet_off, LocalScantlingInformation.GetRadius(sectionID, strake.CorrugationType.Value));
            
            return radius;
        }
    }
}
