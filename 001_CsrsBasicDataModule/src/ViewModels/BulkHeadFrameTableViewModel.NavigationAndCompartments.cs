/*
 * Keeps compartment start and end frames in step with the bulkhead frame table, and controls when
 * the bulkhead frame table view may be left. When a move is confirmed that does not go to an
 * earlier tab, the view model subscribes to change events on the frame lists. It then copies the
 * rows' frame ranges into matching compartment records, but only if a pending-modification flag is
 * set. The flag is cleared afterwards. Which lists are copied depends on the bulk type: CTL uses
 * the two DH lists, and any other type uses the main list. The class also answers validation
 * queries through reflection and raises its own property change notifications.
 */
using System;
using System.Linq;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Input;
using Csrs.Common.Base;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Prism.Commands;
using Csrs.Common;
using Csrs.BasicDataModule.Views;
using Csrs.Common.StructuralObjects;
using Microsoft.Practices.Prism.Interactivity.InteractionRequest;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;

namespace Csrs.BasicDataModule.ViewModels
{
    public partial class BulkHeadFrameTableViewModel : BaseViewModel, INotifyPropertyChanged
    {
        public delegate void PropChangDelegate();
        delegate bool TestDelegate();

        #region "Methods"

        /// <summary>
        /// Shows a confirmation dialog through InteractionObject, which must be an
        /// InteractionRequest&lt;Confirmation&gt;. The method returns whatever the callback stored
        /// in _bResult by the time Raise returns, and false if the callback has not run yet.
        /// </summary>
        private bool OnRaiseConfirmation(string _sTitle, string _sContent)
        {
            var _bResult = false;

            var request = this.InteractionObject as InteractionRequest<Confirmation>;

            //ConfirmationWindow requered to have message and windowtitle
            Confirmation notify = new Confirmation();
            notify.Content = _sContent;
            notify.Title = _sTitle;

            request.Raise(notify,
                cb =>
                {
                    _bResult = cb.Confirmed ? true : false;
                }
            );
            return _bResult;
        }
        /// <summary>
        /// Builds a new, unattached CargoHold that carries only the given id and name.
        /// </summary>
        private CargoHold GetCargoHold(string p_Cargoname, int p_Cargoid)
        {
            CargoHold p_cargoHold = new CargoHold();
            p_cargoHold.CargoHoldId = p_Cargoid;
            p_cargoHold.CargoHoldName = p_Cargoname;
            return p_cargoHold;
        }

        /// <summary>
        /// Pushes each main frame table row's StartSbFr and EndSbFr into the compartment whose
        /// CargoHold id matches the row's CargoHoldId. The first match wins, and a row with no
        /// match gives null, which UpdateCompartmentInformation ignores.
        /// </summary>
        private void UpdateCompartmentCollection()
        {
            if (BulkHeadFrameTableModel != null && m_compartmentInformaationModel.CompartmentInformationList != null)
            {

                for (int index = 0; index < BulkHeadFrameTableModel.BulkheaderFrameTableList.Count(); ++index)
                {
                    var startSbFr = BulkHeadFrameTableModel.BulkheaderFrameTableList[index].StartSbFr;
                    var endSbFr = BulkHeadFrameTableModel.BulkheaderFrameTableList[index].EndSbFr;
                    var compInfo = m_compartmentInformaationModel.CompartmentInformationList.FirstOrDefault(p => p.CargoHold.CargoHoldId == BulkHeadFrameTableModel.BulkheaderFrameTableList[index].CargoHoldId);

                    UpdateCompartmentInformation(startSbFr, endSbFr, compInfo);
                }
            }
        }

        /// <summary>
        /// Does the same matching as UpdateCompartmentCollection, but for the CTL case: first the
        /// DHOT list, then the DH list. Each list is skipped independently when it is null, so a
        /// later row for the same cargo hold overwrites an earlier one.
        /// </summary>
        private void UpdateCompartmentInfoCollectionDHOTLCB()
        {
            if (BulkHeadFrameTableModel.BulkheaderFrameTableDHOTList != null && m_compartmentInformaationModel.CompartmentInformationList != null)
            {

                for (int index = 0; index < BulkHeadFrameTableModel.BulkheaderFrameTableDHOTList.Count(); ++index)
                {
                    var startDHOTCTSbFr = BulkHeadFrameTableModel.BulkheaderFrameTableDHOTList[index].StartSbFr;
                    var endDHOTCTSbFr = BulkHeadFrameTableModel.BulkheaderFrameTableDHOTList[index].EndSbFr;
                    var compInfo = m_compartmentInformaationModel.CompartmentInformationList.FirstOrDefault(p => p.CargoHold.CargoHoldId == BulkHeadFrameTableModel.BulkheaderFrameTableDHOTList[index].CargoHoldId);

                    UpdateCompartmentInformation(startDHOTCTSbFr, endDHOTCTSbFr, compInfo);
                }
            }

            if (BulkHeadFrameTableModel.BulkheaderDHFrameTableList != null && m_compartmentInformaationModel.CompartmentInformationList != null)
            {

                for (int index = 0; index < BulkHeadFrameTableModel.BulkheaderDHFrameTableList.Count(); ++index)
                {
                    var startLCBSbFr = BulkHeadFrameTableModel.BulkheaderDHFrameTableList[index].StartSbFr;
                    var endLCBSbFr = BulkHeadFrameTableModel.BulkheaderDHFrameTableList[index].EndSbFr;
                    var compInfo = m_compartmentInformaationModel.CompartmentInformationList.FirstOrDefault(p => p.CargoHold.CargoHoldId == BulkHeadFrameTableModel.BulkheaderDHFrameTableList[index].CargoHoldId);

                    UpdateCompartmentInformation(startLCBSbFr, endLCBSbFr, compInfo);
                }
            }
        }

        /// <summary>
        /// Writes a frame into a compartment boundary only outside data loading, only when
        /// compartments exist and a match was found, and only when that boundary's input type is
        /// InputType. For example, a row with StartSbFr 45 and EndSbFr null sets CompartmentStart
        /// to 45 and leaves CompartmentEnd unchanged; a boundary with another input type is never
        /// overwritten.
        /// </summary>
        private void UpdateCompartmentInformation(int? startFrame, int? endFrame, CompartmentInformation compInfo)
        {
            if (!BulkHeadFrameTableModel.IsLoadingData && m_compartmentInformaationModel.CompartmentInformationList != null && m_compartmentInformaationModel.CompartmentInformationList.Count > 0 && compInfo != null)
            {
                if (startFrame != null && compInfo.CompartmentStart.EnumInputType == EnumInputType.InputType)
                {
                    compInfo.CompartmentStart.DefaultValue = startFrame;
                    compInfo.CompartmentStart.EnumInputType = EnumInputType.InputType;
                }
                if (endFrame != null && compInfo.CompartmentEnd.EnumInputType == EnumInputType.InputType)
                {
                    compInfo.CompartmentEnd.DefaultValue = endFrame;
                    compInfo.CompartmentEnd.EnumInputType = EnumInputType.InputType;
                }
            }
        }
        #endregion
        #region "Overridden Methods"
        public override void OnNavigatedTo(NavigationContext navigationContext)
        {
        }

        public override void OnNavigatedFrom(NavigationContext navigationContext)
        {
            base.OnNavigatedFrom(navigationContext);
        }
        /// <summary>
        /// Confirm Navigation Request for BulkHeadFrameTable View
        /// </summary>
        /// <param name="navigationContext"></param>
        /// <param name="continuationCallback"></param>
        public override void ConfirmNavigationRequest(NavigationContext navigationContext, Action<bool> continuationCallback)
        {
            // Tab sequences are looked up by the target URI string and by this class's type name,
            // so both must be known to BaseRuleTable for the ordering check to apply.
            int? currentTabSequence = BaseRuleTable.GetTabSequence(navigationContext.Uri.OriginalString);
            int? thisViewTabSequence = BaseRuleTable.GetTabSequence(this.GetType().Name);
            // Moving to a tab that comes earlier, or to an unknown target, is allowed at once
            // without the base confirmation. For example, a target at sequence 3 from this view at
            // 5 passes. If this view's own sequence is null, the comparison is false and the
            // normal path runs.
            if (currentTabSequence == null || currentTabSequence < thisViewTabSequence)
            {
                continuationCallback(true);
                return;
            }
            base.ConfirmNavigationRequest(navigationContext, continuationCallback);
            // Subscriptions and compartment syncing happen only when EditModeFlag is 0.
            if (EditModeFlag == 0)
            {
                ShowCollapsed("BulkHeadFrameTableView", null);

                // These handlers are attached on every call that reaches this point.
                this.PropertyChanged += BulkHeadFrameTableViewModel_PropertyChanged;
                BulkHeadFrameTableModel.BulkheaderFrameTableList.ItemChanged += BulkHeadCollection_ItemChanged;

                // For CTL, the DH lists drive the compartment update and may be null, so each list
                // is checked before its handler is attached.
                if (BulkHeadFrameTableModel.EnumBulkType == BHDFrameType.CTL)
                {
                    if (BulkHeadFrameTableModel.BulkheaderFrameTableDHOTList != null)
                    {
                        BulkHeadFrameTableModel.BulkheaderFrameTableDHOTList.ItemChanged += BulkHeadDHOTCTCollection_ItemChanged;
                    }
                    if (BulkHeadFrameTableModel.BulkheaderDHFrameTableList != null)
                    {
                        BulkHeadFrameTableModel.BulkheaderDHFrameTableList.ItemChanged += BulkHeadDHOTCollection_ItemChanged;
                    }

                    // Syncing runs only when the DHOT modification flag was raised, and resetting
                    // the flag stops the same rows from being pushed again on the next navigation.
                    if (m_collModificationDHOT == true)
                    {
                        UpdateCompartmentInfoCollectionDHOTLCB();
                        m_collModificationDHOT = false;
                    }
                }
                else
                {
                    // Non-CTL types sync from the main list under their own flag, which is
                    // independent of the DHOT flag.
                    if (m_collModification == true)
                    {
                        UpdateCompartmentCollection();
                        m_collModification = false;
                    }
                }
            }
        }

        protected override string Model
        {
            // Gives the type name of BulkheadFrameTableModel, so the string follows any rename of
            // that type.
            get { return typeof(BulkheadFrameTableModel).Name; }
        }

        /// <summary>
        /// Implementation of IDataErrorInfo interface.
        /// </summary>
        /// <param name="columnName"></param>
        /// <returns></returns>
        public override string this[string columnName]
        {
            get
            {
                // Finds a public instance property of the runtime type by column name; an unknown
                // name yields null.
                PropertyInfo propInfo = this.GetType().GetProperty(columnName);
                if (propInfo != null)
                {
                    object newValue = propInfo.GetValue(this, null);
                    // Only property values that implement IDataErrorInfo contribute an error, and
                    // their object-level Error is returned; any other value yields null.
                    return newValue is IDataErrorInfo ? ((IDataErrorInfo)newValue).Error : null;
                }
                return null;
            }
            set
            {
                // Assignments go straight to the base indexer.
                base[columnName] = value;
            }
        }

        /// <summary>
        /// To Notify if Property has been changed...
        /// </summary>
        /// <param name="propName"></param>
        public event PropertyChangedEventHandler PropertyChanged;
        public virtual void NotifyPropertyChanged(String propName)
        {
            // Raises the change only when there is at least one subscriber, with this view model
            // as the sender.
            if (this.PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propName));
            }
        }
        #endregion
    }
}
