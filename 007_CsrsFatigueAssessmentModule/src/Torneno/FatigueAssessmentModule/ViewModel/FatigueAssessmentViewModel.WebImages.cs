/*
 * Chooses a web picture for the fatigue view from the current four-element selection.
 * BindWebImages treats FatigueWebImage as a four-by-four grid in row-major order and checks
 * whether FatigueElementCollection holds one two-by-two block of it, ordered top-left, top-right,
 * bottom-left, bottom-right. Each of the nine possible blocks maps to one image, Web1 to Web9,
 * assigned to FatigueWebImageLink through SetProperty; otherwise the link keeps its previous
 * value.
 */
using System.Linq;
using Csrs.Common.Base;
using Csrs.CustomControls;
using Csrs.DataModel.Entities;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using DataPresenter = Infragistics.Windows.DataPresenter;
using System.Windows.Threading;
using TORNENO.RuleEngine;

namespace Csrs.FatigueAssessmentModule.ViewModel
{
    /// <summary>
    /// This class contains Fatigue Assesment properties.
    /// </summary>
    public partial class FatigueAssessmentViewModel : BaseViewModel, Stage2.Common.ViewInterfaces.IFatigueAsmentGTinteractions
    {
        /// <summary>
        /// A block whose top-left grid index is 4r + c, with r and c from 0 to 2, selects image 3r
        /// + c + 1; for example elements equal to FatigueWebImage[5], [6], [9] and [10] give r = 1,
        /// c = 1 and so Web5.
        /// </summary>
        private void BindWebImages()
        {
            // With either list empty there is nothing to compare, and returning here keeps the
            // index lookups below from running.
            if (FatigueWebImage.Count == 0 || FatigueElementCollection.Count == 0)
            {
                return;
            }
            // Only exactly four elements can form a block; any other count leaves the link
            // untouched.
            if (FatigueElementCollection.Count == 4)
            {
                // A single element whose ExaminationDurationTime reads as zero through ToInt skips
                // all matching.
                if (!FatigueElementCollection.Any(x => x.ExaminationDurationTime.ToInt() == 0))
                {
                    // Items are compared with == position by position, so the same four items in
                    // another order match no branch; the last branch reads index 15, so a full
                    // test expects sixteen grid entries.
                    if (FatigueElementCollection[0] == FatigueWebImage[0] && FatigueElementCollection[1] == FatigueWebImage[1]
                         && FatigueElementCollection[2] == FatigueWebImage[4] && FatigueElementCollection[3] == FatigueWebImage[5])
                    {
                        SetProperty(() => FatigueWebImageLink, "/Torneno.FatigueAssessmentModule;component/Images/Web1.png");
                    }
                    else if (FatigueElementCollection[0] == FatigueWebImage[1] && FatigueElementCollection[1] == FatigueWebImage[2]
                         && FatigueElementCollection[2] == FatigueWebImage[5] && FatigueElementCollection[3] == FatigueWebImage[6])
                    {
                        SetProperty(() => FatigueWebImageLink, "/Torneno.FatigueAssessmentModule;component/Images/Web2.png");
                    }
                    else if (FatigueElementCollection[0] == FatigueWebImage[2] && FatigueElementCollection[1] == FatigueWebImage[3]
                        && FatigueElementCollection[2] == FatigueWebImage[6] && FatigueElementCollection[3] == FatigueWebImage[7])
                    {
                        SetProperty(() => FatigueWebImageLink, "/Torneno.FatigueAssessmentModule;component/Images/Web3.png");
                    }
                    else if (FatigueElementCollection[0] == FatigueWebImage[4] && FatigueElementCollection[1] == FatigueWebImage[5]
                        && FatigueElementCollection[2] == FatigueWebImage[8] && FatigueElementCollection[3] == FatigueWebImage[9])
                    {
                        // First block of the second grid row: top-left index 4 gives r = 1, c = 0,
                        // so image 4.
                        SetProperty(() => FatigueWebImageLink, "/Torneno.FatigueAssessmentModule;component/Images/Web4.png");
                    }
                    else if (FatigueElementCollection[0] == FatigueWebImage[5] && FatigueElementCollection[1] == FatigueWebImage[6]
                        && FatigueElementCollection[2] == FatigueWebImage[9] && FatigueElementCollection[3] == FatigueWebImage[10])
                    {
                        SetProperty(() => FatigueWebImageLink, "/Torneno.FatigueAssessmentModule;component/Images/Web5.png");
                    }
                    else if (FatigueElementCollection[0] == FatigueWebImage[6] && FatigueElementCollection[1] == FatigueWebImage[7]
                        && FatigueElementCollection[2] == FatigueWebImage[10] && FatigueElementCollection[3] == FatigueWebImage[11])
                    {
                        SetProperty(() => FatigueWebImageLink, "/Torneno.FatigueAssessmentModule;component/Images/Web6.png");
                    }

                    else if (FatigueElementCollection[0] == FatigueWebImage[8] && FatigueElementCollection[1] == FatigueWebImage[9]
                        && FatigueElementCollection[2] == FatigueWebImage[12] && FatigueElementCollection[3] == FatigueWebImage[13])
                    {
                        SetProperty(() => FatigueWebImageLink, "/Torneno.FatigueAssessmentModule;component/Images/Web7.png");
                    }
                    else if (FatigueElementCollection[0] == FatigueWebImage[9] && FatigueElementCollection[1] == FatigueWebImage[10]
                        && FatigueElementCollection[2] == FatigueWebImage[13] && FatigueElementCollection[3] == FatigueWebImage[14])
                    {
                        SetProperty(() => FatigueWebImageLink, "/Torneno.FatigueAssessmentModule;component/Images/Web8.png");
                    }
                    else if (FatigueElementCollection[0] == FatigueWebImage[10] && FatigueElementCollection[1] == FatigueWebImage[11]
                        && FatigueElementCollection[2] == FatigueWebImage[14] && FatigueElementCollection[3] == FatigueWebImage[15])
                    {
                        // Bottom-right block; a selection matching none of the nine falls through
                        // with no change.
                        SetProperty(() => FatigueWebImageLink, "/Torneno.FatigueAssessmentModule;component/Images/Web9.png");
                    }
                }
            }
        }
    }
}
