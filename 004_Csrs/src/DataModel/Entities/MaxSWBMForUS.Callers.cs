using System;
using Csrs.Common.Base;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// Root's MaxSWBMForUS, as a model of Root. (MaxSWBMForUS.cs belongs to another version of the program: it rests
    /// on ConfigLoadCase, AddValidationRules, SwbmValidator, known nowhere in this program, and is not built.)
    /// </summary>
    [Serializable]
    public class MaxSWBMForUS : BaseItem
    {
    }
}
