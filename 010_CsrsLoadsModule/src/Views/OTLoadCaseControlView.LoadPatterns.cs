/*
 * Handles three actions for the strength load pattern grid: adding a user-defined load pattern,
 * saving all load patterns, and saving one tank for a pattern. Adding builds a pattern with fixed
 * default settings. It copies tank names and line indexes from the first standard pattern, appends
 * the result to the standard list, then selects and scrolls to the new grid row. Saving goes
 * through the shared process master holder and keeps the results passed back by reference only
 * when the error code is zero. Each handler expects DataContext to be a LoadCaseViewModel.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using Infragistics.Windows.DataPresenter;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModelEntities.Model;
using Csrs.LoadsModule.ViewModels;
// This piece names the process master's holder CSRSModel.
using CSRSModel = Csrs.LoadsModule.ViewModels.DACWrapperInstance;


namespace Csrs.LoadsModule.Views
{
    /// <summary>
    /// Interaction logic for OTLoadCaseControlView.xaml
    /// </summary>
    public partial class OTLoadCaseControlView : BaseView
    {

        private void btn_AddLoadPattern_Click(object sender, RoutedEventArgs e)
        {
            // The row count is taken before the add, so it later serves as the row index to select
            // and as the number of scroll steps. With 3 rows, row 3 is selected after 3
            // line-downs.
            int ni = this.xdg_OilTankerStrengthLoadPattern.Records.Count;

            LoadCaseViewModel vm = this.DataContext as LoadCaseViewModel;
            LoadCaseControlModel lcm = vm.LoadCaseControlModel;

            int iLoadPatternNum = lcm.LoadPatternCount;


            // The counter is raised before it is used, so a count of 4 yields ID 5 and a suffix of
            // 5.
            lcm.LoadPatternCount = iLoadPatternNum + 1;

            List<LoadPattern> existingLoadPatterns = lcm.GetLoadCaseStandard().Where(x => x.IsUserDefined).ToList();

            LoadPattern lp = new LoadPattern();
            // The first standard pattern supplies the tank lists, so the standard list must
            // already hold at least one pattern.
            LoadPattern clonedLp = lcm.GetLoadCaseStandard()[0];
            // The prefix is UA only for a double-hull DHOT selection and UB for every other ship
            // and hull combination.
            if ((ApplicationUtilities.SelectedShipType(CSRSModel.Instance.processMaster) == ShipType.DHOT) && (ApplicationUtilities.SelectedHullType(CSRSModel.Instance.processMaster) == HullType.DoubleHull))
            {
                lp.LoadPatternID.SetValue("UA" + lcm.LoadPatternCount.ToString());
            }
            else
            {
                lp.LoadPatternID.SetValue("UB" + lcm.LoadPatternCount.ToString());
            }

            lp.ID.SetValue(lcm.LoadPatternCount);
            lp.IsUserDefined = true;

            lp.LoadType.SetValue("Seagoing");
            lp.UDLFillAndPump.SetValue(false);
            lp.NSWCOption = false;
            lp.TankLPPILLType = false;

            lp.CargoSetting = new CargoSetting();
            lp.CargoSetting.IsApplyCustomLGL.SetValue(true);
            lp.CargoSetting.DataSource.SetValue("NoRule");
            lp.StillWater.SetValue(true);
            lp.CargoSetting.IsCargoParcelControlActive.SetValue(true);
            lp.CargoSetting.CargoHeadToHeight.SetValue(-1);

            lp.SeagoingBendingSetting = new SeagoingBendingSetting();
            lp.SeagoingBendingSetting.FullLengthHogging.SetValue(true);
            lp.SeagoingBendingSetting.PreSetBendingMoment.SetValue(true);
            lp.SeagoingBendingSetting.UseLocalSectionModulus.SetValue(true);
            lp.SeagoingBendingSetting.MultiplicationFactor.SetValue(-1);

            lp.HarbourBendingSetting = new HarbourBendingSetting();
            lp.HarbourBendingSetting.FullLengthHogging.SetValue(true);
            lp.HarbourBendingSetting.PreSetBendingMoment.SetValue(true);
            lp.HarbourBendingSetting.UseLocalSectionModulus.SetValue(true);
            lp.HarbourBendingSetting.MultiplicationFactor.SetValue(-1);

            lp.ExportSetting = new ExportSetting();

            // Only each cargo tank's line index and name are copied. Every new tank starts
            // unchecked, with status CARGOEMPTY and weight master name "0".
            for (int iCount = 0; iCount < clonedLp.CargoTanks.Count; iCount++)
            {
                var cTank = new LDCSCargoTanks();
                cTank.lineIndex = clonedLp.CargoTanks[iCount].lineIndex;
                cTank.tankName.SetValue(clonedLp.CargoTanks[iCount].tankName.Value);

                cTank.enableCheck.SetValue(false);
                cTank.enableCheck.InputType = EnumInputType.Default;
                cTank.loadWeightMasterName = "0";
                cTank.tankStatus = Convert.ToInt32(ModelEnum.LOADSTATUS.CARGOEMPTY);
                lp.CargoTanks.Add(cTank);
            }

            // The ballast collection is replaced with a new empty one before filling, while cargo
            // tanks are added to whatever collection the new pattern already holds.
            lp.BallastTanks = new Collection<LDCSBallastTanks>();


            for (int iCount = 0; iCount < clonedLp.BallastTanks.Count; iCount++)
            {
                var bTank = new LDCSBallastTanks();
                bTank.lineIndex = clonedLp.BallastTanks[iCount].lineIndex;
                bTank.tankName.SetValue(clonedLp.BallastTanks[iCount].tankName.Value);

                bTank.enableCheck.SetValue(false);
                bTank.enableCheck.InputType = EnumInputType.Default;
                bTank.loadWeightMasterName = "0";
                bTank.tankStatus = Convert.ToInt32(ModelEnum.LOADSTATUS.CARGOEMPTY);

                lp.BallastTanks.Add(bTank);
            }

            lcm.GetLoadCaseStandard().Add(lp);

            // Clearing the selection first leaves the new row as the only selected record.
            // UpdateLayout runs before scrolling so the grid has laid out that row.
            this.xdg_OilTankerStrengthLoadPattern.SelectedItems.Records.Clear();
            this.xdg_OilTankerStrengthLoadPattern.Records[ni].IsSelected = true;
            this.xdg_OilTankerStrengthLoadPattern.UpdateLayout();

            for (int i = 0; i < ni; i++)
            {
                this.xdg_OilTankerStrengthLoadPattern.ScrollInfo.LineDown();
            }
        }

        private void btn_SaveLoadPattern_Click(object sender, RoutedEventArgs e)
        {
            LoadCaseViewModel vm = this.DataContext as LoadCaseViewModel;

            var lstLoadPatternIDs = new List<string>();

            // A true result from EditLastLoadPattern ends the save before any data is written.
            if (vm.LoadCaseControlModel.EditLastLoadPattern(false))
            {
                return;
            }

            vm.ErrorModel = null;

            LDCSHelper ldcsHelper = vm.LoadCaseControlModel.LdcsHelper;

            List<LoadCaseData> lstLoadCaseData = vm.LoadCaseControlModel.LoadCaseStandardData;
            // The helper and the data list go by reference, so SaveLDCS may hand back replacements
            // for either one.
            CSRSModel.Instance.SaveLDCS(CSRSModel.Instance.processMaster, ref ldcsHelper, ref lstLoadCaseData);

            // Error code 0 adopts the returned helper and data, code 100 is ignored silently, and
            // any other code shows a warning and keeps the old values.
            if (CSRSModel.Instance.processMaster.LDCSErrorCode == 0)
            {
                vm.LoadCaseControlModel.LdcsHelper = ldcsHelper;
                vm.LoadCaseControlModel.LoadCaseStandardData = lstLoadCaseData;
            }
            else if (CSRSModel.Instance.processMaster.LDCSErrorCode != 100)
            {
                MessageBox.Show("SaveLDCS error.", "LoadCase Control Warning", MessageBoxButton.OK, MessageBoxImage.Warning);
            }

            // The code is reset after every save attempt, so the next save starts from zero.
            CSRSModel.Instance.processMaster.LDCSErrorCode = 0;
        }

        /// <summary>
        /// Saves a single tank by wrapping it in a dictionary keyed by its tank ID and saving it
        /// under the STRENGTH analysis for the pattern's ID. For standard patterns, it also records
        /// the tank name in the pattern-to-tank map.
        /// </summary>
        private void SaveLDCSTank(LoadPattern lp, TankInfo tank)
        {
            var tankInfo = new Dictionary<int, TankInfo>();
            tankInfo.Add(tank.tankId, tank);

            CSRSModel.Instance.SaveLDCSTank(CSRSModel.Instance.processMaster, ModelEnum.AnalysisType.STRENGTH, lp.LoadPatternID.Value, ref tankInfo);

            // User-defined patterns are saved but not recorded in the pattern-to-tank map.
            if (lp.IsUserDefined) return;

            var lpTankDic = (this.DataContext as LoadCaseViewModel).LoadCaseControlModel.LoadPatternToTankDicGetter();

            // An existing entry gets the name through AddUniqueItem, and a new entry starts a list
            // holding just this tank name.
            if (lpTankDic.Keys.Contains(lp.LoadPatternID.Value))
            {
                lpTankDic[lp.LoadPatternID.Value].AddUniqueItem(tank.tankName);
            }
            else
            {
                lpTankDic.Add(lp.LoadPatternID.Value, new List<string>() { tank.tankName });
            }
        }
    }
}
