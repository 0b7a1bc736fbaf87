/*
 * Gives grid field labels their own presenter type, built directly on the Infragistics
 * LabelPresenter.
 */
using Infragistics.Windows.DataPresenter;

namespace Csrs.CustomControls
{
    public class CsrsLabelPresenter : LabelPresenter
    {
        /// <summary>
        /// Constructor method.
        /// </summary>
        public CsrsLabelPresenter() : base()
        { }

    }
}
