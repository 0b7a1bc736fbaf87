/*
 * Manages the fine-mesh screening sub-structures of this view model. It resets and undoes edits to
 * the selected opening, asks the user to confirm panel changes, and pushes element selections to
 * the rule-engine data access layer and to a remote peer. Confirmation goes through
 * ConfirmStrChange. On acceptance the selected elements and definition inputs are repopulated. On
 * refusal UndoSubStrChange picks a typed reset through GetUndoAction and queues it on the WPF
 * dispatcher, between actions that set and clear m_IsResetInProgress. Remote commands are
 * pipe-delimited strings sent through m_SocketServices. Several methods read or replace the shared
 * SelectedOpening, StrFMScreeningStructures and m_FineMeshFolder.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using Csrs.Interfaces;

using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities;
using Csrs.Common.CommonEntities.Enumeration;

using Csrs.DataModel.Entities;

using Csrs.Stage2.Common.ViewInterfaces;
using Csrs.DataModelEntities.Model.Stage2Model.FEModel;

using TORNENO.RuleEngineWrapper.DAC;

using Csrs.Common.StructuralObjects;
using Microsoft.Practices.Prism.Regions;



using StringTable = Csrs.DataModel.Entities.ApplicationHelper;

namespace Csrs.StrengthAssessmentModule.ViewModel
{
    public partial class FineMeshScreeningViewModel : BaseViewModel, IFineMeshGroupTreeInteractions
    {
        // method resets the opening definition inputs of the selected opening
        private void ClearOpeningDefInputs()
        {
            // Dimension, width, height and the picked fine-mesh elements are blanked before
            // PopulateDefinitionInputs runs, so the inputs are rebuilt from an empty opening.
            this.SelectedOpening.Dimension.Value = default(double?);
            this.SelectedOpening.Width.Value = default(double?);
            this.SelectedOpening.Height.Value = default(double?);
            this.SelectedOpening.ClearFineMeshElements();
            PopulateDefinitionInputs(this.SelectedOpening);

            // ClearOpeningDef is queued with BeginInvoke rather than called directly, so it runs
            // later on the UI thread, after PopulateDefinitionInputs has already refreshed the
            // inputs.
            if(SelectedOpening!=null)
                System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    this.SelectedOpening.ClearOpeningDef();
                }));
        }
        /// <summary>
        /// Leaving the page unhooks ItemChanged so collection edits made while away do not reach
        /// the handler, drops the sub-detail view cache, and resets the bracket-toe, renaming and
        /// add-name state.
        /// </summary>
        public override void OnNavigatedFrom(Microsoft.Practices.Prism.Regions.NavigationContext navigationContext)
        {
            m_IsNavigatedTo = false;
            StrFMScreeningStructures.ItemChanged -= StrFMScreeningStructures_ItemChanged;
            ClearSubDetailViewCache();
            IsBracketToe = false;
            m_IsRenaming = false;
            m_AddNewName = string.Empty;
            //Inform remote that user exits FM Screening page.
            m_SocketServices.SendCommand(@"csrs_fmscreen.destruct|");
        }
        /// <summary>
        /// Returns false only when the panel has changed and the user declines; unlike
        /// ConfirmCommitOrUndo, nothing is rolled back here, and the caller must act on the false
        /// result. An unchanged panel returns true with no prompt.
        /// </summary>
        internal bool AllowSubStrChange(StrengthFMSubStructure subStr)
        {           
            if (subStr.HasPanelChanged())
            {
                if(!ConfirmStrChange(subStr))
                    return false;
                PopulateSelectedElements(subStr);
                PopulateDefinitionInputs(subStr);
                // The cache is dropped only when the confirmed structure is the one on display, so
                // its detail views are rebuilt from the new elements.
                if (subStr == SelectedOpening)
                    ClearSubDetailViewCache();
            }

            return true;
        }
        /// <summary>
        /// A non-empty newPlateID must parse as an integer, because int.Parse throws otherwise. For
        /// example, "57" stores 57 in BrktToeID, sets m_BktToePlateEditing and sends
        /// "csrs_fmscreen.set_brk_toe_plate|57|". A blank ID only clears BrktToeID and sends
        /// nothing.
        /// </summary>
        internal void BktToePlateEdited(string newPlateID)
        {
            if (string.IsNullOrEmpty(newPlateID))
            {
                //if user blanks the ID, we reset 
                SelectedOpening.BrktToeID.Value = default(int?);
            }
            else
            {
                SelectedOpening.BrktToeID.Value = int.Parse(newPlateID);
                m_BktToePlateEditing = true;
                string cmd = string.Format("csrs_fmscreen.set_brk_toe_plate|{0}|", newPlateID);
                m_SocketServices.SendCommand(cmd);
            }
        }


        // method to confirm commit/undo as per the user interaction with changed property
        private bool ConfirmCommitOrUndo(StrengthFMSubStructure subStr, string propName)
        {
            // Returns the user's answer. Yes commits by repopulating elements and inputs; no
            // reverts just the property named by propName.
            bool isSuccess = ConfirmStrChange(subStr);
            if (isSuccess)
            {
                //If user acknowledges change, we need to commit change
                PopulateSelectedElements(subStr);
                PopulateDefinitionInputs(subStr);
                if (subStr == SelectedOpening)
                    ClearSubDetailViewCache();
                
                return isSuccess;
            }
            
            UndoSubStrChange(subStr, propName);
                          
            return isSuccess;
        }
        // method to undo the structure changes using the corresponding undoable property
        private void UndoSubStrChange(StrengthFMSubStructure subStr, string propName)
        {
            //Housekeeping before undoing..Enclosed within Action Delegate since, 
            //while undoing we set flag to false thereby rasing PropertyChanged event
            Action<object> preAction = (o) => { m_IsResetInProgress = true; };
            Action<object> postAction = (o) => { m_IsResetInProgress = false; };
            
            // propName must match an attribute name known to the sub-structure. When GetUndoAction
            // finds no supported type, the method returns before queuing anything, so the reset
            // flag is never touched.
            IDataAttribute undoProp = subStr.GetAttribute(propName);
            Action<object> undoAction = GetUndoAction(undoProp);
            if(undoAction==null) return;
            // All three actions share ContextIdle priority, and the dispatcher runs same-priority
            // items in queue order. The reset therefore raises its PropertyChanged while
            // m_IsResetInProgress is true, and the flag is cleared only afterwards.
            DispatchAction(preAction, null);
            DispatchAction(undoAction, propName);
            DispatchAction(postAction, null);
        }

        /// <summary>
        /// Tries each supported NDataAttribute&lt;T&gt; in turn: int, double, bool, FEMMaterial,
        /// OpeningDefType, DetailType, LocalDirType. The first match is wrapped in a closure that
        /// calls ResetEditableValue and ignores its argument. Any other type, or a null prop (the
        /// as-casts all yield null), returns null.
        /// </summary>
        private Action<object> GetUndoAction(IDataAttribute prop)
        {
            Action<object> resetAction = null;
            NDataAttribute<int> intProp = prop as NDataAttribute<int>;
            if(intProp!=null)
            {
                resetAction = (o) => intProp.ResetEditableValue();
                return resetAction; 
            }
                
            NDataAttribute<double> doubleProp = prop as NDataAttribute<double>;
            if(doubleProp!=null)
            {
                resetAction = (o) => doubleProp.ResetEditableValue();
                return resetAction; 
            }
                
            NDataAttribute<bool> boolProp = prop as NDataAttribute<bool>;
            if(boolProp!=null)
            {
                resetAction = (o) => boolProp.ResetEditableValue();
                return resetAction; 
            }
                
            NDataAttribute<FEMMaterial> matProp = prop as NDataAttribute<FEMMaterial>;
            if(matProp!=null)
            {
                resetAction = (o) => matProp.ResetEditableValue();
                return resetAction; 
            }
                
            NDataAttribute<OpeningDefType> opnDefTypeProp = prop as NDataAttribute<OpeningDefType>;
            if(opnDefTypeProp!=null)
            {
                resetAction = (o) => opnDefTypeProp.ResetEditableValue();
                return resetAction; 
            }
                
            NDataAttribute<DetailType> detailTypeProp = prop as NDataAttribute<DetailType>;
            if(detailTypeProp!=null)
            {
                resetAction = (o) => detailTypeProp.ResetEditableValue();
                return resetAction; 
            }
                
            NDataAttribute<LocalDirType> dirTypeProp = prop as NDataAttribute<LocalDirType>;
            if(dirTypeProp!=null)
            {
                resetAction = (o) => dirTypeProp.ResetEditableValue();
                return resetAction; 
            }
                
            return resetAction;
        }
        // method to dispatch an action with given arguments
        private void DispatchAction(Action<object> action, object args)
        {
            // BeginInvoke returns at once. The action runs later on the UI thread at ContextIdle,
            // below input, render and background work, and args is passed as its single parameter
            // through the one-element array.
            System.Windows.Application.Current.Dispatcher
                    .BeginInvoke(action, System.Windows.Threading.DispatcherPriority.ContextIdle, new object[] { args });
        }
        // method to ask the user if he wants to commit changes
        private bool ConfirmStrChange(StrengthFMSubStructure subStr)
        {
            // Uses resource SG20002 as the title and SG20001 as the message, with the structure
            // type's description filled into its {0} placeholder. The dialog result is returned
            // unchanged.
            return ShowConfirmation(m_dialogService,
                StringTable.GetResourceString("SG20002"),
                string.Format(StringTable.GetResourceString("SG20001"), subStr.ScreeningStructureType.GetDescription()),
                null);
        }
        private void SetFirstSelected()
        {
            // An empty list leaves SelectedOpening null, which also hides the entry assist.
            this.SelectedOpening = StrFMScreeningStructures.Any() ? StrFMScreeningStructures.First() : null;
            if (SelectedOpening == null)
            {
                HideEntryAssist();
            }            
        }
        /// <summary>
        /// Maps the selected opening's Detail to a pack-URI image. HopperInternal and
        /// DkOpFwdAftToListBk share the small-opening picture, and unlisted detail types clear the
        /// path. With no selection, SettingsImagePath keeps its previous value.
        /// </summary>
        private void PopulateImage()
        {
            if (SelectedOpening != null)
            {
                switch (SelectedOpening.Detail.Value)
                {
                    case DetailType.CorrUnderToeToListBk:
                        SettingsImagePath = @"/Csrs.StrengthAssessmentModule;component/Images/CorrugationandAdjoiningLowerStool.png";
                        break;
                    case DetailType.HopperToListBulkheadOpn:
                        SettingsImagePath = @"/Csrs.StrengthAssessmentModule;component/Images/UpperStoolandCorrugation.png";
                        break;
                    case DetailType.HopperKnuckle:
                        SettingsImagePath = @"/Csrs.StrengthAssessmentModule;component/Images/HopperKnuckle.png";
                        break;
                    case DetailType.HopperInternal:
                        SettingsImagePath = @"/Csrs.StrengthAssessmentModule;component/Images/SmallOpening.png";
                        break;
                    case DetailType.DkToLowerListBkBhdOpn:
                        SettingsImagePath = @"/Csrs.StrengthAssessmentModule;component/Images/LowerStoolAdjoiningStructure.png";
                        break;
                    case DetailType.DkOpFwdAftToListBk:
                        SettingsImagePath = @"/Csrs.StrengthAssessmentModule;component/Images/SmallOpening.png";
                        break;
                    case DetailType.TcToCasingToMainDkOpn:
                        SettingsImagePath = @"/Csrs.StrengthAssessmentModule;component/Images/SideFrame.png";
                        break;
                    case DetailType.TcToTopsideToSideShellOpn:
                        SettingsImagePath = @"/Csrs.StrengthAssessmentModule;component/Images/TopsidetoInnerSide.png";
                        break;
                    default:
                        SettingsImagePath = string.Empty;
                        break;
                }
            }        
        }
        #region Create Screening Details
        /// <summary>
        /// Copies the picked structure's sizes and elements onto the selected opening, writes their
        /// element IDs to the rule engine as list "10", and then tells the remote peer that picking
        /// is done. The panel_change command goes out first, whatever the write result. When the
        /// write fails, an error box shows and done_picking_elements is not sent.
        /// </summary>
        private void UpdateFMStructureUsingPanels(StrengthFMSubStructure opening)
        {
            //Send command to communicate final changes in structure.
            this.m_SocketServices.SendCommand(@"csrs_fmscreen.panel_change|0|");

            if (SelectedOpening != opening)
            {
                //sync screening details          
                SelectedOpening.Dimension.Value = opening.Dimension.Value;
                SelectedOpening.Width.Value = opening.Width.Value;
                SelectedOpening.Height.Value = opening.Height.Value;
                
                SelectedOpening.ClearFineMeshElements();
                // Clearing before AddRange leaves exactly the other structure's elements rather
                // than a merge of the two lists.
                SelectedOpening.FineMeshElements.AddRange(opening.FineMeshElements);
            }

            TORNENO.RuleEngineWrapper.DAC.DataAccess oDAC = new TORNENO.RuleEngineWrapper.DAC.DataAccess();

            //Send the updated information to RE DAL
            List<int> selectedElementIDs = new List<int>();
            foreach (FineMeshElement oFineMeshElement in SelectedOpening.FineMeshElements)
            {
                selectedElementIDs.Add(oFineMeshElement.EID);
            }
            
            // The string "10" written here is the same structure index sent in the
            // done_picking_elements command below.
            bool writeSuccess = oDAC.WriteElist(10.ToString(), selectedElementIDs);

            if (!writeSuccess)
            {
                m_dialogService.ShowMessageBox("FM Screening", StringTable.GetResourceString("GFM0007"), MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
            
            // First throws InvalidOperationException when no child folder's Title equals the
            // screening area identifier. For example, a folder with ID 42 produces
            // "csrs_fmscreen.done_picking_elements|10|42".
            GroupNodeModel fineMeshFolder = m_FineMeshFolder.Children.First(node => node.Title.Equals(SelectedOpening.ScreeningAreaIdentifier.ToString()));
            
            StringBuilder cmd = new StringBuilder("csrs_fmscreen.done_picking_elements");
            cmd.AppendFormat("|{0}", 10);//structure index
            cmd.AppendFormat("|{0}", fineMeshFolder.ID);//Screening Area Root Node ID
            this.m_SocketServices.SendCommand(cmd.ToString());
        }
        /// <summary>
        /// Rebuilds AllowedOpenings from every opening definition the data access layer returns,
        /// not just those of the selected panels. A definition is kept only when GetIndexFromString
        /// yields a value from its ToString text, and that value is what gets stored.
        /// </summary>
        private void PopulateOpeningsFromPanels()
        {
            this.AllowedOpenings.Clear();

            TORNENO.RuleEngineWrapper.DAC.DataAccess oDAC = new TORNENO.RuleEngineWrapper.DAC.DataAccess();
            List<StrengthFMSubStructure> allStructures = new List<StrengthFMSubStructure>();
            oDAC.GetOpeningDefsForFM(allStructures);//Get all defs irrespective of selected panels
            if (allStructures.Count > 0)
            {
                foreach (StrengthFMSubStructure structure in allStructures)
                {
                    //Parse only structures that match with faces
                    if (structure.ToString().GetIndexFromString().HasValue)
                    {
                        this.AllowedOpenings.Add(structure.ToString().GetIndexFromString());
                    }
                }
            }
        }
        /// <summary>
        /// Turns the selected load-case strings into integers and skips the WORSTLC entry. For
        /// example, {"1", WORSTLC, "3"} becomes [1, 3]. Any other non-numeric entry makes
        /// Convert.ToInt32 throw.
        /// </summary>
        private List<int> GetSelectedLoadCases()
        {
            List<int> loadCases = new List<int>();
            foreach (string strLC in SelectedLoadCases)
            {
                //Exclude worst case for corrosion
                if (!strLC.Equals(WORSTLC))
                    loadCases.Add(Convert.ToInt32(strLC));
            }
            return loadCases;
        }
        /// <summary>
        /// Only the worst load case is returned from the ref pair, and the required thickness is
        /// discarded. The result stays 0 if the data access call leaves worstLC unset.
        /// </summary>
        private int GetWorstLC()
        {
            int worstLC = 0;
            double thickReq = 0;
            new TORNENO.RuleEngineWrapper.DAC.DataAccess().GetFMSWorstLDCSResults(this.m_StrFMModel.AllowedOpenings, SelectedLoadCases, ref worstLC, ref thickReq);
            return worstLC;
        }
        /// <summary>
        /// Fills ShellCorrosion from captBuckling and TrussCorrosion from minThickness. With no
        /// selection or an empty StrFMResultLC, both keep their old values. An invalid structure
        /// sets both to null.
        /// </summary>
        private void UpdateResultsByLC()
        {
            double captBuckling = default(double);
            double minThickness = default(double);

            if (this.SelectedOpening == null) return;
            if (String.IsNullOrEmpty(StrFMResultLC)) return;
            if (!this.SelectedOpening.ValidateStructure())
            {
                ShellCorrosion = default(double?);
                TrussCorrosion = default(double?);
                return;
            }

            TORNENO.RuleEngineWrapper.DAC.DataAccess oDAC = new TORNENO.RuleEngineWrapper.DAC.DataAccess();
            // WORSTLC selects the overload that takes the whole SelectedLoadCases list. Any other
            // value must be a numeric load-case ID, which is converted and passed alone.
            if (!String.IsNullOrEmpty(StrFMResultLC) && StrFMResultLC.Equals(WORSTLC))//compute worst LDC
            {
                oDAC.GetFMSResults(this.m_StrFMModel.AllowedOpenings, SelectedLoadCases, ref captBuckling, ref minThickness);
                ShellCorrosion = captBuckling;
                TrussCorrosion = minThickness;
            }
            else
            {
                oDAC.GetFMSResults(this.m_StrFMModel.AllowedOpenings, Convert.ToInt32(StrFMResultLC), ref captBuckling, ref minThickness);
                ShellCorrosion = captBuckling;
                TrussCorrosion = minThickness;
            }
        }
        /// <summary>
        /// This method is used to highlight the group of the given structure from FE Mesh Folder
        /// </summary>
        /// <param name="subStr"></param>
        private void HighLightStructure(StrengthFMSubStructure subStr)
        {
            // First throws when no child folder's Title equals subStr.ToString(). A group with ID
            // 7, for example, sends "csrs_group.hilight|7".
            GroupNodeModel group = m_FineMeshFolder.Children.First(node => node.Title.Equals(subStr.ToString()));

            StringBuilder cmd = new StringBuilder("csrs_group.hilight");
            cmd.AppendFormat("|{0}", group.ID);
            m_SocketServices.SendCommand(cmd.ToString());
        }
        /// <summary>
        /// Shows only the model structures whose StructureRootID equals the current root, and
        /// records that root as active.
        /// </summary>
        private void PopulateStructures()
        {
            this.StrFMScreeningStructures.Clear();

            ActiveStructureRootID = StructureRootID;
            
            IEnumerable<StrengthFMSubStructure> structs = from n in m_StrFMModel.StrFMScreeningStructures
                                                            where n.StructureRootID.Equals(StructureRootID)
                                                            select n;

            this.StrFMScreeningStructures.AddRange(structs);
            // Forgetting the previous structure stops a selection from another root being treated
            // as the one being left.
            m_PrevFMStruct = null;
        }       
        /// <summary>
        /// Gives the display label for each screening structure type, and an empty string for any
        /// type not listed.
        /// </summary>
        private string GetStringFromType(ScreeningStructureType type)
        {
            switch (type)
            {
                case ScreeningStructureType.BktToe:                   
                    return @"Bracket Toe";
                case ScreeningStructureType.HatchCorner:   
                    return @"Hatch Corner";            
                case ScreeningStructureType.HStringerHeel:
                    return @"H. Stringer Heel";               
                case ScreeningStructureType.OtherDetails:
                    return @"Other Details";               
                case ScreeningStructureType.SmallOpen:
                    return @"Small Opening";  
                default:
                    return string.Empty;
            }
        }
        #endregion

    }
}
