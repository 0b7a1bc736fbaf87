/*
 * Defines the Stiffeners_Stub entity: an Int64 StiffenerId key, two required strings, three
 * optional strings, an optional Int64 Unit and sixteen optional double columns. The factory sets
 * only the key and the two required strings, so the rest start as null. Every setter brackets a
 * validated assignment with change notifications to the framework's tracker. Only the key setter
 * skips equal values.
 */
using System;
using System.Data.Objects.DataClasses;
using System.Runtime.Serialization;

namespace Csrs.DataModelModule
{
    /// <summary>
    /// EdmEntityTypeAttribute ties the class to Stiffeners_Stub in HCSR_Master_ResourcesModel. The
    /// names must match the model for rows to be materialized into this class.
    /// </summary>
    [Serializable]
    [DataContractAttribute(IsReference=true)]
    [EdmEntityTypeAttribute(NamespaceName="HCSR_Master_ResourcesModel", Name="Stiffeners_Stub")]
    public class Stiffeners_Stub : EntityObject
    {
        #region Factory Method
        /// <summary>
        /// Create a new Stiffeners_Stub object.
        /// </summary>
        /// <param name="description">Initial value of the Description property.</param>
        /// <param name="country">Initial value of the Country property.</param>
        /// <param name="stiffenerId">Initial value of the StiffenerId property.</param>
        public static Stiffeners_Stub CreateStiffeners_Stub(global::System.String description, global::System.String country, global::System.Int64 stiffenerId)
        {
            // Only the three non-nullable members are set. The other twenty properties keep their
            // default null until assigned, which the model permits because they are declared
            // nullable.
            Stiffeners_Stub stiffeners_Stub = new Stiffeners_Stub();
            // Description and Country pass through non-nullable validation, so null arguments
            // throw here and no object is returned.
            stiffeners_Stub.Description = description;
            stiffeners_Stub.Country = country;
            // StiffenerId is set last and starts at 0. A stiffenerId of 0 therefore hits the
            // setter's equality guard and skips change reporting, while any other value, for
            // example 42, is reported.
            stiffeners_Stub.StiffenerId = stiffenerId;
            return stiffeners_Stub;
        }
        #endregion
        #region Primitive Properties
        
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String Description
        {
            get
            {
                return _Description;
            }
            set
            {
                ReportPropertyChanging("Description");
                // A null Description throws from SetValidValue after ReportPropertyChanging has
                // already run, so no Changed notification follows for that attempt and the field
                // keeps its old value.
                _Description = StructuralObject.SetValidValue(value, false, "Description");
                ReportPropertyChanged("Description");
            }
        }
        private global::System.String _Description;
        
        
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String Country
        {
            get
            {
                return _Country;
            }
            set
            {
                ReportPropertyChanging("Country");
                // A null Country fails the same way as Description; both are required by the
                // factory and by this setter.
                _Country = StructuralObject.SetValidValue(value, false, "Country");
                ReportPropertyChanged("Country");
            }
        }
        private global::System.String _Country;
        
        
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String Type
        {
            get
            {
                return _Type;
            }
            set
            {
                ReportPropertyChanging("Type");
                // Passing true lets null through, so clearing Type is allowed, as IsNullable=true
                // on the attribute declares.
                _Type = StructuralObject.SetValidValue(value, true, "Type");
                ReportPropertyChanged("Type");
            }
        }
        private global::System.String _Type;
        
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String Country_ID
        {
            get
            {
                return _Country_ID;
            }
            set
            {
                ReportPropertyChanging("Country_ID");
                // Country_ID is optional text set on its own; nothing here keeps it consistent
                // with Country.
                _Country_ID = StructuralObject.SetValidValue(value, true, "Country_ID");
                ReportPropertyChanged("Country_ID");
            }
        }
        private global::System.String _Country_ID;
        
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.Nullable<Double> DW
        {
            get
            {
                return _DW;
            }
            set
            {
                ReportPropertyChanging("DW");
                // The Nullable<double> overload of SetValidValue takes no nullable flag: null is
                // stored as is and means the column holds no value.
                _DW = StructuralObject.SetValidValue(value, "DW");
                ReportPropertyChanged("DW");
            }
        }
        /// <summary>
        /// Defaults to null, so a stub built by the factory has no DW until one is assigned.
        /// </summary>
        private Nullable<global::System.Double> _DW;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.Nullable<Double> BF
        {
            get
            {
                return _BF;
            }
            set
            {
                ReportPropertyChanging("BF");
                _BF = StructuralObject.SetValidValue(value, "BF");
                ReportPropertyChanged("BF");
            }
        }
        private Nullable<global::System.Double> _BF;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.Nullable<Double> TW
        {
            get
            {
                return _TW;
            }
            set
            {
                ReportPropertyChanging("TW");
                // The double setters report even when the value is unchanged, so assigning the
                // same number still goes through change reporting on a tracked entity.
                _TW = StructuralObject.SetValidValue(value, "TW");
                ReportPropertyChanged("TW");
            }
        }
        private Nullable<global::System.Double> _TW;
        
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.Nullable<Double> TF
        {
            get
            {
                return _TF;
            }
            set
            {
                ReportPropertyChanging("TF");
                // TF is stored as given; no relation to TW or any other dimension is checked.
                _TF = StructuralObject.SetValidValue(value, "TF");
                ReportPropertyChanged("TF");
            }
        }
        private Nullable<global::System.Double> _TF;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.Nullable<Double> R1
        {
            get
            {
                return _R1;
            }
            set
            {
                ReportPropertyChanging("R1");
                // R1, R2 and R3 are independent columns. No ordering or range check is applied
                // between them, so any double, including a negative one, is accepted.
                _R1 = StructuralObject.SetValidValue(value, "R1");
                ReportPropertyChanged("R1");
            }
        }
        private Nullable<global::System.Double> _R1;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.Nullable<Double> R2
        {
            get
            {
                return _R2;
            }
            set
            {
                ReportPropertyChanging("R2");
                _R2 = StructuralObject.SetValidValue(value, "R2");
                ReportPropertyChanged("R2");
            }
        }
        private Nullable<global::System.Double> _R2;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.Nullable<Double> R3
        {
            get
            {
                return _R3;
            }
            set
            {
                ReportPropertyChanging("R3");
                _R3 = StructuralObject.SetValidValue(value, "R3");
                ReportPropertyChanged("R3");
            }
        }
        private Nullable<global::System.Double> _R3;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.Nullable<Double> H
        {
            get
            {
                return _H;
            }
            set
            {
                ReportPropertyChanging("H");
                _H = StructuralObject.SetValidValue(value, "H");
                ReportPropertyChanged("H");
            }
        }
        private Nullable<global::System.Double> _H;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.Nullable<Double> C
        {
            get
            {
                return _C;
            }
            set
            {
                ReportPropertyChanging("C");
                _C = StructuralObject.SetValidValue(value, "C");
                ReportPropertyChanged("C");
            }
        }
        private Nullable<global::System.Double> _C;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.Nullable<Double> S
        {
            get
            {
                return _S;
            }
            set
            {
                ReportPropertyChanging("S");
                // The name string passed to the report calls ties each notification to its model
                // member, so it must match the property name exactly.
                _S = StructuralObject.SetValidValue(value, "S");
                ReportPropertyChanged("S");
            }
        }
        private Nullable<global::System.Double> _S;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.Nullable<Double> Alpha
        {
            get
            {
                return _Alpha;
            }
            set
            {
                ReportPropertyChanging("Alpha");
                // Alpha and Beta are plain optional doubles, and no range limit is applied to
                // either.
                _Alpha = StructuralObject.SetValidValue(value, "Alpha");
                ReportPropertyChanged("Alpha");
            }
        }
        private Nullable<global::System.Double> _Alpha;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.Nullable<Double> Beta
        {
            get
            {
                return _Beta;
            }
            set
            {
                ReportPropertyChanging("Beta");
                _Beta = StructuralObject.SetValidValue(value, "Beta");
                ReportPropertyChanged("Beta");
            }
        }
        private Nullable<global::System.Double> _Beta;
        /// <summary>
        /// Id for units in Stiffener_Units
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.Nullable<Int64> Unit
        {
            get
            {
                return _Unit;
            }
            set
            {
                ReportPropertyChanging("Unit");
                // Unit is a plain nullable Int64 with no navigation property, so setting it checks
                // no Stiffener_Units row; null means no unit is linked.
                _Unit = StructuralObject.SetValidValue(value, "Unit");
                ReportPropertyChanged("Unit");
            }
        }
        private Nullable<global::System.Int64> _Unit;
        
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String StiffenerProfileType
        {
            get
            {
                return _StiffenerProfileType;
            }
            set
            {
                ReportPropertyChanging("StiffenerProfileType");
                // StiffenerProfileType is stored separately from Type. Both are optional text, and
                // neither setter reads the other.
                _StiffenerProfileType = StructuralObject.SetValidValue(value, true, "StiffenerProfileType");
                ReportPropertyChanged("StiffenerProfileType");
            }
        }
        private global::System.String _StiffenerProfileType;
        
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.Nullable<Double> tlb
        {
            get
            {
                return _tlb;
            }
            set
            {
                ReportPropertyChanging("tlb");
                // The property and its model member are named in lower case, and the string passed
                // to the report calls keeps that exact case.
                _tlb = StructuralObject.SetValidValue(value, "tlb");
                ReportPropertyChanged("tlb");
            }
        }
        private Nullable<global::System.Double> _tlb;
        
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.Nullable<Double> B1f
        {
            get
            {
                return _B1f;
            }
            set
            {
                ReportPropertyChanging("B1f");
                _B1f = StructuralObject.SetValidValue(value, "B1f");
                ReportPropertyChanged("B1f");
            }
        }
        private Nullable<global::System.Double> _B1f;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.Nullable<Double> TUW
        {
            get
            {
                return _TUW;
            }
            set
            {
                ReportPropertyChanging("TUW");
                // TUW and TLW are set independently, so either may be null while the other has a
                // value.
                _TUW = StructuralObject.SetValidValue(value, "TUW");
                ReportPropertyChanged("TUW");
            }
        }
        private Nullable<global::System.Double> _TUW;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.Nullable<Double> TLW
        {
            get
            {
                return _TLW;
            }
            set
            {
                ReportPropertyChanging("TLW");
                _TLW = StructuralObject.SetValidValue(value, "TLW");
                ReportPropertyChanged("TLW");
            }
        }
        private Nullable<global::System.Double> _TLW;
        
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int64 StiffenerId
        {
            get
            {
                return _StiffenerId;
            }
            set
            {
                // On a tracked entity, reporting a change to a key member makes the Entity
                // Framework throw, so reassigning the current id must not reach
                // ReportPropertyChanging. A new id still does.
                if (_StiffenerId != value)
                {
                    ReportPropertyChanging("StiffenerId");
                    // The Int64 overload of SetValidValue returns the value without a range check,
                    // so 0 or a negative id is accepted.
                    _StiffenerId = StructuralObject.SetValidValue(value, "StiffenerId");
                    ReportPropertyChanged("StiffenerId");
                }
            }
        }
        private global::System.Int64 _StiffenerId;
    
        #endregion

    
    }        

}
