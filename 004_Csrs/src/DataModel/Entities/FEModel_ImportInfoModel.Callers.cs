using System;
using Csrs.Common.Base;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// FEModel_ImportInfoModel as FEModel holds it (the import details of an FE model). (FEModel_ImportInfoModel.cs belongs
    /// to another version of the program: it rests on CommonApplication, Root.FrameLocations, DataAttribute.SetInvalid,
    /// ProcessValidationResult, known nowhere in this program, and is not built.)
    /// </summary>
    [Serializable]
    public class FEModel_ImportInfoModel : BaseItem
    {
        public int ModelId { get; set; }
    }
}
