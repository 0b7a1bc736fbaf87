using System;
using System.Linq;
using System.Windows;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Interfaces;
using Csrs.DataModelEntities.Model;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;

namespace Csrs.StrengthAssessmentModule.ViewModel
{
    public class StrengthAssessmentNavigationViewModel : BaseViewModel, INavigation
    {
        #region DECLARATIONS

        /// <summary>
        /// Boolean value indicates item is selected or not 
        /// </summary>
        private bool m_isSelected;
        private INavigationMediator m_mediator;
        #endregion
        
        #region CONSTRUCTORS
        public StrengthAssessmentNavigationViewModel(IRegionManager regionManager,
                                 IEventAggregator eventAggregator, INavigationMediator mediator)
            : base(regionManager, eventAggregator)
        {
            this.m_mediator = mediator;
        }
        #endregion

        /// <summary>
        /// Checks that the open panel opening view, if any, has no validation errors
        /// </summary>
        public bool IsValid()
        {
            // Only an open view is checked; with no open panel opening view the navigation counts
            // as valid.
            PanelOpeningViewModel view = PanelOpeningViewModel.FindOpenView("PanelOpeningView");
            // Valid only when validation returns an empty array of errors.
            return (view == null || ((PanelOpeningViewModel)view).ValidateViewModel().Length == 0);
        }

        #region IToLTreeItem Members
        /// <summary>
        /// Method set true when item is selected from navigation
        /// </summary>
        public bool IsSelected
        {
            get
            {
                return m_isSelected;
            }
            set
            {
                // Selection depends on the current load-case model; with no model the item cannot
                // be selected.
                LoadCaseControlModel model = LoadCaseControlModel.GetLDCSUIModel();
                bool isValidAnalysis = model != null && (model.AnalysisType == LDCSAnalysisType.Strength
                    || model.AnalysisType == LDCSAnalysisType.Both);

                // Short-circuit order matters: the mediator's check of the current module runs only
                // when value is true, and selection is kept only if it succeeds and the analysis
                // includes strength (Strength or Both). Any failure stores false.
                m_isSelected = (value && m_mediator.IsValid() && isValidAnalysis) ? value : false;
                // Raised even when the stored value did not change, so a refused selection still
                // refreshes the binding.
                OnPropertyChanged("IsSelected");
            }
        }

        /// <summary>
        /// Method Call To Navigate When user clicks on the navigation 
        /// </summary>
        /// <returns></returns>
        bool INavigation.Navigate(string ID)
        {
            // Goes through the IsSelected setter so the analysis-type check and mediator run
            // first; the selection kept is the return value.
            IsSelected = true;
            return m_isSelected;
        }

        /// <summary>
        /// Method Call To Check item is selected or not
        /// </summary>
        /// <returns></returns>
        bool INavigation.IsSelected(string ID)
        {
            return m_isSelected;
        }

        /// <summary>
        /// Method Call To unSelecet the selected item 
        /// </summary>
        /// <returns></returns>
        void INavigation.UnSelect()
        {
            return;
        }

        /// <summary>
        /// Method Call To Validate the Navigation
        /// </summary>
        /// <returns></returns>
        bool INavigation.IsValid(string ID)
        {
            // Always reports valid; only the check of the open panel opening view runs here.
            IsValid();
            return true;
        }

        /// <summary>
        /// Gets the ID for the particular Navigation item  
        /// </summary>
        /// <value>The id.</value>
        string INavigation.TaskID
        {
            // This navigation item has no task identifier.
            get { return null; }
        }
        #endregion
    }
}
