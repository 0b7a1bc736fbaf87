#region References

using System;
using System.Linq;

using Csrs.Common.StructuralObjects;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using Csrs.Common.Base;

#endregion

namespace Csrs.DataModelModule
{
    /// <summary>
    /// Data Query Module API
    /// </summary>
    public partial class ModelManager : BaseDataModelManager, IDataQueryAPI
    {
        /// <summary>
        /// import ballast compartment
        /// </summary>
        /// <param name="comp">Compartment Model</param>
        /// <param name="compInfo">Compartment Info Module</param>
        private static void ImportBallastCompartment(
            CompartmentInformationModel comp, CompartmentInformationModel compInfo)
        {
            var items = compInfo.CompInfoColl.Where(
                p => p.Content.ContentName == ContentType.SOLBallast
                     || p.Content.ContentName == ContentType.DBTBallast
                     || p.Content.ContentName == ContentType.FPBallast
                     || p.Content.ContentName == ContentType.APBallast);

            // The filter is lazy and re-reads compInfo.Items on every pass, so compInfo must not
            // be the same list that receives the new items.
            foreach (var c in items)
            {
                var item = comp.NewCompartmentInformation();
                // The new frame location points back to its owner and shares the item's frame
                // table, so frame positions resolve against the same table.
                item.FrameLocation = new FrameLocation();
                item.FrameLocation.Parent = item;
                item.FrameLocation.FrameTable = item.FrameTable;
                // Compartment numbers continue from the current highest in the target list plus
                // 10. comp.Items must already hold at least one item, or Max throws on the empty
                // sequence. Each new item is added at the end of the loop, so the next pass sees
                // it: a highest number of 30 gives 40, then 50.
                item.CompartmentNo.Value = comp.CompInfoColl.Max(p => p.CompartmentNo.Value) + 10;
                item.Parent = comp;
                item.Content.ContentName = ContentType.Other;
                item.ConditionCheck.CompartmentType = CompartmentType.Other;
                item.BallastExchange.Method = c.BallastExchange.Method;
                item.Pressure.Value = c.Pressure.Value;
                // Only the valve setting and filling ratio are fixed defaults. Pressure, density
                // and air pipe height come from the source tank.
                item.PressureValveSetting.Value = 25.0;
                item.Material.MaterialName = c.Material.MaterialName;
                item.Density.Value = c.Density.Value;
                item.BottomLongzLocation.Value = c.BottomLongzLocation.Value;
                item.TopLongzLocation.Value = c.TopLongzLocation.Value;
                item.FillingRatio.Value = 0.9;
                item.AirPipeHeight.Value = c.AirPipeHeight.Value;
                item.Tank.TankType = CompartmentTankType.Ballast;
                // The source's condition-check type and content name are carried over only in
                // converted form. The item's own type and content are set to Other.
                item.SemiCompartment.PanelBoundary = ModelManager.GetCompartmenttype(c.ConditionCheck.CompartmentType);
                item.SemiContent.CommonType = ModelManager.GetContenttype(c.Content.ContentName);
                item.Location.Position = CompartmentPosition.Other;
                // Initialize runs only after every field is set and before the item joins the
                // list, so it sees the final values.
                item.Initialize();
                comp.CompInfoColl.Add(item);
            }
        }

        /// <summary>
        /// semi compartment type convert
        /// </summary>
        /// <param name="type">compartment type</param>
        /// <returns>semi compartment type</returns>
        private static Common.CommonEntities.Enumeration.Compartmenttype GetCompartmenttype(
            Common.CommonEntities.Enumeration.CompartmentType type)
        {
            // Each listed compartment type maps to exactly one semi compartment type. Any type not
            // listed, including Other, becomes Others.
            return type == CompartmentType.BallastTank
                ? Common.CommonEntities.Enumeration.Compartmenttype.LowerBallastTank
                : type == CompartmentType.FuelOilTank
                    ? Common.CommonEntities.Enumeration.Compartmenttype.UpperBallastTank
                    : type == CompartmentType.FreshWaterTank
                        ? Common.CommonEntities.Enumeration.Compartmenttype.WaterBallastTank
                        : type == CompartmentType.HoldingTank
                            ? Common.CommonEntities.Enumeration.Compartmenttype.FuelOilTank
                            : type == CompartmentType.BCarbo
                                ? Common.CommonEntities.Enumeration.Compartmenttype.CargoTank
                                : type == CompartmentType.DryCargo
                                    ? Common.CommonEntities.Enumeration.Compartmenttype.CargoHold
                                    : Common.CommonEntities.Enumeration.Compartmenttype.Others;
        }

        /// <summary>
        /// convert content type to semi content type
        /// </summary>
        /// <param name="type">content type</param>
        /// <returns>semi content type</returns>
        private static Common.CommonEntities.Enumeration.Contenttype GetContenttype(
            ContentType type)
        {
            // Only the four ballast contents selected by ImportBallastCompartment have a mapping.
            // Every other content becomes Others.
            return type == ContentType.SOLBallast
                ? Common.CommonEntities.Enumeration.Contenttype.FuelBallast
                : type == ContentType.DBTBallast
                    ? Common.CommonEntities.Enumeration.Contenttype.WaterBallast
                    : type == ContentType.FPBallast
                        ? Common.CommonEntities.Enumeration.Contenttype.Fresh
                        : type == ContentType.APBallast
                            ? Common.CommonEntities.Enumeration.Contenttype.Sea
                            : Common.CommonEntities.Enumeration.Contenttype.Others;
        }

        /// <summary>
        /// Copies fresh-water and void spaces. Position and material come from the source, and the
        /// rest uses fixed defaults.
        /// </summary>
        private static void ImportSpaces(
            CompartmentInformationModel comp, CompartmentInformationModel compInfo)
        {
            var items = compInfo.CompInfoColl.Where(
                p => p.Content.ContentName == ContentType.FSPWT
                     || p.Content.ContentName == ContentType.Void);
            foreach (var c in items)
            {
                var item = comp.NewCompartmentInformation();
                item.FrameLocation = new FrameLocation();
                item.FrameLocation.Parent = item;
                item.FrameLocation.FrameTable = item.FrameTable;
                // Numbering follows the same rule as for ballast tanks: the highest existing
                // number plus 10, which needs a non-empty target list.
                item.CompartmentNo.Value = comp.CompInfoColl.Max(p => p.CompartmentNo.Value) + 10;
                item.Parent = comp;
                item.Content.ContentName = ContentType.Other;
                item.ConditionCheck.CompartmentType = CompartmentType.Other;
                // These spaces take no ballast exchange, no air pipe height and a fixed density
                // and pressure instead of the source values.
                item.BallastExchange.Method = BWEMethodType.None;
                item.Pressure.Value = 25.0;
                item.PressureValveSetting.Value = 25.0;
                item.Material.MaterialName = c.Material.MaterialName;
                item.Density.Value = 1.025;
                item.BottomLongzLocation.Value = c.BottomLongzLocation.Value;
                item.TopLongzLocation.Value = c.TopLongzLocation.Value;
                item.FillingRatio.Value = 0.9;
                item.AirPipeHeight.Value = 0.0;
                item.Tank.TankType = CompartmentTankType.Other;

                // Only lower and upper cargo holds get a specific panel boundary. Every other
                // source type falls back to Others.
                if (c.ConditionCheck.CompartmentType == CompartmentType.LowerCargoHold)
                {
                    item.SemiCompartment.PanelBoundary = Common.CommonEntities.Enumeration.Compartmenttype.FuelTank;
                }
                else if (c.ConditionCheck.CompartmentType == CompartmentType.UpperCargoHold)
                {
                    item.SemiCompartment.PanelBoundary = Common.CommonEntities.Enumeration.Compartmenttype.WBT_Adjacent;
                }
                else
                {
                    item.SemiCompartment.PanelBoundary = Common.CommonEntities.Enumeration.Compartmenttype.Others;
                }

                // Because the filter admits only FSPWT and Void, the else branch covers Void
                // spaces, which are treated as empty.
                if (c.Content.ContentName == ContentType.FSPWT)
                {
                    item.SemiContent.CommonType = Common.CommonEntities.Enumeration.Contenttype.WaterFilled;
                }
                else
                {
                    item.SemiContent.CommonType = Common.CommonEntities.Enumeration.Contenttype.Empty;
                }

                item.Location.Position = CompartmentPosition.Other;
                item.Initialize();
                comp.CompInfoColl.Add(item);
            }
        }

        /// <summary>
        /// import permissible still water bending moment
        /// </summary>
        private static void ImportPermissibleSWBM()
        {
            BendingMomentModel oldObj = null;
            // Import mode is switched on only for the duration of the stored-record read and is
            // switched off again directly after it.
            SetImportMode(true);
            oldObj =
                (BendingMomentModel)
                (m_objDb.Read("BendingMomentModel", typeof(BendingMomentModel)));
            SetImportMode(false);
            // When no stored record exists, nothing is rebuilt.
            if (oldObj != null)
            {
                var newObj = new BendingMomentModel();
                // The rebuilt record keeps the stored GUID, so it stands for the same record
                // identity.
                newObj.GUID = oldObj.GUID;
                // Whether a fresh model already carries a calculation depends on its constructor.
                // Both cases end with an empty calculation.
                if (newObj.PermissibleBMCalculation == null)
                {
                    newObj.PermissibleBMCalculation = new PermissibleBMModel();
                }
                else
                {
                    newObj.PermissibleBMCalculation.Clear();
                }

                // Only rows in calculated mode are copied. Rows under any other input type are not
                // carried into the new record.
                if (oldObj.PermissibleBMCalculation != null &&
                    oldObj.PermissibleBMCalculation.HasItems(BMInputType.CalculatedMode))
                {
                    var items = new ObservableCollectionExtention<PermissibleBM>();

                    foreach (var item in oldObj.PermissibleBMCalculation.GetItems(BMInputType.CalculatedMode))
                    {
                        // Each row is copied field by field into a new PermissibleBM, so the new
                        // record holds no row objects from the stored one.
                        var pbm = new PermissibleBM();
                        pbm.BMUnit = item.BMUnit;
                        pbm.BMFactor = item.BMFactor;
                        pbm.ServiceFactor = item.ServiceFactor;
                        pbm.BMKNm = item.BMKNm;
                        pbm.WaveBMFactor = item.WaveBMFactor;
                        pbm.WaveBMKNm = item.WaveBMKNm;

                        items.Add(pbm);
                    }

                    newObj.PermissibleBMCalculation.Initialize(
                        BMInputType.CalculatedMode,
                        items);
                }
            }
        }
    }
}
