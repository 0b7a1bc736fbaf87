using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Validation;
using Csrs.Resources;
using System;
namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// This class is a base object for stiffener properties.
    /// </summary>
    public class TxStiffProperty : BaseItem
    {
        #region Private Members
        /// <summary>
        /// Holds the Stiffener Id
        /// </summary>
        private DataAttribute<int> m_stiffID;

        /// <summary>
        /// Holds the Stiffener Name
        /// </summary>
        private DataAttribute<string> m_stiffenerName;

        /// <summary>
        /// Holds the Stiffener Display Name
        /// </summary>
        private DataAttribute<string> m_stiffDispName;

        /// <summary>
        /// Holds the Stiffener Profile 
        /// </summary>
        private DataAttribute<int> m_stiffProfile;

        /// <summary>
        /// Holds the Stiffener GroupID
        /// </summary>
        private DataAttribute<int> m_refStiffGroupId;

        /// <summary>
        /// Holds the MaterialID
        /// </summary>
        private DataAttribute<int> m_materialID;

        /// <summary>
        /// Holds the Material Name
        /// </summary>
        private DataAttribute<string> m_materialName;

        /// <summary>
        /// Holds the Start Bracket ID
        /// </summary>
        private DataAttribute<int> m_startBracketID;

        /// <summary>
        /// Holds the End Bracket ID
        /// </summary>
        private DataAttribute<int> m_endBracketID;

        /// <summary>
        /// Holds the Start End Connection ID
        /// </summary>
        private DataAttribute<int> m_startEndConnectionID;

        /// <summary>
        /// Holds the End End Connection ID
        /// </summary>
        private DataAttribute<int> m_endEndConnectionID;

        /// <summary>
        /// Holds the Bending Capacity
        /// </summary>
        private DataAttribute<double> m_stiffBendingCapacity;

        /// <summary>
        /// Holds the Shear Capacity
        /// </summary>
        private NDataAttribute<double> m_stiffShearCapacity;

        /// <summary>
        /// Holds the Stiffener Spacing
        /// </summary>
        private NDataAttribute<double> m_stiffSpacing;

        /// <summary>
        /// Holds the Total Span
        /// </summary>
        private NDataAttribute<double> m_stiffTotalSpan;

        /// <summary>
        /// Holds the Start X value
        /// </summary>
        private NDataAttribute<double> m_startX;

        /// <summary>
        /// Holds the Start Y value
        /// </summary>
        private NDataAttribute<double> m_startY;

        /// <summary>
        /// Holds the Start Z value
        /// </summary>
        private NDataAttribute<double> m_startZ;

        /// <summary>
        /// Holds the End X value
        /// </summary>
        private NDataAttribute<double> m_endX;

        /// <summary>
        /// Holds the End Y value
        /// </summary>
        private NDataAttribute<double> m_endY;

        /// <summary>
        /// Holds the End Z value
        /// </summary>
        private NDataAttribute<double> m_endZ;

        /// <summary>
        /// Holds whether the stiffener is continuous
        /// </summary>
        private DataAttribute<bool> m_isContinousStiffener;

        /// <summary>
        /// Holds whether the stiffener is horizontal
        /// </summary>
        private DataAttribute<bool> m_isHorizontal;
        #endregion Private Members

        #region Public Property
        /// <summary>
        /// Gets or sets the Stiffener ID.
        /// </summary>
        public DataAttribute<int> StiffenerID
        {
            get { return m_stiffID; }
            set { m_stiffID = value; }
        }

        /// <summary>
        /// Gets or sets the Stiffener Name.
        /// </summary>
        public DataAttribute<string> StiffenerName
        {
            get { return m_stiffenerName; }
            set { m_stiffenerName = value; }
        }

        /// <summary>
        /// Gets or sets the Stiffener Display Name.
        /// </summary>
        public DataAttribute<string> StiffDispName
        {
            get { return m_stiffDispName; }
            set { m_stiffDispName = value; }
        }

        /// <summary>
        /// Gets or sets the Stiffener Profile.
        /// </summary>
        public DataAttribute<int> StiffProfile
        {
            get { return m_stiffProfile; }
            set { m_stiffProfile = value; }
        }

        /// <summary>
        /// Gets or sets the Stiffener GroupID.
        /// </summary>
        public DataAttribute<int> RefStiffGroupId
        {
            get { return m_refStiffGroupId; }
            set { m_refStiffGroupId = value; }
        }

        /// <summary>
        /// Gets or sets the Material Name.
        /// </summary>
        public DataAttribute<string> MaterialName
        {
            get { return m_materialName; }
            set { m_materialName = value; }
        }

        /// <summary>
        /// Gets or sets the MaterialID.
        /// </summary>
        public DataAttribute<int> MaterialID
        {
            get { return m_materialID; }
            set { m_materialID = value; }
        }

        /// <summary>
        /// Gets or sets the Start Bracket ID.
        /// </summary>
        public DataAttribute<int> StartBracketID
        {
            get { return m_startBracketID; }
            set { m_startBracketID = value; }
        }

        /// <summary>
        /// Gets or sets the End Bracket ID.
        /// </summary>
        public DataAttribute<int> EndBracketID
        {
            get { return m_endBracketID; }
            set { m_endBracketID = value; }
        }

        /// <summary>
        /// Gets or sets the Start End Connection ID.
        /// </summary>
        public DataAttribute<int> StartEndConnectionID
        {
            get { return m_startEndConnectionID; }
            set { m_startEndConnectionID = value; }
        }

        /// <summary>
        /// Gets or sets the End End Connection ID.
        /// </summary>
        public DataAttribute<int> EndEndConnectionID
        {
            get { return m_endEndConnectionID; }
            set { m_endEndConnectionID = value; }
        }

        /// <summary>
        /// Gets or sets the Bending Capacity.
        /// </summary>
        public DataAttribute<double> BendingCapacity
        {
            get { return m_stiffBendingCapacity; }
            set { m_stiffBendingCapacity = value; }
        }

        /// <summary>
        /// Gets or sets the Shear Capacity.
        /// </summary>
        public NDataAttribute<double> ShearCapacity
        {
            get { return m_stiffShearCapacity; }
            set { m_stiffShearCapacity = value; }
        }

        /// <summary>
        /// Gets or sets the Spacing.
        /// </summary>
        public NDataAttribute<double> StiffenerSpacing
        {
            get { return m_stiffSpacing; }
            set { m_stiffSpacing = value; }
        }

        /// <summary>
        /// Gets or sets the Total Span.
        /// </summary>
        public NDataAttribute<double> TotalSpan
        {
            get { return m_stiffTotalSpan; }
            set { m_stiffTotalSpan = value; }
        }

        /// <summary>
        /// Gets or sets the Start X Value.
        /// </summary>
        public NDataAttribute<double> StartX
        {
            get { return m_startX; }
            set { m_startX = value; }
        }

        /// <summary>
        /// Gets or sets the Start Y Value.
        /// </summary>
        public NDataAttribute<double> StartY
        {
            get { return m_startY; }
            set { m_startY = value; }
        }

        /// <summary>
        /// Gets or sets the Start Z Value.
        /// </summary>
        public NDataAttribute<double> StartZ
        {
            get { return m_startZ; }
            set { m_startZ = value; }
        }

        /// <summary>
        /// Gets or sets the End X Value.
        /// </summary>
        public NDataAttribute<double> EndX
        {
            get { return m_endX; }
            set { m_endX = value; }
        }

        /// <summary>
        /// Gets or sets the End Y Value.
        /// </summary>
        public NDataAttribute<double> EndY
        {
            get { return m_endY; }
            set { m_endY = value; }
        }

        /// <summary>
        /// Gets or sets the End Z Value.
        /// </summary>
        public NDataAttribute<double> EndZ
        {
            get { return m_endZ; }
            set { m_endZ = value; }
        }

        /// <summary>
        /// Gets or sets the IsContinousStiffener.
        /// </summary>
        public DataAttribute<bool> IsContinousStiffener
        {
            get { return m_isContinousStiffener; }
            set { m_isContinousStiffener = value; }
        }

        /// <summary>
        /// Gets or sets the IsHorizontal.
        /// </summary>
        public DataAttribute<bool> IsHorizontal
        {
            get { return m_isHorizontal; }
            set { m_isHorizontal = value; }
        }

        #endregion Public Property

        #region Constructor
        /// <summary>
        /// Default constructor.
        /// </summary>
        public TxStiffProperty()
        {
            // Initilize registers every attribute. Without it, all property getters would return
            // null.
            Initilize();
        }

        #endregion
        #region Initialize
        /// <summary>
        /// Initializes stiffener property.
        /// </summary>
        private void Initilize()
        {
            //Register Properties
            m_stiffID = RegisterNewProperty<int>("StiffenerID");
            // The ID and name are registered with no label or input type. They are not set up as
            // user entries the way the later fields are.
            m_stiffenerName = RegisterNewProperty<string>("StiffenerName");
            // The display name is registered with a false flag, unlike most fields in this class.
            m_stiffDispName = RegisterNewProperty<string>("StiffDispName", null, Resources.Resources.NA_Text.Trim(), false);
            // The profile and the group reference both use the "Profile" label and are entered as
            // text.
            m_stiffProfile = RegisterNewProperty<int>("StiffProfile", null, "Profile", true, "", EnumInputType.TEXT);
            m_refStiffGroupId = RegisterNewProperty<int>("RefStiffGroupId", null, "Profile", true, "", EnumInputType.TEXT);
            // Material name and material ID are both kept. Only the name is registered with a true
            // flag and the Material label; the ID uses false.
            m_materialName = RegisterNewProperty<string>("MaterialName", null, Resources.Resources.Material_Text.Trim(), true, "", EnumInputType.TEXT);
            m_materialID = RegisterNewProperty<int>("MaterialID", null, "Material", false, null, EnumInputType.TEXT);
            // The bracket and end-connection IDs are non-nullable integers, so an entity with
            // nothing selected holds 0.
            m_startBracketID = RegisterNewProperty<int>("StartBracketID", null, Resources.Resources.NA_Text.Trim(), true, "", EnumInputType.TEXT);
            m_endBracketID = RegisterNewProperty<int>("EndBracketID", null, Resources.Resources.NA_Text.Trim(), true, "", EnumInputType.TEXT);
            m_startEndConnectionID = RegisterNewProperty<int>("StartEndConnectionID", null, Resources.Resources.NA_Text.Trim(), true, "", EnumInputType.TEXT);
            m_endEndConnectionID = RegisterNewProperty<int>("EndEndConnectionID", null, Resources.Resources.NA_Text.Trim(), true, "", EnumInputType.TEXT);
            // Bending capacity is non-nullable, while shear capacity below is nullable. A shear
            // capacity that has not been computed stays null, but bending capacity reads as 0.
            m_stiffBendingCapacity = RegisterNewProperty<double>("BendingCapacity", null, Resources.Resources.NA_Text.Trim(), true, "", EnumInputType.TEXT);
            m_stiffShearCapacity = RegisterNewNullProperty<double>("ShearCapacity", null, Resources.Resources.NA_Text.Trim(), true, "", EnumInputType.TEXT);
            // Spacing is in millimetres, while the total span below is in metres. For example, 800
            // mm spacing on a 4 m span gives a 0.8 / 4 = 0.2 ratio only after converting one of
            // them by 1000.
            m_stiffSpacing = RegisterNewNullProperty<double>("StiffenerSpacing", null, Resources.Resources.NA_Text.Trim(), true, "mm", EnumInputType.TEXT);
            // The total span is the only field here entered as DOUBLE rather than TEXT.
            m_stiffTotalSpan = RegisterNewNullProperty<double>("TotalSpan", null, Resources.Resources.NA_Text.Trim(), true, "m", EnumInputType.DOUBLE);
            // The end coordinates default to 0.0, as in TxStiffener, so an unset stiffener sits at
            // the origin.
            m_startX = RegisterNewNullProperty<double>("StartX", defaultvalue: 0.0);
            m_startY = RegisterNewNullProperty<double>("StartY", defaultvalue: 0.0);
            m_startZ = RegisterNewNullProperty<double>("StartZ", defaultvalue: 0.0);
            m_endX = RegisterNewNullProperty<double>("EndX", defaultvalue: 0.0);
            m_endY = RegisterNewNullProperty<double>("EndY", defaultvalue: 0.0);
            m_endZ = RegisterNewNullProperty<double>("EndZ", defaultvalue: 0.0);
            // The continuity and horizontal flags are non-nullable booleans, so they start false
            // until they are set.
            m_isContinousStiffener = RegisterNewProperty<bool>("IsContinousStiffener", null, Resources.Resources.NA_Text.Trim(), true, "", EnumInputType.TEXT);
            m_isHorizontal = RegisterNewProperty<bool>("IsHorizontal", null, Resources.Resources.NA_Text.Trim(), true, "", EnumInputType.TEXT);
        }
        #endregion
    }
}
