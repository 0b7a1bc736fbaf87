using System;
using Csrs.Common.Base;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// BulkheadInformation as the built parts use it (a row of the bulkhead information). (BulkheadInformation.cs belongs to another version of the program: it rests on
    /// LookupProperty, Root.BulkHeadCollection, Root.FrameLocationCollection known nowhere in this program, and is not built.)
    /// </summary>
    [Serializable]
    public class BulkheadInformation : BaseItem
    {
    }
}
