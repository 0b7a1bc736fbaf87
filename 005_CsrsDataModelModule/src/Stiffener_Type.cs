/*
 * Defines an Entity Framework entity mapped to Stiffener_Type in the HCSR_Master_ResourcesModel
 * model. A factory fills both required properties, and each setter reports its change to the
 * framework's change tracking.
 */
using System;
using System.Data.Objects.DataClasses;
using System.Runtime.Serialization;

namespace Csrs.DataModelModule
{
    [Serializable]
    [DataContractAttribute(IsReference = true)]
    [EdmEntityTypeAttribute(NamespaceName = "HCSR_Master_ResourcesModel", Name = "Stiffener_Type")]
    public class Stiffener_Type : EntityObject
    {
        #region Factory Method

        /// <summary>
        /// Create a new Stiffener_Type object.
        /// </summary>
        /// <param name="type_Id">Initial value of the Type_Id property.</param>
        /// <param name="type">Initial value of the Type property.</param>
        public static Stiffener_Type CreateStiffener_Type(global::System.Int64 type_Id, global::System.String type)
        {
            // Assigning through the properties rather than the fields runs their validation, so a
            // null type makes creation fail.
            Stiffener_Type stiffener_Type = new Stiffener_Type();
            stiffener_Type.Type_Id = type_Id;
            stiffener_Type.Type = type;
            return stiffener_Type;
        }

        #endregion

        #region Primitive Properties

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int64 Type_Id
        {
            get
            {
                return _Type_Id;
            }
            set
            {
                // Unlike Type, this setter reports a change even when the new value equals the old
                // one.
                ReportPropertyChanging("Type_Id");
                _Type_Id = StructuralObject.SetValidValue(value, "Type_Id");
                ReportPropertyChanged("Type_Id");
            }
        }
        private global::System.Int64 _Type_Id;

        [DataMemberAttribute()]
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        public global::System.String Type
        {
            get
            {
                return _Type;
            }
            set
            {
                // Type is the entity key. The guard skips change reporting when the same key is
                // assigned again, because the Entity Framework rejects reported changes to key
                // members of tracked entities.
                if (_Type != value)
                {
                    ReportPropertyChanging("Type");
                    _Type = StructuralObject.SetValidValue(value, false, "Type");
                    ReportPropertyChanged("Type");
                }
            }
        }
        private global::System.String _Type;

        #endregion
    }
}
