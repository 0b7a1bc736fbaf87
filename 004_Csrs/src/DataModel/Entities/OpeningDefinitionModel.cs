/*
 * Holds the opening definition collection for the model, a selected active item, and a timestamp
 * that is never stored earlier than the moment it is set. Assigning a new collection passes it to
 * SetParent. GetDependentModel and HasModelError both resolve the "Root" container object and use
 * its OpeningDefinitionModel. HasModelError checks ValidationManager errors only when this
 * instance is the root's own one.
 */
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.StructuralObjects;
using Csrs.Common.Validation;
using System;
using System.Linq;

namespace  Csrs.DataModel.Entities
{
    public  class OpeningDefinitionModel : BaseItem
    {
        private DateTime m_lastUpdateTS;
        #region Private members       

        ObservableCollectionExtention<OpeningDefinitionDataItem> m_OpeningDefinitionDataRepo = new ObservableCollectionExtention<OpeningDefinitionDataItem>();
        /// <summary>
        /// The active item is a PanelBucklingDataItem, not an OpeningDefinitionDataItem from the
        /// collection, and its setter stores any value without checks.
        /// </summary>
        PanelBucklingDataItem m_ActiveOpeningDefinitionItem;

        #endregion

        #region Constructor      

        public OpeningDefinitionModel() : base()
        {

        }

        #endregion

        #region Public Members

        /// <summary>
        /// opening definition collection mapping to database
        /// </summary>
        public ObservableCollectionExtention<OpeningDefinitionDataItem> OpeningDefinitionDataRepo
        {
            get
            {
                return this.m_OpeningDefinitionDataRepo;
            }
            set
            {
                this.m_OpeningDefinitionDataRepo = value;
                this.SetParent(value);
            }
        }

        /// <summary>
        /// Get/Set Most Recent DateTime Stamp of this item and its dependents
        /// </summary>
        public override DateTime LastUpdateTS
        {
            get
            {
                return this.m_lastUpdateTS;
            }
            set
            {
                m_lastUpdateTS = value;
                // Any time earlier than now is replaced by DateTime.Now unless the helper disables
                // the check; for example, setting yesterday's time stores the current time, while
                // a future time is kept as given.
                if ((DateTime.Compare(m_lastUpdateTS, DateTime.Now) < 0 && !CsrsFrameworkHelper.DisableTSDateCheck()))
                {
                    m_lastUpdateTS = DateTime.Now;
                }
            }
        }

        public PanelBucklingDataItem ActiveOpeningDefinitionItem
        {
            get
            {
                return this.m_ActiveOpeningDefinitionItem;
            }
            set
            {
                this.m_ActiveOpeningDefinitionItem = value;
            }
        }

        #endregion

        #region Pubic Methods

        /// <summary>
        /// Get the parent dependency item
        /// </summary>
        public override BaseItem GetDependentModel()
        {
            // This returns the root's registered model, which need not be this instance.
            var rootObject = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
            return rootObject.OpeningDefinitionModel;
        }

        public override bool IsValid()
        {
            // No checks are added beyond the base validation.
            return base.IsValid();
        }

        public override bool HasModelError()
        {
            // Instances other than the root's registered model always return false, whatever
            // errors are listed.
            if (this is OpeningDefinitionModel && ReferenceEquals(this, CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").OpeningDefinitionModel))
            {
                // A match needs both: model equal to this class name and category ModelError.
                if (ValidationManager.ErrorList.Any(S => S.Model == ((OpeningDefinitionModel)this).GetType().Name && S.ErrorCategory == Csrs.Common.CommonEntities.Enumeration.EnumErrorCategory.ModelError))
                {
                    return true;
                }
            }
            return false;
        }

        #endregion


    }
}
