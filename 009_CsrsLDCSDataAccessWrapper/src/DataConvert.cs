using System.Collections.Generic;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using ModelType = Csrs.Common.CommonEntities.ModelType;

namespace Csrs.LDCSDataAccessWrapper
{
    /// <summary>
    /// Written from its callers (LDCSDataIntegration): the project's stored values as the load
    /// case control reads them: ship and hull type, class notation, the FE model's extent, its
    /// compartments and frames, bulkhead types, frame numbers and locations, flags.
    /// </summary>
    public static class DataConvert
    {
        public static ShipType ToShipType(ShipType? value) => value ?? ShipType.None;

        public static HullType ToHullType(HullType? value) => value ?? HullType.None;

        public static EnumClassNotation ToClassNotation(EnumClassNotation value) => value;

        /// <summary>The extent named by the text (Full, Half, OneFourth ...); FE (no extent) for any other text.</summary>
        public static ModelType ToModelTypeFromString(string value)
        {
            ModelType modelType;
            return System.Enum.TryParse(value, true, out modelType) ? modelType : ModelType.FE;
        }

        public static List<int> GetFeCompartmentIds(FEDataModel model) => model == null ? new List<int>() : model.CompartmentIds;

        /// <summary>The frames of the FE model's cargo region.</summary>
        public static List<int> GetCargoFrameList(FEDataModel model) => model == null ? new List<int>() : model.FrameIds;

        public static BulkHeadType ToBulkHeadType(BulkHeadType value) => value;

        public static int ToFrameNumber(int value) => value;

        public static int ToFrameNumber(DataAttribute<int> value) => value.Value;

        public static double ToFrameLocationDouble(DataAttribute<double> value) => value.Value;

        public static bool ToBoolean(bool value) => value;

        public static CompartmentPosition ToCompartmentPosition(CompartmentPosition value) => value;
    }
}
