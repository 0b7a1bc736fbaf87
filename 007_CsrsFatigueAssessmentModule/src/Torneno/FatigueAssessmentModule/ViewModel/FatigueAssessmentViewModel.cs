/*
 * Holds the bindable state of a fatigue assessment screen and the handlers that keep calculated
 * inputs in step with values the user edits. Each property setter stores its field and raises a
 * change notification through RaisepropertyChanged. Some setters also update other properties:
 * IsHotSpotFolder resets the selections, BurrGrind and IsPostWeldTreated drive
 * IsburrGrindFatgiueLife, and FatigueLifeWBurrGrind sets the input type of
 * ViewStrengthModel.NominalFatigueLife. The *_PropertyChanged handlers compare a value on
 * ViewStrengthModel with a stored calculated value. They mark the field Cal_LAB when the two
 * differ and As_Welded when they match, and they recalculate first when the stored value is
 * missing.
 */
#region NameSpaces 
using System;
using System.Windows;
using System.Windows.Controls;

using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities.Enums;
using Csrs.FatigueAssessmentModule.Views;
using Csrs.Stage2.Common;
using Csrs.Stage2.Common.ViewInterfaces;
using Infragistics.Documents.Excel;
using Infragistics.Windows.DataPresenter;
using Csrs.DataModel.Entities;
using System.ComponentModel;
#endregion
namespace Csrs.FatigueAssessmentModule.ViewModel
{
    public partial class FatigueAssessmentViewModel : BaseViewModel, IFatigueAsmentGTinteractions
    {
        /// <summary>
        /// Setting this to false clears every hot-spot selection to -1 and turns the surface and
        /// calc flags off. The notification is raised before the reset, so listeners see the new
        /// flag first. Setting IsPostWeldTreated to true here also sets IsburrGrindFatgiueLife to
        /// true through that setter.
        /// </summary>
        public bool IsHotSpotFolder
        {
            get { return m_isHotSpotFolder; }
            set
            {
                m_isHotSpotFolder = value; 
                RaisepropertyChanged("IsHotSpotFolder");
                if (!m_isHotSpotFolder)
                {
                    FesEquipmentjJointConfigType = -1;
                    BothSideConnectedPlates = -1;
                    MoldSurfaceClosed = -1;
                    CleatBendingStress = -1;
                    AreaOfStressConc = -1;
                    WeldType = -1;
                    Geometric = -1;
                    IsPostWeldTreated = true;
                    IsSurfaceEnabled = false;
                    IsCalc = false;
                    Type = -1;
                }
            }
        }        
        public bool IsCalc
        {
            get { return m_isCalc; }
            set
            {
                m_isCalc = value;
                RaisepropertyChanged("IsCalc");                
            }
        }
        public bool IsSurfaceEnabled
        {
            get { return m_IsSurfaceEnabled; }
            set
            {
                m_IsSurfaceEnabled = value; 
                RaisepropertyChanged("IsSurfaceEnabled");
            }
        }
        /// <summary>
        /// A value of -1 means no selection. In that case the grind type on ViewStrengthModel is
        /// left alone and IsburrGrindFatgiueLife is not touched. The key used is read from
        /// _surfaceConditionsDataList at index SelectedSurface, not from m_BurrGrind, so
        /// SelectedSurface must already point at the chosen entry.
        /// </summary>
        public int BurrGrind
        {
            get { return m_BurrGrind; }
            set
            {
                m_BurrGrind = value;
                RaisepropertyChanged("BurrGrind");
                if(ViewStrengthModel != null)
                {
                    if(m_BurrGrind != -1)
                        this.ViewStrengthModel.BurrGrinding.SelectedGrindType = _surfaceConditionsDataList[SelectedSurface].Key;
                }
                
                // Only runs for post-weld treated input. The flag becomes true only when the
                // selected surface key is As_Welded and false for any other key.
                if (IsPostWeldTreated && m_BurrGrind != -1 )
                {
                    if (_surfaceConditionsDataList[SelectedSurface].Key == BurrGrinding.As_Welded)
                    {
                        IsburrGrindFatgiueLife = true;
                    }
                    else
                    {
                    IsburrGrindFatgiueLife = false;
                    }
                                       
                }                
            }
        }
        /// <summary>
        /// Mirrors the new value into IsburrGrindFatgiueLife before notifying. A later BurrGrind
        /// assignment can override that flag according to the surface key.
        /// </summary>
        public bool IsPostWeldTreated
        {
            get { return m_IsPostWeldTreated; }
            set
            {
                m_IsPostWeldTreated = value;
                if (m_IsPostWeldTreated)
                {
                    IsburrGrindFatgiueLife = true;
                }
                else
                {
                    IsburrGrindFatgiueLife = false;
                }
                RaisepropertyChanged("IsPostWeldTreated");
            }
        }
        public double? BurrGrindFatigueLife
        {
            get { return m_BurrGrindFatigueLife; }
            set { m_BurrGrindFatigueLife = value;
                RaisepropertyChanged("BurrGrindFatigueLife");
            }
        }
        public bool IsburrGrindFatgiueLife
        {
            get { return m_IsBurrGrindFatgiueLife; }
            set
            { 
                m_IsBurrGrindFatgiueLife = value;
                RaisepropertyChanged("IsburrGrindFatgiueLife");
            }
        }
        public double? FatLifeWitOutBurrGrind
        {
            get { return m_FatLifeWitOutBurrGrind; }
            set { m_FatLifeWitOutBurrGrind = value;
                RaisepropertyChanged("FatLifeWitOutBurrGrind");
            }
        }
        public bool IsBeamDepthChanged
        {
            get { return m_isBeamDepthChanged; }
            set
            {
                m_isBeamDepthChanged = value;
                RaisepropertyChanged("IsBeamDepthChanged");
            }
        }
        public bool IsReHChanged
        {
            get { return m_isReHChanged; }
            set
            {
                m_isReHChanged = value;
                RaisepropertyChanged("IsReHChanged");
            }
        }
        public bool IsPlateThicknessOnCrack
        {
            get { return m_isPlateThicknessChanged; }
            set
            {
                m_isPlateThicknessChanged = value;
                RaisepropertyChanged("IsPlateThicknessOnCrack");
            }
        }
        /// <summary>
        /// These are the stored calculated plate thicknesses that the thickness handlers compare
        /// against. Null means no calculation has been made yet, which makes the handler calculate
        /// one.
        /// </summary>
        public double? CalcPalteThickOnCrack { get; set; }

        public double? CalcPalteThicknessBrakcetToe { get; set; }

        public double? CalcPalteThicknessCruciWeb { get; set; }

        public int? OriginNodeId { get; set; }

        public int? XNodeId { get; set; }

        public int? YNodeId { get; set; }

        /// <summary>
        /// The input type changes only when the value is above zero. For example, with a value of
        /// 20 and a minimum of 25 the type becomes Warning. With 30 and 25 it becomes Post_Weld. A
        /// null or zero value leaves the type as it was, because lifted comparisons with null are
        /// false.
        /// </summary>
        public double? FatigueLifeWBurrGrind
        {
            get { return m_FatigueLifeWBurrGrind; }
            set
            {
                m_FatigueLifeWBurrGrind = value;
                RaisepropertyChanged("FatigueLifeWBurrGrind");
                if(m_FatigueLifeWBurrGrind > 0 )
                {
                    ViewStrengthModel.NominalFatigueLife.InputType = EnumInputType.Post_Weld;
                }
                if (m_FatigueLifeWBurrGrind > 0 && MinimumFatigueLifeWithoutBurr.HasValue)
                {
                    if (m_FatigueLifeWBurrGrind.Value < MinimumFatigueLifeWithoutBurr)
                    {
                        ViewStrengthModel.NominalFatigueLife.InputType = EnumInputType.Warning;
                        // Returning here keeps the later Post_Weld assignment from overwriting the
                        // warning.
                        return;
                    }
                    ViewStrengthModel.NominalFatigueLife.InputType = EnumInputType.Post_Weld;
                }
            }
        }
        /// <summary>
        /// Also raises the FatigueLifeWBurrGrind notification so bindings re-read that value. The
        /// setter of FatigueLifeWBurrGrind does not run, so the warning state is re-evaluated only
        /// when that property is assigned again.
        /// </summary>
        public double? MinimumFatigueLifeWithoutBurr
        {
            get { return m_MinimumFatigueLifeWithoutBurr; }
            set
            {
                m_MinimumFatigueLifeWithoutBurr = value;
                RaisepropertyChanged("MinimumFatigueLifeWithoutBurr");
                RaisepropertyChanged("FatigueLifeWBurrGrind");
            }
        }
        public bool IsEditAcceptElement
        {
            get { return m_IsEditAcceptElement; }
            set
            {
                m_IsEditAcceptElement = value;
                RaisepropertyChanged("IsEditAcceptElement");
            }
        }
        public bool IsFlange
        {
            get { return m_IsFlange; }
            set
            {
                m_IsFlange = value;
                RaisepropertyChanged("IsFlange");
            }
        }
        public bool IsWeb
        {
            get { return m_IsWeb; }
            set { m_IsWeb = value;
                RaisepropertyChanged("IsWeb");
            }
        }      
        public bool IsWebFlangPostWeld
        {
            get { return m_IsWebFlangPostWeld; }
            set
            {
                m_IsWebFlangPostWeld = value;
                RaisepropertyChanged("IsWebFlangPostWeld");
            }
        }
        public bool IsFlangBracketToe
        {
            get { return m_FlangBracketToe;  }
            set
            {
                m_FlangBracketToe = value;
                RaisepropertyChanged("IsFlangBracketToe");
            }
        }
        /// <summary>
        /// Unlike the other flags, this setter raises no change notification, so bound controls do
        /// not refresh when it changes.
        /// </summary>
        public bool IsStressReadOutWeb
        {
            get { return m_isStressReadOutWeb; }
            set
            {
                m_isStressReadOutWeb = value;
            }
        }
        public bool IsBracketToe
        {
            get { return m_IsBracketToe; }
            set
            {
                m_IsBracketToe = value;
                RaisepropertyChanged("IsBracketToe");
            }
        }
        public bool IsBracketToeRadiusLowHopKnuck
        {
            get { return m_IsBracketToeRadiusLowHopKnuck; }
            set
            {
                m_IsBracketToeRadiusLowHopKnuck = value;
                RaisepropertyChanged("IsBracketToeRadiusLowHopKnuck");
            }
        }
        public bool IsRadiusLowerH1H2
        {
            get { return m_IsRadiusLowerH1H2; }
            set
            {
                m_IsRadiusLowerH1H2 = value;
                RaisepropertyChanged("IsRadiusLowerH1H2");
            }
        }
        /// <summary>
        /// Wires the socket service events and then runs setup in a fixed sequence.
        /// ResetToInitialState runs before the structure, surface, weld, geometric, stress, plate,
        /// mold and cleat lists are filled. Because the events are attached with +=, each further
        /// call adds the handlers again. The screen ends with navigation and save disabled and the
        /// flipping index at 1.
        /// </summary>
        private void Initialize()
        {
            FolderName = "Fatigue Assessment";
            m_socketService.MessageReceived += m_socketService_MessageReceived;
            m_socketService.ErrorDetected += m_socketService_ErrorDetected;
            TitleSelectionSlideView = "Edit / Pick Elements";            
            ElementSelectionDataGridFillcolour();
            IntializeControlData();
            ResetToInitialState();
            InitializeCommands();
            InitializeStructureTypes();
            InitializeSurfaceConditions();
            InitializeWeldTypes();
            InitializeGeometricTypes();
            InitializeStressConcentrationAreas();
            InitializeConnectedPlates();
            InitializeMoldSurfaces();
            InitializeCleatBendingStress();
            IsNextEnabled = false;
            IsPreviousEnabled = false;
            IsSaveEnabled = false;
            TitleElementSelectionSlideView = "Element Selection";
            CurrentFlippingIndex = 1;
            IsInputTypeWP = false;
            IsInpuTypeAsWeld = false;
        }
        /// <summary>
        /// Skips InputType notifications so its own writes to InputType cannot restart the
        /// comparison. It also does nothing during initialisation or when there is no model.
        /// </summary>
        public void BeamDepth_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName != nameof(cEntity.InputType) && !m_IsInitialising && ViewStrengthModel != null)
            {
                // Outside model loading, TypeB and FreeEdge structures keep their beam depth input
                // type unchanged. So FreeEdge reaches the feet calculation below only while a
                // model is loading.
                if (!m_loadModel)
                {
                    if (ViewStrengthModel.SelectedStructureType.Type == "TypeB" || ViewStrengthModel.SelectedStructureType.Type == "FreeEdge")
                        return;
                }
                // Recalculates when no stored depth exists or the current depth is empty, which
                // gives the comparison below a reference value.
                if (_metreBeamDepth == null || !ViewStrengthModel.MetreBeamDepth.Value.HasValue)
                {
                    if (ViewStrengthModel.SelectedStructureType.Type != "FreeEdge")
                        AutomaticCalculationMetre();
                    else
                        AutomaticCalculationFeet();
                }
                // The comparison is by text, so the stored string must be written in the same
                // format as MetreValue.ToString(). For example, with a stored "1.2", entering 1.5
                // gives Cal_LAB, and entering 1.2 again gives As_Welded.
                if (ViewStrengthModel.MetreBeamDepth.MetreValue.ToString() != _metreBeamDepth)
                {
                    ViewStrengthModel.MetreBeamDepth.InputType = EnumInputType.Cal_LAB;
                    return;
                }

                ViewStrengthModel.MetreBeamDepth.InputType = EnumInputType.As_Welded;
            }
        }
        
        /// <summary>
        /// Follows the same guards and comparison as the beam depth handler, using the stored _cReH
        /// text and the ReH calculation.
        /// </summary>
        public void ReH_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName != nameof(cEntity.InputType) && ViewStrengthModel != null && !m_IsInitialising)
            {
                if (!m_loadModel)
                {
                    if (ViewStrengthModel.SelectedStructureType.Type == "TypeB" || ViewStrengthModel.SelectedStructureType.Type == "FreeEdge")
                        return;
                }
                if (_cReH == null || !ViewStrengthModel.CReH.Value.HasValue)
                {
                    AutomaticCalculationRetH();                    
                }
                if (ViewStrengthModel.CReH.Value.ToString() != _cReH)
                {
                    ViewStrengthModel.CReH.InputType = EnumInputType.Cal_LAB;
                    return;
                }

                ViewStrengthModel.CReH.InputType = EnumInputType.As_Welded;
            }
        }
                
        /// <summary>
        /// Unlike the ReH handler, this one has no initialisation or model-loading guard. It
        /// recalculates ReH whenever no stored value exists, even without a ViewStrengthModel.
        /// </summary>
        private void Fatigue_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName != nameof(cEntity.InputType))
            {
                if (_cReH == null)
                {
                    AutomaticCalculationRetH();                    
                }
                if (ViewStrengthModel != null)
                {
                    // A differing value is flagged Cal_LAB only when bWeldingProcessInfluence is
                    // set. Without it, the field is always set to As_Welded.
                    if (bWeldingProcessInfluence)
                    {
                        if (ViewStrengthModel.CReH.Value.ToString() != _cReH)
                        {
                            ViewStrengthModel.CReH.InputType = EnumInputType.Cal_LAB;
                            return;
                        }
                    }

                    ViewStrengthModel.CReH.InputType = EnumInputType.As_Welded;
                }
            }
        }
        /// <summary>
        /// The missing-value check runs before the InputType guard, so an InputType notification
        /// can still trigger a recalculation. Recalculation happens only for the CruciformFlange
        /// type.
        /// </summary>
        private void PltThcknessOnCrack_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if(ViewStrengthModel != null)
            {
                if (ViewStrengthModel.CPlateThicknessOnCrackWeld.Value == null || CalcPalteThickOnCrack == null)
                {
                    if (m_type == "CruciformFlange")
                        AutomaticCalculatedCPlateThicknessOnCrackWeld();
                }

                if (e.PropertyName != nameof(cEntity.InputType))
                {
                    // Compares nullable doubles, so a value and a stored calculation that are both
                    // null count as equal and give As_Welded.
                    if (ViewStrengthModel.CPlateThicknessOnCrackWeld.Value != CalcPalteThickOnCrack)
                    {
                        ViewStrengthModel.CPlateThicknessOnCrackWeld.InputType = EnumInputType.Cal_LAB;
                        return;
                    }
                    ViewStrengthModel.CPlateThicknessOnCrackWeld.InputType = EnumInputType.As_Welded;
                }
            }            
        }
        /// <summary>
        /// Works like the crack-weld handler, but for the bracket-toe thickness against
        /// CalcPalteThicknessBrakcetToe. It recalculates only for TypeA, using the same
        /// AutomaticCalculatedCPlateThicknessOnCrackWeld method.
        /// </summary>
        private void Thickness2_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (ViewStrengthModel != null)
            {
                if (ViewStrengthModel.CPlateThicknessBracketToe.Value == null || CalcPalteThicknessBrakcetToe == null)
                {
                    if (m_type == "TypeA")
                        AutomaticCalculatedCPlateThicknessOnCrackWeld();
                }
                if (e.PropertyName != nameof(cEntity.InputType))
                {
                    if (ViewStrengthModel.CPlateThicknessBracketToe.Value != CalcPalteThicknessBrakcetToe)
                    {
                        ViewStrengthModel.CPlateThicknessBracketToe.InputType = EnumInputType.Cal_LAB;
                        return;
                    }
                    ViewStrengthModel.CPlateThicknessBracketToe.InputType = EnumInputType.As_Welded;
                }
            }
        }
    }
}
