/*
 * Holds the working state for the local scantling of one LCB strake and turns per-point pressures
 * into the governing pressures for each load case. Initialise must run first. It sets the strake,
 * intermediate results and model, looks up the material, and derives CalculatedSAlongLCB.
 * Initeyeshot builds a sketcher and kernel for the strake's section, and DestroyEyeshotObject
 * releases that sketcher's memory. UpdateLoadCaseSpecific reads pressures at five points from the
 * load case's per-point results. It writes the section term and the governing-end pressures back
 * into the load case, and records report inputs when intermediate calculation is on.
 */
using System;
using System.Collections.Generic;
using Csrs.Common.Base;
using Csrs.NonRuleCalculationsModule;
using Csrs.Interfaces;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs;
using System.Linq;
using System.Threading;
using Csrs.Common;
using Csrs.DataModel.Entities;
using Csrs.DataModel;
using Csrs.StiffenerLibrary;
using Csrs.Modeler.Sketcher;
using Csrs.Modeler;
using DataLogger = Csrs.Common.CsrsFrameworkHelper;

namespace Csrs.RuleEngine
{
    public partial class LCBLocalScantling
    {
        #region Private Members

        /// <summary>
        /// Shared intermediate results; Initialise writes CalculatedSAlongLCB into this object, so
        /// the caller sees the derived value through its own reference.
        /// </summary>
        private LongCorrBHDIntermediate m_lngCorrBhdInterm;

        private LCBModel m_lcbMdl;

        /// <summary>
        /// Its MaterialID drives the material lookup in Initialise and its SectionID drives the
        /// section in Initeyeshot; both dereference it, so it must be set first.
        /// </summary>
        private StrakeMemberTypeModel m_currentLCB = null;
        private MaterialModel m_material = null;

        private DataAttribute<double> m_mcg_u_max;

        /// <summary>
        /// The same object is reached through two interfaces: IRuleEngineSketcher for setup and
        /// clearing, and m_eyeshotKernel for kernel calls.
        /// </summary>
        private RuleEngineEyeshot m_eyeshotInstance;

        private IRuleEngineKernel m_eyeshotKernel;

        private Thread m_threadEyeshot = null;

        #endregion

        #region Contructor

        public LCBLocalScantling()
        {
            // Starts at zero in kNm, with a description used for report output; nothing in this
            // class changes the value.
            m_mcg_u_max = new DataAttribute<double>(0.0, "Vertical Bending momemt at upper end, Mcg-u", "kNm");
           
        }
        #endregion

        #region Public Members

        public LCBModel LcbMdl
        {
            get { return m_lcbMdl; }
            set { m_lcbMdl = value; }
        }

        public LongCorrBHDIntermediate LngCorrBhdInterm
        {
            get { return m_lngCorrBhdInterm; }
            set { m_lngCorrBhdInterm = value; }
        }

        public StrakeMemberTypeModel CurrentLCB
        {
            get { return m_currentLCB; }
            set { m_currentLCB = value; }
        }

        public MaterialModel Material
        {
            get { return m_material; }
            set { m_material = value; }
        }

        public DataAttribute<double> Mcg_u_max
        {
            get { return m_mcg_u_max; }
            set { m_mcg_u_max = value; }
        }

        #endregion


        #region Public Methods

        public void Initialise(StrakeMemberTypeModel lcb, LongCorrBHDIntermediate lngCorrBhdInterm, LCBModel lcbModel)
        {
            m_currentLCB = lcb;
            m_lngCorrBhdInterm = lngCorrBhdInterm;
            m_lcbMdl = lcbModel;
            // Material is looked up only here, so assigning CurrentLCB later through the property
            // does not refresh Material.
            m_material = Csrs.DataModelModule.ModelManager.GetMaterial(m_currentLCB.MaterialID.Value);
            // Stores SAlongLCB divided by √3; for example 1.732 becomes about 1.0. SAlongLCB
            // itself is left unchanged.
            m_lngCorrBhdInterm.CalculatedSAlongLCB.Value = m_lngCorrBhdInterm.SAlongLCB.Value / Math.Sqrt(3);


        }

        public void Initeyeshot()
        {
            var pp = PrincipleParticularsModel.Instance;
            // The section is fetched by the current strake's SectionID, so Initialise (or
            // CurrentLCB) must be set before this call.
            var sectMdl = LongModelinglModel.Instance.GetSection(m_currentLCB.SectionID.Value);
            m_eyeshotInstance = new RuleEngineEyeshot(sectMdl);
            var eyeshotInstance = m_eyeshotInstance as IRuleEngineSketcher;
            // Sketcher extents are the moulded breadth and depth scaled by 1000; a breadth of
            // 32.26 gives 32260.
            eyeshotInstance.InitSketcher(pp.MouldedBreadth.Value * 1000, pp.MouldedDepth.Value * 1000);
            // 'as' yields null if the instance does not implement IRuleEngineKernel, so the kernel
            // field may be null without an exception here.
            m_eyeshotKernel = m_eyeshotInstance as IRuleEngineKernel;
        }

        private void DestroyEyeshotObject()
        {
            // Any exception from clearing, including a null instance when Initeyeshot never ran,
            // is logged at high priority and swallowed, so callers continue.
            try
            {
                ((IRuleEngineSketcher)m_eyeshotInstance).ClearMemory();
            }
            catch (Exception ex)
            {
                CsrsFrameworkHelper.Log("Rule engine sketcher: ", ex, EnumCategory.Exception, EnumPriority.High);
            }
        }

        #endregion 

        #region Rule Calc Methods
        /// <summary>
        /// lcpPoints needs at least five entries, each a key in loadCase.LongCorrBHDIntermediate:
        /// [0] the load point, [1] aft lower, [2] aft upper, [3] fore upper, [4] fore lower. The
        /// fore order is the reverse of the aft order.
        /// </summary>
        public void UpdateLoadCaseSpecific(LCBIntermLoadCase loadCase, List<Point3D> lcpPoints)
        {
            // The four end pressures are locals so they can carry their own descriptions and
            // inputs into the report trail of the load-case results.
            DataAttribute<double> L_P_aft_l = new DataAttribute<double>(0.0, "Pressure at lower aft end, Pl-aft", "kN/m2");
            DataAttribute<double> L_P_aft_u=new DataAttribute<double>(0.0, "Pressure at upper aft end, Pu-aft", "kN/m2");
            DataAttribute<double> L_P_fore_l = new DataAttribute<double>(0.0, "Pressure at lower fore end, Pl-fore", "kN/m2");
            DataAttribute<double> L_P_fore_u=new DataAttribute<double>(0.0, "Pressure at upper fore end, Pu-fore", "kN/m2");
                   

            // The load case's headline pressure comes only from point [0]; the four end points
            // feed the other results.
            loadCase.Pressure.Value = loadCase.LongCorrBHDIntermediate[lcpPoints[0]].P_Intm.Value;

            L_P_aft_l.Value = loadCase.LongCorrBHDIntermediate[lcpPoints[1]].P_Intm.Value;
            L_P_aft_u.Value = loadCase.LongCorrBHDIntermediate[lcpPoints[2]].P_Intm.Value;
            L_P_fore_l.Value = loadCase.LongCorrBHDIntermediate[lcpPoints[4]].P_Intm.Value;
            L_P_fore_u.Value = loadCase.LongCorrBHDIntermediate[lcpPoints[3]].P_Intm.Value;

            // Each end combines three times the lower pressure with the upper one. With aft 100
            // lower and 40 upper this gives 340; with fore 90 and 60 it gives 330, so
            // DeckSectionShear is 340.
            double aftSectionArea = 3 * L_P_aft_l.Value + L_P_aft_u.Value;
            double foreSectionArea = 3 * L_P_fore_l.Value + L_P_fore_u.Value;
            loadCase.DeckSectionShear.Value = Math.Max(aftSectionArea, foreSectionArea);

            double aftAvg = (L_P_aft_l.Value + L_P_aft_u.Value) / 2;
            double foreAvg = (L_P_fore_l.Value + L_P_fore_u.Value) / 2;
            // The governing end is chosen by average pressure, and a tie goes to fore. With the
            // numbers above, aft averages 70 and fore averages 75, so fore governs. Its results
            // are average 75, upper 60 and lower 90. This choice is independent of the maximum
            // above, which picked aft.
            if (aftAvg > foreAvg)
            {
                loadCase.DeckGovSectionAvgPressure.Value = aftAvg;
                loadCase.DeckCGovSectionAvgPressure.Value = L_P_aft_u.Value;
                loadCase.DeckGovSectionMaxPressure.Value = L_P_aft_l.Value;
            }
            else
            {
                loadCase.DeckGovSectionAvgPressure.Value = foreAvg;
                loadCase.DeckCGovSectionAvgPressure.Value = L_P_fore_u.Value;
                loadCase.DeckGovSectionMaxPressure.Value = L_P_fore_l.Value;
            }

            // Report inputs and load-case suffixes on descriptions are added only in
            // intermediate-calculation mode; the values above are set either way.
            if (Composite.IntermediateCalc)
            {
                DataAttribute<double> headerLoadCase = loadCase.Pressure;
                // headerLoadCase refers to the same attribute as loadCase.Pressure, so the
                // load-case number is appended to that attribute's own description.
                headerLoadCase.Description = headerLoadCase.Description + loadCase.LoadCase.Value.ToString();

                // Point [0] coordinates and its per-point pressure are recorded as inputs of the
                // headline pressure.
                loadCase.Pressure.AddInput(new DataAttribute<double>(lcpPoints[0].X.Value, "X-coordinate of the LCP point, x", "m"), "1-4-6/Symbols", "");
                loadCase.Pressure.AddInput(new DataAttribute<double>(lcpPoints[0].Y.Value, "Y-coordinate of the LCP point, y", "m"), "1-4-6/Symbols", "");
                loadCase.Pressure.AddInput(new DataAttribute<double>(lcpPoints[0].Z.Value, "Z-coordinate of the LCP point, z", "m"), "1-4-6/Symbols", "");
                loadCase.Pressure.AddInput(loadCase.LongCorrBHDIntermediate[lcpPoints[0]].P_Intm, "", "");

                //Input Aft
                L_P_aft_l.AddInput(new DataAttribute<double>(lcpPoints[1].X.Value, "X coordinate of the intersection point of aft transverse bulkhead and longitudinal bulkhead, X-aft", "m"), "2-2-3/2.2.4", "");
                L_P_aft_l.AddInput(new DataAttribute<double>(lcpPoints[1].Y.Value, "Y-coordinate of the lcp point taken at centreline, Y", "m"), "2-2-3/2.2.4", "");
                L_P_aft_l.AddInput(new DataAttribute<double>(lcpPoints[1].Z.Value, "Z-coordinate of the lcp point taken as minimum z coordinate of the considered lower strake, Z-low", "m"), "2-2-3/2.2.4", "");
                L_P_aft_l.AddInput(loadCase.LongCorrBHDIntermediate[lcpPoints[1]].P_Intm, "", "");

                L_P_aft_u.AddInput(new DataAttribute<double>(lcpPoints[2].X.Value, "X coordinate of the intersection point of aft transverse bulkhead and longitudinal bulkhead, X-aft", "m"), "2-2-3/2.2.4", "");
                L_P_aft_u.AddInput(new DataAttribute<double>(lcpPoints[2].Y.Value, "Y-coordinate of the lcp point taken at centreline, Y", "m"), "2-2-3/2.2.4", "");
                L_P_aft_u.AddInput(new DataAttribute<double>(lcpPoints[2].Z.Value, "Z-coordinate of the lcp point taken as minimum z coordinate of the considered upper strake, Z-up", "m"), "2-2-3/2.2.4", "");
                L_P_aft_u.AddInput(loadCase.LongCorrBHDIntermediate[lcpPoints[2]].P_Intm, "", "");

                //Input Fore
                L_P_fore_l.AddInput(new DataAttribute<double>(lcpPoints[4].X.Value, "X coordinate of the intersection point of fwd transverse bulkhead and longitudinal bulkhead, X-fore", "m"), "2-2-3/2.2.4", "");
                L_P_fore_l.AddInput(new DataAttribute<double>(lcpPoints[4].Y.Value, "Y-coordinate of the lcp point taken at centreline, Y", "m"), "2-2-3/2.2.4", "");
                L_P_fore_l.AddInput(new DataAttribute<double>(lcpPoints[4].Z.Value, "Z-coordinate of the lcp point taken as minimum z coordinate of the considered lower strake, Z-low", "m"), "2-2-3/2.2.4", "");
                L_P_fore_l.AddInput(loadCase.LongCorrBHDIntermediate[lcpPoints[4]].P_Intm, "", "");

                L_P_fore_u.AddInput(new DataAttribute<double>(lcpPoints[3].X.Value, "X coordinate of the intersection point of fwd transverse bulkhead and longitudinal bulkhead, X-fore", "m"), "2-2-3/2.2.4", "");
                L_P_fore_u.AddInput(new DataAttribute<double>(lcpPoints[3].Y.Value, "Y-coordinate of the lcp point taken at centreline, Y", "m"), "2-2-3/2.2.4", "");
                L_P_fore_u.AddInput(new DataAttribute<double>(lcpPoints[3].Z.Value, "Z-coordinate of the lcp point taken as minimum z coordinate of the considered upper strake, Z-up", "m"), "2-2-3/2.2.4", "");
                L_P_fore_u.AddInput(loadCase.LongCorrBHDIntermediate[lcpPoints[3]].P_Intm, "", "");

                DataAttribute<double> headerLoadCase1 = loadCase.DeckSectionShear;
                headerLoadCase1.Description = headerLoadCase1.Description + loadCase.LoadCase.Value.ToString();

                //Deck
                loadCase.DeckSectionShear.AddInput(L_P_aft_l, "1-4-6/1.1.1", "");
                loadCase.DeckSectionShear.AddInput(L_P_aft_u, "1-4-6/1.1.1", "");
                loadCase.DeckSectionShear.AddInput(L_P_fore_l, "1-4-6/1.1.1", "");
                loadCase.DeckSectionShear.AddInput(L_P_fore_u, "1-4-6/1.1.1", "");

                DataAttribute<double> headerLoadCase2 = loadCase.DeckGovSectionAvgPressure;
                headerLoadCase2.Description = headerLoadCase2.Description + loadCase.LoadCase.Value.ToString();

                // DeckGovSectionAvgPressure also lists all four ends, since which end governs
                // depends on the comparison above.
                loadCase.DeckGovSectionAvgPressure.AddInput(L_P_aft_l, "2-2-3/2.2.4", "");
                loadCase.DeckGovSectionAvgPressure.AddInput(L_P_aft_u, "2-2-3/2.2.4", "");
                loadCase.DeckGovSectionAvgPressure.AddInput(L_P_fore_l, "2-2-3/2.2.4", "");
                loadCase.DeckGovSectionAvgPressure.AddInput(L_P_fore_u, "2-2-3/2.2.4", "");
            }
            // Logging runs whether or not intermediate calculation is on, and reports the
            // load-case number, the section term and the governing average.
            DataLogger.Log("\r\nLOADCASE:" + loadCase.LoadCase.Value, EnumCategory.General, EnumPriority.Normal);
            DataLogger.Log("\r\nmaximum Pressure for load case" + loadCase.DeckSectionShear.Value, EnumCategory.General, EnumPriority.Normal);
            DataLogger.Log("\r\nMaximum average Pressure for load case" + loadCase.DeckGovSectionAvgPressure.Value, EnumCategory.General, EnumPriority.Normal);

        }

       
        #endregion
    }
}
