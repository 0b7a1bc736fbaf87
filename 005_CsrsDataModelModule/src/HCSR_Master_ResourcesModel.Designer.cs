using System;
using System.ComponentModel;
using System.Data.EntityClient;
using System.Data.Objects;
using System.Data.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;
namespace Csrs.DataModelModule
{
    #region Entities
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    [EdmEntityTypeAttribute(NamespaceName="HCSR_Master_ResourcesModel", Name="CutOut_Stub")]
    public class CutOut_Stub : EntityObject
    {		
		#region Constructors
        /// <summary>
        /// Initializes a new CutOut_Stub object.
        /// </summary>
        public CutOut_Stub() { }
		#endregion
		#region Factory Methods
		/// <summary>
        /// Create a new CutOut_Stub object.
        /// </summary>
        /// <param name="cutOutId">Initial value of the CutOutId property.</param>
        /// <param name="h1">Initial value of the H1 property.</param>
        /// <param name="h2">Initial value of the H2 property.</param>
        /// <param name="h3">Initial value of the H3 property.</param>
        /// <param name="cutOutType">Initial value of the CutOutType property.</param>
        public static CutOut_Stub CreateCutOut_Stub(global::System.Int64 cutOutId, global::System.Double h1, global::System.Double h2, global::System.Double h3, global::System.String cutOutType)
        {
			CutOut_Stub cutOut_Stub = new CutOut_Stub();
			cutOut_Stub.CutOutId = cutOutId;
			cutOut_Stub.H1 = h1;
			cutOut_Stub.H2 = h2;
			cutOut_Stub.H3 = h3;
			cutOut_Stub.CutOutType = cutOutType;
			return cutOut_Stub;
        }
        #endregion
        #region Properties
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int64 CutOutId
        {
			get
			{
				return _CutOutId;
			}
            set
            {
                if (_CutOutId != value)
                {
                    ReportPropertyChanging("CutOutId");
                    _CutOutId = StructuralObject.SetValidValue(value, "CutOutId");
                    ReportPropertyChanged("CutOutId");
                }
            }
        }
        private global::System.Int64 _CutOutId;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Double H1
        {
			get
			{
				return _H1;
			}
            set
            {
                ReportPropertyChanging("H1");
                _H1 = StructuralObject.SetValidValue(value, "H1");
                ReportPropertyChanged("H1");
            }
        }
        private global::System.Double _H1;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Double H2
        {
			get
			{
				return _H2;
			}
            set
            {
                ReportPropertyChanging("H2");
                _H2 = StructuralObject.SetValidValue(value, "H2");
                ReportPropertyChanged("H2");
            }
        }
        private global::System.Double _H2;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Double H3
        {
			get
			{
				return _H3;
			}
            set
            {
                ReportPropertyChanging("H3");
                _H3 = StructuralObject.SetValidValue(value, "H3");
                ReportPropertyChanged("H3");
            }
        }
        private global::System.Double _H3;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Double> H4
        {
			get
			{
				return _H4;
			}
            set
            {
                ReportPropertyChanging("H4");
                _H4 = StructuralObject.SetValidValue(value, "H4");
                ReportPropertyChanged("H4");
            }
        }
        private Nullable<global::System.Double> _H4;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Double> H5
        {
			get
			{
				return _H5;
			}
            set
            {
                ReportPropertyChanging("H5");
                _H5 = StructuralObject.SetValidValue(value, "H5");
                ReportPropertyChanged("H5");
            }
        }
        private Nullable<global::System.Double> _H5;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Double> Width
        {
			get
			{
				return _Width;
			}
            set
            {
                ReportPropertyChanging("Width");
                _Width = StructuralObject.SetValidValue(value, "Width");
                ReportPropertyChanged("Width");
            }
        }
        private Nullable<global::System.Double> _Width;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String ResourceType
        {
			get
			{
				return _ResourceType;
			}
            set
            {
                ReportPropertyChanging("ResourceType");
                _ResourceType = StructuralObject.SetValidValue(value, true, "ResourceType");
                ReportPropertyChanged("ResourceType");
            }
        }
        private global::System.String _ResourceType;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String CutOutType
        {
			get
			{
				return _CutOutType;
			}
            set
            {
                ReportPropertyChanging("CutOutType");
                _CutOutType = StructuralObject.SetValidValue(value, false, "CutOutType");
                ReportPropertyChanged("CutOutType");
            }
        }
        private global::System.String _CutOutType;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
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
                _Description = StructuralObject.SetValidValue(value, true, "Description");
                ReportPropertyChanged("Description");
            }
        }
        private global::System.String _Description;
        #endregion
    }
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    [EdmEntityTypeAttribute(NamespaceName="HCSR_Master_ResourcesModel", Name="Material")]
    public class Material : EntityObject
    {		
		#region Constructors
        /// <summary>
        /// Initializes a new Material object.
        /// </summary>
        public Material() { }
		#endregion
		#region Factory Methods
		/// <summary>
        /// Create a new Material object.
        /// </summary>
        /// <param name="material_Name">Initial value of the Material_Name property.</param>
        /// <param name="yield_Strength">Initial value of the Yield_Strength property.</param>
        /// <param name="tensile_Strength">Initial value of the Tensile_Strength property.</param>
        /// <param name="material_Factor_K">Initial value of the Material_Factor_K property.</param>
        /// <param name="youngs_Modulus">Initial value of the Youngs_Modulus property.</param>
        /// <param name="density">Initial value of the Density property.</param>
        /// <param name="poison_Ratio">Initial value of the Poison_Ratio property.</param>
        /// <param name="materialId">Initial value of the MaterialId property.</param>
        public static Material CreateMaterial(global::System.String material_Name, global::System.Double yield_Strength, global::System.Double tensile_Strength, global::System.Double material_Factor_K, global::System.Double youngs_Modulus, global::System.Double density, global::System.Double poison_Ratio, global::System.Int64 materialId)
        {
			Material material = new Material();
			material.Material_Name = material_Name;
			material.Yield_Strength = yield_Strength;
			material.Tensile_Strength = tensile_Strength;
			material.Material_Factor_K = material_Factor_K;
			material.Youngs_Modulus = youngs_Modulus;
			material.Density = density;
			material.Poison_Ratio = poison_Ratio;
			material.MaterialId = materialId;
			return material;
        }
        #endregion
        #region Properties
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String Material_Name
        {
			get
			{
				return _Material_Name;
			}
            set
            {
                ReportPropertyChanging("Material_Name");
                _Material_Name = StructuralObject.SetValidValue(value, false, "Material_Name");
                ReportPropertyChanged("Material_Name");
            }
        }
        private global::System.String _Material_Name;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Double Yield_Strength
        {
			get
			{
				return _Yield_Strength;
			}
            set
            {
                ReportPropertyChanging("Yield_Strength");
                _Yield_Strength = StructuralObject.SetValidValue(value, "Yield_Strength");
                ReportPropertyChanged("Yield_Strength");
            }
        }
        private global::System.Double _Yield_Strength;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Double Tensile_Strength
        {
			get
			{
				return _Tensile_Strength;
			}
            set
            {
                ReportPropertyChanging("Tensile_Strength");
                _Tensile_Strength = StructuralObject.SetValidValue(value, "Tensile_Strength");
                ReportPropertyChanged("Tensile_Strength");
            }
        }
        private global::System.Double _Tensile_Strength;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Double Material_Factor_K
        {
			get
			{
				return _Material_Factor_K;
			}
            set
            {
                ReportPropertyChanging("Material_Factor_K");
                _Material_Factor_K = StructuralObject.SetValidValue(value, "Material_Factor_K");
                ReportPropertyChanged("Material_Factor_K");
            }
        }
        private global::System.Double _Material_Factor_K;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Double Youngs_Modulus
        {
			get
			{
				return _Youngs_Modulus;
			}
            set
            {
                ReportPropertyChanging("Youngs_Modulus");
                _Youngs_Modulus = StructuralObject.SetValidValue(value, "Youngs_Modulus");
                ReportPropertyChanged("Youngs_Modulus");
            }
        }
        private global::System.Double _Youngs_Modulus;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Double Density
        {
			get
			{
				return _Density;
			}
            set
            {
                ReportPropertyChanging("Density");
                _Density = StructuralObject.SetValidValue(value, "Density");
                ReportPropertyChanged("Density");
            }
        }
        private global::System.Double _Density;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Double Poison_Ratio
        {
			get
			{
				return _Poison_Ratio;
			}
            set
            {
                ReportPropertyChanging("Poison_Ratio");
                _Poison_Ratio = StructuralObject.SetValidValue(value, "Poison_Ratio");
                ReportPropertyChanged("Poison_Ratio");
            }
        }
        private global::System.Double _Poison_Ratio;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int64> Unit
        {
			get
			{
				return _Unit;
			}
            set
            {
                ReportPropertyChanging("Unit");
                _Unit = StructuralObject.SetValidValue(value, "Unit");
                ReportPropertyChanged("Unit");
            }
        }
        private Nullable<global::System.Int64> _Unit;
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int64 MaterialId
        {
			get
			{
				return _MaterialId;
			}
            set
            {
                if (_MaterialId != value)
                {
                    ReportPropertyChanging("MaterialId");
                    _MaterialId = StructuralObject.SetValidValue(value, "MaterialId");
                    ReportPropertyChanged("MaterialId");
                }
            }
        }
        private global::System.Int64 _MaterialId;
        #endregion
    }
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    [EdmEntityTypeAttribute(NamespaceName="HCSR_Master_ResourcesModel", Name="Material_Units")]
    public class Material_Units : EntityObject
    {		
		#region Constructors
        /// <summary>
        /// Initializes a new Material_Units object.
        /// </summary>
        public Material_Units() { }
		#endregion
		#region Factory Methods
		/// <summary>
        /// Create a new Material_Units object.
        /// </summary>
        /// <param name="unit_Id">Initial value of the Unit_Id property.</param>
        /// <param name="yield_Strength">Initial value of the Yield_Strength property.</param>
        /// <param name="tensile_Strength">Initial value of the Tensile_Strength property.</param>
        /// <param name="youngs_Modulus">Initial value of the Youngs_Modulus property.</param>
        public static Material_Units CreateMaterial_Units(global::System.Int64 unit_Id, global::System.String yield_Strength, global::System.String tensile_Strength, global::System.String youngs_Modulus)
        {
			Material_Units material_Units = new Material_Units();
			material_Units.Unit_Id = unit_Id;
			material_Units.Yield_Strength = yield_Strength;
			material_Units.Tensile_Strength = tensile_Strength;
			material_Units.Youngs_Modulus = youngs_Modulus;
			return material_Units;
        }
        #endregion
        #region Properties
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int64 Unit_Id
        {
			get
			{
				return _Unit_Id;
			}
            set
            {
                if (_Unit_Id != value)
                {
                    ReportPropertyChanging("Unit_Id");
                    _Unit_Id = StructuralObject.SetValidValue(value, "Unit_Id");
                    ReportPropertyChanged("Unit_Id");
                }
            }
        }
        private global::System.Int64 _Unit_Id;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String Yield_Strength
        {
			get
			{
				return _Yield_Strength;
			}
            set
            {
                ReportPropertyChanging("Yield_Strength");
                _Yield_Strength = StructuralObject.SetValidValue(value, false, "Yield_Strength");
                ReportPropertyChanged("Yield_Strength");
            }
        }
        private global::System.String _Yield_Strength;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String Tensile_Strength
        {
			get
			{
				return _Tensile_Strength;
			}
            set
            {
                ReportPropertyChanging("Tensile_Strength");
                _Tensile_Strength = StructuralObject.SetValidValue(value, false, "Tensile_Strength");
                ReportPropertyChanged("Tensile_Strength");
            }
        }
        private global::System.String _Tensile_Strength;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String Youngs_Modulus
        {
			get
			{
				return _Youngs_Modulus;
			}
            set
            {
                ReportPropertyChanging("Youngs_Modulus");
                _Youngs_Modulus = StructuralObject.SetValidValue(value, false, "Youngs_Modulus");
                ReportPropertyChanged("Youngs_Modulus");
            }
        }
        private global::System.String _Youngs_Modulus;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String Density
        {
			get
			{
				return _Density;
			}
            set
            {
                ReportPropertyChanging("Density");
                _Density = StructuralObject.SetValidValue(value, true, "Density");
                ReportPropertyChanged("Density");
            }
        }
        private global::System.String _Density;
        #endregion
    }
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    [EdmEntityTypeAttribute(NamespaceName="HCSR_Master_ResourcesModel", Name="Stiffener")]
    public class Stiffener : EntityObject
    {		
		#region Constructors
        /// <summary>
        /// Initializes a new Stiffener object.
        /// </summary>
        public Stiffener() { }
		#endregion
		#region Factory Methods
		/// <summary>
        /// Create a new Stiffener object.
        /// </summary>
        /// <param name="description">Initial value of the Description property.</param>
        /// <param name="country">Initial value of the Country property.</param>
        /// <param name="stiffenerId">Initial value of the StiffenerId property.</param>
        public static Stiffener CreateStiffener(global::System.String description, global::System.String country, global::System.Int64 stiffenerId)
        {
			Stiffener stiffener = new Stiffener();
			stiffener.Description = description;
			stiffener.Country = country;
			stiffener.StiffenerId = stiffenerId;
			return stiffener;
        }
        #endregion
        #region Properties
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
                _Country_ID = StructuralObject.SetValidValue(value, true, "Country_ID");
                ReportPropertyChanged("Country_ID");
            }
        }
        private global::System.String _Country_ID;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Double> DW
        {
			get
			{
				return _DW;
			}
            set
            {
                ReportPropertyChanging("DW");
                _DW = StructuralObject.SetValidValue(value, "DW");
                ReportPropertyChanged("DW");
            }
        }
        private Nullable<global::System.Double> _DW;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Double> BF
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
        public Nullable<global::System.Double> TW
        {
			get
			{
				return _TW;
			}
            set
            {
                ReportPropertyChanging("TW");
                _TW = StructuralObject.SetValidValue(value, "TW");
                ReportPropertyChanged("TW");
            }
        }
        private Nullable<global::System.Double> _TW;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Double> TF
        {
			get
			{
				return _TF;
			}
            set
            {
                ReportPropertyChanging("TF");
                _TF = StructuralObject.SetValidValue(value, "TF");
                ReportPropertyChanged("TF");
            }
        }
        private Nullable<global::System.Double> _TF;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Double> R1
        {
			get
			{
				return _R1;
			}
            set
            {
                ReportPropertyChanging("R1");
                _R1 = StructuralObject.SetValidValue(value, "R1");
                ReportPropertyChanged("R1");
            }
        }
        private Nullable<global::System.Double> _R1;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Double> R2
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
        public Nullable<global::System.Double> R3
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
        public Nullable<global::System.Double> H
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
        public Nullable<global::System.Double> C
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
        public Nullable<global::System.Double> S
        {
			get
			{
				return _S;
			}
            set
            {
                ReportPropertyChanging("S");
                _S = StructuralObject.SetValidValue(value, "S");
                ReportPropertyChanged("S");
            }
        }
        private Nullable<global::System.Double> _S;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Double> Alpha
        {
			get
			{
				return _Alpha;
			}
            set
            {
                ReportPropertyChanging("Alpha");
                _Alpha = StructuralObject.SetValidValue(value, "Alpha");
                ReportPropertyChanged("Alpha");
            }
        }
        private Nullable<global::System.Double> _Alpha;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Double> Beta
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
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int64> Unit
        {
			get
			{
				return _Unit;
			}
            set
            {
                ReportPropertyChanging("Unit");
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
                _StiffenerProfileType = StructuralObject.SetValidValue(value, true, "StiffenerProfileType");
                ReportPropertyChanged("StiffenerProfileType");
            }
        }
        private global::System.String _StiffenerProfileType;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Double> tlb
        {
			get
			{
				return _tlb;
			}
            set
            {
                ReportPropertyChanging("tlb");
                _tlb = StructuralObject.SetValidValue(value, "tlb");
                ReportPropertyChanged("tlb");
            }
        }
        private Nullable<global::System.Double> _tlb;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Double> B1f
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
        public Nullable<global::System.Double> TUW
        {
			get
			{
				return _TUW;
			}
            set
            {
                ReportPropertyChanging("TUW");
                _TUW = StructuralObject.SetValidValue(value, "TUW");
                ReportPropertyChanged("TUW");
            }
        }
        private Nullable<global::System.Double> _TUW;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Double> TLW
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
                if (_StiffenerId != value)
                {
                    ReportPropertyChanging("StiffenerId");
                    _StiffenerId = StructuralObject.SetValidValue(value, "StiffenerId");
                    ReportPropertyChanged("StiffenerId");
                }
            }
        }
        private global::System.Int64 _StiffenerId;
        #endregion
    }
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    [EdmEntityTypeAttribute(NamespaceName="HCSR_Master_ResourcesModel", Name="Stiffener_Country")]
    public class Stiffener_Country : EntityObject
    {		
		#region Constructors
        /// <summary>
        /// Initializes a new Stiffener_Country object.
        /// </summary>
        public Stiffener_Country() { }
		#endregion
		#region Factory Methods
		/// <summary>
        /// Create a new Stiffener_Country object.
        /// </summary>
        /// <param name="country_Id">Initial value of the Country_Id property.</param>
        /// <param name="country_Name">Initial value of the Country_Name property.</param>
        public static Stiffener_Country CreateStiffener_Country(global::System.Int64 country_Id, global::System.String country_Name)
        {
			Stiffener_Country stiffener_Country = new Stiffener_Country();
			stiffener_Country.Country_Id = country_Id;
			stiffener_Country.Country_Name = country_Name;
			return stiffener_Country;
        }
        #endregion
        #region Properties
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int64 Country_Id
        {
			get
			{
				return _Country_Id;
			}
            set
            {
                ReportPropertyChanging("Country_Id");
                _Country_Id = StructuralObject.SetValidValue(value, "Country_Id");
                ReportPropertyChanged("Country_Id");
            }
        }
        private global::System.Int64 _Country_Id;
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String Country_Name
        {
			get
			{
				return _Country_Name;
			}
            set
            {
                if (_Country_Name != value)
                {
                    ReportPropertyChanging("Country_Name");
                    _Country_Name = StructuralObject.SetValidValue(value, false, "Country_Name");
                    ReportPropertyChanged("Country_Name");
                }
            }
        }
        private global::System.String _Country_Name;
        #endregion
    }
    #endregion
}
