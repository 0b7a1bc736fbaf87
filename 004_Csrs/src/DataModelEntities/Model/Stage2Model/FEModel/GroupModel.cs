/*
 * A group-tree group that marks itself as an empty group when it is newly created. Cloning goes
 * through the base copy constructor.
 */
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
using Csrs.DataModel.Entities;
using Newtonsoft.Json;

namespace Csrs.DataModelEntities.Model.Stage2Model.FEModel
{
    /// <summary>
    /// Gets or sets the Custom FE Group Model.
    /// </summary>
    public class GroupModel : GroupNodeModel
    {
        #region Public Constructor
        public GroupModel()
            : base()
        {
            this.NodeStatus = GroupTreeNodeStatus.EmptyGroup;
        }
        #endregion

        #region Private Constructor
        /// <summary>
        /// NodeStatus is not carried over here or in the base copy constructor, so a clone holds
        /// the enum's default value, not the original's status.
        /// </summary>
        protected GroupModel(GroupModel group)
            : base(group)
        {
        }
        #endregion

        #region Methods
        public override GroupNodeModel Clone()
        {
            return new GroupModel(this);
        }
        #endregion
    }
}
