/*
 * Computes the cross-section quantities that the hull girder ultimate strength check works from.
 * The constructor gathers shared models and fills the class's fields in a fixed order. It clears
 * or creates the element lists of the ultimate residual model and prepares the still-water bending
 * moment interpolation and the hull girder bending moments. It also takes the net sectional
 * properties of each strake and stiffener, and loads the section into a geometry kernel.
 * CalculateNetSectionalProperties then walks the residual model's ordinary stiffener, hard corner
 * and stiffened plate lists, and writes an area and a centroid onto each element.
 */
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
using Csrs.Common.StructuralObjects;


namespace Csrs.RuleEngine
{
    /// <summary>
    /// class to calculate hull girder ultimate strength
    /// </summary>
    public partial class HullGirderUltimateStrength
    {

        #region Variables 

        /// <summary>
        /// Young's modulus is kept as a constant of 206 × 10^3.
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

        private double m_totalForce;
        private int m_itn1;
        private int m_itn2;
        private double m_force0;
        private double m_force1;
        private double m_force2;

        private double m_zNeutralAxis0;
        private double m_zNeutralAxis1;
        private double m_zNeutralAxis2;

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
            m_stiffenerSectionModulusInfo = new StiffenerSectionModulusInfo(sectionModel.SectionID.Value, stiffenerAPI);

            //get model manager 
            m_queryAPI = CsrsFrameworkHelper.ResolveContainerObject<ModelManager>("ModelManager");

            //localscantling results Model
            m_localScantlingResults = LocalScantlingResultsModel.Instance;

            //get principle model
            m_principleParticulars = ModelManager.GetPrincipleParticularsModel();

            //get project library
            m_projectLibrary = ModelManager.GetProjectLibrary();

            //initialize the ultimate residual
            InitializeUltimateResidual(sectionModel.SectionID.Value);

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
            // GetModel may return null, so the interpolation below is built only when a bending
            // moment model with still-water entries exists.
            this.m_bendingMoment = ModelManager.GetModel<BendingMomentModel>();

            // The interpolation field is static, so building it here replaces the one every other
            // instance of this class sees.
            if (this.m_bendingMoment != null && this.m_bendingMoment.SWBMForUS != null)
            {
                // Create a linear interpolation for the each operating condition using bending
                // moment value.
                sm_minimumStillWaterLinearInterpolation = new LinearInterpolation();

                //to create a linear interpolation for each operating condition using still water bending moment value.
                foreach (MaxSWBMForUS maxSWBMForUs in this.m_bendingMoment.SWBMForUS)
                {
                    // Each entry passes its frame number and still-water moment. Reading .Value on
                    // both assumes neither is unset.
                    this.initMswForBscenario(maxSWBMForUs.FrameNo.Value, maxSWBMForUs.Msw.Value);
                }
            }
            // Stored hull girder results are reused only when their TotalBM list has at least one
            // entry. An empty or missing list sends control to InitializeHullGirderBM to build
            // them for this section.
            var m_hullGirderModel = ModelManager.GetModel<HullGirderResultsModel>();
            if (m_hullGirderModel != null && m_hullGirderModel.BendingAssessment != null && m_hullGirderModel.BendingAssessment.TotalBM != null && m_hullGirderModel.BendingAssessment.TotalBM.Count > 0)
            {
                m_hullGirderBM = m_hullGirderModel.BendingAssessment;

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
            // The residual model is shared, so its lists are emptied before each run. This keeps
            // elements from an earlier calculation from mixing with the new ones.
            this.m_ultimateResidual = ModelManager.GetModel<UltimateResidualModel>(); ;
            // The branch clears only when all four collections exist, which keeps the same
            // collection instances in place. If any one of them is null, all four are replaced
            // with new empty collections.
            if (this.m_ultimateResidual != null && this.m_ultimateResidual.StiffPlateEleList != null && this.m_ultimateResidual.OrdStiffEleList != null && this.m_ultimateResidual.HardCornerStiffEleList != null && this.m_ultimateResidual.Summary != null)
            {
                this.m_ultimateResidual.StiffPlateEleList.Clear();
                this.m_ultimateResidual.OrdStiffEleList.Clear();
                this.m_ultimateResidual.HardCornerStiffEleList.Clear();
                this.m_ultimateResidual.Summary.Clear();
            }
            else
            {
                this.m_ultimateResidual.StiffPlateEleList = new ObservableCollectionExtention<StiffPlateElementModel>();
                this.m_ultimateResidual.OrdStiffEleList = new ObservableCollectionExtention<OrdStiffElementModel>();
                this.m_ultimateResidual.HardCornerStiffEleList = new ObservableCollectionExtention<HardCornerElement>();
                this.m_ultimateResidual.Summary = new Dictionary<EnumDesignLoadScenario, UltimateResidualSummary>();
            }
        }

        /// <summary>
        /// To initialize net sectional Properties
        /// </summary>
        private void InitializeNetSectionalProperties()
        {
            //calculate the section modulus properties
            m_stiffenerSectionModulusInfo.CalculateNetSectionalProperties(true);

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
            // The kernel is built from the section passed in, because m_sectionModel is assigned
            // only at the end of the constructor.
            Csrs.Modeler.Sketcher.RuleEngineEyeshot kernel = new Csrs.Modeler.Sketcher.RuleEngineEyeshot(section);

            // The same object serves as both sketcher and rule engine kernel. LoadSection runs
            // through the sketcher view before the object is kept as the kernel.
            IRuleEngineSketcher sketcher = kernel;
            sketcher.LoadSection();


            m_IEyeshotKernel = kernel;
        }

        /// <summary>
        /// To Calculate Net Sectional Properties
        /// </summary>
        private void CalculateNetSectionalProperties()
        {
            // The three passes run in order: stiffeners, then hard corners, then stiffened plates.
            // An exception in one pass skips the later passes and is only logged. Elements already
            // processed keep their new values, and the rest keep their old ones.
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
            // An ordinary stiffener element combines its attached plate, as computed from
            // PlateDetails, with the stiffener's own net section taken from the dictionary.
            foreach (OrdStiffElementModel ordStiffElementModel in this.m_ultimateResidual.OrdStiffEleList)
            {
                // An element whose stiffener ID is not a dictionary key is skipped, so its area
                // and centroid fields stay as they were.
                if (this.m_stiffenersNetSectionalProperty.ContainsKey(Convert.ToInt32(ordStiffElementModel.StiffenerId.Value)))
                {
                    // Get original sectional property of stiffener
                    SectionalProperties gstSP = this.m_stiffenersNetSectionalProperty[Convert.ToInt32(ordStiffElementModel.StiffenerId.Value)];

                    SectionalProperties netSP = CalculateElementSectionalProperty(ordStiffElementModel.PlateDetails);

                    // When either property set is null, the element is left unchanged.
                    if (gstSP != null && netSP != null)
                    {
                        //get stiff area
                        double stiffArea = gstSP.m_Area * Math.Pow(10, 6);

                        // A negative thickness adjustment on either the local or the field strake
                        // doubles the plate area. For example, a net plate area of 3000 gives
                        // 6000.
                        if (ordStiffElementModel.LocalStrakeThickAdjust.Value < 0 || ordStiffElementModel.FieldStrakeThickAdjust.Value < 0)
                        {
                            ordStiffElementModel.AreaPn50.Value = (netSP.m_Area) * 2;
                        }
                        else
                            ordStiffElementModel.AreaPn50.Value = netSP.m_Area;

                        // Before this point the stiffener area was multiplied by 10^6. Below, its
                        // centroid coordinates are multiplied by 1000. These factors bring the
                        // stiffener values to the plate's scale, matching square metres to square
                        // millimetres and metres to millimetres.
                        ordStiffElementModel.AreaSn50.Value = stiffArea;
                        // The element area is plate plus stiffener. For example, 6000 + 2500 =
                        // 8500.
                        ordStiffElementModel.Area.Value = (ordStiffElementModel.AreaPn50.Value + stiffArea);

                        //centriod of the plate
                        ordStiffElementModel.CentroidY.Value = ((netSP.m_NAy * ordStiffElementModel.AreaPn50.Value) +
                            (gstSP.m_NAy * 1000 * stiffArea)) / (ordStiffElementModel.AreaPn50.Value + stiffArea);

                        // Both centroids are area-weighted means of the plate and stiffener
                        // centroids. For example, a plate centroid at 10 with area 6000 and a
                        // stiffener centroid at 0.15 (that is, 150) with area 2500 gives (60000 +
                        // 375000) / 8500 ≈ 51.2. If both areas are zero, the division yields NaN
                        // instead of throwing.
                        ordStiffElementModel.CentroidZ.Value = ((netSP.m_NAz * ordStiffElementModel.AreaPn50.Value) +
                            (gstSP.m_NAz * 1000 * stiffArea)) / (ordStiffElementModel.AreaPn50.Value + stiffArea);

                        // This writes a debug trace of the plate area, stiffener area, centroid
                        // and stiffener ID for each element.
                        Log.Message(string.Format("plate area {0} ,stiff area{1}, centriod y{2}, z {3}, stiffener ID{4}", ordStiffElementModel.AreaPn50.Value, stiffArea, ordStiffElementModel.CentroidY.Value, ordStiffElementModel.CentroidZ.Value, ordStiffElementModel.StiffId.Value), EnumCategory.Debug, EnumPriority.High);
                    }
                }
            }
        }

        /// <summary>
        /// Hard Corner Sectional Property Calculation
        /// </summary>
        private void HardCornerSectionalPropertyCalculation()
        {

            // A hard corner is made of two or three plates. It keeps a separate area and centroid
            // for each plate instead of one combined value.
            foreach (HardCornerElement hardCornerElement in this.m_ultimateResidual.HardCornerStiffEleList)
            {
                // All three plate property sets are requested even when the third plate has no
                // details. Only the first two are written unconditionally.
                SectionalProperties sp1 = this.CalculateElementSectionalProperty(hardCornerElement.Plate1Details);
                SectionalProperties sp2 = this.CalculateElementSectionalProperty(hardCornerElement.Plate2Details);
                SectionalProperties sp3 = this.CalculateElementSectionalProperty(hardCornerElement.Plate3Details);

                hardCornerElement.Area1.Value = sp1.m_Area;
                hardCornerElement.Area2.Value = sp2.m_Area;
                hardCornerElement.CentroidY1.Value = sp1.m_NAy;
                hardCornerElement.CentroidZ1.Value = sp1.m_NAz;
                hardCornerElement.CentroidY2.Value = sp2.m_NAy;
                hardCornerElement.CentroidZ2.Value = sp2.m_NAz;

                // Without third plate details, Area3 and the third centroid keep whatever values
                // they held before. The log line below still prints those values.
                if (hardCornerElement.Plate3Details != null)
                {
                    hardCornerElement.Area3.Value = sp3.m_Area;
                    hardCornerElement.CentroidY3.Value = sp3.m_NAy;
                    hardCornerElement.CentroidZ3.Value = sp3.m_NAz;
                }

                Log.Message(string.Format("area 1: {0} ,area 2: {1},  area3: {2}, centriod: y1: {3}, z1:{4}, y2: {5}, z2: {6}, y2: {7}, z2: {8}, hc ID{9}", hardCornerElement.Area1.Value, hardCornerElement.Area2.Value, hardCornerElement.Area3.Value, hardCornerElement.CentroidY1.Value, hardCornerElement.CentroidZ1.Value, hardCornerElement.CentroidY2.Value, hardCornerElement.CentroidZ2.Value, hardCornerElement.CentroidY3.Value, hardCornerElement.CentroidZ3.Value, hardCornerElement.StiffId.Value), EnumCategory.Debug, EnumPriority.High); ;
            }
        }

        /// <summary>
        /// Stiffened Plate Sectional Property Calculation
        /// </summary>
        private void StiffenedPlateSectionalPropertyCalculation()
        {

            // Each stiffened plate takes its area and centroid straight from its own plate
            // details. The plate area is neither scaled nor doubled, unlike the plate part of
            // ordinary stiffener elements.
            foreach (StiffPlateElementModel strake in this.m_ultimateResidual.StiffPlateEleList)
            {
                SectionalProperties sp1 = this.CalculateElementSectionalProperty(strake.PlateDetails);

                strake.Area.Value = sp1.m_Area;
                strake.CentroidY.Value = sp1.m_NAy;
                strake.CentroidZ.Value = sp1.m_NAz;

                Log.Message(string.Format("area : {0}, centriod y{1}, z {2}, sp id: {3}", sp1.m_Area, sp1.m_NAy, sp1.m_NAz, strake.StiffId.Value), EnumCategory.Debug, EnumPriority.High); ;
            }
        }

        #endregion


    }
}
