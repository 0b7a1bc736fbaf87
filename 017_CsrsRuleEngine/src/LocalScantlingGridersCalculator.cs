/*
 * Gathers the inputs for a minimum girder or frame dimension check on one strake's section and
 * passes them to one of two calculations. The constructor caches the strake's section and its id
 * and resolves the ModelManager from the framework container as the data query source. Calculate
 * collects spans, ship length, the LDV or RDV location and the amidships mean draft from that
 * source and from the non-rule manager. It then branches on ship type.
 */
using Csrs.DataModelModule;
using Csrs.DataModel.Entities;
using Csrs.Common.CommonEntities;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common;
using Csrs.NonRuleCalculationsModule;

namespace Csrs.RuleEngine
{
    public partial class LocalScantlingGridersCalculator : ADataModelRuleCalculator
    {
        
        private LoadSet m_currentLoadSet;
        private StrakeModel m_strakeModel;
        private LocalScantling m_currentLocalScantling;
        private SectionModel m_currentSectionModel;
        private int m_SectionID;
        /// <summary>
        /// Resolved once in the constructor. Every query in Calculate goes through it with the
        /// cached section id.
        /// </summary>
        private IDataQueryAPI m_dataQueryAPI;
        
        /// <summary>
        /// CurrentSectionModel is taken from strake.Section, so it and CurrentStrake.Section refer
        /// to the same section, and m_SectionID is fixed to that section's id.
        /// </summary>
        public LocalScantlingGridersCalculator(LoadSet loadSet, StrakeModel strake, LocalScantling localScantling)
        {
            CurrentLoadSet = loadSet;
            CurrentStrake = strake;
            CurrentLocalScantling = localScantling;
            CurrentSectionModel = strake.Section;
            m_dataQueryAPI = CsrsFrameworkHelper.ResolveContainerObject<ModelManager>("ModelManager");
            m_SectionID = CurrentSectionModel.Id;
        }

        #region Public properties
        
        public LoadSet CurrentLoadSet
        {
            get { return m_currentLoadSet; }

            set { m_currentLoadSet = value; }
        }

        private StrakeModel CurrentStrake
        {
            get { return m_strakeModel; }

            set { m_strakeModel = value; }
        }

        private LocalScantling CurrentLocalScantling
        {
            get { return m_currentLocalScantling; }

            set { m_currentLocalScantling = value; }
        }

        private SectionModel CurrentSectionModel
        {
            get { return m_currentSectionModel; }

            set { m_currentSectionModel = value; }
        }
        #endregion

        

        #region Public methods
        public override void Calculate(IntermediateLocalScantling intermediateLocalScantling)
        {
            // Each input starts at zero, so a value not filled in below is passed on as zero.
            double locationOnLongitudinalBhd_m = 0;
            double LengthOfTransverseFrameSpan_m = 0;
            bool isMaterialK = false;
            double span_Longitudinal_m = 0;
            double shipLength_m = 0;
            double span_Transverse_m = 0;
            double distance_m = 0;
            double keelToLocalPhysicalDatum_m = 0;
            Csrs.Common.Base.DataAttribute<double> aValue = null;
            INonRuleManager nonRuleManager = NonRuleCalculationFactory.GetNonRuleManager();
            if(CurrentStrake.Section.LongBhdLocation_mm>0)
            {
                // This converts the millimetre location into metres for the span;
                // it stays zero when the location is zero or negative.
                LengthOfTransverseFrameSpan_m = CurrentStrake.Section.LongBhdLocation_mm / 1000.0;
            }
            // The material flag is set true on every call before it is passed to the frame
            // calculation.
            isMaterialK = true;
            span_Longitudinal_m = nonRuleManager.CalculateLengthOfLongitudinalFrameSpan_m(m_SectionID, FrameType.Stiffener);
            double pbDistance = CurrentStrake.Section.PbDistance_mm;
            // The ship length is looked up from the section id together with the section's
            // PbDistance_mm.
            shipLength_m = m_dataQueryAPI.GetShipLengthInMetres(m_SectionID, pbDistance);
            // The LDV or RDV value is set to millimetres and then read in metres into
            // locationOnLongitudinalBhd_m, which both branches receive.
            aValue = m_dataQueryAPI.GetLdvOrRdv(m_SectionID);
            aValue.ChangeValueUnit("mm");
            aValue.TryGetValue("m",out locationOnLongitudinalBhd_m);

            double amidsShipMeanDraft_mm = m_dataQueryAPI.GetAmidsShipMeanDraftDataAtParticularSection(m_SectionID, CurrentSectionModel.LocationAmidshipSpacing_mm);
            // A zero draft leaves the keel-to-datum distance, the distance and the transverse span
            // at zero. Otherwise all three take the same draft in metres; for example, 12500 mm
            // gives 12.5 for each.
            if (amidsShipMeanDraft_mm != 0)
            {
                double keelToSummerDraft_m = amidsShipMeanDraft_mm / 1000.0;
                keelToLocalPhysicalDatum_m = keelToSummerDraft_m;
                distance_m = keelToSummerDraft_m;
                span_Transverse_m = keelToSummerDraft_m;
            }
            
            // Floating installations get the frame dimension check only when
            // LocationAmidshipSpacing_mm is below 150. At 150 or more nothing is calculated for
            // them.
            if (nonRuleManager.GetShipType() == ShipType.Floating_installation)
            {
                if (CurrentSectionModel.LocationAmidshipSpacing_mm < 150.0)
                {
                    CalculatedMinimumFrameDimensions(CurrentLocalScantling, CurrentSectionModel, m_SectionID, LengthOfTransverseFrameSpan_m,
                                shipLength_m, locationOnLongitudinalBhd_m, span_Transverse_m, CurrentStrake.StrakeType, distance_m,
                        isMaterialK, span_Longitudinal_m, keelToLocalPhysicalDatum_m);
                    
                    return;
                }
                    
            }
            else
            {
                // Every other ship type takes this bulkhead check. It ignores the material flag,
                // the longitudinal span, the draft-based distance and the keel datum, and uses
                // only the transverse span, frame span, bulkhead location and ship length.
                CalculatedMinimumLongitudinalBhdDimensions(CurrentLocalScantling, m_SectionID, CurrentSectionModel,
                    CurrentStrake.StrakeType, locationOnLongitudinalBhd_m, span_Transverse_m, LengthOfTransverseFrameSpan_m,
                    shipLength_m);
            }
        }
        #endregion
    }
}
