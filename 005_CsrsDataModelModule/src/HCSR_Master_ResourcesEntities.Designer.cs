namespace Csrs.DataModelModule {
    using System;
    using System.Data.EntityClient;
    using System.Data.Objects;
    using System.Data.Objects.DataClasses;
    using System.Runtime.Serialization;
    
    
    #region Contexts
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    public class HCSR_Master_ResourcesEntities : ObjectContext {
        #region Constructors
        
        /// <summary>
        /// Initializes a new HCSR_Master_ResourcesEntities object using the connection string found in the 'HCSR_Master_ResourcesEntities' section of the application configuration file.
        /// </summary>
        public HCSR_Master_ResourcesEntities() : 
                base("name=HCSR_Master_ResourcesEntities", "HCSR_Master_ResourcesEntities") {
            this.ContextOptions.LazyLoadingEnabled = true;
        }
        
        /// <summary>
        /// Initialize a new HCSR_Master_ResourcesEntities object.
        /// </summary>
        public HCSR_Master_ResourcesEntities(string connectionString) : 
                base(connectionString, "HCSR_Master_ResourcesEntities") {
            this.ContextOptions.LazyLoadingEnabled = true;
        }
        
        /// <summary>
        /// Initialize a new HCSR_Master_ResourcesEntities object.
        /// </summary>
        public HCSR_Master_ResourcesEntities(EntityConnection connection) : 
                base(connection, "HCSR_Master_ResourcesEntities") {
            this.ContextOptions.LazyLoadingEnabled = true;
        }
        #endregion
        #region ObjectSet Properties
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public ObjectSet<Material> Materials {
            get {
                if ((_Materials == null)) {
                    _Materials = base.CreateObjectSet<Material>("Materials");
                }
                return _Materials;
            }
        }
        private ObjectSet<Material> _Materials;
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public ObjectSet<Material_Units> Material_Units {
            get {
                if ((_Material_Units == null)) {
                    _Material_Units = base.CreateObjectSet<Material_Units>("Material_Units");
                }
                return _Material_Units;
            }
        }
        private ObjectSet<Material_Units> _Material_Units;
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public ObjectSet<Stiffener_Country> Stiffener_Country {
            get {
                if ((_Stiffener_Country == null)) {
                    _Stiffener_Country = base.CreateObjectSet<Stiffener_Country>("Stiffener_Country");
                }
                return _Stiffener_Country;
            }
        }
        private ObjectSet<Stiffener_Country> _Stiffener_Country;
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public ObjectSet<Stiffener_Type> Stiffener_Type {
            get {
                if ((_Stiffener_Type == null)) {
                    _Stiffener_Type = base.CreateObjectSet<Stiffener_Type>("Stiffener_Type");
                }
                return _Stiffener_Type;
            }
        }
        private ObjectSet<Stiffener_Type> _Stiffener_Type;
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public ObjectSet<Stiffener_Units> Stiffener_Units {
            get {
                if ((_Stiffener_Units == null)) {
                    _Stiffener_Units = base.CreateObjectSet<Stiffener_Units>("Stiffener_Units");
                }
                return _Stiffener_Units;
            }
        }
        private ObjectSet<Stiffener_Units> _Stiffener_Units;
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public ObjectSet<Stiffener> Stiffeners {
            get {
                if ((_Stiffeners == null)) {
                    _Stiffeners = base.CreateObjectSet<Stiffener>("Stiffeners");
                }
                return _Stiffeners;
            }
        }
        private ObjectSet<Stiffener> _Stiffeners;
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public ObjectSet<Stiffeners_Stub> Stiffeners_Stub {
            get {
                if ((_Stiffeners_Stub == null)) {
                    _Stiffeners_Stub = base.CreateObjectSet<Stiffeners_Stub>("Stiffeners_Stub");
                }
                return _Stiffeners_Stub;
            }
        }
        private ObjectSet<Stiffeners_Stub> _Stiffeners_Stub;
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public ObjectSet<CutOut_Stub> CutOut_Stub {
            get {
                if ((_CutOut_Stub == null)) {
                    _CutOut_Stub = base.CreateObjectSet<CutOut_Stub>("CutOut_Stub");
                }
                return _CutOut_Stub;
            }
        }
        private ObjectSet<CutOut_Stub> _CutOut_Stub;
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public ObjectSet<Bracket_Stub> Bracket_Stub {
            get {
                if ((_Bracket_Stub == null)) {
                    _Bracket_Stub = base.CreateObjectSet<Bracket_Stub>("Bracket_Stub");
                }
                return _Bracket_Stub;
            }
        }
        private ObjectSet<Bracket_Stub> _Bracket_Stub;
        #endregion
        #region AddTo Methods
        
        /// <summary>
        /// Deprecated Method for adding a new object to the Materials EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToMaterials(Material material) {
            base.AddObject("Materials", material);
        }
        
        /// <summary>
        /// Deprecated Method for adding a new object to the Material_Units EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToMaterial_Units(Material_Units material_Units) {
            base.AddObject("Material_Units", material_Units);
        }
        
        /// <summary>
        /// Deprecated Method for adding a new object to the Stiffener_Country EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToStiffener_Country(Stiffener_Country stiffener_Country) {
            base.AddObject("Stiffener_Country", stiffener_Country);
        }
        
        /// <summary>
        /// Deprecated Method for adding a new object to the Stiffener_Type EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToStiffener_Type(Stiffener_Type stiffener_Type) {
            base.AddObject("Stiffener_Type", stiffener_Type);
        }
        
        /// <summary>
        /// Deprecated Method for adding a new object to the Stiffener_Units EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToStiffener_Units(Stiffener_Units stiffener_Units) {
            base.AddObject("Stiffener_Units", stiffener_Units);
        }
        
        /// <summary>
        /// Deprecated Method for adding a new object to the Stiffeners EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToStiffeners(Stiffener stiffener) {
            base.AddObject("Stiffeners", stiffener);
        }
        
        /// <summary>
        /// Deprecated Method for adding a new object to the Stiffeners_Stub EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToStiffeners_Stub(Stiffeners_Stub stiffeners_Stub) {
            base.AddObject("Stiffeners_Stub", stiffeners_Stub);
        }
        
        /// <summary>
        /// Deprecated Method for adding a new object to the CutOut_Stub EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToCutOut_Stub(CutOut_Stub cutOut_Stub) {
            base.AddObject("CutOut_Stub", cutOut_Stub);
        }
        
        /// <summary>
        /// Deprecated Method for adding a new object to the Bracket_Stub EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToBracket_Stub(Bracket_Stub bracket_Stub) {
            base.AddObject("Bracket_Stub", bracket_Stub);
        }
        #endregion
    }
    #endregion
    #region Entities
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    [EdmEntityTypeAttribute(NamespaceName="HCSR_Master_ResourcesModel", Name="Bracket_Stub")]
    public class Bracket_Stub : EntityObject {
        #region Factory Method
        
        /// <summary>
        /// Create a new Bracket_Stub object.
        /// </summary>
        /// <param name="bracketId">Initial value of the BracketId property.</param>
        /// <param name="bracketType">Initial value of the BracketType property.</param>
        public static Bracket_Stub CreateBracket_Stub(global::System.Int64 bracketId, global::System.String bracketType) {
            Bracket_Stub bracket_Stub = new Bracket_Stub();
            bracket_Stub.BracketId = bracketId;
            bracket_Stub.BracketType = bracketType;
            return bracket_Stub;
        }
        #endregion
        #region Primitive Properties
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int64 BracketId {
            get {
                return _BracketId;
            }
            set {
                if ((_BracketId != value)) {
                    ReportPropertyChanging("BracketId");
                    _BracketId = StructuralObject.SetValidValue(value, "BracketId");
                    ReportPropertyChanged("BracketId");
                }
            }
        }
        private global::System.Int64 _BracketId;
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String BracketType {
            get {
                return _BracketType;
            }
            set {
                ReportPropertyChanging("BracketType");
                _BracketType = StructuralObject.SetValidValue(value, false, "BracketType");
                ReportPropertyChanged("BracketType");
            }
        }
        private global::System.String _BracketType;
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String ResourceType {
            get {
                return _ResourceType;
            }
            set {
                ReportPropertyChanging("ResourceType");
                _ResourceType = StructuralObject.SetValidValue(value, true, "ResourceType");
                ReportPropertyChanged("ResourceType");
            }
        }
        private global::System.String _ResourceType;
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Double> D1 {
            get {
                return _D1;
            }
            set {
                ReportPropertyChanging("D1");
                _D1 = StructuralObject.SetValidValue(value, "D1");
                ReportPropertyChanged("D1");
            }
        }
        private Nullable<global::System.Double> _D1;
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Double> D2 {
            get {
                return _D2;
            }
            set {
                ReportPropertyChanging("D2");
                _D2 = StructuralObject.SetValidValue(value, "D2");
                ReportPropertyChanged("D2");
            }
        }
        private Nullable<global::System.Double> _D2;
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Double> D3 {
            get {
                return _D3;
            }
            set {
                ReportPropertyChanging("D3");
                _D3 = StructuralObject.SetValidValue(value, "D3");
                ReportPropertyChanged("D3");
            }
        }
        private Nullable<global::System.Double> _D3;
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Double> D4 {
            get {
                return _D4;
            }
            set {
                ReportPropertyChanging("D4");
                _D4 = StructuralObject.SetValidValue(value, "D4");
                ReportPropertyChanged("D4");
            }
        }
        private Nullable<global::System.Double> _D4;
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Double> D5 {
            get {
                return _D5;
            }
            set {
                ReportPropertyChanging("D5");
                _D5 = StructuralObject.SetValidValue(value, "D5");
                ReportPropertyChanged("D5");
            }
        }
        private Nullable<global::System.Double> _D5;
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Double> D6 {
            get {
                return _D6;
            }
            set {
                ReportPropertyChanging("D6");
                _D6 = StructuralObject.SetValidValue(value, "D6");
                ReportPropertyChanged("D6");
            }
        }
        private Nullable<global::System.Double> _D6;
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Double> ToeHeightF1 {
            get {
                return _ToeHeightF1;
            }
            set {
                ReportPropertyChanging("ToeHeightF1");
                _ToeHeightF1 = StructuralObject.SetValidValue(value, "ToeHeightF1");
                ReportPropertyChanged("ToeHeightF1");
            }
        }
        private Nullable<global::System.Double> _ToeHeightF1;
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Double> ToeHeightF2 {
            get {
                return _ToeHeightF2;
            }
            set {
                ReportPropertyChanging("ToeHeightF2");
                _ToeHeightF2 = StructuralObject.SetValidValue(value, "ToeHeightF2");
                ReportPropertyChanged("ToeHeightF2");
            }
        }
        private Nullable<global::System.Double> _ToeHeightF2;
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Double> R {
            get {
                return _R;
            }
            set {
                ReportPropertyChanging("R");
                _R = StructuralObject.SetValidValue(value, "R");
                ReportPropertyChanged("R");
            }
        }
        private Nullable<global::System.Double> _R;
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Double> R1 {
            get {
                return _R1;
            }
            set {
                ReportPropertyChanging("R1");
                _R1 = StructuralObject.SetValidValue(value, "R1");
                ReportPropertyChanged("R1");
            }
        }
        private Nullable<global::System.Double> _R1;
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Double> R2 {
            get {
                return _R2;
            }
            set {
                ReportPropertyChanging("R2");
                _R2 = StructuralObject.SetValidValue(value, "R2");
                ReportPropertyChanged("R2");
            }
        }
        private Nullable<global::System.Double> _R2;
        #endregion
    }
    #endregion
}
