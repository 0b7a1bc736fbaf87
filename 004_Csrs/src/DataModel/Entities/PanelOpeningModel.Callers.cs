using System;
using Csrs.Common.Base;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// Root's panel opening model of the strength assessment; its callers use it only as a model
    /// of Root. (PanelOpeningModel.cs itself rests on obfuscated holders and is not built.)
    /// </summary>
    [Serializable]
    public class PanelOpeningModel : BaseItem
    {
    }
}
