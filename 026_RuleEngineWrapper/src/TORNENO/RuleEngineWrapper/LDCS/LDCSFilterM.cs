/*
 * Wraps the required and optional pattern filters with their enum fields held as plain ints. Each
 * wrapper holds one data-model object, and the two conversions move values between that object and
 * the int fields. SetDataModel should be called before ConvertFromDataModel so the values come
 * from the caller's filter rather than a fresh default. ConvertToDataModel writes into whichever
 * object is held, so the caller's filter sees the changes directly.
 */
using System;
using Csrs.DataModelEntities.Model;

namespace TORNENO.RuleEngineWrapper.LDCS
{
    /// <summary>Required pattern filter; the enums travel as their int values.</summary>
    public class RequiredFilterM
    {
        public int analysisType;
        public int notation;
        public int shipType;
        public int modelType;
        public int option;
        public int midHoldStatus;

        /// <summary>
        /// Replaced by SetDataModel; until then conversions work on this private default object.
        /// </summary>
        private RequiredFilter m_rFilter = new RequiredFilter();

        public Int32 ConvertToDataModel()
        {
            // The enum casts are not checked: for example, analysisType 99 is stored as
            // (AnalysisType)99 even when no such member exists.
            m_rFilter.analysisType = (ModelEnum.AnalysisType)analysisType;
            m_rFilter.notation = (ModelEnum.Notation)notation;
            m_rFilter.shipType = (ModelEnum.ShipType)shipType;
            m_rFilter.modelType = (ModelEnum.ModelType)modelType;
            m_rFilter.option = (ModelEnum.SWOption)option;
            m_rFilter.midHoldStatus = (ModelEnum.MidHoldStatus)midHoldStatus;
            return 0;
        }

        public Int32 ConvertFromDataModel()
        {
            analysisType = (int)m_rFilter.analysisType;
            notation = (int)m_rFilter.notation;
            shipType = (int)m_rFilter.shipType;
            modelType = (int)m_rFilter.modelType;
            option = (int)m_rFilter.option;
            midHoldStatus = (int)m_rFilter.midHoldStatus;
            return 0;
        }

        /// <summary>
        /// The caller's object is kept by reference, not copied.
        /// </summary>
        public void SetDataModel(RequiredFilter rf) { m_rFilter = rf; }
        public RequiredFilter GetDataModel() { return m_rFilter; }
    }

    public class BCOptionalFilterM
    {
        public int Mp;
        public int loadingManual;
        public int bHoldLocation;
    }

    public class OTOptionalFilterM
    {
        public int crosstie;
        public int loadingManual;
    }

    /// <summary>Optional (ship type specific) pattern filter.</summary>
    public class OptionalFilterM
    {
        /// <summary>
        /// A null part is skipped by ConvertToDataModel, which leaves the data model's matching
        /// part as it was.
        /// </summary>
        public BCOptionalFilterM bcOptionalRuleFilter;
        public OTOptionalFilterM otOptionalRuleFilter;

        private OptionalFilter m_oFilter = new OptionalFilter();

        public Int32 ConvertToDataModel()
        {
            if (bcOptionalRuleFilter != null)
            {
                // An existing part is reused so other holders of it see the update; a new one is
                // made only when the data model has none.
                m_oFilter.bcOptionalRuleFilter = m_oFilter.bcOptionalRuleFilter ?? new BCOptionalFilter();
                m_oFilter.bcOptionalRuleFilter.Mp = (ModelEnum.MPFLAG)bcOptionalRuleFilter.Mp;
                m_oFilter.bcOptionalRuleFilter.loadingManual = (ModelEnum.BcLoadingManual)bcOptionalRuleFilter.loadingManual;
                m_oFilter.bcOptionalRuleFilter.bHoldLocation = (ModelEnum.BholdLocation)bcOptionalRuleFilter.bHoldLocation;
            }
            if (otOptionalRuleFilter != null)
            {
                m_oFilter.otOptionalRuleFilter = m_oFilter.otOptionalRuleFilter ?? new OTOptionalFilter();
                m_oFilter.otOptionalRuleFilter.crosstie = (ModelEnum.OtCrosstie)otOptionalRuleFilter.crosstie;
                m_oFilter.otOptionalRuleFilter.loadingManual = (ModelEnum.OtLoadingManual)otOptionalRuleFilter.loadingManual;
            }
            return 0;
        }

        public Int32 ConvertFromDataModel()
        {
            // Both wrapper parts are always recreated, so a part missing in the data model shows
            // up with all fields 0. A later ConvertToDataModel then creates that part in the data
            // model from those zeros.
            bcOptionalRuleFilter = new BCOptionalFilterM();
            otOptionalRuleFilter = new OTOptionalFilterM();
            BCOptionalFilter bc = m_oFilter.bcOptionalRuleFilter;
            if (bc != null)
            {
                bcOptionalRuleFilter.Mp = (int)bc.Mp;
                bcOptionalRuleFilter.loadingManual = (int)bc.loadingManual;
                bcOptionalRuleFilter.bHoldLocation = (int)bc.bHoldLocation;
            }
            OTOptionalFilter ot = m_oFilter.otOptionalRuleFilter;
            if (ot != null)
            {
                otOptionalRuleFilter.crosstie = (int)ot.crosstie;
                otOptionalRuleFilter.loadingManual = (int)ot.loadingManual;
            }
            return 0;
        }

        public void SetDataModel(OptionalFilter of) { m_oFilter = of; }
        public OptionalFilter GetDataModel() { return m_oFilter; }
    }
}
