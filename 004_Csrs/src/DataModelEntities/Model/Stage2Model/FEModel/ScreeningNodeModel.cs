/*
 * A screening group node. The GroupModel constructor marks it as an empty group, then this
 * constructor resolves its tree-operation mediator from the Unity container by name, passing
 * itself as the groupNode argument.
 */
using System;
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
    public class ScreeningNodeModel : GroupModel
    {
        
        #region Public Constructor
        public ScreeningNodeModel()
            : base()
        {
            // The base constructors have already run, so the node has its ID and status when the
            // mediator receives it.
            this.BusinessObjectMediator =
            UnityContainerExtensions.Resolve<IGroupTreeOperationsMediator>(CommonHelpers.ResolveContainer(),
                                                                                                     "FineMeshGTOperations",
                                                                                                     new ResolverOverride[]{
                                       new ParameterOverride("groupNode",this)});
        }
        #endregion

        #region Private Constructor
        /// <summary>
        /// Clones get no mediator, because only the public constructor resolves one.
        /// </summary>
        protected ScreeningNodeModel(ScreeningNodeModel group)
            : base(group)
        {
        }
        #endregion

        #region Serializable Property
        [JsonIgnore]
        [field: NonSerializedAttribute()]
        public override IGroupTreeOperationsMediator BusinessObjectMediator { get; protected set; }
        #endregion

        #region Overridden Method
        public override GroupNodeModel Clone()
        {
            return new ScreeningNodeModel(this);
        }
        #endregion
    }
}
