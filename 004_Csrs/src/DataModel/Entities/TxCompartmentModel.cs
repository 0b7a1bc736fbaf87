/*
 * Groups three integer ID attributes, registered with BaseItem in Initilize, with a
 * BooleanExpression that identifies the structure by its boundary and excluded wires. The
 * constructor runs Initilize, so the IDs exist as attribute objects from the start.
 * StructureIdentification stays null until a caller assigns one.
 */
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using System;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// Class to represent TxCompartmentModel 
    /// </summary>
    [Serializable]
    public class TxCompartmentModel : BaseItem
	{
        #region Variable Declaration
        private NDataAttribute<int> m_spacingID;

        private NDataAttribute<int> m_hopperTankID;

        private NDataAttribute<int> m_adjCargoTankID;

        /// <summary>
        /// This is null after construction; code reading StructureIdentification must check for
        /// null before reaching BoundaryWireModel or ExclusionWireList.
        /// </summary>
        private BooleanExpression m_structureIdentification;
        #endregion Variable Declaration

        #region Constructor
        public TxCompartmentModel()
            { Initilize();}

        #endregion Constructor

        #region Properties
        public NDataAttribute<int> SpacingID
        {
            get { return m_spacingID; }
            set { m_spacingID = value; }
        }

        public NDataAttribute<int> HopperTankID
        {
            get { return m_hopperTankID; }
            set { m_hopperTankID = value; }
        }
        public NDataAttribute<int> AdjCargoTankID
        {
            get { return m_adjCargoTankID; }
            set { m_adjCargoTankID = value; }
        }

        public BooleanExpression StructureIdentification
        {
            get { return m_structureIdentification; }
            set { m_structureIdentification = value; }
        }
        #endregion Properties

        #region Initilize       
        private void Initilize()
        {
           
            // This overload differs from the one in CadSegmentModel: it passes empty strings and
            // no trailing value argument. The registered names match the property names.
            m_spacingID = base.RegisterNewNullProperty<int>("SpacingID", null, "", true, "", EnumInputType.Input);
            m_hopperTankID = base.RegisterNewNullProperty<int>("HopperTankID", null, "", true, "", EnumInputType.Input);
            m_adjCargoTankID = base.RegisterNewNullProperty<int>("AdjCargoTankID", null, "", true, "", EnumInputType.Input);
            m_structureIdentification = null;
        }
        #endregion
    }
}
