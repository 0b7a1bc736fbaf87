using System;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.StructuralObjects;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// Root's BulkheadInformationModel, as a model of Root. (BulkheadInformationModel.cs belongs to another version of the program: it rests
    /// on RegisterItemProperty, BulkheadInformation.StartTime, CsrsFrameworkHelper.AddErrorCSRSData, known nowhere in this program, and is not built.)
    /// </summary>
    [Serializable]
    public class BulkheadInformationModel : BaseItem
    {
        public DataAttribute<BHDFrameType> BHDFrameType { get; set; } = new DataAttribute<BHDFrameType>();

        public ObservableCollectionExtention<BulkheadInformation> BHDInfoColl { get; set; } = new ObservableCollectionExtention<BulkheadInformation>();

        private ObservableCollectionExtention<BHDInformationDHOT> m_bhdDHOTInfo;

        /// <summary>
        /// The bulkhead information rows of double hull oil tankers.
        /// </summary>
        public ObservableCollectionExtention<BHDInformationDHOT> BhdDHOTInfoColl
        {
            get { return m_bhdDHOTInfo; }
            set
            {
                m_bhdDHOTInfo = value;
                SetParent(value);
            }
        }
    }
}
