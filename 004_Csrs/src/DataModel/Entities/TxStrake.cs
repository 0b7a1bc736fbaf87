using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Validation;
using Csrs.Resources;
using System;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// This class is a base objecct for Tx Strake.
    /// </summary>
    public class TxStrake : BaseItem
    {
        #region Private Members
        /// <summary>
        /// Holds the Strake ID.
        /// </summary>
        private NDataAttribute<int> m_strakeID;

        /// <summary>
        /// Holds the Thickness.
        /// </summary>
        private NDataAttribute<double> m_thickness;

        /// <summary>
        /// Holds the MaterialID .
        /// </summary>
        private NDataAttribute<int> m_materialID;

        /// <summary>
        /// Holds the Material Name.
        /// </summary>
        private DataAttribute<string> m_materialName;

        /// <summary>
        /// Holds identification for swath and inner strakes
        /// </summary>
        private BooleanExpression m_strakeIdentification;

        /// <summary>
        /// Holds RefSeamIDList 
        /// </summary>
        private int[] m_refSeamIDList;
        #endregion

        #region Public Property

        /// <summary>
        /// Gets or sets the StrakeId.
        /// </summary>
        public NDataAttribute<int> StrakeId
        {
            get { return m_strakeID; }
            set { m_strakeID = value; }
        }

        /// <summary>
        /// Gets or sets the Thicknesss.
        /// </summary>
        public NDataAttribute<double> Thickness
        {
            get { return m_thickness; }
            set { m_thickness = value; }
        }

        /// <summary>
        /// Gets or sets the MaterialID.
        /// </summary>
        public NDataAttribute<int> MaterialID
        {
            get { return m_materialID; }
            set { m_materialID = value; }
        }

        /// <summary>
        /// Gets or sets the MaterialName.
        /// </summary>
        public DataAttribute<string> MaterialName
        {
            get { return m_materialName; }
            set { m_materialName = value; }
        }
        /// <summary>
        /// Gets or sets the BooleanExpression for identification.
        /// </summary>
        public BooleanExpression StrakeIdentification
        {
            get { return m_strakeIdentification; }
            set { m_strakeIdentification = value; }
        }
        /// <summary>
        /// Gets or sets the Ref. SeamID.
        /// </summary>
        public int[] RefSeamIdList
        {
            get { return m_refSeamIDList; }
            set
            {
                // The array is stored as given, with no copy. Changes the caller makes to it later
                // show up in this strake.
                m_refSeamIDList = value;
            }
        }

        #endregion
        #region Constructor
        /// <summary>
        /// Default Constructor
        /// </summary>
        public TxStrake()
        {
            // All attributes and references are set up here. The identification and the seam list
            // start as null.
            Initilize();
        }
        #endregion
        #region Initilization
        /// <summary>
        ///  Initilize Tx Strake Info.
        /// </summary>
        private void Initilize()
        {
            //Initialize Properties
            m_strakeID = RegisterNewNullProperty<int>("StrakeId", null, Resources.Resources.NA_Text.Trim());
            // Thickness is nullable and is entered as a length, so a missing thickness stays null
            // rather than 0.
            m_thickness = RegisterNewNullProperty<double>("Thickness", null, Resources.Resources.NA_Text.Trim(), true, "", EnumInputType.LEN);
            // The material ID is nullable but starts at 0, not null.
            m_materialID = RegisterNewNullProperty<int>("MaterialID", defaultvalue: 0);
            m_materialName = RegisterNewProperty<string>("MaterialName", defaultvalue: null);
            // There is no identification expression until one is assigned. Callers must check for
            // null before evaluating it.
            this.m_strakeIdentification = null;
            // The seam list starts null, not as an empty array, so code that loops over it needs a
            // null check.
            this.m_refSeamIDList = null;
        }
        #endregion
    }
}
