/*
 * Builds pipe-delimited request strings, each a PATRAN procedure name followed by argument fields,
 * and hands them to SendPatranCommand; the opening lookup fills its field from the current item's
 * opening ids.
 */
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using System;
using System.ComponentModel;
using System.Linq;
using System.Text;

namespace Csrs.StrengthAssessmentModule.ViewModel
{
    public partial class OpeningDefinitionViewModel : BaseViewModel, INotifyPropertyChanged
    {
        #region Methods

        ////PATRAN requests///

        private void CallPatranDestruct()
        {
            StringBuilder argument = new StringBuilder(@"csrs_panels.openings_destruct|");
            this.SendPatranCommand(argument.ToString());
        }

        private void CallPatranGetOpeningByIds()
        {
            if (CurrentOpeningDefinitionDataItem.OpeningIds.Count == 0)
            {
                // With no ids, the image name is cleared and the argument field is sent empty,
                // giving "csrs_panels.get_opening_by_id||".
                CurrentOpeningDefinitionDataItem.ImageName = null;
                StringBuilder args = new StringBuilder(@"csrs_panels.get_opening_by_id|");
                args.Append("|");
                this.SendPatranCommand(args.ToString());
            }
            else
            {
                // The dirty state resets to NONE only on this non-empty path.
                this.IsModelDirty = EnumInputType.NONE;
                StringBuilder argument = new StringBuilder(@"csrs_panels.get_opening_by_id|");
                foreach (int itemList in CurrentOpeningDefinitionDataItem.OpeningIds)
                {
                    argument.AppendFormat("{0},", itemList.ToString());
                }
                // Ids 3 and 7 give "3,7,"; dropping the last character leaves "3,7". This is only
                // reached when at least one comma was appended.
                argument.Remove(argument.ToString().Count() - 1, 1);
                argument.Append("|");
                this.SendPatranCommand(argument.ToString());
               
            }

        }
      
        private void CallPatranClearPreview()
        {
            // Like the destruct request, this carries no arguments after the name.
            StringBuilder argument = new StringBuilder(@"csrs_panels.clear_preview|");
            this.SendPatranCommand(argument.ToString());
        }

        #endregion Methods 
    }
}
