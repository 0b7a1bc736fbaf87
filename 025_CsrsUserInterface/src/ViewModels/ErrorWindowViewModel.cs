/*
 * Backs an error panel by holding the validation errors to display and a flag for whether the
 * panel shows. The list starts as ValidationManager.ErrorList. Each ErrorListChangedEvent replaces
 * it with a copy of the list the event passes and sets visibility from that list's count. The
 * UpdateErrorList_ActiveModel callback, registered on ApplicationStateService.UpdateErrorList, can
 * also pull ErrorList in again.
 */
using System.Collections.ObjectModel;
using Csrs.Common.Base;
using Csrs.Common.Services;
using Csrs.Common.Validation;
using Microsoft.Practices.Prism.Events;
using System.Linq;
using Microsoft.Practices.Prism.Regions;

namespace Csrs.UserInterface.ViewModels
{ 
    public class ErrorWindowViewModel : BaseViewModel
    {
        bool m_errorWindowVisible;
        private ObservableCollection<CsrsValidationError> m_validationErrors;

        public ErrorWindowViewModel(IRegionManager regionManager, IEventAggregator eventAggregator)
            : base(regionManager, eventAggregator)
        {
            UIModelSpecificErrors = new ObservableCollection<CsrsValidationError>();
            ValidationManager.ErrorListChangedEvent += ValidationManager_ErrorListChangedEvent;

            UIModelSpecificErrors = ValidationManager.ErrorList;

            // The panel opens only when the model already has errors at construction;
            // otherwise it stays at its default of hidden.
            if (UIModelSpecificErrors.Count > 0)
            {
                ErrorWindowVisible = true;
			}

            // Hands this method to ApplicationStateService as a delegate, so code that invokes
            // UpdateErrorList refreshes this view model's list.
            ApplicationStateService.UpdateErrorList = UpdateErrorList_ActiveModel;
        }
		
        public bool ErrorWindowVisible
        {
            get 
            { 
                return m_errorWindowVisible; 
            }
            set 
            { 
                m_errorWindowVisible = value;
                // The string must match the property name exactly, or bound views will not
                // refresh.
                RaisePropertyChanged("ErrorWindowVisible");
            }
        }

        /// <summary>
        /// For example, an event carrying three errors shows the panel with a copy of those three.
        /// An empty list hides the panel and shows an empty copy. Because the list is copied, later
        /// changes to data appear only on the next event.
        /// </summary>
        private void ValidationManager_ErrorListChangedEvent(object sender, ObservableCollection<CsrsValidationError> data)
        {
            // Visibility follows the count of the list passed by the event.
            if (data.Count > 0)
            {
                ErrorWindowVisible = true;
            }
            else
            {
                ErrorWindowVisible = false; 
            }
            
            // The list shown is the one the event passes.
            var items = new ObservableCollection<CsrsValidationError>(data);
            UIModelSpecificErrors = items;
        }

        /// <summary>
        /// Reloads from ErrorList only while the shown list is non-empty, so an empty panel stays
        /// empty until the next change event. Visibility is left unchanged, and the result is
        /// always true.
        /// </summary>
        public bool UpdateErrorList_ActiveModel(object param)
        {
            bool result = true;

            if (UIModelSpecificErrors.Count > 0)
            {
                var items = ValidationManager.ErrorList;
                UIModelSpecificErrors = items;
            }

            return result;
        }

        public ObservableCollection<CsrsValidationError> UIModelSpecificErrors
        {
            get { return m_validationErrors; }
            set
            {
                m_validationErrors = value;
                RaisePropertyChanged("UIModelSpecificErrors");
            }
        }
    }
}
