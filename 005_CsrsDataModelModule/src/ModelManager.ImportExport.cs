/*
 * Loads the stored bulkhead frame table and web frame table models from the database and rebuilds
 * each one as a new model object on the container's "Root". Each import sets
 * JsonHelper.IsSerializingOrDeserializing around its Select call. It then copies the loaded frame
 * type, hold counts, collections or description into freshly constructed objects. The new model is
 * assigned to Root last. When Select returns null, Root's existing model is left as it is.
 */
using Csrs.Common;
using Csrs.Common.StructuralObjects;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.SQLite;
using System.Linq;

namespace Csrs.DataModelModule
{
    /// <summary>
    /// Import / Export
    /// </summary>
    public partial class ModelManager
    {
        #region ImportBulkheadFrameTable

        /// <summary>
        /// Rebuilds a single bulkhead frame table: the frame type, hold count and bulkhead and
        /// cargo hold collections are moved into a new BHDFrameTable set as BHDInfo.
        /// </summary>
        private static void ImportBulkheadFrameTable()
        {
            BulkheadFrameTableModel bhdFrameTableModel = null;

            BHDFrameTable bhdFrameTable = null;

            // The flag is set only around the Select call and reset straight after it, so an
            // exception from Select leaves it true.
            JsonHelper.IsSerializingOrDeserializing = true;
            bhdFrameTableModel = (BulkheadFrameTableModel)ModelManager.m_objDb.Select("BulkheadFrameTableModel", typeof(BulkheadFrameTableModel));
            JsonHelper.IsSerializingOrDeserializing = false;

            // A null result means nothing is stored under this key, so Root keeps its current
            // model.
            if (bhdFrameTableModel != null)
            {
                // On the new model only BHDFrameType and BHDInfo are set here. Every other
                // property keeps the value given by its constructor.
                BulkheadFrameTableModel bhdFrameTableModelTemp = new BulkheadFrameTableModel();
                bhdFrameTableModelTemp.BHDFrameType.Value = bhdFrameTableModel.BHDFrameType.Value;
                bhdFrameTable = new BHDFrameTable();
                // The table is attached before it is filled; the filling below goes through the
                // same reference, so the model sees it.
                bhdFrameTableModelTemp.BHDInfo = bhdFrameTable;

                // Fix for null data in version 1.0.0.0
                if (bhdFrameTable.BHCollection == null)
                {
                    // Gives AddRange below a collection to add to if the constructor left this one
                    // null.
                    bhdFrameTable.BHCollection = new ObservableCollectionExtention<Bulkhead>();
                }
                if (bhdFrameTable.CHCollection == null)
                {
                    bhdFrameTable.CHCollection = new ObservableCollectionExtention<CargoHold>();
                }
                // Fix for null data in version 1.0.0.0 - End

                if (bhdFrameTableModel.BHDInfo != null)
                {
                    // If the stored BHDInfo is null, the new table keeps its default hold count
                    // and empty collections.
                    bhdFrameTable.CargoHoldCount.Value = bhdFrameTableModel.BHDInfo.CargoHoldCount.Value;
                    if (bhdFrameTableModel.BHDInfo.BHCollection != null)
                    {
                        // Each stored collection is added only when it is non-null, since AddRange
                        // is given it directly.
                        bhdFrameTable.BHCollection.AddRange(bhdFrameTableModel.BHDInfo.BHCollection);
                    }
                    if (bhdFrameTableModel.BHDInfo.CHCollection != null)
                    {
                        bhdFrameTable.CHCollection.AddRange(bhdFrameTableModel.BHDInfo.CHCollection);
                    }
                }
                // Root is resolved by the name "Root" and replaced only after the table is filled.
                CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").BulkheadFrameTableModel = bhdFrameTableModelTemp;
            }
        }

        /// <summary>
        /// The variant for a frame table split into a side tank and a centre tank. Each part is
        /// rebuilt from the matching part of the stored BHDDHOTInfo. Those stored parts and their
        /// collections are read with no null check, so they must be present.
        /// </summary>
        private static void ImportBulkheadFrameTableDHOT()
        {
            BulkheadFrameTableModel bhdFrameTableModel = null;

            BHDFrameTableDHOT bhdFrameTableDHOT = null;

            BHDFrameTable defaultBHDFrameTable = null;

            BHDFrameTable customBHDFrameTable = null;

            JsonHelper.IsSerializingOrDeserializing = true;
            bhdFrameTableModel = (BulkheadFrameTableModel)ModelManager.m_objDb.Select("BulkheadFrameTableModel", typeof(BulkheadFrameTableModel));
            JsonHelper.IsSerializingOrDeserializing = false;

            if (bhdFrameTableModel != null)
            {
                BulkheadFrameTableModel bhdFrameTableModelTemp = new BulkheadFrameTableModel();
                bhdFrameTableModelTemp.BHDFrameType.Value = bhdFrameTableModel.BHDFrameType.Value;
                bhdFrameTableDHOT = new BHDFrameTableDHOT();
                bhdFrameTableModelTemp.BHDDHOTInfo = bhdFrameTableDHOT;

                defaultBHDFrameTable = new BHDFrameTable();
                customBHDFrameTable = new BHDFrameTable();

                // The table named default becomes SideTank and the one named custom becomes
                // CentreTank.
                bhdFrameTableDHOT.SideTank = defaultBHDFrameTable;
                bhdFrameTableDHOT.CentreTank = customBHDFrameTable;

                // Copies the side tank hold count from the stored SideTank.
                defaultBHDFrameTable.CargoHoldCount.Value = bhdFrameTableModel.BHDDHOTInfo.SideTank.CargoHoldCount.Value;

                // Fix for null data in version 1.0.0.0
                if (defaultBHDFrameTable.BHCollection == null)
                {
                    defaultBHDFrameTable.BHCollection = new ObservableCollectionExtention<Bulkhead>();
                }
                if (defaultBHDFrameTable.CHCollection == null)
                {
                    defaultBHDFrameTable.CHCollection = new ObservableCollectionExtention<CargoHold>();
                }
                // Fix for null data in version 1.0.0.0 - End

                defaultBHDFrameTable.BHCollection.AddRange(bhdFrameTableModel.BHDDHOTInfo.SideTank.BHCollection);
                // Both side tank collections are filled from the stored SideTank before the centre
                // tank is handled.
                defaultBHDFrameTable.CHCollection.AddRange(bhdFrameTableModel.BHDDHOTInfo.SideTank.CHCollection);

                // The centre tank is handled the same way, from the stored CentreTank.
                customBHDFrameTable.CargoHoldCount.Value = bhdFrameTableModel.BHDDHOTInfo.CentreTank.CargoHoldCount.Value;

                // Fix for null data in version 1.0.0.0
                if (customBHDFrameTable.BHCollection == null)
                {
                    customBHDFrameTable.BHCollection = new ObservableCollectionExtention<Bulkhead>();
                }
                if (customBHDFrameTable.CHCollection == null)
                {
                    customBHDFrameTable.CHCollection = new ObservableCollectionExtention<CargoHold>();
                }
                // Fix for null data in version 1.0.0.0 - End

                customBHDFrameTable.BHCollection.AddRange(bhdFrameTableModel.BHDDHOTInfo.CentreTank.BHCollection);
                // The centre tank's collections are filled by the same AddRange pattern as the
                // side tank's, with the same null guards in front.
                customBHDFrameTable.CHCollection.AddRange(bhdFrameTableModel.BHDDHOTInfo.CentreTank.CHCollection);
                // Root receives the model only after both tank tables are complete.
                CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").BulkheadFrameTableModel = bhdFrameTableModelTemp;
            }
        }

        #endregion ImportBulkheadFrameTable

        #region ImportWebframeTable

        /// <summary>
        /// Copies the web frame spacings and locations into a new WebFrameTableModel, and skips
        /// each part that is null in the stored model.
        /// </summary>
        private static void ImportWebframeTable()
        {
            WebFrameTableModel webFrameTableModel = null;

            JsonHelper.IsSerializingOrDeserializing = true;
            // The model is loaded under the key "WebFrameTableModel" and cast to that type.
            webFrameTableModel = (WebFrameTableModel)ModelManager.m_objDb.Select("WebFrameTableModel", typeof(WebFrameTableModel));
            JsonHelper.IsSerializingOrDeserializing = false;

            if (webFrameTableModel != null)
            {
                WebFrameTableModel webFrameTableModelTemp = new WebFrameTableModel();

                // Description is the only plain property taken over. Everything else on the new
                // model comes from its constructor or from the copies below.
                webFrameTableModelTemp.Description = webFrameTableModel.Description;

                // Whether or not the constructor created the spacing dictionary, it is empty
                // before copying. This way it holds only what is copied from the stored model.
                if (webFrameTableModelTemp.WebFSCollection == null)
                {
                    webFrameTableModelTemp.WebFSCollection = new ObservableDictionary<FrameType, ObservableCollectionExtention<WebFrameSpacing>>();
                }
                else
                {
                    webFrameTableModelTemp.WebFSCollection.Clear();
                }

                // The location dictionary is prepared in the same way, created when null and
                // cleared otherwise.
                if (webFrameTableModelTemp.WebFLCollection == null)
                {
                    webFrameTableModelTemp.WebFLCollection = new ObservableDictionary<FrameType, ObservableCollectionExtention<WebFrameLocation>>();
                }
                else
                {
                    webFrameTableModelTemp.WebFLCollection.Clear();
                }

                if (webFrameTableModel.WebFSCollection != null)
                {
                    // Clone and CopyFrom are both called with FrameType.WEB.
                    webFrameTableModelTemp.WebFSCollection.CopyFrom(FrameType.WEB, webFrameTableModel.WebFSCollection.Clone(FrameType.WEB));
                }

                if (webFrameTableModel.WebFLCollection != null)
                {
                    // The locations are cloned and copied with FrameType.WEB, the same type that is
                    // passed for the spacings.
                    webFrameTableModelTemp.WebFLCollection.CopyFrom(FrameType.WEB, webFrameTableModel.WebFLCollection.Clone(FrameType.WEB));
                }
                // The new model replaces Root's web frame table only once both dictionaries are
                // filled.
                CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").WebFrameTableModel = webFrameTableModelTemp;
            }
        }

        #endregion ImportWebframeTable
    }
}
