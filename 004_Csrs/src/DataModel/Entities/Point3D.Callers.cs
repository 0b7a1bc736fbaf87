using System;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// Point3D as the built entities, the rule calculator and the modules use it: its coordinates.
    /// (Point3D.cs belongs to another version of the program: its identifier and row checks rest on
    /// Container, UniqueTag, Root.Pscv and CheckDataProperty, known nowhere in this program, and it
    /// is not built.)
    /// </summary>
    [Serializable]
    public class Point3D : BaseItem
    {
        private NDataAttribute<double> m_x;
        private NDataAttribute<double> m_y;
        private NDataAttribute<double> m_z;
        private NDataAttribute<double> m_x_ae;

        /// <summary>
        /// X, Y and Z are not user input, X_AE is; all four are nullable and in metres.
        /// </summary>
        public Point3D()
        {
            m_x = RegisterNewNullProperty<double>("X", ValidateData, "X", true, "m", EnumInputType.None);
            m_y = RegisterNewNullProperty<double>("Y", ValidateData, "Y", true, "m", EnumInputType.None);
            m_z = RegisterNewNullProperty<double>("Z", ValidateData, "Z", true, "m", EnumInputType.None);
            m_x_ae = RegisterNewNullProperty<double>("X_AE", ValidateData, "X_AE", true, "m", EnumInputType.UserInput);
        }

        public NDataAttribute<double> X
        {
            get { return m_x; }
            set { m_x = value; OnPropertyChanged("X"); }
        }

        public NDataAttribute<double> X_AE
        {
            get { return m_x_ae; }
            set { m_x_ae = value; OnPropertyChanged("X_AE"); }
        }

        public NDataAttribute<double> Y
        {
            get { return m_y; }
            set { m_y = value; OnPropertyChanged("Y"); }
        }

        public NDataAttribute<double> Z
        {
            get { return m_z; }
            set { m_z = value; OnPropertyChanged("Z"); }
        }

        /// <summary>
        /// The fourth coordinate IntermediateAcceleration.Clone copies with X, Y and Z.
        /// </summary>
        public DataAttribute<double> W { get; set; } = new DataAttribute<double>();
    }
}
