using System;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// BulkheadInformation as the built parts use it (a row of the bulkhead information). (BulkheadInformation.cs belongs to another version of the program: it rests on
    /// LookupProperty, Root.BulkHeadCollection, Root.FrameLocationCollection known nowhere in this program, and is not built.)
    /// </summary>
    [Serializable]
    public class BulkheadInformation : BaseItem
    {
        public DataAttribute<int> FrameNumber { get; set; } = new DataAttribute<int>();
        public DataAttribute<BulkHeadType> TypeOfBulkHead { get; set; } = new DataAttribute<BulkHeadType>();
        public DataAttribute<bool> IsLowerStool { get; set; } = new DataAttribute<bool>();
        public DataAttribute<bool> IsCorrugatedBHD { get; set; } = new DataAttribute<bool>();
        public NDataAttribute<int> AfterFN { get; set; } = new NDataAttribute<int>();
        public NDataAttribute<int> ForwardFN { get; set; } = new NDataAttribute<int>();
    }
}
