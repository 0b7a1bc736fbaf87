/*
 * Copies selected compartments from one compartment model into another and replaces the stored
 * permissible still-water bending-moment model. Ballast compartments and fresh-water or void
 * spaces are filtered from the source collection by content type. Each match becomes a new
 * CompartmentInformation appended to the target collection, and its ID comes from the target's
 * current highest ID, so every appended item shifts the next ID. Ballast entries copy pressures,
 * density and heights and map their types through two conversion helpers, while spaces take fixed
 * defaults and map their types inline. The bending-moment import reads a stored model, rebuilds
 * only its calculated-mode entries into a fresh model and installs that model on the container's
 * root object.
 */
#region References

using System;
using System.Linq;

using Csrs.Common.StructuralObjects;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using Csrs.Common;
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
            // Only the four ballast content types are taken and all others are skipped. When
            // nothing matches, the target collection is left unchanged.
            var items = compInfo.CompInfoColl.Where(
                p => p.ContentType.Value == ContentType.SOLBallast
                     || p.ContentType.Value == ContentType.DBTBallast
                     || p.ContentType.Value == ContentType.FPBallast
                     || p.ContentType.Value == ContentType.APBallast);

            foreach (var c in items)
            {
                var item = new CompartmentInformation(comp);
                // Compartment numbers continue from the current highest in the target list plus
                // 10, from 2 in an empty list. Each new item is added at the end of the loop, so
                // the next pass sees it: a highest number of 30 gives 40, then 50.
                item.CompartmentID.Value = comp.CompInfoColl.Count() == 0 ? 2 : comp.CompInfoColl.Max(p => p.CompartmentID.Value) + 10;
                item.Parent = comp;
                // The generic ContentType and CompartmentType are reset to Other. The specific
                // classification is carried instead by the lower-case Contenttype and
                // Compartmenttype fields set further down.
                item.ContentType.Value = ContentType.Other;
                item.CompartmentType.Value = CompartmentType.Other;
                item.BWEMethod.Value = c.BWEMethod.Value;
                item.Pdrop.Value = c.Pdrop.Value;
                // Ppv and FillingRatio (0.9) are fixed values whatever the source holds, whereas
                // Pdrop, density and the heights are taken from the source compartment.
                item.Ppv.Value = 25.0;
                item.Density.Value = c.Density.Value;
                item.BottomLongzLocation.Value = c.BottomLongzLocation.Value;
                item.ZTop.Value = c.ZTop.Value;
                item.FillingRatio.Value = 0.9;
                item.ZtopOfAirPipe.Value = c.ZtopOfAirPipe.Value;
                item.CompartmentTankType.Value = CompartmentTankType.Ballast;
                // For example, a source BallastTank becomes LowerBallastTank and SOLBallast
                // content becomes FuelBallast.
                item.Compartmenttype.Value = ModelManager.GetCompartmenttype(c.CompartmentType.Value);
                item.Contenttype.Value = ModelManager.GetContenttype(c.ContentType.Value);
                item.CompartmentPosition.Value = CompartmentPosition.Other;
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
            // The type is tested in order and the first equal case wins. Any type outside the six
            // listed ones, such as Other, falls through to Others; FreshWaterTank, for example,
            // yields WaterBallastTank.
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
            // Each of the four ballast content types maps to one value, for example DBTBallast to
            // WaterBallast and APBallast to Sea. Any other input yields Others.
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
        /// Copies fresh-water and void spaces. Heights come from the source, and the
        /// rest uses fixed defaults.
        /// </summary>
        private static void ImportSpaces(
            CompartmentInformationModel comp, CompartmentInformationModel compInfo)
        {
            // Only FSPWT and Void content is taken, so the later content mapping has just these
            // two cases to tell apart.
            var items = compInfo.CompInfoColl.Where(
                p => p.ContentType.Value == ContentType.FSPWT
                     || p.ContentType.Value == ContentType.Void);
            foreach (var c in items)
            {
                var item = new CompartmentInformation(comp);
                // Numbering follows the same rule as for ballast tanks: the highest existing
                // number plus 10, or 2 in an empty target list.
                item.CompartmentID.Value = comp.CompInfoColl.Count() == 0 ? 2 : comp.CompInfoColl.Max(p => p.CompartmentID.Value) + 10;
                item.Parent = comp;
                item.ContentType.Value = ContentType.Other;
                item.CompartmentType.Value = CompartmentType.Other;
                // Unlike ballast import, only BottomLongzLocation and ZTop come from the source.
                // The water-exchange method, pressures, density (1.025) and air-pipe height are
                // fixed values here.
                item.BWEMethod.Value = BWEMethodType.None;
                item.Pdrop.Value = 25.0;
                item.Ppv.Value = 25.0;
                item.Density.Value = 1.025;
                item.BottomLongzLocation.Value = c.BottomLongzLocation.Value;
                item.ZTop.Value = c.ZTop.Value;
                item.FillingRatio.Value = 0.9;
                item.ZtopOfAirPipe.Value = 0.0;
                item.CompartmentTankType.Value = CompartmentTankType.Other;

                // The source compartment type chooses the mapped type: LowerCargoHold gives
                // FuelTank, UpperCargoHold gives WBT_Adjacent, and every other type gives Others.
                if (c.CompartmentType.Value == CompartmentType.LowerCargoHold)
                {
                    item.Compartmenttype.Value = Common.CommonEntities.Enumeration.Compartmenttype.FuelTank;
                }
                else if (c.CompartmentType.Value == CompartmentType.UpperCargoHold)
                {
                    item.Compartmenttype.Value = Common.CommonEntities.Enumeration.Compartmenttype.WBT_Adjacent;
                }
                else
                {
                    item.Compartmenttype.Value = Common.CommonEntities.Enumeration.Compartmenttype.Others;
                }

                // FSPWT gives WaterFilled. Because of the filter above, the only other content
                // that can arrive here is Void, which gives Empty.
                if (c.ContentType.Value == ContentType.FSPWT)
                {
                    item.Contenttype.Value = Common.CommonEntities.Enumeration.Contenttype.WaterFilled;
                }
                else
                {
                    item.Contenttype.Value = Common.CommonEntities.Enumeration.Contenttype.Empty;
                }

                item.CompartmentPosition.Value = CompartmentPosition.Other;
                comp.CompInfoColl.Add(item);
            }
        }

        /// <summary>
        /// import permissible still water bending moment
        /// </summary>
        private static void ImportPermissibleSWBM()
        {
            BendingMomentModel oldObj = null;
            // The JsonHelper flag is raised only around the read of the stored BendingMomentModel
            // and is lowered again straight afterwards.
            JsonHelper.IsSerializingOrDeserializing = true;
            oldObj =
                (BendingMomentModel)
                (m_objDb.Read("BendingMomentModel", typeof(BendingMomentModel)));
            JsonHelper.IsSerializingOrDeserializing = false;
            // When no stored model is read, Root's bending-moment model is left as it was.
            if (oldObj != null)
            {
                var newObj = new BendingMomentModel();
                // Both outcomes leave the new model with an empty dictionary, whether its
                // constructor leaves PSWBM null or fills it in.
                if (newObj.PSWBM == null)
                {
                    newObj.PSWBM = new ObservableDictionary<BMInputType, ObservableCollectionExtention<PermissibleBM>>();
                }
                else
                {
                    newObj.PSWBM.Clear();
                }

                // Only the CalculatedMode entries are carried over, and any other input-type keys
                // are dropped. If the stored model lacks that key, the new model is still
                // installed, with an empty dictionary.
                if (oldObj.PSWBM != null &&
                    oldObj.PSWBM.ContainsKey(BMInputType.CalculatedMode))
                {
                    var items = new ObservableCollectionExtention<PermissibleBM>();

                    // Each stored entry becomes a new PermissibleBM in the same order, carrying
                    // the frame number, the offset and the six hogging and sagging moment values
                    // through their Nvalue.
                    foreach (var item in oldObj.PSWBM[BMInputType.CalculatedMode])
                    {
                        var pbm = new PermissibleBM();
                        pbm.FrameNo.Nvalue = item.FrameNo.Nvalue;
                        pbm.Offset.Nvalue = item.Offset.Nvalue;
                        pbm.MswHog.Nvalue = item.MswHog.Nvalue;
                        pbm.MswSag.Nvalue = item.MswSag.Nvalue;
                        pbm.MswPHog.Nvalue = item.MswPHog.Nvalue;
                        pbm.MswPSag.Nvalue = item.MswPSag.Nvalue;
                        pbm.MswFHog.Nvalue = item.MswFHog.Nvalue;
                        pbm.MswFSag.Nvalue = item.MswFSag.Nvalue;

                        items.Add(pbm);
                    }

                    newObj.PSWBM[BMInputType.CalculatedMode] = items;
                }
                // The rebuilt model replaces the bending-moment model on the Root object that is
                // resolved from the framework container under the key "Root".
                CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").BendingMomentModel = newObj;
            }
        }
    }
}
