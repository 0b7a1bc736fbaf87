/*
 * Describes one CAD segment by its start and end coordinates, radius, edge type, referenced
 * geometry ID and creation mode, plus optional point and arc-centre arrays. The constructor calls
 * Initilize, which creates nine NDataAttribute fields through RegisterNewNullProperty. Each gets 0
 * or 0.0 as its last argument, and both arrays are left null. The ID attribute is read-only from
 * outside and its value changes through UpdateCadSegmentId, while the setters of the other
 * attributes swap the whole attribute object.
 */
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using System;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// Class to represent models of CAD segment
    /// </summary>
    [Serializable]
    public class CadSegmentModel : BaseItem
	{
        #region Variable Declaration       
        private NDataAttribute<int> m_cadSegmentID;

        private NDataAttribute<double> m_startX;

        private NDataAttribute<double> m_startY;

        private NDataAttribute<double> m_startZ;

        private NDataAttribute<double> m_endX;

        private NDataAttribute<double> m_endY;

        private NDataAttribute<double> m_endZ;

        private NDataAttribute<double> m_radius;

        /// <summary>
        /// Type and SegmentCreationType are plain enum fields, not registered attributes, so they
        /// start at their enum's zero value until set.
        /// </summary>
        private EdgeTypeEnum m_type;

        private NDataAttribute<int> m_refGeometryID;

        private SegmentCreationMode m_segmentCreationType;

        /// <summary>
        /// Both arrays stay null until a caller assigns them; nothing here fixes their length or
        /// layout.
        /// </summary>
        private double[] m_curveSegmentPoints;
        private double[] m_centreOfArc;

        #endregion Variable Declaration

        #region Constructor

        public CadSegmentModel()
            { Initilize();}

        #endregion Constructor

        #region Properties
        /// <summary>
        /// There is no setter, so this attribute object cannot be replaced from outside; change its
        /// value with UpdateCadSegmentId instead.
        /// </summary>
        public NDataAttribute<int> CadSegmentID
        {
            get { return m_cadSegmentID; }
           
        }
        /// <summary>
        /// Like the other coordinate setters, this replaces the attribute object, not its value.
        /// For example, after UpdateCadSegmentId(7), a reference taken earlier from CadSegmentID
        /// reads 7. A reference taken from StartX before StartX is set still points at the old
        /// object.
        /// </summary>
        public NDataAttribute<double> StartX
        {
            get { return m_startX; }
            set { m_startX = value; }
        }

        public NDataAttribute<double> StartY
        {
            get { return m_startY; }
            set { m_startY = value; }
        }
        public NDataAttribute<double> StartZ
        {
            get { return m_startZ; }
            set { m_startZ = value; }
        }

        public NDataAttribute<double> EndX
        {
            get { return m_endX; }
            set { m_endX = value; }
        }
        public NDataAttribute<double> EndY
        {
            get { return m_endY; }
            set { m_endY = value; }
        }
        public NDataAttribute<double> EndZ
        {
            get { return m_endZ; }
            set { m_endZ = value; }
        }
        public EdgeTypeEnum Type
        {
            get { return m_type; }
            set { m_type = value; }
        }
       
        public NDataAttribute<double> Radius
        {
            get { return m_radius; }
            set { m_radius = value; }
        }
        public NDataAttribute<int> RefGeometryId
        {
            get { return m_refGeometryID; }
            set { m_refGeometryID = value; }
        }
        
        public SegmentCreationMode SegmentCreationType
        {
            get { return m_segmentCreationType; }
            set { m_segmentCreationType = value; }
        }
        /// <summary>
        /// The getter returns the stored array reference itself, so a caller's changes to its
        /// elements show through this model.
        /// </summary>
        public double[] CurveSegmentPoints
        {
            get { return m_curveSegmentPoints; }
            set { m_curveSegmentPoints = value; }
        }
        public double[] CentreofArc
        {
            get { return m_centreOfArc; }
            set { m_centreOfArc = value; }
        }


        #endregion Properties

        #region Initilize       
        private void Initilize()
        {
            // All nine registrations use the same overload, and each registered name matches its
            // public property name, including the spelling RefGeometryId.
            m_cadSegmentID = base.RegisterNewNullProperty<int>("CadSegmentID", null, true, null, EnumInputType.Input, 0);
            m_radius = base.RegisterNewNullProperty<double>("Radius", null, true, null, EnumInputType.Input, 0.0);
            m_startX = base.RegisterNewNullProperty<double>("StartX", null, true, null, EnumInputType.Input, 0.0);
            m_startY = base.RegisterNewNullProperty<double>("StartY", null, true, null, EnumInputType.Input, 0.0);
            m_startZ = base.RegisterNewNullProperty<double>("StartZ", null, true, null, EnumInputType.Input, 0.0);
            m_endX = base.RegisterNewNullProperty<double>("EndX", null, true, null, EnumInputType.Input, 0.0);
            m_endY = base.RegisterNewNullProperty<double>("EndY", null, true, null, EnumInputType.Input, 0.0);
            m_endZ = base.RegisterNewNullProperty<double>("EndZ", null, true, null, EnumInputType.Input, 0.0);
            m_refGeometryID = base.RegisterNewNullProperty<int>("RefGeometryId", null, true, null, EnumInputType.Input, 0);

            m_curveSegmentPoints = null;
            m_centreOfArc = null;
        }
        #endregion

        #region Update Functions
        /// <summary>
        /// The value is set on the existing attribute, so the attribute
        /// object itself is kept.
        /// </summary>
        public void UpdateCadSegmentId(int cadSegmentId)
        { m_cadSegmentID.Value = cadSegmentId; }
        #endregion Update Functions

    }
}
