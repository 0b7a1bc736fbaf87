using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.DataModelEntities.Model;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// Root model of the tank volumes computed for the FE models.
    /// </summary>
    [Serializable]
    public class TankVolumeModel : BaseItem
    {
        public TankVolumeModel()
        {
            TankVolumeCollection = new ObservableCollection<TankVolumeData>();
        }

        public ObservableCollection<TankVolumeData> TankVolumeCollection { get; set; }

        /// <summary>
        /// Set when the project or the model changed since the volumes were last computed.
        /// </summary>
        public bool IsProjectChanged { get; set; }

        /// <summary>
        /// The tank volumes of the project's Root.
        /// </summary>
        public static TankVolumeModel GetInstance()
        {
            return CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").TankVolumeModel;
        }
    }
}
