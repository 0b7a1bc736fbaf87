/*
 * Holds one transverse section's data: registered attributes for its ID, name, frame number,
 * offset, comment and long-section reference ID, a dictionary of structures keyed by int, a list
 * of CAD segments and a plain reference to a long SectionModel. The constructor runs Initilize
 * first because the exclusion list filled next reads PropertyName from attributes that Initilize
 * creates; reversing the order would dereference null fields. ValidateObject lazily builds a
 * TxSectionValidator and turns any non-empty result other than N0000 into a CsrsValidationError
 * labelled with the section name. It then defers to the base check. The long-section object is set
 * only through UpdateTransverseSectionLongRefModel and is not derived here from RefLongSectionId.
 */
using System;
using System.Collections.Generic;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.StructuralObjects;
using Csrs.Common.Validation;
using Csrs.Common.ValidationRules;
using Csrs.DataModelEntities.Model.TxModeling.Validations;

namespace Csrs.DataModel.Entities
{
    public class TxSectionModel : BaseItem
    {
        #region Ctors

        /// <summary>
        /// Default Constructor.
        /// </summary>
        public TxSectionModel()
            : base()
        {
            Initilize();

            // The section name and the offset drop-down are skipped during validation of this
            // section (the hull form header it also names is no field of this model).
            NotValidatable.AddRange(new[]
                {
                    m_txSectionName.PropertyName,
                    m_offset.PropertyName,
                });
        }

        #endregion
        #region Events

        #endregion

        #region Fields
        private SectionModel m_refLongSection;
        private NDataAttribute<int> m_txSectionID;
        private List<CadSegmentModel> m_CadsegmentsList;
        /// <summary>
        /// The only container that Initilize creates, so TxStructures starts as an empty
        /// dictionary, not null. CadSegmentsList, by contrast, starts null.
        /// </summary>
        private Dictionary<int, TxStructureModel> m_txStructures;
        private DataAttribute<string> m_txSectionName;
        private NDataAttribute<int> m_frameNo;
        private NDataAttribute<int> m_offset;
        private DataAttribute<string> m_secComment;
        private NDataAttribute<int> m_refLongSectionId;
        private DataAttribute<bool> m_select;

        #endregion
        #region Properties
        public DataAttribute<bool> Select
        {
            get { return m_select; }
            set { m_select = value; }
        }
        /// <summary>
        /// There is no setter, so this stays null until UpdateTransverseSectionLongRefModel is
        /// called.
        /// </summary>
        public SectionModel RefLongSection
        {
            get
            {
                return m_refLongSection;
            }
        }

        public NDataAttribute<int> TxSectionID
        {
            get
            {
                return m_txSectionID;
            }
            set
            {
                m_txSectionID = value;
            }
        }

        public Dictionary<int, TxStructureModel> TxStructures
        {
            get
            {
                return m_txStructures;
            }
            set
            {
                m_txStructures = value;
            }
        }

        public DataAttribute<string> TxSectionName
        {
            get
            {
                return m_txSectionName;
            }
            set
            {
                // The setter copies only the value into the existing attribute, so the
                // registered attribute object is kept and a null value throws.
                m_txSectionName.Value = value.Value;
            }
        }
        public NDataAttribute<int> FrameNo
        {
            get
            {
                return m_frameNo;
            }
            set
            {
                m_frameNo = value;
            }
        }


        public NDataAttribute<int> Offset
        {
            get
            {
                return m_offset;
            }
            set
            {
                m_offset = value;
            }
        }

        public DataAttribute<string> SecComment
        {
            get
            {
                return m_secComment;
            }
            set
            {
                m_secComment = value;
            }
        }

        public NDataAttribute<int> RefLongSectionId
        {
            get
            {
                return m_refLongSectionId;
            }
            set
            {
                m_refLongSectionId = value;
            }
        }

        public List<CadSegmentModel> CadSegmentsList
        {
            get
            {
                return m_CadsegmentsList;
            }
            set
            {
                m_CadsegmentsList = value;
            }
        }

        #endregion  


        /// <summary>
        /// Unique Identification number for the transverse section.
        /// </summary>
        public override string UniqueID
        {
            // The text comes from TxSectionID's Nvalue, so two sections carrying the same ID
            // report the same UniqueID, and swapping TxSectionID through its setter changes it.
            get { return TxSectionID.Nvalue.ToString(); }
        }

        #region Methods

        /// <summary>
        /// The ID and name are registered as "SectionID" and "SectionName", not under their
        /// property names TxSectionID and TxSectionName, so anything finding them by registered
        /// name needs the shorter keys.
        /// </summary>
        private void Initilize()
        {
            m_txSectionID = RegisterNewNullProperty<int>("SectionID", null, true, null, EnumInputType.Numeric, 0);
            m_txStructures = new Dictionary<int, TxStructureModel>();

            // Register Properties
            m_txSectionName = RegisterNewProperty<string>("SectionName", null, null, true, "", EnumInputType.Numeric);
            m_frameNo = RegisterNewNullProperty<int>("FrameNo", null, null, true, "", EnumInputType.Dropdown);
            m_offset = RegisterNewNullProperty<int>("Offset", null, null, false, "", EnumInputType.Dropdown);
            m_secComment = RegisterNewProperty<string>("SecComment", null, null, false, "", EnumInputType.Dropdown);
            m_refLongSectionId = RegisterNewNullProperty<int>("RefLongSectionId", null, null, false, "", EnumInputType.Numeric);

            m_CadsegmentsList = null;
        }

        /// <summary>
        /// Method to update the referenced long section model at a later stage.
        /// </summary>
        /// <param name="longSectionModel"></param>
        public void UpdateTransverseSectionLongRefModel(SectionModel longSectionModel)
        {
            m_refLongSection = longSectionModel;
        }
        #endregion

        protected override bool ValidateObject(string key, CsrsValidationError ErrorInfo)
        {
            // N0000 is the starting value. Compared without regard to case, it counts as no error,
            // and so does an empty or null result.
            string error = "N0000";
            // The message comes from the section's own field validator, built on first use.
            this.Validator = this.Validator ?? new TxSectionValidator(this);
            // The validator is created once, on the first call, and then reused for later keys,
            // staying bound to this section.
            error = this.Validator.Validate(key);


            // For example, "n0000" raises nothing, while any other code builds an error whose last
            // argument is the TransverseModeling resource text, " - " and the section name.
            // ErrorInfo is a value parameter, so the new object reaches only the base call below
            // and not the caller's variable.
            if (!string.IsNullOrEmpty(error) && String.Compare(error, "N0000", true) != 0)
                ErrorInfo = new CsrsValidationError(key, "", error, GetType().Name, CsrsFrameworkHelper.GetResourceText("TransverseModeling", "Csrs.Resources.TxSectionInfo") + " - " + m_txSectionName.Value);

            // The base check runs in every case and receives ErrorInfo as it now stands: either
            // the caller's object or the one built above.
            return base.ValidateObject(key, ErrorInfo);
        }
    }
}
