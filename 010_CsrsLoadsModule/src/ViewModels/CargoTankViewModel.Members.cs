using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Csrs.Common;
using Csrs.Common.StructuralObjects;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using Microsoft.Practices.Unity;

namespace Csrs.LoadsModule.ViewModels
{
    /// <summary>
    /// Members of the cargo tank view model that its pieces and its two views call and no piece
    /// defines, written from those callers: the project's models, the set-up the constructor and
    /// the navigation start, the highlight and selection hand-over to the views, and the
    /// remembered values the cleared cells take again.
    /// </summary>
    public partial class CargoTankViewModel
    {
        private int _tabIndex;
        private bool m_isInitialized;
        private bool m_isCHAvailable;
        private List<object> m_highLightTankInEditMode, m_highLightRowIdColl;
        private readonly List<object> HighLightSourceSideInEditMode = new List<object>();
        private readonly List<object> CHrowindex = new List<object>();

        #region Project data
        /// <summary>The open project's data.</summary>
        private static Root ProjectRoot => CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");

        /// <summary>The centre tanks (one per hold) and the port side tanks of the tanker screen.</summary>
        public ObservableCollectionExtention<TankInformation> TankInformationCollection => CargoTankModel.CTDHOTColl.TankInfoColl;
        public ObservableCollectionExtention<CargoTank> CargoTankCollection => CargoTankModel.CTDHOTColl.CTPortSideColl;

        /// <summary>
        /// The holds the tank and hold rows are checked against (the pieces' bulkhead list and
        /// ship holds): the engine room first, which takes no rows (hence their "holds - 1"), then
        /// the bulkhead frame table's cargo holds; empty while the table has none.
        /// </summary>
        private List<CargoHold> HoldsWithEngineRoom
        {
            get
            {
                if (BHFModel.BHDInfo.CHCollection.Count == 0)
                    return new List<CargoHold>();
                if (m_engineRoomHold == null)
                {
                    m_engineRoomHold = new CargoHold();
                    m_engineRoomHold.CargoName.Value = GetResourceString("EngineRoom");
                }
                return new[] { m_engineRoomHold }.Concat(BHFModel.BHDInfo.CHCollection).ToList();
            }
        }

        private CargoHold m_engineRoomHold;

        /// <summary>
        /// The frame locations around the midship hold: its aft bulkhead (After) and forward
        /// bulkhead (Before), at their distances from the aft end.
        /// </summary>
        private List<FrameLocation> FrameLocations
        {
            get
            {
                var hold = BHFModel.BHDInfo.CHCollection.FirstOrDefault(h => h.StartFrame.Value <= m_midshipFrameNo && m_midshipFrameNo <= h.EndFrame.Value)
                    ?? BHFModel.BHDInfo.CHCollection.FirstOrDefault();
                return new List<FrameLocation>
                {
                    new FrameLocation(EnableType.After, FrameDistance(hold?.StartFrame.Value)),
                    new FrameLocation(EnableType.Before, FrameDistance(hold?.EndFrame.Value)),
                };
            }
        }

        private enum EnableType { Before, After }

        private sealed class FrameLocation
        {
            public FrameLocation(EnableType location, double distance) { Location = location; Distance = distance; }
            public EnableType Location { get; }
            public double Distance { get; }
        }

        /// <summary>The distance of a frame from the aft end, by the frame table's spacings.</summary>
        private double FrameDistance(int? frame)
        {
            return frame.HasValue && FrameTable != null ? FrameTable.FramePosition(frame.Value) : 0D;
        }
        #endregion

        #region Set-up
        /// <summary>The texts of the bulkhead frame table and of the cargo tank and hold screens.</summary>
        private void InitializeRulesDefine()
        {
            SetLocalizeAttributeBulkheadResource("Csrs.Resources.BulkHeadFrameTable");
            SetLocalizeAttributeCargoTankResource("Csrs.Resources.CargoTankAndCargoHold");
        }

        /// <summary>Marks the centre and side tank values as calculated or not yet calculated.</summary>
        private void InitializeRuleDefineTank(bool isCalculated)
        {
            m_isCenterTankCalculated = isCalculated;
            m_isSideTankCalculated = isCalculated;
        }

        private void AddResources(string resourceName)
        {
            m_resources.Add(resourceName);
        }

        private readonly List<string> m_resources = new List<string>();

        /// <summary>
        /// The screen's set-up on each navigation to it: the project's models, the handlers and
        /// the rows built from the holds once, then the rows brought up to the holds.
        /// </summary>
        private void SubscribeCargoTankEvents()
        {
            if (!m_isInitialized)
            {
                m_isInitialized = true;
                Initialize();
                return;
            }
            if (Csrs.Common.AppContext.Current.ShipType == ShipType.BulkCarrier)
                InitializeCargoHoldRuleDefineColl();
            else
                InitializeCargoTankRules();
        }

        /// <summary>The mid-hold values the rule engine finds, which calculated cells take.</summary>
        private void InitializeCalculableCommandInfo()
        {
            m_ruleManager.ProcessMidHoldInformation(out m_bh, out m_bib, out m_hhpl);
        }

        /// <summary>One rule-defined and one additional row per hold.</summary>
        private void InitializeCargoHoldRuleDefineColl()
        {
            LoadCargoHoldValues();
        }

        /// <summary>The tank rows per hold for the project's frame type.</summary>
        private void InitializeCargoTankRules()
        {
            SetShipFrameType();
            LoadCargoTankValues();
        }

        private void SetLoadingFrameTypeTransverseOrDoubleHull()
        {
            SetVisiblityBHDWithCL = false;
            SetVisiblityDHOTWithCBHD = true;
            LoadCollectionForCLAndInLine();
        }

        private void SetLoadingFrameTypeLongitudinal()
        {
            SetVisiblityBHDWithCL = true;
            SetVisiblityDHOTWithCBHD = false;
            LoadCollectionForCLAndInLine();
        }

        /// <summary>The frame of the midship (half the rule length from the aft perpendicular) and its offset from the frame.</summary>
        private void GetMidShipframeNumber(ref int frameNo, ref int offset)
        {
            double midship = ProjectRoot.PrincipleParticularsModel.RuleLength.Value / 2D;
            if (FrameTable == null) return;
            var nearest = FrameTable.FrameLocations.OrderBy(l => Math.Abs(l.DistanceFromAP.Value - midship)).FirstOrDefault();
            if (nearest == null) return;
            frameNo = nearest.FrameNumber.Value;
            offset = (int)Math.Round(midship - nearest.DistanceFromAP.Value);
        }

        /// <summary>Records the confirmed hold rows' checks.</summary>
        private void ValidateCargoHolds(IEnumerable<CHRuleDefine> holds)
        {
            foreach (var hold in holds ?? Enumerable.Empty<CHRuleDefine>())
                hold.ValidateData();
        }

        /// <summary>The selected tab: the additional tab sets up its holds' non-prismatic loading.</summary>
        private void _pubSelectedTabIndex(int index)
        {
            _tabIndex = index;
            AdditionalTabNonPrismaticLoading(index);
        }
        #endregion

        #region Texts
        /// <summary>The text of the key in the screen's resources (the bulkhead frame table's first), else the key.</summary>
        private string GetResourceString(string key)
        {
            return m_resources.Select(resource => CsrsFrameworkHelper.GetLocalizedDescription(key, resource)).FirstOrDefault(text => text != null) ?? key;
        }

        private string GetDisplayText(string key) => GetResourceString(key);

        /// <summary>The frame a tank row shows for its bulkhead.</summary>
        private string GetIdealFrameValue(int? frame) => frame.HasValue ? frame.Value.ToString() : string.Empty;

        /// <summary>The group a hold row is shown under: the hold's name.</summary>
        private string GetBulkheadGroupName(string holdId) => holdId;

        public string BHDVisibility { get; set; }
        #endregion

        #region Views' state
        public bool IsTwoRowVisible { get; set; }
        public bool IsEnabledVTS { get; set; }
        public bool IsEnabledBreadth { get; set; }
        public bool IsEnabledLfsForCargoTank { get; set; }
        public bool IsCalcIconVisible { get; set; }
        public bool AreAllInputSet { get; private set; }
        public string ModifiedCargoTank { get; set; }
        public double? VTSWithSOTMoment { get; set; }
        public bool IsValidationInProgress { get; private set; }
        public List<object> RelatedZones { get; set; }
        public List<object> RelatedAFTWTBFrameSections { get; set; }
        public List<object> RelatedFOREWTBFrameSections { get; set; }

        /// <summary>Whether any hold is non-prismatic (its mid-hold values are shown).</summary>
        public bool IsCHAvailable
        {
            get { return m_isCHAvailable; }
            set { m_isCHAvailable = value; MidInfoVisibiliy = value; RaisePropertyChanged("IsCHAvailable"); }
        }

        /// <summary>The centre tank rows to highlight (handed on at once: the list is copied).</summary>
        public List<object> HighLightTankInEditMode
        {
            get { return m_highLightTankInEditMode; }
            set { m_highLightTankInEditMode = value?.ToList(); RaisePropertyChanged("HighLightTankInEditMode"); }
        }

        /// <summary>The port side tank rows to highlight.</summary>
        public List<object> HighLightRowIdColl
        {
            get { return m_highLightRowIdColl; }
            set { m_highLightRowIdColl = value?.ToList(); RaisePropertyChanged("HighLightRowIdColl"); }
        }

        private void OnTabPropertyChanged(List<object> rows) { RuleDefineTankSelected = rows?.ToList(); }

        private void OnSidePropertyChanged(List<object> rows) { AdditionalHoldSelected = rows?.ToList(); }

        private void UpdatePassabilityErrorCode(bool allFilled) { AreAllInputSet = allFilled; }

        private void SetValidationFlag(bool isValidating) { IsValidationInProgress = isValidating; }

        /// <summary>Shows the mid-hold values while a rule-defined hold is non-prismatic.</summary>
        private void VisibilityOfMenuItems()
        {
            int count = 0;
            SetVisibilityForMidHold(ref count);
            MidInfoVisibiliy = count > 0;
        }

        /// <summary>Counts the holds that take mid-hold values: the non-prismatic ones, rule-defined or additional.</summary>
        private void GetAdditionalMidCHCount(ref int count)
        {
            count += CargoTankModel.CTBCColl.CHRuleDefineColl.Count(h => h.NonPrismatic.Value)
                + CargoTankModel.CTBCColl.CHAdditional.CHColl.Count(h => h.NonPrismatic.Value);
        }

        /// <summary>Whether the hold's stool volume (VTS) is calculated: its row keeps the calculated input type.</summary>
        private bool IsCalculated(string holdId)
        {
            var row = CargoTankModel.CTBCColl.CHRuleDefineColl.FirstOrDefault(r => r.HoldID.Value == holdId);
            return row != null && row.VTS.InputType == EnumInputType.Calculated;
        }

        /// <summary>The one VTS every bulkhead takes: it applies to the holds whose stool volume is calculated.</summary>
        private bool IsUniqueVtsApplicable(string holdName)
        {
            return CargoTankModel.CTBCColl.CHRuleDefineColl.Any(r => r.HoldName.Value == holdName && IsCalculated(r.HoldID.Value));
        }

        /// <summary>Whether the tank of the hold is selected (checked) in its grid.</summary>
        private bool IsTankChecked(string holdId, bool isSideTank)
        {
            return isSideTank
                ? CargoTankCollection.Any(t => t.HoldId.Value == holdId && t.IsSelected)
                : TankInformationCollection.Any(t => t.HoldId.Value == holdId && t.IsSelected);
        }

        /// <summary>The tank rows are built from the holds: a row is deleted with its hold, not here.</summary>
        private void CheckRowDelete(CsrsRowDeletingEventArgs args, bool isSideTank)
        {
            if (args != null)
                args.CanDelete = false;
        }
        #endregion

        #region Calculations
        /// <summary>
        /// The breadths the cleared cells of a tank take again: those of the tank at the same
        /// bulkhead frame, where it holds them.
        /// </summary>
        private void OBT80_btop_Calculation(string bhd, int tankId, ref double? breadth, ref double? b80, ref double? btop, ref double? btopSide)
        {
            var tank = TankInformationCollection.FirstOrDefault(t => t.BHD == bhd && t.Breadth.Nvalue.HasValue);
            if (tank == null) return;
            breadth = tank.Breadth.Nvalue;
            b80 = tank.B80.Nvalue ?? b80;
            btop = tank.Btop.Nvalue ?? btop;
            var side = CargoTankCollection.FirstOrDefault(t => t.BHD == bhd && t.Btop.Nvalue.HasValue);
            btopSide = side?.Btop.Nvalue ?? btopSide;
        }

        /// <summary>The side tank's remembered values: its top breadth and frame span.</summary>
        private void CalculateCargoTankValues(CargoTank tank, int tankId)
        {
            if (m_isSideTankCalculated) return;
            double? breadth = null, b80 = null, btop = null;
            OBT80_btop_Calculation(tank.BHD, tankId, ref breadth, ref b80, ref btop, ref m_btopside);
            tank.Lfs.Nvalue = tank.Lfs.Nvalue ?? m_lfs;
        }
        #endregion

        #region Selection hand-over
        /// <summary>The view model the selected hold rows go to.</summary>
        private CargoTankViewModel s_nonRuleCalculationsViewModel => this;

        /// <summary>The selected hold's frame and limits with the rows, per ship type.</summary>
        private static class ReadOnlySelect
        {
            public static void RowSelectionChangedLC(CargoTankViewModel vm, int vmax, int mmax, int? frame, ObservableCollection<object> holds)
            {
                vm.SelectedCargo = holds.ToList();
            }
        }

        private static class ProductSelect
        {
            public static void RowSelectionChanged(CargoTankViewModel vm, int vmax, int mmax, int? frame, ObservableCollection<object> holds)
                => ReadOnlySelect.RowSelectionChangedLC(vm, vmax, mmax, frame, holds);
        }

        private static class CargoTank_LNGSelect
        {
            public static void RowSelectionChanged(CargoTankViewModel vm, int vmax, int mmax, int? frame, ObservableCollection<object> holds)
                => ReadOnlySelect.RowSelectionChangedLC(vm, vmax, mmax, frame, holds);
        }

        private static class SlTankmmv
        {
            public static void RowSelectionChanged(CargoTankViewModel vm, int vmax, int mmax, int? frame, ObservableCollection<object> holds)
                => ReadOnlySelect.RowSelectionChangedLC(vm, vmax, mmax, frame, holds);
        }

        /// <summary>The bulkhead parameters of the selection: the inputs enabled for the frame type.</summary>
        private void PopulateBulkheadParameters() => SetShipFrameType();

        /// <summary>Checks the load conditions of an additional hold.</summary>
        private static class CHolderSideStrengthHelper
        {
            public static void ValidateStrengthOrFormular(CHLoadCondition condition) => condition.ValidateData();
        }
        #endregion
        #region Views' calls
        /// <summary>The rows of a check-box click (the cargo tank view's grids).</summary>
        public List<int> TempRows { get; } = new List<int>();

        /// <summary>The load case rows of a check-box click (the cargo hold view's grids).</summary>
        public List<int> SelectedLoadCaseIndexList { get; } = new List<int>();

        /// <summary>The cargo hold tables under the names the cargo hold view gives them (CargoTank.CargoHold.RuleDefine ...).</summary>
        public CargoTankModel CargoTank => CargoTankModel;

        /// <summary>The tank rows and cargo tanks the views hand to the drawing.</summary>
        public ObservableCollectionExtention<TankInformation> LoadTankInformationList => TankInformationCollection;
        public ObservableCollectionExtention<CargoTank> CenterTankList => CargoTankCollection;

        /// <summary>The hold tables the named screen lays out in the drawing ("Cargo_Hold": the cargo hold screen's).</summary>
        public CargoHoldBC GetLayoutData(string screen) => screen == "Cargo_Hold" ? CargoTankModel.CTBCColl : null;

        /// <summary>The bulkhead frame type of the project (the frame table's).</summary>
        public BHDFrameType CurrentBHDFrameType => BHFModel.BHDFrameType.Value;

        /// <summary>Whether the hull form is non-wall-side (the centre tank label is shown then).</summary>
        public bool IsNonWallSideHullForm() => CurrentBHDFrameType == BHDFrameType.NonWallSide;

        /// <summary>
        /// Calculates the centre tank rows again after a check box of the rows changed: the rows
        /// given, or every row when none are given.
        /// </summary>
        public void AutoCalculateCenterTank(List<int> rows)
        {
            foreach (int row in rows ?? Enumerable.Range(0, TankInformationCollection.Count).ToList())
                if (row >= 0 && row < TankInformationCollection.Count)
                    CalculateCenterTankValues(TankInformationCollection[row], row);
        }

        /// <summary>The same for the port side tank rows.</summary>
        public void AutoCalculatePSTank(List<int> rows)
        {
            foreach (int row in rows ?? Enumerable.Range(0, CargoTankCollection.Count).ToList())
                if (row >= 0 && row < CargoTankCollection.Count)
                    CalculateCargoTankValues(CargoTankCollection[row], row);
        }

        /// <summary>
        /// Hands the rule-defined hold rows of a check-box click to the drawing: the rows given,
        /// or every checked row when none are given.
        /// </summary>
        public void SelectRuleDefinedLoadCases(List<int> rows)
        {
            RuleDefineTankSelected = SelectedRows(CargoTankModel.CTBCColl.CHRuleDefineColl, rows, r => r.IsSelected);
        }

        /// <summary>The same for the additional hold rows.</summary>
        public void SelectAdditionalLoadCases(List<int> rows)
        {
            AdditionalHoldSelected = SelectedRows(CargoTankModel.CTBCColl.CHAdditional.CHColl, rows, h => h.IsSelected);
        }

        private static List<object> SelectedRows<T>(IList<T> table, List<int> rows, Func<T, bool> isChecked)
        {
            var chosen = rows == null ? table.Where(isChecked) : rows.Where(i => i >= 0 && i < table.Count).Select(i => table[i]);
            return chosen.Cast<object>().ToList();
        }
        #endregion
    }
}
