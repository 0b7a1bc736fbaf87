using Csrs.DataModel.Entities;
using Csrs.DataModelEntities.Model.Resources;

namespace Csrs.BasicDataModule.Utilities
{
    /// <summary>
    /// The empty rows the stiffener library screen adds to a multi-stiffener (flat bars and web
    /// stiffeners) and to a PMA.
    /// </summary>
    public static class BasicDataModuleHelper
    {
        public static StiffenersModel CreateEmptyFlatStiffenerStructure() => new StiffenersModel();

        public static StiffenerModelMS CreateEmptyMSStiffenerStructure() => new StiffenerModelMS();

        public static StiffenerModelPMA CreateEmptyPMAStiffenerStructure() => new StiffenerModelPMA();
    }
}
