/*
 * Copies one frame position and the shear values for a single load scenario out of a TotalSFOutput
 * entity into nullable fields that are exposed as read/write properties. The constructor reads
 * everything once. Nullable ints and doubles are value types, so each field is a snapshot, and
 * later changes to the entity don't show up here.
 */
using Csrs.DataModel.Entities;
using Csrs.Common.CommonEntities.Enumeration;

namespace Csrs.LoadsModule.ViewModels
{
    /// <summary>
    /// Provides a wrapper class around the TotalSFOutput entity to support
    /// data binding of a TotalSFOutput entity.
    /// </summary>
    public class TotalSFWrapper
    {
        /// <summary>
        /// A null field means that no value was read, either because the source had none or because
        /// the scenario had no results.
        /// </summary>
        private int? m_frameNumber;
        private int? m_offset;
        private double? m_xLRatio;
        private double? m_x;

        // Qsw
        private double? m_QswPos;

        // Qwv
        private double? m_QwvPos;

        // Qtot
        private double? m_QTotalPos;

        // - Qsw
        private double? m_QswNeg;

        // - Qwv
        private double? m_QwvNeg;

        // - Qtot
        private double? m_QTotalNeg;

        /// <summary>
        /// totalSF must not be null because its members are read without a check. The loadScenario
        /// only selects which SFItem entry supplies the six shear values.
        /// </summary>
        public TotalSFWrapper(TotalSFOutput totalSF, EnumDesignLoadScenario loadScenario)
        {
            // An unset value stays null, so the grid cell shows empty instead of the entity's
            // stored default.
            m_frameNumber = totalSF.FrameNumber.Nvalue;
            m_offset = totalSF.Offset.Nvalue;
            m_xLRatio = totalSF.XLRatio.Nvalue;
            m_x = totalSF.X.Nvalue;

            // If SFItem is null or has no entry for loadScenario, the position fields are still
            // filled, but all six shear fields stay null.
            if (totalSF.SFItem != null && totalSF.SFItem.ContainsKey(loadScenario))
            {
                // Every value comes from the same scenario's result for loadScenario.
                m_QswPos = totalSF.SFItem[loadScenario].QswFPos.Nvalue;
                m_QswNeg = totalSF.SFItem[loadScenario].QswFNeg.Nvalue;

                m_QwvPos = totalSF.SFItem[loadScenario].QwvFPos.Nvalue;
                m_QwvNeg = totalSF.SFItem[loadScenario].QwvFNeg.Nvalue;

                m_QTotalPos = totalSF.SFItem[loadScenario].QTotalPos.Nvalue;
                m_QTotalNeg = totalSF.SFItem[loadScenario].QTotalNeg.Nvalue;
            }
        }

        /// <summary>
        /// These setters change only the wrapper's fields. Nothing here writes back to the
        /// TotalSFOutput entity.
        /// </summary>
        public int? FrameNumber
        {
            get { return m_frameNumber; }
            set { m_frameNumber = value; }
        }

        public int? Offset
        {
            get { return m_offset; }
            set { m_offset = value; }
        }

        public double? XLRatio
        {
            get { return m_xLRatio; }
            set { m_xLRatio = value; }
        }

        public double? X
        {
            get { return m_x; }
            set { m_x = value; }
        }

        public double? QswPos
        {
            get { return m_QswPos; }
            set { m_QswPos = value; }
        }

        public double? QwvPos
        {
            get { return m_QwvPos; }
            set { m_QwvPos = value; }
        }

        public double? QTotalPos
        {
            get { return m_QTotalPos; }
            set { m_QTotalPos = value; }
        }

        /// <summary>
        /// Each negative value comes from the same scenario entry as its matching positive value.
        /// </summary>
        public double? QswNeg
        {
            get { return m_QswNeg; }
            set { m_QswNeg = value; }
        }

        public double? QwvNeg
        {
            get { return m_QwvNeg; }
            set { m_QwvNeg = value; }
        }

        public double? QTotalNeg
        {
            get { return m_QTotalNeg; }
            set { m_QTotalNeg = value; }
        }
    }
}
