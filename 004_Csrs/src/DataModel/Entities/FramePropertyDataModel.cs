using System;
using Csrs.Common.Base;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// Frame properties of one FE model.
    /// </summary>
    [Serializable]
    public class FramePropertyDataModel : BaseItem
    {
    }
}
