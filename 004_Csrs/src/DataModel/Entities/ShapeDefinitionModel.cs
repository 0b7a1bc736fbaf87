using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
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

        /// <summary>Other name of ShapeDefinitions (the shape library).</summary>
        [Newtonsoft.Json.JsonIgnore]
        public ObservableCollection<ShapeDefinition> ShapeLibrary => ShapeDefinitions;
        [Newtonsoft.Json.JsonIgnore]
        public ObservableCollection<ShapeDefinition> ShapeDefinition => ShapeDefinitions;

        /// <summary>
        /// Keeps the shape: a shape not held yet is added (with the next free id when it has none);
        /// null keeps the shapes as they are.
        /// </summary>
        public void UpdateAndSaveShapeDefinition(ShapeDefinition shape)
        {
            if (shape != null && !ShapeDefinitions.Contains(shape))
            {
                ShapeDefinitions.Add(shape);
            }
            foreach (ShapeDefinition added in ShapeDefinitions.Where(s => s.ID == 0))
            {
                added.ID = ShapeDefinitions.Max(s => s.ID) + 1;
            }
        }

        /// <summary>
        /// The shape definitions of the project's Root.
        /// </summary>
        public static ShapeDefinitionModel GetInstance()
        {
            return CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").ShapeDefinitionModel;
        }
    }
}
