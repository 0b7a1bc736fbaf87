using System;
using System.Collections.ObjectModel;
using Csrs.Common.Base;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// The project's items the group tree and the grids are kept in step by, each known by its
    /// BusinessObjectID: tank definitions, compartments and frame properties.
    /// </summary>
    [Serializable]
    public class ProjectPrimaryKey : BaseItem
    {
        public ObservableCollection<TankDefinition> TankDefinitions { get; set; } = new ObservableCollection<TankDefinition>();

        public ObservableCollection<CompartmentInformation> CompartmentInformations { get; set; } = new ObservableCollection<CompartmentInformation>();

        public ObservableCollection<FramePropertyDefinition> FramePropertyDefinitions { get; set; } = new ObservableCollection<FramePropertyDefinition>();
    }

    /// <summary>
    /// A frame property row of the grid, known in the group tree by its BusinessObjectID.
    /// </summary>
    [Serializable]
    public class FramePropertyDefinition : BaseItem
    {
        public int BusinessObjectID { get; set; }
    }

    public partial class Root
    {
        /// <summary>
        /// The project's items the group tree and the grids are kept in step by.
        /// </summary>
        public ProjectPrimaryKey ProjectPrimaryKey { get; set; } = new ProjectPrimaryKey();
    }
}
