/*
 * Describes a wire as an array of integer CAD segment IDs plus two registered attributes,
 * IsRegionClosed and GeometryDirection. These are given false and DirectionType.ClockWise as their
 * last arguments. The ID array stays null until assigned, and nothing here checks its entries.
 */
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using System;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// Class to represent models wire 
    /// </summary>
    [Serializable]
    public class WireModel : BaseItem
	{
        #region Variable declaration

        /// <summary>
        /// The array reference is stored and returned as is, so a caller's later changes to its
        /// elements show through this model.
        /// </summary>
        private int[] m_cadSegmentIdList;

        private DataAttribute<bool> m_isRegionClosed;

        private DataAttribute<DirectionType> m_geoDirection;
        #endregion

        #region Constructor

        public WireModel()
            { Initilize();}
        
        #endregion

        #region Properties
        public int[] CADSegmentIdList
        {
            get { return m_cadSegmentIdList; }
            set { m_cadSegmentIdList = value; }
        }
        public DataAttribute<bool> IsRegionClosed
        {
            get { return m_isRegionClosed; }
            set { m_isRegionClosed = value; }
        }
        public DataAttribute<DirectionType> GeometryDirection
        {
            get { return m_geoDirection; }
            set { m_geoDirection = value; }
        }
        #endregion

        #region Initilize       
        private void Initilize()
        {
            // These use RegisterNewProperty rather than RegisterNewNullProperty, with the same
            // argument shape as the CadSegmentModel registrations.
            m_isRegionClosed = base.RegisterNewProperty<bool>("IsRegionClosed", null, true, null, EnumInputType.Input, false);
            m_geoDirection = base.RegisterNewProperty<DirectionType>("GeometryDirection", null, true, null, EnumInputType.Input, DirectionType.ClockWise);

            m_cadSegmentIdList = null;
        }
        #endregion
    }
}
