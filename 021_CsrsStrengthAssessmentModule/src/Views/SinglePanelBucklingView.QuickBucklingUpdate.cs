/*
 * Handles the update path of the panel buckling window. A confirmed click on the update button
 * starts one thread on BgforEval and another on Update_QuickBuckling. The second thread hands its
 * work to the UI thread, which picks the grid rows for the current appraisal and normalises their
 * stiffener types and blank web and flange values. The main grid is recalculated only if every
 * eligibility check passes. AddDescription builds profile labels from dimensions,
 * SaveProjectResourcesToSqlite writes master resources to a SQLite file, and InitializeComponent
 * builds the controls in code and wires their click handlers.
 */
using System;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Services;
using Csrs.DataModel.Entities;
using Csrs.DataModelModule;
using Microsoft.Practices.Unity;
using Csrs.Common.StructuralObjects;
using Csrs.Common.CommonEntities;
using Csrs.CustomControls;

namespace Csrs.StrengthAssessmentModule.Views
{
    /// <summary>
    /// Interaction logic for SinglePanelBuckling.xaml
    /// </summary>
    public partial class SinglePanelBucklingView : Window, System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Walks ModifiedPnlList, so that list must be filled first. A type of "Original" is
        /// swapped for the panel's stored original; any other type goes through the eligibility
        /// check. The first failed check breaks the loop and returns false, which leaves later
        /// panels unchanged. An empty list returns true.
        /// </summary>
        private bool UpdateOriginalToDefaultStfType()
        {
            bool bStatus = true;

            foreach (var pnl in ModifiedPnlList)
            {
                if (pnl.STFtype == "Original")
                    pnl.STFtype = pnl.OriginalSTFt;
                else
                {
                    // The primary stiffener type is checked together with its two ascending and
                    // two descending web and flange values, its strip flange value and the panel
                    // id as a string.
                    bStatus = ServiceLayerHelper.CheckPanelEligiblityBasedOnNoOfStf(this, pnl.STFtype, pnl.PlAscWS, pnl.PlAscFS, pnl.PlDescWS, pnl.PlDescFS, pnl.PlStrpAscFF, pnl.PID_TALMEVIO.ToString());
                    if (bStatus == false)
                        break;
                }

                if (pnl.STFaType == "Original")
                    pnl.STFaType = pnl.OriginalSTFa;
                else
                {
                    // The secondary stiffener is checked against its own five fields. A failure
                    // here also stops the whole loop, even when the primary check passed.
                    bStatus = ServiceLayerHelper.CheckPanelEligiblityBasedOnNoOfStf(this, pnl.STFaType, pnl.StfaWS, pnl.StfaFS, pnl.StfaWS_1, pnl.StfaFS_1, pnl.StfaFF, pnl.PID_TALMEVIO.ToString());
                    if (bStatus == false)
                        break;
                }



                // Web values that CheckBlankForNullOrZero reports as blank are stored as -1 rather
                // than left as they were.
                if (CheckBlankForNullOrZero(pnl.Web1) == true)
                    pnl.Web1 = -1;
                if (CheckBlankForNullOrZero(pnl.Web2) == true)
                    pnl.Web2 = -1;
                if (CheckBlankForNullOrZero(pnl.Web3) == true)
                    pnl.Web3 = -1;
                if (CheckBlankForNullOrZero(pnl.Web4) == true)
                    pnl.Web4 = -1;

                // A null flange gets three comma-separated zero values, so later code never sees
                // null in this field.
                if (pnl.Flange == null)
                    pnl.Flange = "0.000,0.000,0.000";

                 
            }

            // Each check overwrites bStatus and a false breaks the loop at once, so true here
            // means that every check that ran passed.
            return bStatus;
        }

        /// <summary>
        /// Joins the dimensions with default double-to-string conversion and appends
        /// extraDescription with no separator. For example, FB with _DW 200 and _TW 10 gives
        /// "200x10 FB". A type that is not listed returns null.
        /// </summary>
        private string AddDescription(double _DW, double _TW, double _BF, double _TF, StiffenerProfileType sType, string extraDescription = "")
        {
            string result = null;

            switch (sType)
            {
                case StiffenerProfileType.J:
                    result = _DW + "x" + _BF + "x" + _TW + " " + "IA" + extraDescription;
                    break;

                // Both types produce the same four-dimension IA label, with the flange width
                // before the web thickness.
                case StiffenerProfileType.JJ:
                case StiffenerProfileType.Jj:
                    result = _DW + "x" + _BF + "x" + _TW + "x" + _TF + " " + "IA" + extraDescription;
                    break;
                case StiffenerProfileType.FB:
                    result = _DW + "x" + _TW + " " + "FB" + extraDescription;
                    break;
                case StiffenerProfileType.T:
                    result = _DW + "x" + _TW + "+" + _BF + "x" + _TF + " " + "T" + extraDescription;
                    break;
                case StiffenerProfileType.L2:
                    result = _DW + "x" + _TW + "+" + _BF + "x" + _TF + " " + "L2" + extraDescription;
                    break;
                case StiffenerProfileType.BP:
                    result = _DW + "x" + _TW + " " + "BP" + extraDescription;
                    break;
                case StiffenerProfileType.L3:
                    result = _DW + "x" + _TW + "+" + _BF + "x" + _TF + " " + "L3" + extraDescription;
                    break;
                // st_L2 gives the same label text as L2, and L3_Curved_90_deg gives the same as
                // L3, so these types can't be told apart from the label alone.
                case StiffenerProfileType.st_L2:
                    result = _DW + "x" + _TW + "+" + _BF + "x" + _TF + " " + "L2" + extraDescription;
                    break;
                case StiffenerProfileType.L3_Curved_90_deg:
                    result = _DW + "x" + _TW + "+" + _BF + "x" + _TF + " " + "L3" + extraDescription;
                    break;
            }
            return result;
        }

        private void UpdateQuickBuckling_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Nothing starts unless the user answers Yes.
                if (MessageBoxResult.Yes == MessageBox.Show("Do you want to save the changes permanently to Panel.DB? ", "Panel Buckling - Update Panel Attributes", MessageBoxButton.YesNo, MessageBoxImage.Question))
                {
                    // ProcessName is set before either thread starts, so both threads can read it.
                    ProcessName = "Update";
                    EvalBg = new Thread(BgforEval);
                    EvalBg.Start();

                    Teval = new Thread(Update_QuickBuckling);
                    Teval.Start();
                }
            }
            catch (Exception)
            {
                // The catch only covers the dialog and the starting of the threads. Exceptions
                // thrown inside the threads don't reach it.
                MessageBox.Show("Problem While Updating Panel Attributes ", "Quick Buckling - Update Attributes", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        void Update_QuickBuckling()
        {
            // Set inside the dispatched action and read by nothing after it.
            var stfvalidate = true;

            var Rd = new Action(() =>
            {
                // The list is rebuilt from the grid on each run and keeps only rows whose
                // PID_TALMEVIO matches the current appraisal id. It runs on the UI thread because
                // it reads the grid's ItemsSource.
                ModifiedPnlList = dgQuickBuckling.ItemsSource.Where(mod => (ProcessControl.GetAppraisalId() == mod.PID_TALMEVIO)).ToList();

                // The status returned here is assigned to stfvalidate, so the main grid update
                // below runs only when every panel passes the eligibility check.
                stfvalidate = UpdateOriginalToDefaultStfType();
                if (stfvalidate == true)
                {
                    DataModelModule.DataViewModel.QuickBucklingModel.UpdatetheCalculationfromPanlBucklingToMainGrid();
                }

                else
                    MessageBox.Show("Incorrect or no attributes specified for the stiffener. Please review, add or correct the attribute values and re-run the evaluation. ");
            });
            // Invoke blocks this worker thread until the action has finished on the UI thread.
            this.Dispatcher.Invoke(Rd);
        }

        public static void SaveProjectResourcesToSqlite(string fileName)
        {
            try
            {
                // Both objects are resolved by name from GeckoDataGateway, so a failed resolve
                // falls into the catch.
                var sqlDb = GeckoDataGateway.Instance.Resolve<ISqliteDbManager>("SqliteDBManager");
                var rootobj = GeckoDataGateway.Instance.Resolve<Root>("Root");
                ObservableCollectionExtention<MaterialModel> MaterialModel = rootobj.AppraisalData.GetMasterResource<MaterialModel>();
                ObservableCollectionExtention<StiffenersModel> StiffenerModel = rootobj.AppraisalData.GetMasterResource<StiffenersModel>();
                ObservableCollectionExtention<EndConnectionModel> ECModel = rootobj.AppraisalData.GetMasterResource<EndConnectionModel>();
                ObservableCollectionExtention<BracketModel> BModel = rootobj.AppraisalData.GetMasterResource<BracketModel>();
                DateTime lastModihfiedDate = rootobj.LastModifyDate;
                // A null collection is skipped. The others are all written to the same file and
                // carry the root's last modify date.
                if (MaterialModel != null)
                {
                    sqlDb.SaveExternalMasterDataToSqlite("MaterialResource", MaterialModel, fileName, lastModihfiedDate);
                }
                if (StiffenerModel != null)
                {
                    sqlDb.SaveExternalMasterDataToSqlite("StiffenerResource", StiffenerModel, fileName, lastModihfiedDate);
                }
                if (ECModel != null)
                {
                    sqlDb.SaveExternalMasterDataToSqlite("ECResource", ECModel, fileName, lastModihfiedDate);
                }
                if (BModel != null)
                {
                    sqlDb.SaveExternalMasterDataToSqlite("BResource", BModel, fileName, lastModihfiedDate);
                }
            }
            catch (Exception ex)
            {
                // An exception stops any saves still pending and is reported with high priority
                // under the external resource category.
                NotificationDispatcher.Show(ex, EnumCategory.ExternalResource, EnumPriority.High);
            }
        }

        /// <summary>
        /// Builds the window in code and adds each control to MainGrid as a child. Each of the
        /// three buttons gets its click handler, and the window's Closing event is wired to
        /// Window_Closing.
        /// </summary>
        public void InitializeComponent()
        {
            Closing += Window_Closing;

            MainGrid = new Grid();

            LblLoading = new Label();
            MainGrid.Children.Add(LblLoading);

            BtnEvaluate = new CsrsButton();
            BtnEvaluate.Click += Evaluate_Click;
            MainGrid.Children.Add(BtnEvaluate);

            BtnReset = new CsrsButton();
            BtnReset.Click += ResetButton_Click;
            MainGrid.Children.Add(BtnReset);

            BtnUpdate = new CsrsButton();
            BtnUpdate.Click += UpdateQuickBuckling_Click;
            MainGrid.Children.Add(BtnUpdate);

            dgQuickBuckling = new CsrsXamDataGrid();
            MainGrid.Children.Add(dgQuickBuckling);

            Content = MainGrid;
        }
    }
}
