/*
 * Keeps the deck loads of each section, keyed by section id, together with the id of the section
 * shown. SelectSectionByID hands that section to the LongModelinglModel singleton as its active
 * section. The LastUpdateTS setter moves past timestamps forward to the current time. The row
 * helper reports missing or unexpected values to ValidationManager. DeckLoadListCollection returns
 * null for a section without loads instead of throwing.
 */
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.StructuralObjects;
using Csrs.Common.ValidationRules;
using Csrs.Common.Validation;
using Csrs.DataModel.Entities;
using Csrs.Interfaces;
using Newtonsoft.Json;
using System;

namespace Csrs.DataModel.Entities
{
       public class DeckLoadingModel : BaseItem
    {
        #region Declaration

        private DeckLoadListCollection m_deckLoadColl = null;
        private ObservableCollectionExtention<DeckLoad> m_dckcoll;
        private int m_sectionID;
        private bool m_checknavigation;
        private DateTime _lastUpdateTS;

        #endregion Declaration

        #region Constructor

        public DeckLoadingModel()
        {
            m_deckLoadColl = null;
            m_dckcoll = m_dckcoll ?? new ObservableCollectionExtention<DeckLoad>();
            m_checknavigation = false;
        }
        #endregion Constructor

        #region Properties
            
        public int SectionID
        { get { return m_sectionID; } set { m_sectionID = value; } }
        /// <summary>
        /// Besides storing the collection, the setter hands it to SetParent from the base item.
        /// </summary>
        public DeckLoadListCollection DeckLoadColl
        { get { return m_deckLoadColl; } set { m_deckLoadColl = value; SetParent(value); } }

        /// <summary>
        /// A timestamp earlier than the current time is replaced by DateTime.Now unless
        /// DisableTSDateCheck returns true. For example, setting yesterday stores now, while
        /// setting tomorrow is kept as given.
        /// </summary>
        public override DateTime LastUpdateTS
        {
            get { return _lastUpdateTS; }
           
            set
            {
                _lastUpdateTS = value;
                if (DateTime.Compare(_lastUpdateTS, DateTime.Now) < 0)
                {
                    if (!Csrs.Common.CsrsFrameworkHelper.DisableTSDateCheck())
                    { _lastUpdateTS = DateTime.Now; }
                }
            }
        }

        /// <summary>
        /// Property created to check navigation
        /// </summary>
        /// <summary>The loads by section and the section shown, as the deck loading screen names them.</summary>
        [JsonIgnore]
        public DeckLoadListCollection DeckLoads { get => DeckLoadColl; set => DeckLoadColl = value; }
        /// <summary>
        /// SectionId and DeckLoads are aliases over the same backing fields as SectionID and
        /// DeckLoadColl. Because the aliases are JSON-ignored, only the original names are
        /// serialized.
        /// </summary>
        [JsonIgnore]
        public int SectionId { get => SectionID; set => SectionID = value; }
        /// <summary>Set while the screen checks its rows on leaving (blank values count as errors then).</summary>
        [JsonIgnore]
        public bool IsSaveHappenedFromCurrentModel { get; set; }

        /// <summary>The section of the loads shown becomes the longitudinal model's active one.</summary>
        public void SelectSectionByID() => LongModelinglModel.Instance.ActiveSectionModel = LongModelinglModel.Instance.GetSection(SectionID);

        public bool CheckNavigation
        {

            get { return m_checknavigation; }
            set { m_checknavigation = value; }
        }
        #endregion Properties

        #region Protected Members

        /// <summary>
        /// Adds the cross property validation in addition to the property level validations by the model
        /// </summary>
        protected override void AddDependentValidations()
        {
           // The dependency keys are built from the type names, so renaming either class changes
           // the keys that this model and the validator match on.
           AddDependentValidation(this.GetType().Name + "-Section Name", typeof(LongModelinglModel).Name + "-SectionName");
            DependentPropertyValidator.AddDependentKeyChildProperties(this.GetType().Name + "-Section Name", typeof(LongModelinglModel).Name + "-SectionName");
        }
        /// <summary>
        /// The validator the deck loads of this model check their input with.
        /// </summary>
        public DeckLoadingValidator CreateDeckLoadingValidator()
        {
            // Each call builds a new validator bound to this model.
            return new DeckLoadingValidator(this);
        }

        /// <summary>
        /// IsValid always returns true, so the model-level check never blocks.
        /// </summary>
        public override bool IsValid()
        {
            return true;
        }
        /// <summary>
        /// The helper takes three paths. When _chklod is false, a null value adds error G00093 and
        /// a present value adds error G00203. When _chklod is true, a null value adds G00093. The
        /// helper returns true only when _chklod is true and the value is present. Each false path
        /// also sets the attribute's IsValid to false.
        /// </summary>
        private bool CheckNullForDataAttribute(INDataAttribute _obj, int? _row,bool _chklod)
        {
            string strMsg= "";
            
            if (_obj.Value== null && !_chklod)
            {

                strMsg = "";
                // The message reads as the display name, then the text for the code, then the row,
                // such as "<name> <text> at row 4".
                strMsg = _obj.NameForErrorDisplay + " " + Csrs.Common.CsrsFrameworkHelper.GetErrorMessage("G00093") + " at row " + _row;
                ValidationManager.AddError(new CsrsValidationError(_obj.ItemName(), null, strMsg, "DeckLoadingModel", false, 0));

                _obj.IsValid = false;
                return false;
            }
            else if (_obj.Value != null && !_chklod)
            {


                strMsg = "";
                strMsg = _obj.NameForErrorDisplay + " " + Csrs.Common.CsrsFrameworkHelper.GetErrorMessage("G00203") + " at row " + _row;
                ValidationManager.AddError(new CsrsValidationError(_obj.ItemName(), null, strMsg, "DeckLoadingModel", false, 0));

                _obj.IsValid = false;
                return false;

            }
            else if ((_obj.Value== null & _chklod))
            {

                strMsg = "";
                strMsg = _obj.NameForErrorDisplay + " " + Csrs.Common.CsrsFrameworkHelper.GetErrorMessage("G00093") + " at row " + _row;
                ValidationManager.AddError(new CsrsValidationError(_obj.ItemName(), null, strMsg, "DeckLoadingModel", false, 0));

                _obj.IsValid = false;
                return false;
            }
            return true;



        }


        #endregion Protected Members
    }

    /// <summary>The deck loads of each section by its id; a section without loads gives null.</summary>
    public class DeckLoadListCollection : ObservableDictionary<int, ObservableCollectionExtention<DeckLoad>>
    {
        /// <summary>
        /// This indexer hides the base one with new, so the null-for-missing behaviour applies only
        /// through a DeckLoadListCollection reference. Through a base-typed reference, the base
        /// indexer is used instead. The setter adds or replaces the loads of that section.
        /// </summary>
        public new ObservableCollectionExtention<DeckLoad> this[int sectionId]
        {
            get => TryGetValue(sectionId, out ObservableCollectionExtention<DeckLoad> loads) ? loads : null;
            set => base[sectionId] = value;
        }

        public bool Contains(int sectionId) => ContainsKey(sectionId);
    }
}
