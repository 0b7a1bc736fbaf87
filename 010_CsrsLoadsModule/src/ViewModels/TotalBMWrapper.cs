/*
 * Flattens one TotalBMOutput row into nullable numbers for a single design load scenario. The
 * constructor reads frame number, offset, x/L ratio and x from the row, keeping null as null. It
 * then looks up the scenario in the row's BMItem dictionary and copies that entry's six hog and
 * sag bending moments. After that the properties only get and set their own fields, so edits
 * change the wrapper, not the source row.
 */
using System;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.StructuralObjects;
using Csrs.DataModel.Entities;

namespace Csrs.LoadsModule.ViewModels
{
    public class TotalBMWrapper
    {
        private int? m_frameNumber;
        private int? m_offset;
        private double? m_xLRatio;
        private double? m_x;
        private double? m_mswHog;
        private double? m_mwvHog;
        private double? m_mTotalHog;
        private double? m_mswSag;
        private double? m_mwvSag;
        private double? m_mTotalSag;

        public TotalBMWrapper(TotalBMOutput totalBM, EnumDesignLoadScenario loadScenario)
        {
            // If Nvalue holds a fractional number, Convert.ToInt32 rounds it to the nearest
            // integer with ties going to the even value, so 12.5 gives 12 and 13.5 gives 14.
            m_frameNumber = totalBM.FrameNumber.Nvalue == null ? (int?)null : Convert.ToInt32(totalBM.FrameNumber.Nvalue);
            m_offset = totalBM.Offset.Nvalue == null ? (int?)null : Convert.ToInt32(totalBM.Offset.Nvalue);
            m_xLRatio = totalBM.XLRatio.Nvalue == null ? (double?)null : Convert.ToDouble(totalBM.XLRatio.Nvalue);
            m_x = totalBM.X.Nvalue == null ? (double?)null : Convert.ToDouble(totalBM.X.Nvalue);

            // A null BMItem is replaced with an empty dictionary on the passed-in row itself, so
            // the lookup below cannot fail on null; the caller's object is changed as a side
            // effect.
            totalBM.BMItem = totalBM.BMItem ?? new ObservableDictionary<EnumDesignLoadScenario, TotalBMItem>();

            // When the scenario has no entry, all six moment fields stay null.
            if (totalBM.BMItem.ContainsKey(loadScenario))
            {
                TotalBMItem _tItem = totalBM.BMItem[loadScenario];
                // Within an entry that exists, a null Nvalue becomes 0. A wrapper can therefore
                // tell a scenario with no entry (null) apart from one whose entry has empty values
                // (0).
                m_mswHog = _tItem.MswHog.Nvalue == null? 0 : Convert.ToDouble(_tItem.MswHog);
                m_mswSag = _tItem.MswSag.Nvalue == null? 0 : Convert.ToDouble(_tItem.MswSag);
                m_mwvHog = _tItem.MwvHog.Nvalue == null? 0 :  Convert.ToDouble(_tItem.MwvHog);
                m_mwvSag = _tItem.MwvSag.Nvalue == null? 0 :  Convert.ToDouble(_tItem.MwvSag);
                m_mTotalHog = _tItem.MTotalHog.Nvalue == null? 0 : Convert.ToDouble(_tItem.MTotalHog);
                m_mTotalSag = _tItem.MTotalSag.Nvalue == null? 0 :  Convert.ToDouble(_tItem.MTotalSag);
            }

        }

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
        public double? MswHog
        {
            get { return m_mswHog; }
            set { m_mswHog = value; }
        }
        public double? MwvHog
        {
            get { return m_mwvHog; }
            set { m_mwvHog = value; }
        }
        public double? MTotalHog
        {
            get { return m_mTotalHog; }
            set { m_mTotalHog = value; }
        }
        public double? MswSag
        {
            get { return m_mswSag; }
            set { m_mswSag = value; }
        }
        public double? MwvSag
        {
            get { return m_mwvSag; }
            set { m_mwvSag = value; }
        }
        public double? MTotalSag
        {
            get { return m_mTotalSag; }
            set { m_mTotalSag = value; }
        }
    }
}
