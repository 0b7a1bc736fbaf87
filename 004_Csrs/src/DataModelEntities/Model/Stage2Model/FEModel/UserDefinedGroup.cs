/*
 * A group node type that adds no state to GroupModel; new instances start as empty groups.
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
using Newtonsoft.Json;
using Csrs.DataModel.Entities;

namespace Csrs.DataModelEntities.Model.Stage2Model.FEModel
{
    public class UserDefinedGroup : GroupModel
    {
        #region Public Constructor
        public UserDefinedGroup()
            : base()
        {

        }
        #endregion

        #region Private Constructor
        protected UserDefinedGroup(UserDefinedGroup group)
            : base(group)
        {
        }
        #endregion

        #region Overridden Method
        /// <summary>
        /// Without this override, GroupModel.Clone would run and a copied tree would hold a
        /// GroupModel instead of a UserDefinedGroup.
        /// </summary>
        public override GroupNodeModel Clone()
        {
            return new UserDefinedGroup(this);
        }
        #endregion
    }   
}
