using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.StructuralObjects;
using Csrs.DataModel.Entities;

// The basic data screens' cache of the project's data, under the name the bulkhead frame table reads it
// (Csrs.Common.Application.ApplicationDataCache). It stands in the basic data module: in Csrs.Common's own assembly a
// namespace Csrs.Common.Application would take the name Application from System.Windows.Application in its files.
namespace Csrs.Common.Application
{
    public class ApplicationDataCache
    {
        public static ApplicationDataCache Instance { get; } = new ApplicationDataCache();

        /// <summary>The cargo holds (tanks) of the project's bulkhead frame table.</summary>
        public ObservableCollectionExtention<CargoHold> CargoTankCollection =>
            BulkheadFrameTableModel.Instance.BHDInfo?.CHCollection ?? new ObservableCollectionExtention<CargoHold>();

        /// <summary>The bulkheads of the project's bulkhead frame table.</summary>
        public ObservableCollectionExtention<Bulkhead> BDCollection =>
            BulkheadFrameTableModel.Instance.BHDInfo?.BHCollection ?? new ObservableCollectionExtention<Bulkhead>();

        /// <summary>The bulkheads of the hold (or the bulkheads) selected on the screen's grids, as the grids load them.</summary>
        public ObservableCollectionExtention<Bulkhead> BHDCollection { get; } = new ObservableCollectionExtention<Bulkhead>();

        /// <summary>The ship type as the rule engine takes it (a bulk carrier, or a double hull oil tanker).</summary>
        public ShipType ShipType => AppContext.Current.RuleEngineShipType;

        /// <summary>A text of the bulkhead frame table screen by its key.</summary>
        public string Get(string key) => CsrsFrameworkHelper.GetLocalizedDescription(key, "Csrs.Resources.BulkHeadFrameTable");
    }
}
