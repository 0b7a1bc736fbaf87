/*
 * Drives the fatigue assessment navigation entry, deciding through the IsSelected setter whether
 * the view may become selected. Selection requires a current model from the mediator, a load case
 * control model whose analysis type is Fatigue or Both, and a case control model. A wrong analysis
 * type records a validation error instead. The localized resource set is loaded in the constructor
 * so GetLocalizeDescription can label that error. The explicit INavigation members route
 * navigation through the same setter.
 */
using Csrs.Common.Base;
using Csrs.Common.Interfaces;
using Csrs.DataModelEntities.Model;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;

namespace Csrs.FatigueAssessmentModule.ViewModel
{
	public partial class FatigueAssessmentNavigationViewModel : BaseViewModel, INavigation
    {
        private bool m_isSelected;

        private INavigationMediator m_mediator;
        private IResourceProvider m_ResourceProvider;

        public FatigueAssessmentNavigationViewModel(IRegionManager regionManager, IEventAggregator eventAggregator,INavigationMediator mediator)
            : base(regionManager, eventAggregator)
        {
            m_mediator = mediator;
            SetLocalizeResource("Csrs.Resources.FatigueAssessmentLabels");
        }

        /// <summary>
        /// Reports valid when no edited item is stored under "YieldingEvaluationView", or when that
        /// item's error description is empty.
        /// </summary>
        public bool IsValid()
        {
            BaseItem baseItem = mediator.GetEditedItemCollection().GetItem("YieldingEvaluationView");
            if (baseItem != null)
            {
                string strMessage = baseItem.GetErrorDescription();
                return strMessage.Length == 0;
            }
            return true;
        }

        #region "Private Functions"
        private void SetLocalizeResource(string _EnumFile)
        {
            m_ResourceProvider = Csrs.Common.CsrsFrameworkHelper.UnityContainer.Resolve<IResourceProvider>();
            m_ResourceProvider.LoadEnumerationsResources(_EnumFile);
        }
        /// <summary>
        /// Returns an empty string when no resource provider was resolved, so callers never receive
        /// null from this method.
        /// </summary>
        private string GetLocalizeDescription(string _Key)
        {
            if (m_ResourceProvider != null)
            {
                return m_ResourceProvider.GetEnumerationResources(_Key).ToString();
            }
            else
            {
                return string.Empty;
            }
        }
        #endregion
        #region Data
        public bool IsSelected
        {
            get
            {
                return m_isSelected;
            }
            set
            {
                // A null model leaves isValidAnalysisType false, so the setter reaches the error
                // branch unless the current-model check returns first.
                LoadCaseControlModel LCmodel = LoadCaseControlModel.GetLDCSUIModel();
                bool isValidAnalysisType = LCmodel != null && (LCmodel.GetAnalysisType() == Common.CommonEntities.Enumeration.LDCSAnalysisType.Fatigue || LCmodel.GetAnalysisType() == Common.CommonEntities.Enumeration.LDCSAnalysisType.Both);

                // Without a current model the view cannot be selected.
                if (!m_mediator.HasCurrentModel())
                {
                    m_isSelected = false;
                    RaisePropertyChanged("IsSelected");
                    return;
                }

                // Joins the load case text with the model's filter string, so each case and filter
                // pair gets its own key for the validation error and for UnRegisterControl below.
                string caseName = mediator.GetCurrentModel().LoadCase.ToString()+mediator.GetFilterString(mediator.GetCurrentModel());

                // This branch returns without touching m_isSelected or raising PropertyChanged, so
                // the previous selection state stays as it was.
                if (!isValidAnalysisType)
                {
                    string navigationTitle = GetLocalizeDescription("FatigueAssessNav");

                    Csrs.Common.Validation.ValidationManager.AddError(Csrs.Common.Validation.CsrsValidationError.CreateValidationError(GetType().Name + caseName, null, navigationTitle, "FatigueAssessmentModel", "Fatigue Assessment", false, Common.CommonEntities.Enumeration.EnumErrorType.Error, Common.CommonEntities.Enumeration.EnumErrorCategory.Local, null, "Fatigue Assessment", null, mediator.GetCurrentModel().LoadCase, 0));
                    return;
                }

                // Runs only for a valid analysis type and uses the same key the error branch
                // builds.
                mediator.UnRegisterControl(GetType().Name + caseName);
                // Only allow the view to be selectable when a case is created.
                if (value == true && mediator.HasCaseControlModel())
                {
                    m_isSelected = value;
                }
                else
                {
                    // A request to clear selection also ends here, as does a true request made
                    // while no case control model exists.
                    m_isSelected = false;
                }

                RaisePropertyChanged("IsSelected");
            }
        }

        #endregion

        #region INavigation Members

        bool INavigation.Navigate(string ID)
        {
            IsSelected = true;
            // Reads the field back after the setter's checks, so false means the selection request
            // was refused.
            return (this as INavigation).IsSelected(ID);
        }

        bool INavigation.IsSelected(string ID)
        {
            return this.IsSelected;
        }

        void INavigation.UnSelect()
        {
        }


        /// <summary>
        /// Ignores the ID, calls the empty UnSelect and always returns true.
        /// </summary>
        bool INavigation.IsValid(string ID)
        {
            (this as INavigation).UnSelect();
            return true;
        }

        string INavigation.TaskID
        {
            get { return null; }
        }

        #endregion
    }
}
