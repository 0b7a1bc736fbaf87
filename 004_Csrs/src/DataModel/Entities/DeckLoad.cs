/*
 * Describes one deck load row: its load type, value and unit, two Y locations, the centre of
 * gravity of a distributed load and a list of 3D load points. Rows live in the deck loading
 * model's collection keyed by section, and both UniqueID and ValidateObject first look the row up
 * there to find that key. A row gets its default type and unit when a parent is set. Validation
 * runs through a deck loading validator whose error carries the section's name. Several
 * JSON-ignored members give screen-facing names to the same stored attributes.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.StructuralObjects;
using Csrs.Common.Validation;
using System.Windows;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// Values sit in registered attributes, and the property setters replace the attribute object
    /// itself rather than its value.
    /// </summary>
    public class DeckLoad : BaseItem
    {
        #region Variables
        private DataAttribute<DeckLoadType> m_loadType;
        private NDataAttribute<double> m_loadValue;
        private DataAttribute<string> m_unit;
        private NDataAttribute<double> m_yLoc1;
        private NDataAttribute<double> m_yLoc2;
        private NDataAttribute<double> m_xCOG;
        private NDataAttribute<double> m_yCOG;
        private NDataAttribute<double> m_zCOG;
        string m_uniqueID = null;

        //Point3D points
        private List<Point3D> m_loadPoints;
        #endregion Variables

        #region Constructor
        public DeckLoad()
        {
            m_loadType = RegisterNewProperty<DeckLoadType>("LoadType", ValidateData, "Load Type");
            m_loadValue = RegisterNewNullProperty<double>("LoadValue", null, "Load Value");
            m_unit = RegisterNewProperty<string>("Unit", ValidateData, "Unit");
            // The Y locations carry the unit mm while the centre of gravity coordinates carry m,
            // so the two groups are in different units.
            m_yLoc1 = RegisterNewNullProperty<double>("YLoc1", ValidateData, "Y (Location 1)", "mm");
            m_yLoc2 = RegisterNewNullProperty<double>("YLoc2", ValidateData, "Y (Location 2)", "mm");
            m_xCOG = RegisterNewNullProperty<double>("XCOG", ValidateData, "COG of Distributed Load at X - axis", "m");
            m_yCOG = RegisterNewNullProperty<double>("YCOG", ValidateData, "COG of Distributed Load at Y - axis", "m");
            m_zCOG = RegisterNewNullProperty<double>("ZCOG", ValidateData, "COG of Distributed Load at Z - axis", "m");
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// This ploperty is used to store Load Type
        /// </summary>
        public DataAttribute<DeckLoadType> LoadType
        {
            get
            {
                return m_loadType;
            }
            set
            {
                m_loadType = value;
                // Among these properties only LoadType raises a change notification in its setter;
                // the others swap the attribute silently.
                NotifyPropertyChanged("LoadType");

            }
        }

        /// <summary>
        /// Property
        /// </summary>
        public NDataAttribute<double> LoadValue
        {
            get
            {
                return m_loadValue;
            }
            set
            {
                m_loadValue = value;

            }
        }

        /// <summary>
        /// This ploperty is used to store the unit
        /// </summary>
        public DataAttribute<string> Unit
        {
            get
            {
                return m_unit;
            }
            set
            {
                m_unit = value;

            }
        }

        /// <summary>
        /// Property
        /// </summary>
        public NDataAttribute<double> YLoc1
        {
            get
            {
                return m_yLoc1;
            }
            set
            {
                m_yLoc1 = value;

            }
        }

        /// <summary>
        /// Property
        /// </summary>
        public NDataAttribute<double> YLoc2
        {
            get
            {
                return m_yLoc2;
            }
            set
            {
                m_yLoc2 = value;

            }
        }

        /// <summary>
        /// Property
        /// </summary>
        public NDataAttribute<double> XCOG
        {
            get
            {
                return m_xCOG;
            }
            set
            {
                m_xCOG = value;

            }
        }

        /// <summary>
        /// Property
        /// </summary>
        public NDataAttribute<double> YCOG
        {
            get
            {
                return m_yCOG;
            }
            set
            {
                m_yCOG = value;

            }
        }

        /// <summary>
        /// Property
        /// </summary>
        public NDataAttribute<double> ZCOG
        {
            get
            {
                return m_zCOG;
            }
            set
            {
                m_zCOG = value;

            }
        }

        /// <summary>
        /// This property returns unique id and concatenates the load type and the section key.
        /// </summary>
        public override string UniqueID
        {
            get
            {
                // Resolves the shared Root on every read and looks for the one collection entry
                // whose row list contains this row; SingleOrDefault throws if two entries hold it.
                Root rtModel = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
                var item = rtModel.DeckLoadingModel.DeckLoadColl.SingleOrDefault(f => f.Value.Contains(this));
                // With an empty collection, or with no entry holding the row so that the default
                // pair has a null Value, the base item's ID is used instead.
                if (rtModel.DeckLoadingModel.DeckLoadColl.Count == 0 || item.Value == null)
                {
                    return base.UniqueID;
                }
                // Otherwise the ID is the load type attribute's string form followed by the entry
                // key, which ValidateObject matches against section IDs, so moving a row to
                // another section changes its ID.
                m_uniqueID = this.LoadType + item.Key.ToString();
                return m_uniqueID;
            }
        }

        /// <summary>
        /// Gets and Sets the load points
        /// </summary>
        public List<Point3D> LoadPoints
        {
            get { return m_loadPoints; }
            set { m_loadPoints = value; }
        }

        // The forms the deck loading screen uses: the Y locations, the unit, the arrow points and
        // the model that holds the row.
        [Newtonsoft.Json.JsonIgnore] public NDataAttribute<double> YLocation1 { get => YLoc1; set => YLoc1 = value; }
        [Newtonsoft.Json.JsonIgnore] public NDataAttribute<double> YLocation2 { get => YLoc2; set => YLoc2 = value; }
        /// <summary>
        /// Reads and writes the Unit attribute's value rather than replacing the attribute.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore] public string LoadUOM { get => Unit.Value; set => Unit.Value = value; }
        [Newtonsoft.Json.JsonIgnore] public List<Point3D> LoadValueKutt { get => LoadPoints; set => LoadPoints = value; }
        /// <summary>
        /// The getter yields null when the parent is not a DeckLoadingModel, because it uses an as
        /// cast.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore] public DeckLoadingModel ParentModel { get => Parent as DeckLoadingModel; set => value.SetParent(this); }

        /// <summary>The row leaves the model: its errors go from the error list.</summary>
        public void RemoveFromModel() => ClearValidationErrors();
        #endregion

        #region Overridden methods

        protected override void OnParentSet()
        {
            // Defaults are filled only for values still unset, so a loaded row keeps its own type
            // and unit, and they are in place before base.OnParentSet runs.
            if (!this.LoadType.HasValue)
            {
                this.LoadType.Value = DeckLoadType.HOMOGENEOUS;
            }
            if (!this.Unit.HasValue)
            {
                this.Unit.Value = "kN";
            }

            base.OnParentSet();
        }

        /// <summary>
        /// Unlike UniqueID, this reads the collection from the row's own parent, cast directly to
        /// DeckLoadingModel, and not from Root.
        /// </summary>
        protected override bool ValidateObject(string key, CsrsValidationError ErrorInfo)
        {
            //Create validator object and validate;
            DeckLoadingModel parentModel = (DeckLoadingModel)Parent;
            Root rtModel = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
            string sectionName = string.Empty;
            var item = parentModel.DeckLoadColl.SingleOrDefault(f => f.Value.Contains(this));
            if (parentModel.DeckLoadColl.Count == 0 || item.Value == null)
            {
                // A row that no section entry holds is reported valid without calling the
                // validator.
                return true;
            }
            // The section name only labels the error; if no section's ID matches the key, it stays
            // empty.
            SectionModel targetPart = rtModel.LongModelinglModel.SectionList.FirstOrDefault(o => o.SectionID.Value == item.Key);
            if (targetPart != null)
            {
                sectionName = targetPart.SectionName.Value;
            }

            DeckLoadingModel objDeckLoad = rtModel.DeckLoadingModel;
            // A new validator is created on every call and stored in Validator, which the next
            // steps use; its MsgFormat goes into the error.
            DeckLoadingValidator validator = null;
            if (validator == null)
            {
                validator = objDeckLoad.CreateDeckLoadingValidator();
                Validator = validator;
            }
            object[] objects = new object[] { key, this };
            string sErrMsg = (string)Validator.Validate(objects);
            // An empty message or "N0000" in any letter case means the check passed; any other
            // text becomes an error tagged with the key, section name and type name before the
            // base check runs.
            if (!(string.IsNullOrEmpty(sErrMsg)) && (string.Compare(sErrMsg, "N0000", true) != 0))
            {
                ErrorInfo = new CsrsValidationError(key, sectionName, sErrMsg, ((object)this).GetType().Name, true,
                        EnumErrorType.ERROR, EnumErrorCategory.GENERAL, validator.MsgFormat);
            }
            return base.ValidateObject(key, ErrorInfo);
        }
        #endregion
    }
}
