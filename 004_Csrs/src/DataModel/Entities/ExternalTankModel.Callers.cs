using System;
using Csrs.Common.Base;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// Root's ExternalTankModel, as a model of Root. (ExternalTankModel.cs belongs to another version of the program: it rests
    /// on CsrsFrameworkHelper.IsUnityContainerIsNull, known nowhere in this program, and is not built.)
    /// </summary>
    [Serializable]
    public class ExternalTankModel : BaseItem
    {
    }
}
