/*
 * Code-behind for the yielding evaluation page. Unity injects the view model as DataContext. The
 * view model sends string commands through CalledFromViewModel to move keyboard focus among the
 * start and end frame, x-location and node fields of the child yieldingView, or to refresh its
 * component combo's item style.
 */
namespace Csrs.StrengthAssessmentModule.Views
{
    using System;
    using System.Windows;

    using Csrs.Common.Base;
    using Csrs.Common.Interfaces;

    using Microsoft.Practices.Unity;

    /// <summary>
    /// Interaction logic for YieldingEvaluationView.xaml
    /// </summary>
    public partial class YieldingEvaluationView : BaseView, Csrs.Stage2.Common.ViewInterfaces.IYieldingPage
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="YieldingEvaluationView" /> class.
        /// </summary>
        public YieldingEvaluationView()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Gets or sets the name of the view model.
        /// </summary>
        /// <value>The name of the view model.</value>
        [Dependency("YieldingEvaluationViewModel")]
        public override IViewModel ViewModel
        {
            // Getter and setter pass straight through to DataContext, so the injected view model
            // becomes the binding source.
            get => (IViewModel)this.DataContext;
            set => this.DataContext = value;
        }

        /// <summary>
        /// Called from view model.
        /// </summary>
        /// <param name="args">The arguments.</param>
        public override void CalledFromViewModel(object args)
        {
            if (args != null)
            {
                var arg = args.ToString();

                // args is compared with each string through Equals, so only a string argument with
                // exactly that text matches.
                if (args.Equals("FocusStartFrame"))
                {
                    this.yieldingView.StartFrame.Focus();
                }
                else if (args.Equals("FocusStartXLoc"))
                {
                    this.yieldingView.StartXLoc.Focus();
                }
                else if (args.Equals("FocusStartNode"))
                {
                    this.yieldingView.txtStartNode.Focus();
                }

                // End-field commands form a second chain checked after the start-field one; an
                // argument matches at most one string, so at most one control takes focus.
                if (args.Equals("FocusEndFrame"))
                {
                    this.yieldingView.EndFrame.Focus();
                }
                else if (args.Equals("FocusEndXLoc"))
                {
                    this.yieldingView.EndXLocation.Focus();
                }
                else if (args.Equals("FocusEndNode"))
                {
                    this.yieldingView.txtEndNode.Focus();
                }
                else if (args.Equals("UpdateControlLayout"))
                {
                    // Clearing the style first makes the reassignment a real value change, so the
                    // combo reapplies ComboItemStyle even when that same style was already set.
                    this.yieldingView.cboComponent.ItemContainerStyle = null;
                    this.yieldingView.cboComponent.ItemContainerStyle = this.yieldingView.Resources["ComboItemStyle"] as Style;
                }
            }

            // Base processing always follows, whatever the argument.
            base.CalledFromViewModel(args);
        }
    }
}
