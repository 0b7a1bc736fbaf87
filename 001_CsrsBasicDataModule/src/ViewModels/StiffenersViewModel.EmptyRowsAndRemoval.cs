/*
 * Manages the view model's stiffener lists. It adds placeholder rows to the flat, web and PMA
 * stiffener grids, and on focus loss it checks PMA distances against the column depth and rebuilds
 * the single added stiffener. It also routes move commands and clears project stiffeners. The
 * clearing path keeps stiffeners that are manual or used by profiles and warns about them. It then
 * resets selection state, features and the graphics view before calling AddStiffenersInModel.
 * RemovePMA removes the non-manual children of PMA parents first, then those of MSTF parents,
 * through RemoveStiffener.
 */
using Csrs.BasicDataModule.Views;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using Csrs.DataModelEntities.Model.Resources;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using Microsoft.Practices.Unity;
using Csrs.Common;
using Csrs.DataModelModule;
using Csrs.Common.CommonEntities;
using Infragistics.Windows.Editors;

namespace Csrs.BasicDataModule.ViewModels
{
    public partial class StiffenersViewModel : BaseViewModel, INotifyPropertyChanged
    {
        /// <summary>
        /// Appends a blank flat stiffener from the helper to the multi-stiffener model; unlike the
        /// web and PMA variants it sets no "No Stiffener" designation.
        /// </summary>
        public void AddMSEmptyRowFlat()
        {
            StiffenersModel stiffenerItem = Csrs.BasicDataModule.Utilities.BasicDataModuleHelper.CreateEmptyFlatStiffenerStructure();
            m_MultiStiffenerModel.Stiffeners.Add(stiffenerItem);
        }

        public void AddMSEmptyRowWeb()
        {
            StiffenerModelMS stiffenerItem = Csrs.BasicDataModule.Utilities.BasicDataModuleHelper.CreateEmptyMSStiffenerStructure();
            // The "No Stiffener" designation marks a placeholder row, which the "_dw" distance
            // check in ExecuteItemsLostFocus skips.
            stiffenerItem.Stiffener.GetDesignation("No Stiffener");
            m_MultiStiffenerModel.MSStiffeners.Add(stiffenerItem);
        }

        /// <summary>
        /// Same placeholder pattern, but the row goes into PMAStiffenerCollection, the collection
        /// the "_dw" check walks.
        /// </summary>
        public void AddWebStiffenerEmptyRow()
        {
            StiffenerModelPMA stiffnerItem = Csrs.BasicDataModule.Utilities.BasicDataModuleHelper.CreateEmptyPMAStiffenerStructure();
            stiffnerItem.Stiffener.GetDesignation("No Stiffener");
            PMAStiffenerCollection.Add(stiffnerItem);
        }

        private void ExecuteItemsLostFocus(object param)
        {
            // Last() throws if GetAddedStiffeners() is empty, so at least one added stiffener must
            // exist before this runs; a non-string param fails the cast below.
            StiffenersModel lastStiffener = GetAddedStiffeners().Last();
            if (param != null)
            {
                string paramString = (string)param;
                switch (paramString)
                {
                    // Any PMA row that is not a placeholder and whose distance is not below the
                    // column depth (e.g. depth 400, distance 400) shows the message and ends the
                    // whole handler, with m_pmaCheckForDistance false and no PMA rebuilt.
                    case "_dw":
                        foreach (StiffenerModelPMA item in PMAStiffenerCollection)
                        {
                            if ((Convert.ToDouble(mSColumns.ColumnDepth) <= Convert.ToDouble(item.Distance)) && item.Stiffener.Designation != "No Stiffener")
                            {
                                CustomMessageBox.ShowInformation(item.Distance, "Distance should be less than the dw value");
                                m_pmaCheckForDistance = false;
                                return;
                            }
                            else
                            {
                                // Rows with zero distance leave the flag as it was; a nonzero
                                // distance below the depth sets it true.
                                if (Convert.ToDouble(item.Distance) != 0)
                                {
                                    Convert.ToInt32(item.Distance);
                                    m_pmaCheckForDistance = true;
                                }
                            }
                        }
                        break;
                }
                // The PMA is rebuilt only for a manual last stiffener with depth, TFW, FFW and FFT
                // all above zero; any zero or negative value leaves the added stiffeners
                // unchanged.
                if (lastStiffener.Stiffener.StiffenerType == EnumInputType.Manual && Convert.ToDouble(mSColumns.ColumnDepth) > 0 && Convert.ToDouble(mSColumns.TFW) > 0 && Convert.ToDouble(mSColumns.FFW) > 0 && Convert.ToDouble(mSColumns.FFT) > 0)
                {
                    PMA pma = new PMA();
                    if (mSColKuskaFeatures.Count > 0)
                    {
                        // When kuska features exist, the last one is taken as the PMA and passed
                        // through GetTableObject and GetObjectFromTable; that result replaces the
                        // added stiffeners instead of a new PMA.
                        pma = (PMA)mSColKuskaFeatures.Last<dynamic>();
                        byte[] tab = SqliteDBManager.GetTableObject(m_SqlDbManager, pma);
                        PMA checkDB = SqliteDBManager.GetObjectFromTable(m_SqlDbManager, tab,typeof(PMA)) as PMA;
                        String designation = "";
                        string[] values = new string[4];
                        char[] delimiter = { '#' };
                        values = checkDB.Stiffener.Designation.Split(delimiter);
                        // Starting at index 1 drops the text before the first '#' and re-prefixes
                        // each remaining part, so "A#B#C" becomes "#B#C"; a designation without
                        // '#' yields an empty string.
                        for (int i = 1; i < values.Length; i++)
                        {
                            designation = designation + "#" + values[i];
                        }
                        (checkDB as PMA).Stiffener.GetDesignation(GetFeatures(mSColumns.Profile.ProfileType, designation));
                        // The added stiffeners are cleared first so the rebuilt PMA replaces the
                        // earlier entries instead of joining them.
                        GetAddedStiffeners().Clear();
                        GetAddedStiffeners().Add(checkDB);
                        return;
                    }
                    pma.Stiffener.GetDesignation(Convert.ToDouble(mSColumns.ColumnDepth).ToString() + "x" + Convert.ToDouble(mSColumns.FFW).ToString() + "+" + Convert.ToDouble(mSColumns.FFT).ToString() + "x" + Convert.ToDouble(mSColumns.TFW).ToString() + " PMA");
                    GetAddedStiffeners().Clear();
                    GetAddedStiffeners().Add(pma);
                }
            }
        }

        /// <summary>
        /// Maps the four move strings to their move methods; null or any other string does nothing.
        /// </summary>
        private void ExecuteItemsMoveCommand(object param)
        {
            if (param != null)
            {
                string paramString = (string)param;
                switch (paramString)
                {
                    case "LEFT":
                        MoveItemsLeft();
                        break;
                    case "LEFTALL":
                        MoveItemsLeftAll();
                        break;
                    case "RIGHT":
                        MoveItemsRight();
                        break;
                    case "RIGHTALL":
                        MoveItemsRightAll();
                        break;
                }
            }
        }

        private void RemoveAllStiffenersFromProjlib()
        {
            // With an empty collection nothing changes, not even the loaded and reset flags.
            if (ProjectStiffenerCollection.Count > 0)
            {
                IsStiffenersLoaded = false;
                IsResetCollection = true;

                // The two flags above are set before this check, so they stay changed even when
                // RemoveAll is not the selected button.
                if (IsButtonSelected("RemoveAll"))
                {
                    DisableStiffenersUIControls();
                    IEnumerable<StiffenersModel> items = null;
                    // Manual stiffeners and those with ProfilesCount above zero are the ones kept;
                    // the join on integer Id maps them back to collection entries, and a
                    // duplicated Id would yield repeated entries.
                    items = ProjectStiffenerCollection.Where(p => p.IsManual || p.ProfilesCount > 0);
                    List<StiffenersModel> result = ProjectStiffenerCollection.Join(items,
                        tmp => Convert.ToInt32(tmp.Id),
                        tmp1 => Convert.ToInt32(tmp1.Id),
                        (tmp, tmp1) => tmp).ToList();

                    if (result != null && result.Count > 0)
                    {
                        string title = m_warning;
                        const string dialogType = "GE00245";
                        var fieldValues = result.Select(tmpMaterial => tmpMaterial.Stiffener.Designation).ToList();
                        string message = GetMessage(dialogType);
                        // One warning covers the whole set of kept stiffeners, with the text
                        // looked up for code GE00245.
                        m_DialogService.ShowDialog(title, message, MessageBoxButton.OK, MessageBoxImage.Hand, null);
                    }
                    if (result.Count > 0)
                    {
                        ProjectStiffenerCollection.Clear();
                        // m_isResetCollection is true only while the kept stiffeners are added
                        // back.
                        m_isResetCollection = true;
                        ProjectStiffenerCollection.AddRange(result);
                        m_isResetCollection = false;
                    }
                    else
                    {
                        ProjectStiffenerCollection.Clear();
                    }


                    //Memory Cleanup
                    mSColFeatures.Clear();
                    // After clearing, state returns to the "Master" selection and "Initialize"
                    // mode before the removal event is raised.
                    m_btnSelected = "Master";
                    m_sender = "Master";

                    IsInitialDataSet = true;
                    IsStfBtnEnabled = false;
                    IsProgress = false;
                    SelectedMode = "Initialize";
                    RemoveAllStiffenerEvent();

                    mSColKuskaFeatures.Clear();
                    StiffenersColKuskaFeatures.Clear();
                    // The old graphics view is cleaned up and a fresh one is resolved from the
                    // Unity container before AddStiffenersInModel runs.
                    GraphicsView.Cleanup();
                    GraphicsView = m_unityContainer.Resolve<StiffenerGraphicsView>();
                    AddStiffenersInModel();
                }
            }
        }


        private void RemovePMA()
        {
            // The PMA and MSTF parents themselves are not removed here, only their non-manual
            // children whose ParentId matches.
            var pmaItems = ProjectStiffenerCollection.Where(p => !p.IsManual && p.Profile.ProfileType == StiffenerProfileType.PMA);
            var orWebItem = ProjectStiffenerCollection.Where(p => !p.IsManual && p.Profile.ProfileType == StiffenerProfileType.MSTF);
            var resultPMA = ProjectStiffenerCollection.Join(pmaItems,
                tmp => Convert.ToInt32(tmp.Id),
                tmp1 => Convert.ToInt32(tmp1.Id),
                (tmp, tmp1) => tmp);

            // Both joins are deferred, so resultOrWeb is evaluated in the second loop, after the
            // PMA children are already removed.
            var resultOrWeb = ProjectStiffenerCollection.Join(orWebItem,
                tmpMSTF => Convert.ToInt32(tmpMSTF.Id),
                tmp1 => Convert.ToInt32(tmp1.Id),
                (tmpMSTF, tmp1) => tmpMSTF);
            List<StiffenersModel> remItems = new List<StiffenersModel>();

            // The foreach casts each PMA-profile entry to PMA; children are gathered into lists
            // first, so RemoveStiffener never runs while ProjectStiffenerCollection is being
            // enumerated.
            foreach (PMA item in resultPMA)
            {
                var webResult = ProjectStiffenerCollection.Where(p =>p.StiffenerType != EnumInputType.Manual && p.ParentId == item.Id).ToList();
                remItems.AddRange(webResult);
            }

            if (remItems != null)
            {
                foreach (var remItem in remItems)
                {
                    RemoveStiffener(remItem.Id);
                }
                // Starting a new list keeps the PMA children from being removed again in the MSTF
                // pass.
                remItems = new List<StiffenersModel>();

            }

            // Each MSTF entry is cast to MultiStiffenerModel, and its non-manual children are
            // collected the same way as for PMA parents.
            foreach (MultiStiffenerModel item in resultOrWeb)
            {
                var pmaResult = ProjectStiffenerCollection.Where(p => p.StiffenerType != EnumInputType.Manual && p.ParentId == item.Id).ToList();
                remItems.AddRange(pmaResult);
            }

            if (remItems != null)
            {
                foreach (var remItem in remItems)
                {
                    RemoveStiffener(remItem.Id);
                }
            }

        }

    }
}
