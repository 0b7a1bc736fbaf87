using System;
using Csrs.Common.Base;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// Root's DeckLoadingModel, as a model of Root. (DeckLoadingModel.cs belongs to another version of the program: it rests
    /// on INDataAttribute.ObjectName, CsrsSystemMessages, CsrsFrameworkHelper.ShowSystemMessage, known nowhere in this program, and is not built.)
    /// </summary>
    [Serializable]
    public class DeckLoadingModel : BaseItem
    {
    }
}
