/*
 * Defines a panel definition item whose values are DataAttribute wrappers registered by name with
 * BaseItem, and a panel opening model that owns a collection of such items plus a last-update
 * timestamp. The item's constructor registers nine attributes, some with ValidateData as validator
 * and some without. Its property setters swap a whole attribute and raise a model-changed
 * notification carrying the property name. Two CheckValidRange overloads return either a message
 * text or "N0000". The opening model replaces past timestamps with the current time outside
 * maintenance mode.
 */
using System;
using System.Linq;
using System.Xml.Serialization;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.StructuralObjects;
using Csrs.Common.Validation;
using Csrs.Common.ValidationRules;
using Newtonsoft.Json;
using System.ComponentModel;
using System.Windows.Markup;

namespace Csrs.DataModel.Entities
{
    [Serializable]
    public partial class PanelDefinitionItem : BaseItem
    {
        private DataAttribute<float> m_Tolerance;
        private DataAttribute<float> m_ToleranceUsedForGeneration;
        private DataAttribute<bool?> m_ArePanelsGenerated;
        private DataAttribute<int> m_StartFrameNo;
        private DataAttribute<int> m_EndFrameNo;
        private DataAttribute<bool> m_IsDefault;
        private DataAttribute<int> m_ModelId;
        private DataAttribute<string> m_partialSafetyFactorStiffner1;
        private DataAttribute<string> m_partialSafetyFactorStiffner2;
      
        public PanelDefinitionItem()
        {

            // ModelId, ToleranceUsedForGeneration, ArePanelsGenerated and IsDefault are registered
            // with null in the validator position, and the other five pass ValidateData. ModelId,
            // ToleranceUsedForGeneration and IsDefault also get an explicit last argument (0, 0
            // and false).
            m_ModelId = RegisterNewProperty<int>("ModelId", null, "Model Id", true, null,EnumInputType.Decimal,0);
            m_Tolerance = RegisterNewProperty<float>("Tolerance", ValidateData, "Tolerance", true, null,EnumInputType.Decimal);
            m_ToleranceUsedForGeneration = RegisterNewProperty<float>("ToleranceUsedForGeneration", null, "Tolerance Used For Panels Generation", false, null, EnumInputType.Decimal, 0);
            m_ArePanelsGenerated = RegisterNewProperty<bool?>("ArePanelsGenerated", null, "ArePanelsGenerated");
            m_StartFrameNo = RegisterNewProperty<int>("StartFrameNo", ValidateData, "Start Fr No", true, null, EnumInputType.Decimal);
            m_EndFrameNo = RegisterNewProperty<int>("EndFrameNo", ValidateData, "End Fr No", true, null, EnumInputType.Decimal);
            m_IsDefault = RegisterNewProperty<bool>("IsDefault", null, "IsDefault", true, null, EnumInputType.Decimal, false);
            m_partialSafetyFactorStiffner1 = RegisterNewProperty<string>("PartialSafetyFactorStiffner1", ValidateData, "Partial Safety Factor1");
            m_partialSafetyFactorStiffner2= RegisterNewProperty<string>("PartialSafetyFactorStiffner2", ValidateData, "Partial Safety Factor2");

        }
        public DataAttribute<int> ModelId
        {
            get { return m_ModelId; }
            set
            {
                // Replaces the whole attribute object, not just its value, and raises the change
                // notification with the name string; every attribute setter below follows the same
                // pattern.
                m_ModelId = value;
                FireModelChanged(this, "ModelId");
            }
        }

        public DataAttribute<float> Tolerance
        {
            get { return m_Tolerance; }
            set
            {
                m_Tolerance = value;
                FireModelChanged(this, "Tolerance");
            }
        }

        public DataAttribute<string> PartialSafetyFactorStiffner1
        {
            get { return m_partialSafetyFactorStiffner1; }
            set {
                m_partialSafetyFactorStiffner1 = value;
                FireModelChanged(this, "PartialSafetyFactorStiffner1");
            }
        }

        public DataAttribute<string> PartialSafetyFactorStiffner2
        {
            get { return m_partialSafetyFactorStiffner2; }
            set
            {
                m_partialSafetyFactorStiffner2 = value;
                FireModelChanged(this, "PartialSafetyFactorStiffner2");
            }
        }
        public DataAttribute<float> ToleranceUsedForGeneration
        {
            get { return m_ToleranceUsedForGeneration; }
            set
            {
                m_ToleranceUsedForGeneration = value;
                FireModelChanged(this, "ToleranceUsedForGeneration");
            }
        }

        public DataAttribute<bool?> ArePanelsGenerated
        {
            get { return m_ArePanelsGenerated; }
            set
            {
                m_ArePanelsGenerated = value;
                FireModelChanged(this, "ArePanelsGenerated");
            }
        }

        public DataAttribute<bool> IsDefault
        {
            get { return m_IsDefault; }
            set
            {
                m_IsDefault = value;
                FireModelChanged(this, "IsDefault");
            }
        }

        public DataAttribute<int> StartFrameNo
        {
            get { return m_StartFrameNo; }
            set
            {
                m_StartFrameNo = value;
                FireModelChanged(this, "StartFrameNo");
            }
        }

        public DataAttribute<int> EndFrameNo
        {
            get { return m_EndFrameNo; }
            set
            {
                m_EndFrameNo = value;
                FireModelChanged(this, "EndFrameNo");
            }
        }

        /// <summary>
        /// Groups Tolerance, StartFrameNo and EndFrameNo as dependent properties by their PropName.
        /// It reads the registered attributes, so it must run after the constructor's
        /// registrations; otherwise m_Tolerance is still null and reading PropName throws.
        /// </summary>
        private void AddValidationRules()
        {
            AddDependentProps(this, new string[] { (m_Tolerance.PropName), (m_StartFrameNo.PropName), (m_EndFrameNo.PropName) });
        }

        /// <summary>
        /// Rejects only a start greater than the end: start 10 with end 5 returns the message,
        /// while start 5 with end 5, or start 5 with end 10, returns "N0000".
        /// </summary>
        private string CheckValidRange(int start, int end)
        {
            if (start > end)
            {
                return "Invalid Display Evaluation Range Selected";
            }
            return "N0000";
        }
        /// <summary>
        /// Accepts 0 to 90 inclusive: 90 returns "N0000", while 90.5 or -0.1 returns "Invalid
        /// Value".
        /// </summary>
        private string CheckValidRange(float val)
        {
            if (val < 0 || val > 90)
            {
                return "Invalid Value";
            }
            return "N0000";
        }
    }

    [Serializable]
    public partial class PanelOpeningModel : BaseItem
    {
        /// <summary>
        /// Panel definitions owned by this model; the whole collection is replaced through
        /// PanelDefinitionItems.
        /// </summary>
        private ObservableCollectionExtention<PanelDefinitionItem> m_PanelDefinitionItems;
        private DateTime m_lastUpdateTS;

        public PanelOpeningModel()
        {           
            // Assigning through the property rather than the field raises the model-changed
            // notification during construction, with the new empty collection as the argument.
            PanelDefinitionItems = new ObservableCollectionExtention<PanelDefinitionItem>();
           
        }

        public ObservableCollectionExtention<PanelDefinitionItem> PanelDefinitionItems
        {
            get { return m_PanelDefinitionItems; }
            set
            {
                m_PanelDefinitionItems = value;
                FireModelChanged(this, value);
            }
        }

        public override DateTime LastUpdateTS
        {
            get
            {
                return m_lastUpdateTS;
            }
            set
            {
                m_lastUpdateTS = value;
                // A past value, such as one an hour ago, is replaced by DateTime.Now unless
                // maintenance mode is on; a value in the future is kept as given.
                if (DateTime.Compare(m_lastUpdateTS, DateTime.Now) < 0 && !CsrsFrameworkHelper.IsInMaintenanceMode())
                {
                    m_lastUpdateTS = DateTime.Now;

                }
            }
        }

    }
}
