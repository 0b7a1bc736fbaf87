using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Csrs.Common.Base;
using Csrs.DataModel.Entities;
using Infragistics.Windows.DataPresenter;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Unity;

namespace Csrs.StrengthAssessmentModule.ViewModel
{
    public partial class OpeningDefinitionViewModel : BaseViewModel, INotifyPropertyChanged
    {
        /// <summary>
        /// Iterator method, so nothing here runs until the caller enumerates it. The -1 markers are
        /// written only for checks the caller actually reaches.
        /// </summary>
        protected override IEnumerable<string> PropertyValidationErrors()
        {
            // Only null and empty are rejected. An Id of only spaces passes.
            if (Opening.OpeningId == string.Empty || Opening.OpeningId == null)
            {
                yield return "Please enter valid value for Opening Id.";
            }
            
            if (!Opening.WebHeight.HasValue)
            {
                // -1 marks an empty entry. It is neither null nor 0, so the null/zero checks in
                // ObjectValidationErrors do not report it.
                Opening.WebHeight = -1;
            }
            if (!Opening.EffectiveWebHeight.HasValue)
            {
                Opening.EffectiveWebHeight = -1;
            }
            else
            {
                // Lifted comparison: if WebHeight is null this is false and no message is
                // produced.
                if (Opening.EffectiveWebHeight > Opening.WebHeight)
                {
                    yield return "The value of EffectiveWebHeight should be less than or equal to Web Height (mm).";
                }
            }
            if (!Opening.OpeningHeight.HasValue)
            {
                Opening.OpeningHeight = -1;
            }
            if (!Opening.OpeningLength.HasValue)
            {
                Opening.OpeningLength = -1;
            }
            if (!Opening.d1.HasValue)
            {
                Opening.d1 = -1;
            }
            if (!Opening.d2.HasValue)
            {
                Opening.d2 = -1;
            }

            // d0 is given a marker only for a double opening. Otherwise it stays null.
            if (Opening.OpeningConfiguration == OpeningConfiguration.DoubleOpening)
            {
                if (!Opening.d0.HasValue)
                {
                    Opening.d0 = -1;
                }
            }
        }

        protected override IEnumerable<string> ObjectValidationErrors()
        {
            // Set before any check, so the null/zero test on EffectiveWebHeight below is never
            // met. Only the comparison with WebHeight can report, for example when WebHeight holds
            // the -1 marker.
            Opening.EffectiveWebHeight = 1;

            if (Opening.OpeningConfiguration == OpeningConfiguration.NotSelected)
            {
                yield return "Please select an Opening Configuration.";
            }
            
            if (Opening.OpeningId == string.Empty || Opening.OpeningId == null)
            {
                yield return "Please enter valid value for Opening Id.";
            }
            if (Opening.WebHeight == null || Opening.WebHeight == 0.0)
            {
                yield return "Please enter valid value for Web Height, h (mm). The value must be greater than 0.";
            }
            if (Opening.EffectiveWebHeight == null || Opening.EffectiveWebHeight == 0.0)
            {
                yield return "Please enter valid value for EffectiveWebHeight. The value must be greater than 0.";
            }
            else if (Opening.EffectiveWebHeight > Opening.WebHeight)
            {
                yield return "The value of EffectiveWebHeight should be less than or equal to Web Height, h (mm)";
            }
            if (Opening.OpeningHeight == null || Opening.OpeningHeight == 0.0)
            {
                yield return "Please enter valid value for Opening Height, h0 (mm). The value must be greater than 0.";
            }
            if (Opening.OpeningLength == null || Opening.OpeningLength == 0.0)
            {
                yield return "Please enter valid value for Opening Length, l0 (mm). The value must be greater than 0.";
            }
            if (Opening.d1 == null || Opening.d1 == 0.0)
            {
                yield return "Please enter valid value for d1 (mm). The value must be greater than 0.";
            }
            if (Opening.d2 == null || Opening.d2 == 0.0)
            {
                yield return "Please enter valid value for d2 (mm). The value must be greater than 0.";
            }
            if (Opening.OpeningConfiguration == OpeningConfiguration.DoubleOpening)
            {
                if (Opening.d0 == null || Opening.d0 == 0.0)
                {
                    yield return "Please enter valid value for Distance between Opening, d0 (mm). The value must be greater than 0.";
                }
            }

            // One combined message covers all four nodes, not one message per missing NodeId.
            var isValid = true;

            // NodeItems must hold at least 4 entries, or indexing throws. Only the first four are
            // checked. ToArray rebuilds the array on every pass.
            for (var i = 0; i < 4; i++)
            {
                if (!Opening.NodeItems.ToArray()[i].NodeId.HasValue)
                {
                    isValid = false;
                }
            }

            if (!isValid)
                yield return "Please enter valid value for all 4 NodeIds.";
        }
    }
}
