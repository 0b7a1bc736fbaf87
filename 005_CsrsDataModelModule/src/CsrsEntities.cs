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
    public class CsrsEntities : ObjectContext {
        #region Constructors
        
        /// <summary>
        /// Initializes a new CsrsEntities object using the connection string found in the 'CsrsEntities' section of the application configuration file.
        /// </summary>
        public CsrsEntities() : 
                base("name=CsrsEntities", "CsrsEntities") {
            // Lazy loading is turned on in every constructor, so a context behaves the same
            // however it was created.
            this.ContextOptions.LazyLoadingEnabled = true;
        }
        
        /// <summary>
        /// Initialize a new CsrsEntities object.
        /// </summary>
        public CsrsEntities(string connectionString) : 
                base(connectionString, "CsrsEntities") {
            // The connection string must carry the entity metadata as well as the provider
            // connection; the container name is fixed to "CsrsEntities".
            this.ContextOptions.LazyLoadingEnabled = true;
        }
        
        /// <summary>
        /// Initialize a new CsrsEntities object.
        /// </summary>
        public CsrsEntities(EntityConnection connection) : 
                base(connection, "CsrsEntities") {
            // The context is built over an existing EntityConnection, with the container name
            // fixed as in the other constructors.
            this.ContextOptions.LazyLoadingEnabled = true;
        }
        #endregion
        #region ObjectSet Properties
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public ObjectSet<ApplicationInformation> ApplicationInformations {
            get {
                // Each set is created on first access and then cached, so repeated reads return
                // the same ObjectSet instance for the life of the context.
                if ((this._ApplicationInformations == null)) {
                    // The entity set name must match the name in the model's container metadata,
                    // or creating the set fails at run time.
                    this._ApplicationInformations = base.CreateObjectSet<ApplicationInformation>("ApplicationInformations");
                }
                return this._ApplicationInformations;
            }
        }
        private ObjectSet<ApplicationInformation> _ApplicationInformations;
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public ObjectSet<InputShipEntity> InputShipEntities {
            get {
                // Lazily created and cached like the other sets.
                if ((this._InputShipEntities == null)) {
                    this._InputShipEntities = base.CreateObjectSet<InputShipEntity>("InputShipEntities");
                }
                return this._InputShipEntities;
            }
        }
        private ObjectSet<InputShipEntity> _InputShipEntities;
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public ObjectSet<ProjectResource> ProjectResources {
            get {
                // Lazily created and cached like the other sets.
                if ((this._ProjectResources == null)) {
                    this._ProjectResources = base.CreateObjectSet<ProjectResource>("ProjectResources");
                }
                return this._ProjectResources;
            }
        }
        private ObjectSet<ProjectResource> _ProjectResources;
        #endregion
        #region AddTo Methods
        
        /// <summary>
        /// Deprecated Method for adding a new object to the ApplicationInformations EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToApplicationInformations(ApplicationInformation applicationInformation) {
            // The object is only attached as Added; nothing is written until SaveChanges is called
            // on this context.
            base.AddObject("ApplicationInformations", applicationInformation);
        }
        
        /// <summary>
        /// Deprecated Method for adding a new object to the InputShipEntities EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToInputShipEntities(InputShipEntity inputShipEntity) {
            base.AddObject("InputShipEntities", inputShipEntity);
        }
        
        /// <summary>
        /// Deprecated Method for adding a new object to the ProjectResources EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToProjectResources(ProjectResource projectResource) {
            base.AddObject("ProjectResources", projectResource);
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
    [EdmEntityTypeAttribute(NamespaceName="CsrsModel", Name="ApplicationInformation")]
    public class ApplicationInformation : EntityObject {
        #region Factory Method
        
        /// <summary>
        /// Create a new ApplicationInformation object.
        /// </summary>
        /// <param name="infoId">Initial value of the InfoId property.</param>
        /// <param name="info_Blob">Initial value of the Info_Blob property.</param>
        /// <param name="lastUpdatedTS">Initial value of the LastUpdatedTS property.</param>
        public static ApplicationInformation CreateApplicationInformation(global::System.String infoId, global::System.Byte[] info_Blob, global::System.DateTime lastUpdatedTS) {
            // The three values set here are the non-nullable ones; an entity built without this
            // factory has a null key and a null blob until they are assigned.
            ApplicationInformation applicationInformation = new ApplicationInformation();
            applicationInformation.InfoId = infoId;
            applicationInformation.Info_Blob = info_Blob;
            applicationInformation.LastUpdatedTS = lastUpdatedTS;
            return applicationInformation;
        }
        #endregion
        #region Primitive Properties
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String InfoId {
            get {
                return this._InfoId;
            }
            set {
                // Only the key setter skips unchanged values. The other setters always raise
                // change notifications, even when the same value is assigned again.
                if ((this._InfoId != value)) {
                    this.ReportPropertyChanging("InfoId");
                    // Passing false marks the key as non-nullable, so assigning null throws
                    // instead of storing it.
                    this._InfoId = StructuralObject.SetValidValue(value, false, "InfoId");
                    this.ReportPropertyChanged("InfoId");
                }
            }
        }
        private global::System.String _InfoId;
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Byte[] Info_Blob {
            get {
                // The blob goes through the validation helper on every read, not only when it is
                // set.
                return StructuralObject.GetValidValue(this._Info_Blob);
            }
            set {
                this.ReportPropertyChanging("Info_Blob");
                // The blob is required; assigning null throws.
                this._Info_Blob = StructuralObject.SetValidValue(value, false, "Info_Blob");
                this.ReportPropertyChanged("Info_Blob");
            }
        }
        private global::System.Byte[] _Info_Blob;
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.DateTime LastUpdatedTS {
            get {
                return this._LastUpdatedTS;
            }
            set {
                this.ReportPropertyChanging("LastUpdatedTS");
                // DateTime is a value type, so this overload has no nullability flag and any value
                // is accepted.
                this._LastUpdatedTS = StructuralObject.SetValidValue(value, "LastUpdatedTS");
                this.ReportPropertyChanged("LastUpdatedTS");
            }
        }
        private global::System.DateTime _LastUpdatedTS;
        #endregion
    }
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    [EdmEntityTypeAttribute(NamespaceName="CsrsModel", Name="InputShipEntity")]
    public class InputShipEntity : EntityObject {
        #region Factory Method
        
        /// <summary>
        /// Create a new InputShipEntity object.
        /// </summary>
        /// <param name="entityId">Initial value of the EntityId property.</param>
        /// <param name="entity_Blob">Initial value of the Entity_Blob property.</param>
        /// <param name="lastUpdatedTS">Initial value of the LastUpdatedTS property.</param>
        public static InputShipEntity CreateInputShipEntity(global::System.String entityId, global::System.Byte[] entity_Blob, global::System.DateTime lastUpdatedTS) {
            InputShipEntity inputShipEntity = new InputShipEntity();
            // Same pattern as the other factories: the key, the blob and the timestamp are the
            // required fields.
            inputShipEntity.EntityId = entityId;
            inputShipEntity.Entity_Blob = entity_Blob;
            inputShipEntity.LastUpdatedTS = lastUpdatedTS;
            return inputShipEntity;
        }
        #endregion
        #region Primitive Properties
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String EntityId {
            get {
                return this._EntityId;
            }
            set {
                // The change-tracking events fire only when the key actually changes.
                if ((this._EntityId != value)) {
                    this.ReportPropertyChanging("EntityId");
                    this._EntityId = StructuralObject.SetValidValue(value, false, "EntityId");
                    this.ReportPropertyChanged("EntityId");
                }
            }
        }
        private global::System.String _EntityId;
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Byte[] Entity_Blob {
            get {
                return StructuralObject.GetValidValue(this._Entity_Blob);
            }
            set {
                this.ReportPropertyChanging("Entity_Blob");
                // The entity blob is required; a null assignment throws.
                this._Entity_Blob = StructuralObject.SetValidValue(value, false, "Entity_Blob");
                this.ReportPropertyChanged("Entity_Blob");
            }
        }
        private global::System.Byte[] _Entity_Blob;
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.DateTime LastUpdatedTS {
            get {
                return this._LastUpdatedTS;
            }
            set {
                this.ReportPropertyChanging("LastUpdatedTS");
                this._LastUpdatedTS = StructuralObject.SetValidValue(value, "LastUpdatedTS");
                this.ReportPropertyChanged("LastUpdatedTS");
            }
        }
        private global::System.DateTime _LastUpdatedTS;
        #endregion
    }
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    [EdmEntityTypeAttribute(NamespaceName="CsrsModel", Name="ProjectResource")]
    public class ProjectResource : EntityObject {
        #region Factory Method
        
        /// <summary>
        /// Create a new ProjectResource object.
        /// </summary>
        /// <param name="resourceId">Initial value of the ResourceId property.</param>
        /// <param name="resource_Blob">Initial value of the Resource_Blob property.</param>
        /// <param name="lastUpdatedTS">Initial value of the LastUpdatedTS property.</param>
        public static ProjectResource CreateProjectResource(global::System.String resourceId, global::System.Byte[] resource_Blob, global::System.DateTime lastUpdatedTS) {
            ProjectResource projectResource = new ProjectResource();
            // Resource records follow the same key, blob and timestamp layout as the other two
            // entity types.
            projectResource.ResourceId = resourceId;
            projectResource.Resource_Blob = resource_Blob;
            projectResource.LastUpdatedTS = lastUpdatedTS;
            return projectResource;
        }
        #endregion
        #region Primitive Properties
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String ResourceId {
            get {
                return this._ResourceId;
            }
            set {
                // The change-tracking events fire only when the key actually changes.
                if ((this._ResourceId != value)) {
                    this.ReportPropertyChanging("ResourceId");
                    this._ResourceId = StructuralObject.SetValidValue(value, false, "ResourceId");
                    this.ReportPropertyChanged("ResourceId");
                }
            }
        }
        private global::System.String _ResourceId;
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Byte[] Resource_Blob {
            get {
                return StructuralObject.GetValidValue(this._Resource_Blob);
            }
            set {
                this.ReportPropertyChanging("Resource_Blob");
                // The resource blob is required; a null assignment throws.
                this._Resource_Blob = StructuralObject.SetValidValue(value, false, "Resource_Blob");
                this.ReportPropertyChanged("Resource_Blob");
            }
        }
        private global::System.Byte[] _Resource_Blob;
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.DateTime LastUpdatedTS {
            get {
                return this._LastUpdatedTS;
            }
            set {
                this.ReportPropertyChanging("LastUpdatedTS");
                // Every assignment reports a change, even when the timestamp value is the same.
                this._LastUpdatedTS = StructuralObject.SetValidValue(value, "LastUpdatedTS");
                this.ReportPropertyChanged("LastUpdatedTS");
            }
        }
        private global::System.DateTime _LastUpdatedTS;
        #endregion
    }
    #endregion
}
