using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Csrs.DataModel.Entities;
using Csrs.Modeler;
using Csrs.DataModelModule;
using Csrs.NonRuleCalculationsModule;
using Microsoft.Practices.Unity;
using Csrs.StiffenerLibrary;
using Csrs.Common;
using Csrs.Common.CommonEntities.Enumeration;


namespace Csrs.RuleEngine
{
    /// <summary>
    /// class to calculate hull girder ultimate strength
    /// </summary>
    public partial class HullGirderUltimateStrength
    {

        #region Variables 

        /// <summary>
        /// Young's modulus in N/mm², i.e. 206 GPa.
        /// </summary>
        const double m_YoungsModE = 206E3;
        int m_iteration = 1;

        #endregion

        #region Private variables
        // Section model.
        private DataModel.Entities.SectionModel m_sectionModel;

        // Eyeshot object.
        private IRuleEngineKernel m_IEyeshotKernel;

        //query Api object
        private IDataQueryAPI m_queryAPI;

        //ultimate residual table dictionary
        private UltimateResidualModel m_ultimateResidual;

        //project library
        private ProjectLibrary m_projectLibrary;

        //local scantling results model
        LocalScantlingResultsModel m_localScantlingResults;

        //hull girder BM
        private HullGirderBM m_hullGirderBM;

        // Principle particulars.
        private PrincipleParticularsModel m_principleParticulars;

        // Bending moment model.
        private BendingMomentModel m_bendingMoment;

        // Linear intepolation for still water bending moment.
        private static LinearInterpolation sm_minimumStillWaterLinearInterpolation;

        //calculations of the stiffeners
        private StiffenerSectionModulusInfo m_stiffenerSectionModulusInfo;

        // dictionary of strake net sectional properties from the section modulus
        Dictionary<int, object> m_strakesNetSectionalProperty;

        // dictionary of stiffener net sectional properties from the section modulus
        private Dictionary<int, SectionalProperties> m_stiffenersNetSectionalProperty;

        // total ultimate moment
        private double m_totalUltimateMoment;

        /// <summary>
        /// Iteration state for locating the neutral axis: forces and neutral axis heights at up to
        /// three trial points.
        /// </summary>
        private double m_totalForce;
        private int m_itn1;
        private int m_itn2;
        private double m_force0;
        private double m_force1;
        private double m_force2;

        private double m_zNeutralAxis0;
        private double m_zNeutralAxis1;
        private double m_zNeutralAxis2;

        /// <summary>
        /// Current neutral axis height for the iteration.
        /// </summary>
        private double m_zNeutralAxis;
        #endregion

        #region Constructor
        /// <summary>
        /// constructor of the class
        /// </summary>
        /// <param name="sectionModel"></param>
        public HullGirderUltimateStrength(SectionModel sectionModel)
        {
            //resolve the container
            var stiffenerAPI = CsrsFrameworkHelper.ResolveContainerObject<IInternalApplicationInterface>("StiffenerCalculatorAPI");

            //calculations for stiffeners
            m_stiffenerSectionModulusInfo = new StiffenerSectionModulusInfo(sectionModel.SectionId.Value, stiffenerAPI);

            //get model manager 
            m_queryAPI = CsrsFrameworkHelper.ResolveContainerObject<ModelManager>("ModelManager");

            //localscantling results Model
            m_localScantlingResults = new LocalScantlingResultsModel();

            //get principle model
            m_principleParticulars = ModelManager.GetObjectData<PrincipleParticularsModel>();

            //get project library
            m_projectLibrary = ModelManager.GetObjectData<ProjectLibrary>();

            //initialize the ultimate residual
            InitializeUltimateResidual(sectionModel.SectionId.Value);

            //initialize bending moment decision table.
            InitializeBendingMomentDecisionTable(sectionModel);

            //initialize net sectional properties
            InitializeNetSectionalProperties();

            //initialize 3d eyeshot
            Initeyeshot(sectionModel);

            //set the sectionModel
            this.m_sectionModel = sectionModel;
        }
        #endregion

        #region Class methods
        /// <summary>
        /// Method to initialize bending moment decision table.
        /// </summary>
        private void InitializeBendingMomentDecisionTable(SectionModel section)
        {
            // Loaded before the results model check because the interpolation step below needs it.
            this.m_bendingMoment = ModelManager.GetObjectData<BendingMomentModel>();

            // The interpolation is rebuilt only when still water moments exist; otherwise the
            // static instance keeps the one from any earlier object.
            if (this.m_bendingMoment != null && this.m_bendingMoment.MaxStillWaterBMForUs != null)
            {
                // Create a linear interpolation for the each operating condition using bending
                // moment value.
                sm_minimumStillWaterLinearInterpolation = new LinearInterpolation();

                //to create a linear interpolation for each operating condition using still water bending moment value.
                foreach (MaxSWBMForUS maxSWBMForUs in this.m_bendingMoment.MaxStillWaterBMForUs)
                {
                    // Adds one point per operating condition, keyed by condition id, with its
                    // maximum still water bending moment.
                    this.MaxBMLinearInterpolation(maxSWBMForUs.OperatingConditionID.Value, maxSWBMForUs.Bending_Moment.Value);
                }
            }
            var m_hullGirderModel = ModelManager.GetObjectData<HullGirderResultsModel>();
            // Stored hull girder moments are used only when a total moment list exists and is
            // non-empty; otherwise they are computed for this section.
            if (m_hullGirderModel != null && m_hullGirderModel.HullGirderBM != null && m_hullGirderModel.HullGirderBM.TotalBM != null && m_hullGirderModel.HullGirderBM.TotalBM.Count > 0)
            {
                m_hullGirderBM = m_hullGirderModel.HullGirderBM;

            }
            else
            {
                this.InitializeHullGirderBM(section);
            }
        }

        /// <summary>
        /// To initialize the ultimate residual
        /// </summary>
        /// <param name="sectionID"></param>
        private void InitializeUltimateResidual(int sectionID)
        {
            this.m_ultimateResidual = ModelManager.GetObjectData<UltimateResidualModel>(); ;
            if (this.m_ultimateResidual != null && this.m_ultimateResidual.strakes != null && this.m_ultimateResidual.stiffeners != null && this.m_ultimateResidual.HardCornerElements != null && this.m_ultimateResidual.stsumdict != null)
            {
                // Reusing the model clears all four collections so results from an earlier section
                // do not mix with this section's elements.
                this.m_ultimateResidual.strakes.Clear();
                this.m_ultimateResidual.stiffeners.Clear();
                this.m_ultimateResidual.HardCornerElements.Clear();
                this.m_ultimateResidual.stsumdict.Clear();
            }
            else
            {
                // Entered when the model itself is null as well as when a collection is null; in
                // the null-model case these assignments dereference it, so this branch assumes
                // GetObjectData returned an object.
                this.m_ultimateResidual.strakes = new Collection<StiffPlateElementModel>();
                this.m_ultimateResidual.stiffeners = new Collection<OrdStiffElementModel>();
                this.m_ultimateResidual.HardCornerElements = new Collection<HardCornerElement>();
                this.m_ultimateResidual.stsumdict = new Dictionary<EnumDesignLoadScenario, UltimateResidualSummary>();
            }
        }

        /// <summary>
        /// To initialize net sectional Properties
        /// </summary>
        private void InitializeNetSectionalProperties()
        {
            //calculate the section modulus properties
            m_stiffenerSectionModulusInfo.GetSectionModulusSectionalPropertyInfo(true);

            //get the strake net sectional properties from the stiffener section modulus
            this.m_strakesNetSectionalProperty = this.m_stiffenerSectionModulusInfo.NetSPEyeshotByStrakeID;

            //get the net sectional properties from the stiffener section modulus
            this.m_stiffenersNetSectionalProperty = this.m_stiffenerSectionModulusInfo.NetSectionalPropertiesByStiffID;
        }
        /// <summary>
        /// To Initialize Eyeshot 
        /// </summary>
        /// <param name="section"></param>
        private void Initeyeshot(SectionModel section)
        {
            // The same kernel is used first through the sketcher interface to initialise and then
            // kept as the rule engine kernel.
            Csrs.Modeler.Sketcher.RuleEngineEyeshot kernel = new Csrs.Modeler.Sketcher.RuleEngineEyeshot(section);

            IRuleEngineSketcher sketcher = kernel;
            // Initialisation runs before the kernel is stored, so the field is never set to an
            // uninitialised kernel.
            sketcher.Initialize();


            m_IEyeshotKernel = kernel;
        }

        /// <summary>
        /// To Calculate Net Sectional Properties
        /// </summary>
        private void CalculateNetSectionalProperties()
        {
            // One try block covers all three element kinds, so an exception in stiffeners skips
            // hard corners and strakes, and is only logged, not rethrown.
            try
            {
                //Stiffener Element Sectional Property Calculation
                StiffenerElementSectionalPropertyCalculation();

                //HardCornerSectionalPropertyCalculation
                HardCornerSectionalPropertyCalculation();

                //Stiffened Plate Sectional Property Calculation
                StiffenedPlateSectionalPropertyCalculation();
            }
            catch (Exception ex)
            {
                Log.Message(ex, EnumCategory.Error, EnumPriority.Medium);
            }
        }

        /// <summary>
        /// Stiffener Element Sectional Property Calculation
        /// </summary>
        private void StiffenerElementSectionalPropertyCalculation()
        {
            foreach (OrdStiffElementModel ordStiffElementModel in this.m_ultimateResidual.stiffeners)
            {
                // Stiffeners with no entry in the section modulus dictionary are skipped and keep
                // whatever area and centroid values they already had.
                if (this.m_stiffenersNetSectionalProperty.ContainsKey(Convert.ToInt32(ordStiffElementModel.StiffenerId.Value)))
                {
                    // Get original sectional property of stiffener
                    SectionalProperties gstSP = this.m_stiffenersNetSectionalProperty[Convert.ToInt32(ordStiffElementModel.StiffenerId.Value)];

                    SectionalProperties netSP = GetPlateSectionalProperties(ordStiffElementModel.StiffenerInfo);

                    // Both property sets must be present; otherwise the element is left unchanged.
                    if (gstSP != null && netSP != null)
                    {
                        //get stiff area
                        double stiffArea = gstSP.m_Area * Math.Pow(10, 6);

                        // A negative thickness adjustment on either the local or field strake
                        // doubles the net plate area; with a net area of 400 the plate area
                        // becomes 800.
                        if (ordStiffElementModel.LocalStrakeThickAdjust.Value < 0 || ordStiffElementModel.FieldStrakeThickAdjust.Value < 0)
                        {
                            ordStiffElementModel.PlateArea.Value = (netSP.m_Area) * 2;
                        }
                        else
                            ordStiffElementModel.PlateArea.Value = netSP.m_Area;

                        ordStiffElementModel.StiffenerArea.Value = stiffArea;
                        ordStiffElementModel.TotalArea.Value = (ordStiffElementModel.PlateArea.Value + stiffArea);

                        //centriod of the plate
                        ordStiffElementModel.CenroidY.Value = ((netSP.m_NAy * ordStiffElementModel.PlateArea.Value) +
                            (gstSP.m_NAy * 1000 * stiffArea)) / (ordStiffElementModel.PlateArea.Value + stiffArea);

                        // Same weighting as the Y centroid, so a zero total area gives a
                        // non-finite centroid rather than an exception.
                        ordStiffElementModel.CenroidZ.Value = ((netSP.m_NAz * ordStiffElementModel.PlateArea.Value) +
                            (gstSP.m_NAz * 1000 * stiffArea)) / (ordStiffElementModel.PlateArea.Value + stiffArea);

                        Log.Message(string.Format("plate area {0} ,stiff area{1}, centriod y{2}, z {3}, stiffener ID{4}", ordStiffElementModel.PlateArea.Value, stiffArea, ordStiffElementModel.CenroidY.Value, ordStiffElementModel.CenroidZ.Value, ordStiffElementModel.StiffElementName.Value), EnumCategory.Debug, EnumPriority.High);
                    }
                }
            }
        }

        /// <summary>
        /// Hard Corner Sectional Property Calculation
        /// </summary>
        private void HardCornerSectionalPropertyCalculation()
        {

            foreach (HardCornerElement hardCornerElement in this.m_ultimateResidual.HardCornerElements)
            {
                SectionalProperties sp1 = this.GetPlateSectionalProperties(hardCornerElement.ArrangementSectionMemberId);
                SectionalProperties sp2 = this.GetPlateSectionalProperties(hardCornerElement.AdjacentSectionMemberId);
                // Called even when the third member id is null; its result is only read inside the
                // null check below.
                SectionalProperties sp3 = this.GetPlateSectionalProperties(hardCornerElement.AdjacentSectionMemberId3);

                hardCornerElement.AreaOne.Value = sp1.m_Area;
                hardCornerElement.AreaTwo.Value = sp2.m_Area;
                // The first member's centroid is stored in the "Two" fields and the second
                // member's in the "Three" fields, one index above the area names.
                hardCornerElement.CentriodTwoY.Value = sp1.m_NAy;
                hardCornerElement.CentriodTwoZ.Value = sp1.m_NAz;
                hardCornerElement.CentriodThreeY.Value = sp2.m_NAy;
                hardCornerElement.CentriodThreeZ.Value = sp2.m_NAz;

                // The third member is optional; when absent, its area and centroid keep their
                // prior values, which the log line below still prints.
                if (hardCornerElement.AdjacentSectionMemberId3 != null)
                {
                    hardCornerElement.AreaThree.Value = sp3.m_Area;
                    hardCornerElement.CentriodFourY.Value = sp3.m_NAy;
                    hardCornerElement.CentriodFourZ.Value = sp3.m_NAz;
                }

                Log.Message(string.Format("area 1: {0} ,area 2: {1},  area3: {2}, centriod: y1: {3}, z1:{4}, y2: {5}, z2: {6}, y2: {7}, z2: {8}, hc ID{9}", hardCornerElement.AreaOne.Value, hardCornerElement.AreaTwo.Value, hardCornerElement.AreaThree.Value, hardCornerElement.CentriodTwoY.Value, hardCornerElement.CentriodTwoZ.Value, hardCornerElement.CentriodThreeY.Value, hardCornerElement.CentriodThreeZ.Value, hardCornerElement.CentriodFourY.Value, hardCornerElement.CentriodFourZ.Value, hardCornerElement.HardCornerId.Value), EnumCategory.Debug, EnumPriority.High); ;
            }
        }

        /// <summary>
        /// Stiffened Plate Sectional Property Calculation
        /// </summary>
        private void StiffenedPlateSectionalPropertyCalculation()
        {

            foreach (StiffPlateElementModel strake in this.m_ultimateResidual.strakes)
            {
                SectionalProperties sp1 = this.GetPlateSectionalProperties(strake.SectionMemberInfo);

                strake.PlateArea.Value = sp1.m_Area;
                strake.CentriodTwoY.Value = sp1.m_NAy;
                strake.CentriodTwoZ.Value = sp1.m_NAz;

                Log.Message(string.Format("area : {0}, centriod y{1}, z {2}, sp id: {3}", sp1.m_Area, sp1.m_NAy, sp1.m_NAz, strake.StrakeId.Value), EnumCategory.Debug, EnumPriority.High); ;
            }
        }

        #endregion


    }
}
