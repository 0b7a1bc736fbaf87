using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.StructuralObjects;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// Keeps the hull girder targets that are currently active for one model.
    /// </summary>
    public class ActiveHullGirderTargets:BaseItem
    {
        private DataAttribute<int> m_ModelId;
        /// <summary>
        /// Not created in the constructor, so ActiveTargets is null until it is assigned.
        /// </summary>
        private ObservableCollectionExtention<HullGirderTarget> m_ActiveTargets;
        
        public ActiveHullGirderTargets()
        {
            m_ModelId = RegisterNewProperty<int>(propName: "ModelId",
                                              validate: ValidateData,
                                              displayName: "ModelId",
                                              isMandatory: true,
                                              unit: null,
                                              inputType: EnumInputType.TextBox);
        }

        public DataAttribute<int> ModelId
        {
            get { return this.m_ModelId; }
            set
            {
                this.m_ModelId = value;
                OnPropertyChanged("ModelId");
            }
        }

       

        
        /// <summary>
        /// Gets or sets the "ActiveTargets" property
        /// </summary>
        public ObservableCollectionExtention<HullGirderTarget> ActiveTargets
        {
            get { return this.m_ActiveTargets; }
            set
            {
                this.m_ActiveTargets = value;
                OnPropertyChanged("ActiveTargets");
            }
        }
        
    
        /// <summary>The hull girder loads screen's name of ActiveTargets.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public ObservableCollectionExtention<HullGirderTarget> HullGirderTargets { get => ActiveTargets; set => ActiveTargets = value; }

        /// <summary>The batch re-run's key of the targets: the model (assessment) they are set for.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public AssessmentItem AssessmentItem => new AssessmentItem { AsmtItemKey = ModelId.Value };
} 

    /// <summary>The key of an assessment (the model it is made on), as the batch re-run names it.</summary>
    public class AssessmentItem
    {
        public int AsmtItemKey { get; set; }
    }
}
