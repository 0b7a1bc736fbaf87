/*
 * Defines the Stiffener_Units entity: an Int64 key Id and five required string columns. The
 * factory sets all six through the properties, so a null string fails at creation through
 * non-nullable validation. Each setter wraps its assignment in ReportPropertyChanging and
 * ReportPropertyChanged, which lets the framework's tracker record the old and new value.
 */
using System;
using System.Data.Objects.DataClasses;
using System.Runtime.Serialization;

namespace Csrs.DataModelModule
{
    /// <summary>
    /// IsReference=true makes the data contract serializer keep object identity, writing an
    /// instance reached twice only once; Serializable also allows binary serialization.
    /// </summary>
    [Serializable]
    [DataContractAttribute(IsReference = true)]
    [EdmEntityTypeAttribute(NamespaceName = "HCSR_Master_ResourcesModel", Name = "Stiffener_Units")]
    public class Stiffener_Units : EntityObject
    {
        #region Factory Method

        /// <summary>
        /// Create a new Stiffener_Units object.
        /// </summary>
        /// <param name="id">Initial value of the Id property.</param>
        /// <param name="dimension">Initial value of the Dimension property.</param>
        /// <param name="area">Initial value of the Area property.</param>
        /// <param name="moment_of_inertia">Initial value of the Moment_of_inertia property.</param>
        /// <param name="section_Modulus">Initial value of the Section_Modulus property.</param>
        /// <param name="angle">Initial value of the Angle property.</param>
        public static Stiffener_Units CreateStiffener_Units(global::System.Int64 id, global::System.String dimension, global::System.String area, global::System.String moment_of_inertia, global::System.String section_Modulus, global::System.String angle)
        {
            // Properties are set in declaration order. If a string is null, the exception comes
            // from that setter and the partly filled object is never returned.
            Stiffener_Units stiffener_Units = new Stiffener_Units();
            stiffener_Units.Id = id;
            stiffener_Units.Dimension = dimension;
            stiffener_Units.Area = area;
            stiffener_Units.Moment_of_inertia = moment_of_inertia;
            stiffener_Units.Section_Modulus = section_Modulus;
            stiffener_Units.Angle = angle;
            return stiffener_Units;
        }

        #endregion

        #region Primitive Properties

        [DataMemberAttribute()]
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        public global::System.Int64 Id
        {
            get
            {
                return _Id;
            }
            set
            {
                // Id is the key. The guard keeps an unchanged id from going through change
                // reporting, which the Entity Framework refuses for key members of attached
                // entities; a different id still does.
                if (_Id != value)
                {
                    ReportPropertyChanging("Id");
                    _Id = StructuralObject.SetValidValue(value, "Id");
                    ReportPropertyChanged("Id");
                }
            }
        }
        private global::System.Int64 _Id;

        [DataMemberAttribute()]
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        public global::System.String Dimension
        {
            get
            {
                return _Dimension;
            }
            set
            {
                // Changing is reported before the field is overwritten and Changed after, so the
                // tracker can capture the original value first. Without either call the edit would
                // not be seen when changes are saved.
                ReportPropertyChanging("Dimension");
                // Passing false as the nullable flag makes null throw instead of being stored,
                // which matches IsNullable=false on the attribute.
                _Dimension = StructuralObject.SetValidValue(value, false, "Dimension");
                ReportPropertyChanged("Dimension");
            }
        }
        private global::System.String _Dimension;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String Area
        {
            get
            {
                return _Area;
            }
            set
            {
                ReportPropertyChanging("Area");
                // Non-key setters report on every assignment, even of an equal value, unlike the
                // guarded Id setter.
                _Area = StructuralObject.SetValidValue(value, false, "Area");
                ReportPropertyChanged("Area");
            }
        }
        private global::System.String _Area;

        [DataMemberAttribute()]
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        public global::System.String Moment_of_inertia
        {
            get
            {
                return _Moment_of_inertia;
            }
            set
            {
                ReportPropertyChanging("Moment_of_inertia");
                _Moment_of_inertia = StructuralObject.SetValidValue(value, false, "Moment_of_inertia");
                ReportPropertyChanged("Moment_of_inertia");
            }
        }
        private global::System.String _Moment_of_inertia;

        [DataMemberAttribute()]
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        public global::System.String Section_Modulus
        {
            get
            {
                return _Section_Modulus;
            }
            set
            {
                ReportPropertyChanging("Section_Modulus");
                _Section_Modulus = StructuralObject.SetValidValue(value, false, "Section_Modulus");
                ReportPropertyChanged("Section_Modulus");
            }
        }
        private global::System.String _Section_Modulus;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String Angle
        {
            get
            {
                return _Angle;
            }
            set
            {
                ReportPropertyChanging("Angle");
                // Null is rejected here as for the other four string columns, so an instance
                // always carries all five texts.
                _Angle = StructuralObject.SetValidValue(value, false, "Angle");
                ReportPropertyChanged("Angle");
            }
        }
        private global::System.String _Angle;

        #endregion
    }
}
