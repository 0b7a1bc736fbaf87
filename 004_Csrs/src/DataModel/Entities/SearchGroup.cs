using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.ValidationRules;
using System.Collections.Generic;
using System.Linq;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// This holds the Display Text and UniqueId of a search group
    /// </summary>
    public class SearchGroup : BaseItem
    {
        #region Constructors
        public SearchGroup()
        {
            // Registration must run before the validation rules are added, because those rules
            // read the binding names from the registered property objects and would fail on null
            // fields.
            this.RegisterProperties();
            this.AddValidationRules();
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Adds validation rules for the object's mandatory checks
        /// </summary>
        private void AddValidationRules()
        {
            // Both DisplayText and UniqueId are mandatory, so a group with either one unset fails
            // the mandatory check.
            this.AddMandatoryCheckRules
                (new string[] { this.m_DisplayText.PropName,
                                this.m_UniqueId.PropName
                });
        }

        /// <summary>
        /// Register All properties
        /// </summary>
        private void RegisterProperties()
        {
            // Both properties are registered read-only, so the UI shows them but cannot edit them;
            // the values are set from code.
            this.m_UniqueId
                = base.RegisterNewProperty<int>(propName: "UniqueId",
                                                validate: base.ValidateData,
                                                displayName: "UniqueId",
                                                isMandatory: true,
                                                unit: null,
                                                inputType: EnumInputType.TextBox);

            this.m_DisplayText
                = base.RegisterNewProperty<string>(propName: "DisplayText",
                                                   validate: base.ValidateData,
                                                   displayName: "DisplayText",
                                                   isMandatory: true,
                                                   unit: null,
                                                   inputType: EnumInputType.TextBox);

        }
        #endregion


        #region Public Properties
        /// <summary>
        /// Gets or sets the "DisplayText" property.
        /// It is proper text that can be displayed in the UI. It can be direct string or an enum string from application resource file.
        /// </summary>
        /// <summary>The tank detection's names of UniqueId (the group's node id) and DisplayText.</summary>
        public DataAttribute<int> GroupValue => UniqueId;
        public DataAttribute<string> GroupName => DisplayText;

        public DataAttribute<string> DisplayText
        {
            get { return this.m_DisplayText; }
            // Assigning replaces the whole DataAttribute object, so bindings are told through the
            // property-changed event rather than through a change of value inside it.
            set
            {
                this.m_DisplayText = value;
                OnPropertyChanged("DisplayText");
            }
        }

        /// <summary>
        /// Gets or sets the "UniqueId" property.
        /// </summary>
        public DataAttribute<int> UniqueId
        {
            get { return this.m_UniqueId; }
            set
            {
                this.m_UniqueId = value;
                OnPropertyChanged("UniqueId");
            }
        }

        /// <summary>
        /// The group's id (its UniqueId value).
        /// </summary>
        public int Id
        {
            get { return this.m_UniqueId.Value; }
            set { this.m_UniqueId.Value = value; }
        }

        /// <summary>
        /// The group's name (its DisplayText value).
        /// </summary>
        public string Name
        {
            get { return this.m_DisplayText.Value; }
            set { this.m_DisplayText.Value = value; }
        }

        /// <summary>The local model tank detection's names of the group's id (Id) and text (Name).</summary>
        public int SelectedIndex { get => Id; set => Id = value; }
        public string SearchResult { get => Name; set => Name = value; }

        /// <summary>
        /// The draft points found for the group and the tank type it was calibrated to.
        /// </summary>
        public List<double> SearchGroup_Detail { get; set; } = new List<double>();
        public CompartmentTankType TankType { get; set; }
        #endregion

        #region Private Variables
        /// <summary>
        /// This is the Unique ID for the item in the collection. It is used in TreeView.
        /// </summary>
        private DataAttribute<int> m_UniqueId;
        /// <summary>
        /// This is the proper text that can be displayed in the UI.
        /// It can be direct string or an enum string from application resource file.
        /// </summary>
        private DataAttribute<string> m_DisplayText;
        #endregion
    }
}
