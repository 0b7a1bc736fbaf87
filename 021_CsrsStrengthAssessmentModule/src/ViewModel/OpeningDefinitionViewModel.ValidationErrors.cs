/*
 * Supplies the two validation passes this view model overrides from BaseViewModel, each a lazy
 * iterator of user-facing messages built from CurrentOpeningDefinitionDataItem. The property pass
 * reports a missing Opening Id and an effective web height above the web height, and writes -1
 * into empty numeric fields as it goes. The object pass checks the opening configuration and each
 * measurement for null or zero. It checks the distance between openings only when sequential
 * openings are on, and requires the first four nodes to carry IDs. Both passes change the data
 * item while being enumerated, so their effects depend on how far the caller iterates.
 */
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
        /// Runs lazily, so each -1 write below happens only once the caller enumerates past the
        /// yields before it; a caller that stops at the first message leaves later fields
        /// untouched.
        /// </summary>
        protected override IEnumerable<string> PropertyValidationErrors()
        {
            // Null and empty text both count as missing; whitespace-only text passes.
            if (CurrentOpeningDefinitionDataItem.OpeningIdString.Value == string.Empty || CurrentOpeningDefinitionDataItem.OpeningIdString.Value == null)
            {
                yield return "Please enter valid value for Opening Id.";
            }
            
            if (!CurrentOpeningDefinitionDataItem.WebHeight.Value.HasValue)
            {
                // -1 marks an empty field. If WebHeight is empty it becomes -1, and an
                // EffectiveWebHeight of 200 then meets 200 > -1, so the comparison below reports
                // it.
                CurrentOpeningDefinitionDataItem.WebHeight.Value = -1;
            }
            if (!CurrentOpeningDefinitionDataItem.EffectiveWebHeight.Value.HasValue)
            {
                CurrentOpeningDefinitionDataItem.EffectiveWebHeight.Value = -1;
            }
            else
            {
                // WebHeight is always filled by this point, either with the entered value or with
                // -1.
                if (CurrentOpeningDefinitionDataItem.EffectiveWebHeight.Value > CurrentOpeningDefinitionDataItem.WebHeight.Value)
                {
                    yield return "The value of EffectiveWebHeight should be less than or equal to Web Height (mm).";
                }
            }
            if (!CurrentOpeningDefinitionDataItem.OpeningHeight.Value.HasValue)
            {
                CurrentOpeningDefinitionDataItem.OpeningHeight.Value = -1;
            }
            if (!CurrentOpeningDefinitionDataItem.OpeningLength.Value.HasValue)
            {
                CurrentOpeningDefinitionDataItem.OpeningLength.Value = -1;
            }
            if (!CurrentOpeningDefinitionDataItem.D1.Value.HasValue)
            {
                CurrentOpeningDefinitionDataItem.D1.Value = -1;
            }
            if (!CurrentOpeningDefinitionDataItem.D2.Value.HasValue)
            {
                CurrentOpeningDefinitionDataItem.D2.Value = -1;
            }

            // DistanceBWO is filled only when SequentialOpening is 1; any other value leaves it as
            // it is.
            if (CurrentOpeningDefinitionDataItem.SequentialOpening.Value == 1)
            {
                if (!CurrentOpeningDefinitionDataItem.DistanceBWO.Value.HasValue)
                {
                    CurrentOpeningDefinitionDataItem.DistanceBWO.Value = -1;
                }
            }
        }

        protected override IEnumerable<string> ObjectValidationErrors()
        {
            // Overwrites any entered EffectiveWebHeight with 1 before the checks run. Its
            // null-or-zero check therefore never fires, and the comparison reports only when
            // WebHeight is below 1, such as a -1 from the property pass.
            CurrentOpeningDefinitionDataItem.EffectiveWebHeight.Value = 1;

            if (CurrentOpeningDefinitionDataItem.OpeningConfiguration.Value == OpeningConfiguration.Default)
            {
                yield return "Please select an Opening Configuration.";
            }
            
            if (CurrentOpeningDefinitionDataItem.OpeningIdString.Value == string.Empty || CurrentOpeningDefinitionDataItem.OpeningIdString.Value == null)
            {
                yield return "Please enter valid value for Opening Id.";
            }
            // Only null and exactly zero are rejected here; a negative value, including the -1
            // from the property pass, raises no message.
            if (CurrentOpeningDefinitionDataItem.WebHeight.Value == null || CurrentOpeningDefinitionDataItem.WebHeight.Value == 0.0)
            {
                yield return "Please enter valid value for Web Height, h (mm). The value must be greater than 0.";
            }
            if (CurrentOpeningDefinitionDataItem.EffectiveWebHeight.Value == null || CurrentOpeningDefinitionDataItem.EffectiveWebHeight.Value == 0.0)
            {
                yield return "Please enter valid value for EffectiveWebHeight. The value must be greater than 0.";
            }
            else if (CurrentOpeningDefinitionDataItem.EffectiveWebHeight.Value > CurrentOpeningDefinitionDataItem.WebHeight.Value)
            {
                yield return "The value of EffectiveWebHeight should be less than or equal to Web Height, h (mm)";
            }
            if (CurrentOpeningDefinitionDataItem.OpeningHeight.Value == null || CurrentOpeningDefinitionDataItem.OpeningHeight.Value == 0.0)
            {
                yield return "Please enter valid value for Opening Height, h0 (mm). The value must be greater than 0.";
            }
            if (CurrentOpeningDefinitionDataItem.OpeningLength.Value == null || CurrentOpeningDefinitionDataItem.OpeningLength.Value == 0.0)
            {
                yield return "Please enter valid value for Opening Length, l0 (mm). The value must be greater than 0.";
            }
            if (CurrentOpeningDefinitionDataItem.D1.Value == null || CurrentOpeningDefinitionDataItem.D1.Value == 0.0)
            {
                yield return "Please enter valid value for d1 (mm). The value must be greater than 0.";
            }
            if (CurrentOpeningDefinitionDataItem.D2.Value == null || CurrentOpeningDefinitionDataItem.D2.Value == 0.0)
            {
                yield return "Please enter valid value for d2 (mm). The value must be greater than 0.";
            }
            // The distance check applies only when SequentialOpening is 1.
            if (CurrentOpeningDefinitionDataItem.SequentialOpening.Value == 1)
            {
                if (CurrentOpeningDefinitionDataItem.DistanceBWO.Value == null || CurrentOpeningDefinitionDataItem.DistanceBWO.Value == 0.0)
                {
                    yield return "Please enter valid value for Distance between Opening, d0 (mm). The value must be greater than 0.";
                }
            }

            var isValid = true;

            // Requires NodeCollection to hold at least four nodes, since ToArray()[i] throws
            // IndexOutOfRangeException for fewer. Nodes after the fourth are not checked.
            for (var i = 0; i < 4; i++)
            {
                if (!CurrentOpeningDefinitionDataItem.NodeCollection.ToArray()[i].ID.HasValue)
                {
                    isValid = false;
                }
            }

            // A single message covers any number of missing node IDs.
            if (!isValid)
                yield return "Please enter valid value for all 4 NodeIds.";
        }
    }
}
