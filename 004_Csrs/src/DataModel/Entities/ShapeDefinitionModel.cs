using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.DataModelEntities.Model;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// Root model of the tank shape definitions.
    /// </summary>
    [Serializable]
    public class ShapeDefinitionModel : BaseItem
    {
        public ShapeDefinitionModel()
        {
            ShapeDefinitions = new ObservableCollection<ShapeDefinition>();
        }

        public ObservableCollection<ShapeDefinition> ShapeDefinitions { get; set; }

        /// <summary>
        /// The shape definitions of the project's Root.
        /// </summary>
        public static ShapeDefinitionModel GetInstance()
        {
            return CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").ShapeDefinitionModel;
        }
    }
}
