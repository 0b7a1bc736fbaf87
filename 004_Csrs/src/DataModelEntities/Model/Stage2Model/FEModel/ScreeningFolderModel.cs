/*
 * A folder node for screening trees that starts with an empty tree-item list. It gets its
 * tree-operation mediator from the Unity container, resolved by name, with this folder passed as
 * the groupNode constructor argument. It also carries two UI flags, IsAddNewOpen and AddOpenDefs,
 * that raise change notices.
 */
using System;
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;
using Microsoft.Practices.Unity;
using Csrs.Common.Base;
using Csrs.Common.ValidationRules;
using Csrs.Common.Validation;
using Csrs.Common.CommonEntities;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Constants;
using Csrs.Common.StructuralObjects;
using Csrs.Common;
using Newtonsoft.Json;
using Csrs.DataModel.Entities;

namespace Csrs.DataModelEntities.Model.Stage2Model.FEModel
{
    public class ScreeningFolderModel : GroupNodeModel
    {       
        #region Private Member
        private bool isAddNewOpen;
        private bool m_AddOpenDefs;
        #endregion

        #region Public Constructor
        public ScreeningFolderModel()
            : base()
        {
            // Set before the mediator is resolved, so the folder's item list already exists when
            // the mediator receives the folder.
            this.GroupTreeItems = new ObservableCollection<GroupNodeModel>();
            this.BusinessObjectMediator =
            UnityContainerExtensions.Resolve<IGroupTreeOperationsMediator>(CommonHelpers.ResolveContainer(),
                                                                                                     "FineMeshGTOperations",
                                                                                                     new ResolverOverride[]{
                                       new ParameterOverride("groupNode",this)});
        }
        #endregion

        #region Private Constructor
        /// <summary>
        /// No mediator is resolved here, so a clone's BusinessObjectMediator is null. The two UI
        /// flags are not copied either and start false.
        /// </summary>
        protected ScreeningFolderModel(ScreeningFolderModel group)
            : base(group)
        {
        }
        #endregion

        #region Serializable Property
        /// <summary>
        /// Overrides the base property with its own storage, which is also excluded from binary and
        /// JSON serialization.
        /// </summary>
        [field: NonSerializedAttribute()]
        [JsonIgnore]
        public override IGroupTreeOperationsMediator BusinessObjectMediator { get; protected set; }
        #endregion
        #region Properties
        public bool IsAddNewOpen
        {
            get { return isAddNewOpen; }
            set
            {
                isAddNewOpen = value;
                this.NotifyPropertyChange("IsAddNewOpen");
            }
        }
        public bool AddOpenDefs
        {
            get { return m_AddOpenDefs; }
            set
            {
                m_AddOpenDefs = value;
                this.NotifyPropertyChange("AddOpenDefs");
            }
        }
        #endregion
        #region Overridden Method
        public override GroupNodeModel Clone()
        {
            return new ScreeningFolderModel(this);
        }
        #endregion
    }
}
