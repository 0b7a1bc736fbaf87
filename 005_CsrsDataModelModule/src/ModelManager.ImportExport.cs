using Csrs.Common;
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
        /// Reads the stored bulkhead/frame table and copies its title, bulkheads and cargo holds
        /// into a new BulkheadFrameTableModel; nothing is read or built when the database returns
        /// null.
        /// </summary>
        private static void ImportBulkheadFrameTable()
        {
            BulkheadFrameTableModel bhdFrameTableModel = null;

            BHDFrameTable bhdFrameTable = null;

            // IsReadOnly is set only around the Select call and reset straight after it, so an
            // exception from Select leaves it true.
            IsReadOnly = true;
            bhdFrameTableModel = (BulkheadFrameTableModel)ModelManager.m_objDb.Select("BulkheadFrameTableModel", typeof(BulkheadFrameTableModel));
            IsReadOnly = false;

            if (bhdFrameTableModel != null)
            {
                BulkheadFrameTableModel bhdFrameTableModelTemp = new BulkheadFrameTableModel();
                // The copy is built in a local that nothing outside this method keeps, so it is
                // gone when the method returns.
                bhdFrameTableModelTemp.Info.Name = bhdFrameTableModel.Info.Name;
                bhdFrameTable = new BHDFrameTable();
                bhdFrameTableModelTemp.BHDFrameTable = bhdFrameTable;

                // Fix for null data in version 1.0.0.0
                if (bhdFrameTable.Bulkheads == null)
                {
                    // A new BHDFrameTable may come with null lists, and AddRange below needs a
                    // collection to add to.
                    bhdFrameTable.Bulkheads = new ObservableCollection<Bulkhead>();
                }
                if (bhdFrameTable.CargoHolds == null)
                {
                    bhdFrameTable.CargoHolds = new ObservableCollection<CargoHold>();
                }
                // Fix for null data in version 1.0.0.0 - End

                bhdFrameTable.Info.Title = bhdFrameTableModel.BHDFrameTable.Info.Title;

                // This check comes after BHDFrameTable.Info.Title has already been read above, so
                // a null stored BHDFrameTable fails there before reaching it.
                if (bhdFrameTableModel.BHDFrameTable != null)
                {
                    if (bhdFrameTableModel.BHDFrameTable.Bulkheads != null)
                    {
                        // Items are added by reference, so the copy and the stored table share the
                        // same Bulkhead and CargoHold objects.
                        bhdFrameTable.Bulkheads.AddRange(bhdFrameTableModel.BHDFrameTable.Bulkheads);
                    }
                    if (bhdFrameTableModel.BHDFrameTable.CargoHolds != null)
                    {
                        bhdFrameTable.CargoHolds.AddRange(bhdFrameTableModel.BHDFrameTable.CargoHolds);
                    }
                }
            }
        }

        /// <summary>
        /// Same copy as above for the double-hull form, where both the Default and Custom tables
        /// are copied into new tables.
        /// </summary>
        private static void ImportBulkheadFrameTableDHOT()
        {
            BulkheadFrameTableModel bhdFrameTableModel = null;

            BHDFrameTableDHOT bhdFrameTableDHOT = null;

            BHDFrameTable defaultBHDFrameTable = null;

            BHDFrameTable customBHDFrameTable = null;

            IsReadOnly = true;
            bhdFrameTableModel = (BulkheadFrameTableModel)ModelManager.m_objDb.Select("BulkheadFrameTableModel", typeof(BulkheadFrameTableModel));
            IsReadOnly = false;

            if (bhdFrameTableModel != null)
            {
                BulkheadFrameTableModel bhdFrameTableModelTemp = new BulkheadFrameTableModel();
                bhdFrameTableModelTemp.Info.Name = bhdFrameTableModel.Info.Name;
                bhdFrameTableDHOT = new BHDFrameTableDHOT();
                bhdFrameTableModelTemp.BHDFrameTableDHOT = bhdFrameTableDHOT;

                defaultBHDFrameTable = new BHDFrameTable();
                customBHDFrameTable = new BHDFrameTable();

                bhdFrameTableDHOT.Default = defaultBHDFrameTable;
                bhdFrameTableDHOT.Custom = customBHDFrameTable;

                // Unlike the single-table import, BHDFrameTableDHOT, Default, Custom and their
                // lists are read with no null checks, so a table stored without any of them fails
                // here or at AddRange.
                defaultBHDFrameTable.Info.Title = bhdFrameTableModel.BHDFrameTableDHOT.Default.Info.Title;

                // Fix for null data in version 1.0.0.0
                if (defaultBHDFrameTable.Bulkheads == null)
                {
                    defaultBHDFrameTable.Bulkheads = new ObservableCollection<Bulkhead>();
                }
                if (defaultBHDFrameTable.CargoHolds == null)
                {
                    defaultBHDFrameTable.CargoHolds = new ObservableCollection<CargoHold>();
                }
                // Fix for null data in version 1.0.0.0 - End

                defaultBHDFrameTable.Bulkheads.AddRange(bhdFrameTableModel.BHDFrameTableDHOT.Default.Bulkheads);
                defaultBHDFrameTable.CargoHolds.AddRange(bhdFrameTableModel.BHDFrameTableDHOT.Default.CargoHolds);

                customBHDFrameTable.Info.Title = bhdFrameTableModel.BHDFrameTableDHOT.Custom.Info.Title;

                // Fix for null data in version 1.0.0.0
                if (customBHDFrameTable.Bulkheads == null)
                {
                    customBHDFrameTable.Bulkheads = new ObservableCollection<Bulkhead>();
                }
                if (customBHDFrameTable.CargoHolds == null)
                {
                    customBHDFrameTable.CargoHolds = new ObservableCollection<CargoHold>();
                }
                // Fix for null data in version 1.0.0.0 - End

                customBHDFrameTable.Bulkheads.AddRange(bhdFrameTableModel.BHDFrameTableDHOT.Custom.Bulkheads);
                customBHDFrameTable.CargoHolds.AddRange(bhdFrameTableModel.BHDFrameTableDHOT.Custom.CargoHolds);
            }
        }

        #endregion ImportBulkheadFrameTable

        #region ImportWebframeTable

        /// <summary>
        /// Copies the web frame and web stiffener data into a new WebFrameTableModel, and skips
        /// each part that is null in the stored model.
        /// </summary>
        private static void ImportWebframeTable()
        {
            WebFrameTableModel webFrameTableModel = null;

            IsReadOnly = true;
            webFrameTableModel = (WebFrameTableModel)ModelManager.m_objDb.Select("WebFrameTableModel", typeof(WebFrameTableModel));
            IsReadOnly = false;

            if (webFrameTableModel != null)
            {
                WebFrameTableModel webFrameTableModelTemp = new WebFrameTableModel();

                webFrameTableModelTemp.Description = webFrameTableModel.Description;

                // A new model may or may not already hold these parts, so each one is either
                // created or cleared, and CopyFrom always starts from an empty object.
                if (webFrameTableModelTemp.WebFrame == null)
                {
                    webFrameTableModelTemp.WebFrame = new WebFrame();
                }
                else
                {
                    webFrameTableModelTemp.WebFrame.Clear();
                }

                if (webFrameTableModelTemp.WebStiffener == null)
                {
                    webFrameTableModelTemp.WebStiffener = new WebStiffener();
                }
                else
                {
                    webFrameTableModelTemp.WebStiffener.Clear();
                }

                if (webFrameTableModel.WebFrame != null)
                {
                    webFrameTableModelTemp.WebFrame.CopyFrom(FrameType.WEB, webFrameTableModel.WebFrame.Clone(FrameType.WEB));
                }

                if (webFrameTableModel.WebStiffener != null)
                {
                    // The stiffener is cloned and copied with FrameType.WebFrame, the same type
                    // that is passed for the web frame itself.
                    webFrameTableModelTemp.WebStiffener.CopyFrom(FrameType.WEB, webFrameTableModel.WebStiffener.Clone(FrameType.WEB));
                }
            }
        }

        #endregion ImportWebframeTable
    }
}
