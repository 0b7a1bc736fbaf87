/*
 * Keeps web-frame spacing tables consistent as users edit StartFrame, EndFrame and spacing cells.
 * The three change handlers share one delegate shape (table, frame type, change arguments), and
 * the row insert and delete actions share a row-index shape; both kinds are held in string-keyed
 * dictionaries. For frame types other than Floor and Hopper, an edit checks the row against the
 * row above, may append a blank row once the last row is complete, and rechecks superset/subset
 * relations between rows. Floor and Hopper edits go through CommonOperation instead. Every handler
 * ends with OnSpacingChange on the edited index.
 */
using Infragistics.Windows.DataPresenter.Events;
using Csrs.DataModel.Entities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Items = System.Windows.Controls.ItemCollection;
using Csrs.Common.Base;
using Csrs.Common.Interfaces;
using Csrs.Common.CommonEntities;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.StructuralObjects;
using Csrs.Common.Command;
using Constants = Csrs.Common.Constants;
using System.ComponentModel;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Logging;
using Microsoft.Practices.Unity;
using Csrs.Common;
using Csrs.NonRuleCalculationsModule;
using Csrs.DataModel;
using System.Windows.Controls;

namespace Csrs.BasicDataModule.ViewModels
{
    public partial class WebFrameTableViewModel : BaseViewModel, INotifyPropertyChanged

    {
        /// <summary>
        /// Shape shared by the start-frame, end-frame and spacing handlers below: the edited table,
        /// its frame type, and change arguments whose Index is the edited row.
        /// </summary>
        private delegate void PropChngDelagte(ObservableCollectionExtention<WebFrameSpacing> FrameSpacingCollection, FrameType FrameType, NotifyCollectionChangeEventArgs e);
        /// <summary>
        /// Shape for row insert and delete actions, which receive only the target row index; there
        /// is one insert field and one delete field for each of the eleven table kinds below.
        /// </summary>
        private delegate void DGManipulationDelegate(int rowIndex);
        private PropChngDelagte m_startFrameChngDelegate;
        private PropChngDelagte m_endFrameChngDelegate;
        private PropChngDelagte m_NoOfspacingChngDelegate;
        private DGManipulationDelegate m_insertFloorRowDelegate;
        private DGManipulationDelegate m_deleteFloorRowDelegate;
        private DGManipulationDelegate m_insertHopperRowDelegate;
        private DGManipulationDelegate m_deleteHopperRowDelegate;
        private DGManipulationDelegate m_insertSideShellRowDelegate;
        private DGManipulationDelegate m_deleteSideShellRowDelegate;
        private DGManipulationDelegate m_insertTopSideRowDelegate;
        private DGManipulationDelegate m_deleteTopSideRowDelegate;
        private DGManipulationDelegate m_insertDuctKeelRowDelegate;
        private DGManipulationDelegate m_deleteDuctKeelRowDelegate;
        private DGManipulationDelegate m_insertSideTransverseRowDelegate;
        private DGManipulationDelegate m_deleteSideTransverseRowDelegate;
        private DGManipulationDelegate m_insertDeckTransverseRowDelegate;
        private DGManipulationDelegate m_deleteDeckTransverseRowDelegate;
        private DGManipulationDelegate m_insertLowerStoolRowDelegate;
        private DGManipulationDelegate m_deleteLowerStoolRowDelegate;
        private DGManipulationDelegate m_insertUpperStoolRowDelegate;
        private DGManipulationDelegate m_deleteUpperStoolRowDelegate;
        private DGManipulationDelegate m_insertAftForeDeckRowDelegate;
        private DGManipulationDelegate m_deleteAftForeDeckRowDelegate;
        private DGManipulationDelegate m_insertAftForeSideRowDelegate;
        private DGManipulationDelegate m_deleteAftForeSideRowDelegate;
        /// <summary>
        /// Maps a string key to one of the per-column change handlers.
        /// </summary>
        private Dictionary<string, PropChngDelagte> m_PropertyChangedDecisions = new Dictionary<string, PropChngDelagte>();
        /// <summary>
        /// Maps a string key to one of the row insert or delete delegates.
        /// </summary>
        private Dictionary<string, DGManipulationDelegate> m_DGManipulations = new Dictionary<string, DGManipulationDelegate>();
        /// <summary>
        /// Static, so every instance of this view model shares one flag rather than each table
        /// holding its own.
        /// </summary>
        public static bool isLoading = false;
        private IResourceProvider m_ResourceProvider;
        private IDialogService m_dialogService;
        #region Private Object
        private FrameTableModel m_FrameTableModel;
        public WebFrameTableModel m_webFrameTableModel;
        private string m_selectedRegion;
        private BulkheadFrameTableModel m_bulkHeadTableModel;
        private BaseCommand m_contextMenuCommand, m_validateFrameSpacing, m_SelectionChanged;
        #endregion Private Object
        private const string _spacing = "Spacing";
        private bool m_IsDependentFilled;
        #region Frameselected

        private object m_FrameSelected;

        private object m_FrameSelectedDeck;

        private object m_FrameSelectedSide;

        private object m_FrameSelectedUpper;

        private object m_FrameSelectedLower;


        #endregion frameselected


        #region vairable declaration
        private ILoggerFacade m_logger;
        private IUnityContainer m_UnityContainer;
        private BaseCommand m_deletedFloor;
        private BaseCommand m_deletedHopper;
        private BaseCommand m_deletedSideshell;
        private BaseCommand m_deletedTopSide;
        private BaseCommand m_deletedSideTransverse;
        private BaseCommand m_deletedDeckTransverse;
        private BaseCommand m_deletedUpper;
        private BaseCommand m_deletedLower;
        private BaseCommand m_deletedDuckKeel;
        private BaseCommand m_deletedAftDeck;
        private BaseCommand m_deletedAftSide;
        #endregion vairable declaration
        public string screenSelected;

        private BaseCommand m_insertingCommandFloor;
        private BaseCommand m_deletingCommandFloor;
        private BaseCommand m_insertingCommandHopper;
        private BaseCommand m_deletingCommandHopper;
        private BaseCommand m_insertingCommandSideShell;
        private BaseCommand m_deletingCommandSideShell;
        private BaseCommand m_insertingCommandSideTransverse;
        private BaseCommand m_deletingCommandSideTransverse;
        private BaseCommand m_insertingCommandDeckTransverse;
        private BaseCommand m_deletingCommandDeckTransverse;
        private BaseCommand m_insertingCommandTopSide;
        private BaseCommand m_deletingCommandTopSide;
        private BaseCommand m_insertingCommandDuctKeel;
        private BaseCommand m_deletingCommandDuctKeel;
        private BaseCommand m_insertingCommandAftForeDeck;
        private BaseCommand m_deletingCommandAftForeDeck;
        private BaseCommand m_insertingCommandAftForeSide;
        private BaseCommand m_deletingCommandAftForeSide;
        private BaseCommand m_insertingCommandLowerStool;
        private BaseCommand m_deletingCommandLowerStool;
        private BaseCommand m_insertingCommandUpperStool;
        private BaseCommand m_deletingCommandUpperStool;
        #region DictionaryVariable
        /// <summary>
        /// Lookup from a string name to its FrameType.
        /// </summary>
        private Dictionary<string, FrameType> m_DicFrames;
        /// <summary>
        /// Name of the command being run; while it is "Paste", the end-frame and spacing handlers
        /// never append a blank row.
        /// </summary>
        private string m_executeCommName;
        private string m_deckORTopSide;

        #endregion DictionaryVariable

        /// <summary>
        /// A fresh GUID string per instance, so each view model gets a key distinct from every
        /// other instance.
        /// </summary>
        private string m_VMErrorKey = Guid.NewGuid().ToString();

        public WebFrameTableViewModel(IRegionManager regionManager, IEventAggregator eventAggregator, ILoggerFacade _logger, IUnityContainer unitycontainer, IDialogService _dialogservice) :
            base(regionManager, eventAggregator)
        {
            // The services are assigned before the two setup calls, so they are already set while
            // the constructor runs those calls.
            m_logger = _logger;
            m_UnityContainer = unitycontainer;
            m_dialogService = _dialogservice;

            ApplyPropertyChnaged();
            InitializeWebFrameTable(true);
        }

        /// <summary>
        /// Handles a StartFrame edit at row e.Index. For non-Floor/Hopper tables, only rows after
        /// the first are checked against the row above. Floor and Hopper rows go to CommonOperation
        /// instead.
        /// </summary>
        private void OnStartFrameChanged(ObservableCollectionExtention<WebFrameSpacing> FrameSpacingCollection, FrameType FrameType, NotifyCollectionChangeEventArgs e)
        {
            if (FrameType != FrameType.Floor && FrameType != FrameType.Hopper)
            {
                int? FrameStart = FrameSpacingCollection[e.Index].StartFrame.Nvalue;
                // A start value that is present but differs from the previous row's end is kept as
                // typed, and the row is only revalidated.
                if (e.Index != 0 && FrameStart != null && FrameStart != FrameSpacingCollection[e.Index - 1].EndFrame.Nvalue)
                {
                    FrameSpacingCollection[e.Index].ValidateData();
                }
                else if (e.Index != 0 && FrameStart == null && FrameSpacingCollection[e.Index - 1].EndFrame.Nvalue != null)
                {
                    // An emptied start is refilled from the row above: if row 1 is cleared and row
                    // 0 ends at frame 20, row 1 starts at 20 again.
                    FrameSpacingCollection[e.Index].StartFrame.Nvalue = FrameSpacingCollection[e.Index - 1].EndFrame.Nvalue;
                    FrameSpacingCollection[e.Index].ValidateData();
                }
                else if (e.Index != 0)
                {
                    // The remaining non-first cases are a start equal to the previous end, or both
                    // values empty; these still revalidate the row.
                    FrameSpacingCollection[e.Index].ValidateData();
                }
            }
            #region Validation
            if (FrameType == FrameType.Floor || FrameType == FrameType.Hopper)
            {
                CommonOperation(e.Index, FrameSpacingCollection);
            }
            // Runs for every frame type and every row, including row 0.
            OnSpacingChange(e.Index, FrameSpacingCollection, FrameType);

            #endregion Validation
        }
        #region Event
        /// <summary>
        /// Handles an EndFrame edit with the same steps as OnSpacingChanged, except that exceptions
        /// here are not caught.
        /// </summary>
        private void OnEndFrameChanged(ObservableCollectionExtention<WebFrameSpacing> FrameSpacingCollection, FrameType FrameType, Csrs.Common.StructuralObjects.NotifyCollectionChangeEventArgs e)
        {
            if (FrameType != FrameType.Floor && FrameType != FrameType.Hopper)
            {
                // Despite its name, this holds the edited row itself, which is passed with the new
                // row to OnColumnDataerrorDialog.
                WebFrameSpacing previousModel = FrameSpacingCollection.ElementAt(e.Index);
                // A blank row is appended only when the edited row has a start, an end and a
                // non-zero spacing count, no paste is running, the row is last, and every row
                // passes IsValid. With three rows, editing index 2 can append a fourth; editing
                // index 1 cannot.
                if (FrameSpacingCollection[e.Index].EndFrame.Nvalue != null && FrameSpacingCollection[e.Index].StartFrame.Nvalue != null && FrameSpacingCollection[e.Index].NoOfFSBtwnWF.Nvalue != null && FrameSpacingCollection[e.Index].NoOfFSBtwnWF.Nvalue != 0 && m_executeCommName != "Paste" && FrameSpacingCollection.Count == e.Index + 1 && !FrameSpacingCollection.Any(WS => !WS.IsValid()))
                {
                    WebFrameSpacing myNewWFS = new WebFrameSpacing();


                    FrameSpacingCollection.Add(myNewWFS);
                    OnColumnDataerrorDialog(previousModel, myNewWFS);
                }
                // The superset/subset check runs after every such edit, whether or not a row was
                // appended.
                OnChangedSuperSetSubsetRelationFrameSpacing(FrameSpacingCollection);
            }
            else
            {
                CommonOperation(e.Index, FrameSpacingCollection);
            }
            #region Event Calling
            // Row indices are renumbered after a possible append and before OnSpacingChange
            // receives the edited index.
            this.ReArrangeRowIndex(FrameSpacingCollection);
            OnSpacingChange(e.Index, FrameSpacingCollection, FrameType);
            List<FrameSpacing> frameSpacingList = m_FrameTableModel.FrameSpacing.Where(p => p.EndFrame != null).ToList();
            #endregion Event calling
        }

        /// <summary>
        /// Handles a spacing edit with the end-frame steps, but any exception is logged at high
        /// priority instead of reaching the caller.
        /// </summary>
        private void OnSpacingChanged(ObservableCollectionExtention<WebFrameSpacing> FrameSpacingCollection, FrameType FrameType, Csrs.Common.StructuralObjects.NotifyCollectionChangeEventArgs e)
        {
            try
            {
                if (FrameType != FrameType.Floor && FrameType != FrameType.Hopper)
                {
                    WebFrameSpacing previousModel = FrameSpacingCollection.ElementAt(e.Index);
                    // Same append rule as for end-frame edits; the zero check stops a row with no
                    // spacing count from adding a blank row.
                    if (FrameSpacingCollection[e.Index].EndFrame.Nvalue != null && FrameSpacingCollection[e.Index].StartFrame.Nvalue != null && FrameSpacingCollection[e.Index].NoOfFSBtwnWF.Nvalue != null && FrameSpacingCollection[e.Index].NoOfFSBtwnWF.Nvalue != 0 && m_executeCommName != "Paste" && FrameSpacingCollection.Count == e.Index + 1 && !FrameSpacingCollection.Any(WS => !WS.IsValid()))
                    {
                        WebFrameSpacing myNewWFS = new WebFrameSpacing();
                        FrameSpacingCollection.Add(myNewWFS);
                        OnColumnDataerrorDialog(previousModel, myNewWFS);
                    }
                    OnChangedSuperSetSubsetRelationFrameSpacing(FrameSpacingCollection);
                }
                else
                {
                    CommonOperation(e.Index, FrameSpacingCollection);
                }
                #region Event Calling
                this.ReArrangeRowIndex(FrameSpacingCollection);
                OnSpacingChange(e.Index, FrameSpacingCollection, FrameType);
                #endregion Event calling
            }
            catch (Exception ex)
            {
                // Only the message is logged, and the steps after the failing call are skipped.
                m_logger.Log(ex.Message, Category.Exception, Priority.High);
            }
        }
        #endregion event
    }
}
