using System;
using Csrs.Common.Base;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// Root's BulkheadInformationModel, as a model of Root. (BulkheadInformationModel.cs belongs to another version of the program: it rests
    /// on RegisterItemProperty, BulkheadInformation.StartTime, CsrsFrameworkHelper.AddErrorCSRSData, known nowhere in this program, and is not built.)
    /// </summary>
    [Serializable]
    public class BulkheadInformationModel : BaseItem
    {
    }
}
