/*
 * Routes the 2D view's mouse events to one current operation, which SetCommand picks from a string
 * through a factory table. When that operation raises its completed event, its args go to a lazily
 * resolved controller. A persisted operation is then reset and stays active; any other one is
 * re-raised to this class's subscribers and cleared. A cancel clears the command first and then
 * re-raises. A separate mode string set by SetMode decides whether the Delete context menu is
 * attached. It also decides which entities count as valid and which ID is sent for them. Per-mode
 * visible and selectable layer name lists are built on request, and selections are forwarded to
 * the controller as selection commands.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Csrs.Common;
using Csrs.Modeler.Event.Operations;
using Csrs.Modeler.Interfaces.Transverse;
using Csrs.Modeler.Views;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.ServiceLocation;
using Point = devDept.Eyeshot.Entities.Point;
using IEntity = Csrs.Modeler.Interfaces.Transverse.IEntity;
using System;
using devDept.Eyeshot;

namespace Csrs.Modeler.Event
{
    internal class TxPickManager
    {
        /// <summary>
        /// Factory that builds an operation for the view. It may return null, as the "Arc" and
        /// "Line" entries do.
        /// </summary>
        public delegate BaseOperations OperationCreator(ViewportLayout viewport);

        public event OnOperationCompleted OperationCompleted;
        public event OnOperationCancelled OperationCancelled;

        private const string PointA = "PointA";
        private const string PointB = "PointB";
        private const string LineA = "LineA";
        private const string LineB = "LineB";

        private readonly TxModeler2DView m_viewPort;
        /// <summary>
        /// Resolved on first use by InitializeController and cached from then on.
        /// </summary>
        ITxController m_controller;
        /// <summary>
        /// Read by ProcessPickEvent. It is kept even when the table gave no operation, and emptied
        /// by ClearCommand.
        /// </summary>
        string m_commandType;
        /// <summary>
        /// Set by SetMode. It drives the context menu, IsValidEntity and GetEntityID.
        /// </summary>
        string m_selectedMode;
        DisplayModeType m_displayMode;
        SelectionModeType m_selectionMode;
        BaseOperations m_currentOperation;
        /// <summary>
        /// This is resolved when the manager is constructed, so ServiceLocator.Current must already
        /// be set up by then.
        /// </summary>
        readonly IEventAggregator m_eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();


        /// <summary>
        /// Keys use the default case-sensitive string comparison. "ModifySeam" is also chosen
        /// automatically by ProcessSeamSelection. "Arc" and "Line" give null, so their commands run
        /// with no operation receiving mouse events.
        /// </summary>
        readonly Dictionary<string, OperationCreator> m_operationsDecisionTable = new Dictionary<string, OperationCreator>()
        {
            { "ManualSelect", viewPort => new ManualSelectOperation(viewPort) },
            { "RadialSelect", viewPort => new RadialPickOperation(viewPort) },
            { "Arc", viewPort => null },
            { "Fillet", viewPort=> new FilleteOperation(viewPort) },
            { "Line", viewPort => null },
            { "OffsetLine", viewPort => new OffsetLineOperation(viewPort) },
            { "TrippingBracket",  viewPort => new TrippingBracketOperation(viewPort) },
            { "SeamLine" , viewPort => new SeamCreationOperation(viewPort) },
            { "StiffenerLine"  , viewPort => new StiffenerCreationOperation(viewPort) },
            { "ModifySeam" , viewPort => new ModifySeamOperation(viewPort) },
        };

        /// <summary>
        /// Holds a single "Delete" item. It is attached to the view only in the modes listed below.
        /// </summary>
        readonly ContextMenuStrip m_contextMenu = new ContextMenuStrip();

        /// <summary>
        /// These are exactly the four modes for which IsValidEntity can return true, so the menu
        /// appears only where deletable entities exist.
        /// </summary>
        readonly List<string> m_contextMenuDecisionTable = new List<string>()
        {
            { "SeamTab" },
            {"LocationTab" },
            { "FacePlateHSTab" },
            { "TrippingBracketTab" }
        };

        internal TxPickManager(TxModeler2DView viewport)
        {
            m_viewPort = viewport;
            // The menu handlers are wired once per manager. SetMode later only attaches or
            // detaches the menu.
            InitContextMenu();
        }

        internal void ExecuteCommand()
        {
        }

        /// <summary>
        /// The controller is resolved before the operation exists, so a completion raised during
        /// its first mouse event already has a target. Unknown names leave m_currentOperation null.
        /// A null name throws from Dictionary.ContainsKey.
        /// </summary>
        internal void SetCommand(string commandArgs)
        {
            InitializeController();
            m_commandType = commandArgs;
            m_currentOperation = GetCurrentOperation(commandArgs);
            if (m_currentOperation != null)
            {
                m_currentOperation.OperationCancelled += CurrentOperationCancelled;
                m_currentOperation.OperationCompleted += CurrentOperationCompleted;
            }
        }

        /// <summary>
        /// The handlers are detached first, so nothing the discarded operation raises later reaches
        /// this manager. Then the operation's flags are reset and the view's selection is cleared.
        /// </summary>
        internal void ClearCommand()
        {
            if (m_currentOperation != null)
            {
                m_currentOperation.OperationCancelled -= CurrentOperationCancelled;
                m_currentOperation.OperationCompleted -= CurrentOperationCompleted;
                m_currentOperation.ResetOperation();
            }

            m_currentOperation = null;
            m_commandType = string.Empty;
            m_viewPort.Entities.ClearSelection();
        }

        internal void ModelerContextMenuOpening()
        {
        }

        /// <summary>
        /// Each mouse handler does nothing without an operation. Any exception from the operation
        /// is logged and the command is cleared, so a failing operation stops receiving input.
        /// </summary>
        internal void sketcher_MouseMove(MouseMoveEventArgs e)
        {
            if (m_currentOperation == null)
            {
                return;
            }

            try
            {
                m_currentOperation.OnMouseMove(e);
            }
            catch (System.Exception ex)
            {
                Logger.Error(MessageProvider.TransverseErrorMessage(ex.Message, null));
                ClearCommand();
            }
        }

        /// <summary>
        /// Same guard and error handling as for mouse move.
        /// </summary>
        internal void sketcher_MouseDown(MouseDownEventArgs e)
        {
            if (m_currentOperation == null)
            {
                return;
            }

            try
            {
                m_currentOperation.OnMouseDown(e);
            }
            catch (System.Exception ex)
            {
                Logger.Error(MessageProvider.TransverseErrorMessage(ex.Message, null));
                ClearCommand();
            }
        }

        /// <summary>
        /// Same guard and error handling as for mouse move.
        /// </summary>
        internal void sketcher_MouseUp(MouseUpEventArgs e)
        {
            if (m_currentOperation == null)
            {
                return;
            }
            try
            {
                m_currentOperation.OnMouseUp(e);
            }
            catch (System.Exception ex)
            {
                Logger.Error(MessageProvider.TransverseErrorMessage(ex.Message, null));
                ClearCommand();
            }
        }

        /// <summary>
        /// Same guard and error handling as for mouse move.
        /// </summary>
        internal void sketcher_MouseClick(MouseClickEventArgs e)
        {
            if (m_currentOperation == null)
            {
                return;
            }
            try
            {
                m_currentOperation.OnMouseClick(e);
            }
            catch (System.Exception ex)
            {
                Logger.Error(MessageProvider.TransverseErrorMessage(ex.Message, null));
                ClearCommand();
            }
        }

        #region Private Methods

        #region [Operations]

        /// <summary>
        /// For example, "Fillet" gives a new FilleteOperation, "Line" gives null, and an unlisted
        /// name such as "Circle" also gives null.
        /// </summary>
        private BaseOperations GetCurrentOperation(string operationType)
        {
            if (m_operationsDecisionTable.ContainsKey(operationType))
            {
                return m_operationsDecisionTable[operationType](m_viewPort);
            }

            return null;
        }

        /// <summary>
        /// The args always go to the controller first, and a controller error is only logged so the
        /// rest still runs. A persisted operation is reset and kept for the next pick. Any other
        /// operation is reported to subscribers while m_currentOperation is still set, and only
        /// then cleared.
        /// </summary>
        private void CurrentOperationCompleted(CompletedEventArgs e)
        {
            try
            {
                ExecuteCommand(e.EventArgs);
            }
            catch (System.Exception ex)
            {
                Logger.Error(MessageProvider.TransverseErrorMessage(ex.Message, null));
            }

            if (m_currentOperation.IsPersisted)
            {
                m_currentOperation.ResetOperation();
                return;
            }

            if (OperationCompleted != null)
            {
                OperationCompleted(e);
            }

            ClearCommand();
        }

        /// <summary>
        /// The command is cleared before subscribers are told, so during their handler no operation
        /// is current.
        /// </summary>
        private void CurrentOperationCancelled(CancelEventArgs e)
        {
            ClearCommand();
            if (OperationCancelled != null)
            {
                OperationCancelled(e);
            }
        }
        #endregion

        #region [Context Menu]
        /// <summary>
        /// The ?? keeps the first resolved controller. The container is only asked again while the
        /// field is still null.
        /// </summary>
        private void InitializeController()
        {
            m_controller = m_controller ?? CsrsFrameworkHelper.ResolveContainerObject<ITxController>("TxController");
        }

        private void InitContextMenu()
        {
            m_contextMenu.Opening += contextMenu_Opening;
            m_contextMenu.Closing += contextMenu_Closing;
            m_contextMenu.Items.Add("Delete", CustomResourceManager.GetDeleteImage(), OnDelete);
        }

        /// <summary>
        /// Opening is cancelled unless some selected entity is valid for the mode. In "SeamTab",
        /// for example, only a selected ITxSeamLine lets the menu open.
        /// </summary>
        private void contextMenu_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            e.Cancel = !m_viewPort.Entities.Any(p => IsValidEntity(p) && p.Selected == true);
        }

        private void contextMenu_Closing(object sender, ToolStripDropDownClosingEventArgs e)
        {
        }

        #endregion
        /// <summary>
        /// Only selected entities that are IEntity and valid for the mode are collected, and
        /// GetEntityID repeats the validity check. In "LocationTab", for example, each stiffener's
        /// StiffenerID is sent instead of its ID. The args are marked completed before they go to
        /// the controller.
        /// </summary>
        internal void OnDelete(object sender, System.EventArgs e)
        {
            InitializeController();
            var entityIDs = m_viewPort.Entities.Where(entity => entity is IEntity && entity.Selected && IsValidEntity(entity)).Select(entity => GetEntityID(entity)).ToArray();

            var deletionOperationArgs = new DeletionOperationEventArgs("Delete", entityIDs);
            deletionOperationArgs.IsOperationCompleted = true;
            ExecuteCommand(deletionOperationArgs);
        }

        /// <summary>
        /// The menu is attached for the four listed modes and detached (null) for any other,
        /// including null.
        /// </summary>
        internal void SetMode(string mode)
        {
            m_selectedMode = mode;
            m_viewPort.ContextMenuStrip = m_contextMenuDecisionTable.Contains(m_selectedMode) ? m_contextMenu : null;
        }

        /// <summary>
        /// Every mode starts from the five shared layers. An unknown mode returns just those five.
        /// "StrakeTab" gives 5 + 2 boundary + 1 longitudinal strake + 3 seam + 3 strake = 14 names.
        /// </summary>
        internal List<string> GetVisibleLayersList(string mode)
        {
            var visibileLayerList = new List<string>();
            visibileLayerList.AddListValues("Default", "Segment", "SelectedEdge", "LongitudinalStiffener", "HorizontalStringer");
            switch (mode)
            {
                case "BoundaryTab":
                    visibileLayerList.AddListValues("Boundary", "SelectedBoundary");
                    break;
                case "HorizontalStringerTab":
                    visibileLayerList.AddListValues("Boundary", "SelectedBoundary");
                    visibileLayerList.AddListValues("FacePlate", "DefinedFacePlate");
                    visibileLayerList.AddListValues("TrippingBracket");
                    visibileLayerList.AddListValues("Bracket");
                    break;
                case "SeamTab":
                // The two modes share this branch. Only StrakeTab also adds the strake layers.
                case "StrakeTab":
                    visibileLayerList.AddListValues("Boundary", "SelectedBoundary");
                    visibileLayerList.AddListValues("LongitudinalStrakes");
                    visibileLayerList.AddListValues("Seam", "SelectedSeam", "HoverSeam");
                    if (mode == "StrakeTab")
                    {
                        visibileLayerList.AddListValues("Strake", "Selectedstrake", "DisplayStrake");
                    }
                    break;
                case "LocationTab":
                // Both modes share this branch, and each adds its own stiffener layer at the end.
                case "StiffenerPropertyTab":
                    visibileLayerList.AddListValues("Boundary", "SelectedBoundary");
                    visibileLayerList.AddListValues("Seam", "SelectedSeam");
                    visibileLayerList.AddListValues("Strake", "Selectedstrake", "DisplayStrake");
                    visibileLayerList.AddListValues("LongitudinalStrakes");
                    if (mode == "LocationTab")
                    {
                        visibileLayerList.AddListValues("StiffenerLocationLayer");
                    }
                    else
                    {
                        visibileLayerList.AddListValues("StiffenerPropertiesLayer");
                    }
                    break;
                case "EPPTab":
                    visibileLayerList.AddListValues("Boundary", "SelectedBoundary");
                    visibileLayerList.AddListValues("Seam", "SelectedSeam");
                    visibileLayerList.AddListValues("StiffenerPropertiesLayer");
                    visibileLayerList.AddListValues("EPP", "SelectedEPP");
                    break;
                case "FacePlateHSTab":
                    visibileLayerList.AddListValues("Boundary", "SelectedBoundary");
                    visibileLayerList.AddListValues("FacePlate", "DefinedFacePlate");
                    break;
                case "TrippingBracketTab":
                    visibileLayerList.AddListValues("Boundary", "SelectedBoundary");
                    visibileLayerList.AddListValues("FacePlate", "DefinedFacePlate");
                    visibileLayerList.AddListValues("TrippingBracket");
                    break;
            }

            return visibileLayerList;
        }

        /// <summary>
        /// Only "Default" is selectable in every mode, so an unknown mode returns that one name.
        /// For "TrippingBracketTab" the list is Default, TrippingBracket, LongitudinalStiffener.
        /// </summary>
        internal List<string> GetSelectableLayersList(string mode)
        {
            var selectionLayerList = new List<string>();
            selectionLayerList.AddListValues("Default");
            switch (mode)
            {
                case "BoundaryTab":
                    selectionLayerList.AddListValues("Boundary", "SelectedBoundary");
                    selectionLayerList.AddListValues("Segment", "SelectedEdge");
                    break;
                case "HorizontalStringerTab":
                    selectionLayerList.AddListValues("HorizontalStringer");
                    selectionLayerList.AddListValues("LongitudinalStiffener");
                    break;
                case "SeamTab":
                case "StrakeTab":
                    selectionLayerList.AddListValues("LongitudinalStrakes");
                    selectionLayerList.AddListValues("Seam", "SelectedSeam");
                    if (mode == "StrakeTab")
                    {
                        selectionLayerList.AddListValues("Strake", "Selectedstrake", "DisplayStrake");
                    }
                    break;
                case "LocationTab":
                case "StiffenerPropertyTab":
                    selectionLayerList.AddListValues("LongitudinalStrakes");
                    selectionLayerList.AddListValues("LongitudinalStiffener", "HorizontalStringer");
                    selectionLayerList.AddListValues("Stiffener", "SelectedStiffener");
                    if (mode == "LocationTab")
                    {
                        selectionLayerList.AddListValues("StiffenerLocationLayer");
                    }
                    else
                    {
                        selectionLayerList.AddListValues("StiffenerPropertiesLayer");
                    }
                    break;
                case "EPPTab":
                    selectionLayerList.AddListValues("EPP", "SelectedEPP");
                    break;
                case "TrippingBracketTab":
                    selectionLayerList.AddListValues("TrippingBracket", "LongitudinalStiffener");
                    break;
                case "FacePlateHSTab":
                    selectionLayerList.AddListValues("FacePlate", "DefinedFacePlate");
                    break;
            }

            return selectionLayerList;
        }

        /// <summary>
        /// Returns the position of the layer name in the view's layer collection, despite the
        /// variable's name. The checks run in this order, so an entity matching several interfaces
        /// gets the first match. Null, or none of the four types, gives 0.
        /// </summary>
        internal int GetLayerIndex(IEntity entity, bool bSelected = true)
        {
            if (entity == null)
            {
                return 0;
            }
            var entityLayerName = 0;
            if (entity is ITxStiffenerProperty)
            {
                entityLayerName = m_viewPort.Layers.IndexOf(bSelected ? "SelectedStiffener" : "Stiffener");
            }
            else if (entity is ITxSeamLine)
            {
                entityLayerName = m_viewPort.Layers.IndexOf(bSelected ? "SelectedSeam" : "Seam");
            }
            else if ((entity is ITxSegment))
            {
                entityLayerName = m_viewPort.Layers.IndexOf(bSelected ? "SelectedEdge" : "Segment");
            }
            else if ((entity is ITxStrakes))
            {
                entityLayerName = m_viewPort.Layers.IndexOf(bSelected ? "Selectedstrake" : "Strake");
            }
            return entityLayerName;
        }

        /// <summary>
        /// Only four modes accept entities, and each accepts one interface. Every other mode, and a
        /// null entity, gives false.
        /// </summary>
        internal bool IsValidEntity(Entity entity)
        {
            if (entity == null)
            {
                return false;
            }
            switch (m_selectedMode)
            {
                case "SeamTab":
                    return (entity as ITxSeamLine != null);
                case "LocationTab":
                    return (entity as ITxStiffenerProperty != null);
                case "FacePlateHSTab":
                    return (entity as ITxFacePlate != null);
                case "TrippingBracketTab":
                    return (entity as ITxTrippingBracket != null);
                default:
                    return false;
            }
        }

        /// <summary>
        /// Gives 0 for entities that are not valid in the current mode. Valid entities must also
        /// implement the transverse IEntity for the ID read to succeed, which OnDelete checks
        /// before calling this.
        /// </summary>
        private double GetEntityID(Entity entity)
        {
            if (!IsValidEntity(entity))
            {
                return 0;
            }
            var entityId = (entity as Csrs.Modeler.Interfaces.Transverse.IEntity).ID;
            switch (m_selectedMode)
            {
                case "LocationTab":
                    entityId = (entity as ITxStiffenerProperty).StiffenerID;
                    break;
                case "StiffenerPropertyTab":
                    entityId = (entity as ITxStiffenerProperty).StiffenerGroupID;
                    break;
            }
            return entityId;
        }

        /// <summary>
        /// A selection of exactly one seam line may first start a ModifySeam command. Then every
        /// IEntity in the list is sent as a selection command. A null or empty list sends a
        /// selection command with a null entity array instead.
        /// </summary>
        internal void ProcessSelectEvent(List<Entity> selectEntities, EViewports viewType = EViewports.LeftView)
        {
            if (selectEntities != null && selectEntities.Count > 0)
            {
                if (selectEntities.All(p => p is ITxSeamLine) && (selectEntities.Count == 1))
                {
                    ProcessSeamSelection(selectEntities.First() as ITxSeamLine);
                }

                var entities = selectEntities.Where(ent => ent is IEntity).Select(ent => ent as IEntity).ToArray();
                var selectData = new SelectionOperationEventArgs("SelectionCommand", entities);
                ExecuteCommand(selectData);
                return;
            }
            Csrs.Modeler.Interfaces.Transverse.IEntity[] entitie = null;
            var selectCancel = new SelectionOperationEventArgs("SelectionCommand", entitie);
            ExecuteCommand(selectCancel);
        }

        /// <summary>
        /// The controller is resolved here as well, so callers need no earlier SetCommand.
        /// </summary>
        private void ExecuteCommand(Csrs.Modeler.Event.Operations.BaseOperationEventArgs selEventArgs)
        {
            InitializeController();
            m_controller.ExecuteCommand(selEventArgs);
        }

        /// <summary>
        /// An active operation is left alone, so picking a seam never replaces a command in
        /// progress.
        /// </summary>
        private void ProcessSeamSelection(ITxSeamLine seamLine)
        {
            if (m_currentOperation != null)
            {
                return;
            }
            SetCommand("ModifySeam");
        }

        internal void SetDisplayMode(DisplayModeType displayType)
        {
            m_displayMode = displayType;
        }

        internal void SetSelectionMode(SelectionModeType selectionMode)
        {
            m_selectionMode = selectionMode;
        }

        /// <summary>
        /// The pick goes by the command type set last, not by the current operation. Types other
        /// than "Line" and "OffsetLine" do nothing.
        /// </summary>
        internal void ProcessPickEvent(Point location)
        {
            switch (m_commandType)
            {
                case "Line":
                    ExecuteLineCommand();
                    break;
                case "OffsetLine":
                    ExecuteOffsetLineCommand();
                    break;
            }
        }

        private void ExecuteLineCommand()
        {
        }

        private void ExecuteOffsetLineCommand()
        {
        }
        #endregion
    }

    internal static class ListExtensions
    {
        /// <summary>
        /// A null list or a null array is ignored. A call with no values passes an empty array and
        /// adds nothing.
        /// </summary>
        internal static void AddListValues<T>(this List<T> selectList, params T[] values)
        {
            if (selectList != null && values != null)
            {
                selectList.AddRange(values);
            }
        }
    }
}
