using System;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;

namespace Csrs.FatigueAssessmentModule.ViewModel
{
    /// <summary>
    /// Members of the fatigue screening view model that it reads and no file declares, written
    /// from its callers.
    /// </summary>
    public partial class FatigueFMScreeningViewModel
    {
        /// <summary>The screen's title.</summary>
        public string HeaderText { get; set; }

        /// <summary>Whether the name popup renames the selected hot spot (else it adds one).</summary>
        public bool IsRename { get; set; }

        /// <summary>The class notation of the open project.</summary>
        private EnumClassNotation ShipClassNotations
        {
            get
            {
                EnumClassNotation notation;
                string text = Csrs.Common.CsrsFrameworkHelper.ResolveContainerObject<Root>("Root")?.ProjectModel.ClassNotation.Value;
                return Enum.TryParse(text, out notation) ? notation : EnumClassNotation.None;
            }
        }
    }
}
