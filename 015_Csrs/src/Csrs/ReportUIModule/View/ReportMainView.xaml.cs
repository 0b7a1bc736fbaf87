/*
 * Code-behind for a BaseView-derived report view that builds its layout from its XAML markup when
 * constructed; unlike the other report views here, it declares no injected view model and logs
 * nothing on creation.
 */
using Csrs.Common.Base;
using Csrs.Common.Interfaces;
using Microsoft.Practices.Unity;
using System.Windows;

namespace Csrs.ReportUIModule.View
{
    /// <summary>
    /// Contains the fields that make up a report heading
    /// </summary>
    public partial class ReportMainView : BaseView
    {
        #region Fields

        private bool m_canShow = false;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public ReportMainView()
        {
            // InitializeComponent loads the XAML-defined elements and wires their handlers, so it
            // must run before any named element is used.
            this.InitializeComponent();
        }

        #endregion Constructors

        #region BaseView Events

        private void BaseView_SizeChanged(object sender, SizeChangedEventArgs e)
        {
        }

        #endregion BaseView Events
    }
}
