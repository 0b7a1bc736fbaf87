/*
 * Holds project inputs: block masses keyed by BcLoadingManual, a pattern filter, the ship type,
 * tank definitions by id and a symbol map.
 */
using System.Collections.Generic;
using Csrs.Common;

namespace Csrs.DataModelEntities.Model {
    public class LDCSShipProject {

        public Dictionary<ModelEnum.BcLoadingManual, List<float>> mblkMap;
        public PatternFilter PFilter;
        public ModelEnum.ShipType Shiptype;
        public Dictionary<int, LDCSTankDef> TankDefMap;
        public Dictionary<string, double> SymbolMap;

        /// <summary>
        /// Creates all four reference fields; Shiptype keeps its default enum value.
        /// </summary>
        public LDCSShipProject() {
            mblkMap = new Dictionary<ModelEnum.BcLoadingManual, List<float>>();
            TankDefMap = new Dictionary<int, LDCSTankDef>();
            SymbolMap = new Dictionary<string, double>();
            PFilter = new PatternFilter();
        }

    }
}
