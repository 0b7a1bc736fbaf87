using Csrs.Common.CommonEntities.Enumeration;

namespace Csrs.Common.CommonEntities
{
    /// <summary>
    /// The project data the modules share, as the bulkhead frame table's hold list reads it: the ship type.
    /// </summary>
    public class CommonModuleData
    {
        private static readonly CommonModuleData s_instance = new CommonModuleData();

        public static CommonModuleData GetInstance() => s_instance;

        public ShipType ShipType => AppContext.Current.ShipType;
    }
}
