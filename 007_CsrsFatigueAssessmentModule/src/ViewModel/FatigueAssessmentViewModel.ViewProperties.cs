/*
 * Holds the bindable state of the fatigue assessment view model. Most setters store the value in a
 * backing field and pass the property's own name to OnPropertyChange. A few setters also write to
 * the model or change other state. PlateAngleAlpha and Surface copy the new value onto the first
 * hot spot definition of the first FatigueResult held by FolderViewModel. FatigueLife and
 * DesignFatigueLife recompute that result's CalculationStatus. IsCrucOrTJoint, SelectedResType,
 * SelectedHeader and IsHotSpot each trigger a follow-up call or reset other properties.
 */
using Csrs.Common.Base;
using Csrs.Common.CommonEntities;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.CustomControls;
using Csrs.DataModel.Entities;
using Csrs.DataModel.Entities.Enums;
using Microsoft.Practices.Prism.Regions;
using Csrs.Interfaces;
using Csrs.Stage2.Common.ViewInterfaces;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Infragistics.Documents.Excel;
using System.Data.Entity;
using String = System.String;

namespace Csrs.FatigueAssessmentModule.ViewModel
{
    public partial class FatigueAssessmentViewModel : BaseViewModel, IFatigueAsmentGTinteractions
    {
        #region Properties

        public bool IsAddNewOpen
        {
            get
            { return m_IsAddNewOpen; }
            set
            {
                m_IsAddNewOpen = value;
                OnPropertyChange("IsAddNewOpen");
            }
        }

        public bool IsAddNewHotSpotOpen
        {
            get { return m_IsAddNewHotSpotOpen; }
            set
            {
                m_IsAddNewHotSpotOpen = value;
                OnPropertyChange("IsAddNewHotSpotOpen");
            }
        }

        public string FolderName
        {
            get
            {
                return m_FolderName;
            }
            set
            {
                m_FolderName = value;
                OnPropertyChange("FolderName");
            }
        }

        public string HotSpotName
        {
            get
            {
                return m_HotSpotName;
            }
            set
            {
                m_HotSpotName = value;
                OnPropertyChange("HotSpotName");
            }
        }

        public string PopupFldrHeader
        {
            get
            {
                return m_popupFldrName;
            }
            set
            {
                m_popupFldrName = value;
                OnPropertyChange("PopupFldrHeader");
            }
        }

        public string PopupHSHeader
        {
            get
            {
                return m_popupHsName;
            }
            set
            {
                m_popupHsName = value;
                OnPropertyChange("PopupHSHeader");
            }
        }

        /// <summary>
        /// Nullable, so a null value stands for "no joint type chosen" and is kept separate from
        /// every FatigueJointType member.
        /// </summary>
        public FatigueJointType? VMJointType
        {
            get { return m_jointType; }
            set
            {
                m_jointType = value;
                OnPropertyChange("VMJointType");
            }
        }

        /// <summary>
        /// KeyValuePair is a struct, so before any assignment this holds the default pair: the
        /// default FatigueJointType key and a null string value.
        /// </summary>
        public KeyValuePair<FatigueJointType, string> SelectedJointType
        {
            get { return m_SelectedJointType; }
            set
            {
                m_SelectedJointType = value;
                OnPropertyChange("SelectedJointType");
            }
        }

        /// <summary>
        /// Unlike the notifying properties here, this setter does not call OnPropertyChange.
        /// Replacing the whole collection goes unannounced; only changes made inside the existing
        /// ObservableCollection raise events.
        /// </summary>
        public ObservableCollection<FatigueHotSpotDefinition> Results
        {
            get
            {
                return m_Results;
            }

            set
            {
                m_Results = value;
            }
        }

        /// <summary>
        /// Auto-property with no notification. Each key pairs a structure detail with a hot spot
        /// location, and maps to a tuple of joint type, environment and a string for that
        /// combination.
        /// </summary>
        public Dictionary<Tuple<FatigueStructureDetails, FatigueHotSpotLocation>,
           Tuple<FatigueJointType, FatigueEnvironment, string>> JointAndEnvDetails { get; set; }

        /// <summary>
        /// Maps each structure detail to its list of hot spot locations paired with a string.
        /// Assigning a new dictionary raises no OnPropertyChange.
        /// </summary>
        public Dictionary<FatigueStructureDetails, List<KeyValuePair<FatigueHotSpotLocation, string>>> HotSpotDetails { get; set; }

        public List<KeyValuePair<FatigueStructureDetails, string>> StructureDetailsList { get; set; }

        /// <summary>
        /// List&lt;T&gt; has no change events of its own. Adding to or removing from this list is
        /// not announced; only assigning a new list calls OnPropertyChange.
        /// </summary>
        public List<KeyValuePair<FatigueHotSpotLocation, string>> HotSpotComboListList
        {
            get { return m_hotspotcombo; }
            set
            {
                m_hotspotcombo = value;
                OnPropertyChange("HotSpotComboListList");
            }
        }

        /// <summary>
        /// Neither JointTypeList nor JointTypeList1 raises OnPropertyChange, so both must be filled
        /// before anything first reads them.
        /// </summary>
        public List<KeyValuePair<FatigueJointType, string>> JointTypeList { get; set; }

        public List<KeyValuePair<FatigueJointType, string>> JointTypeList1 { get; set; }

        public List<KeyValuePair<FatigueEnvironment, string>> EnvironmentList
        {
            get { return m_envlst; }
            set
            {
                m_envlst = value;
                OnPropertyChange("EnvironmentList");
            }
        }

        public List<KeyValuePair<WeldJointCategory, string>> WeldJointCategoryList
        {
            get { return m_wldJntCatList; }
            set
            {
                m_wldJntCatList = value;
                OnPropertyChange("WeldJointCategoryList");
            }
        }

        /// <summary>
        /// Auto-property without notification, like StructureDetailsList, so a later reassignment
        /// is not announced.
        /// </summary>
        public List<KeyValuePair<PostWeldTreated, string>> PostWeldTreatedList { get; set; }

        public bool IsEnvReadOnly
        {
            get { return m_isEnvReadOnly; }
            set
            {
                m_isEnvReadOnly = value;
                OnPropertyChange("IsEnvReadOnly");
            }
        }

        public bool IsCalculated
        {
            get { return m_isCalculated; }
            set
            {
                m_isCalculated = value;
                OnPropertyChange("IsCalculated");
            }
        }

        public bool IsEnvReadOnly1
        {
            get { return m_isEnvReadOnly1; }
            set
            {
                m_isEnvReadOnly1 = value;
                OnPropertyChange("IsEnvReadOnly1");
            }
        }

        public bool IsEnvReadOnly2
        {
            get { return m_isEnvReadOnly2; }
            set
            {
                m_isEnvReadOnly2 = value;
                OnPropertyChange("IsEnvReadOnly2");
            }
        }

        public bool IsJntCatReadOnly
        {
            get { return m_isJntCatReadOnly; }
            set
            {
                m_isJntCatReadOnly = value;
                OnPropertyChange("IsJntCatReadOnly");
            }
        }

        /// <summary>
        /// Plain int, so it starts at 0 until something assigns a count.
        /// </summary>
        public int NoOfElements
        {
            get { return m_noOfElements; }
            set
            {
                m_noOfElements = value;
                OnPropertyChange("NoOfElements");
            }
        }

        public bool AxisDefined
        {
            get { return m_isaxisDef; }
            set
            {
                m_isaxisDef = value;
                OnPropertyChange("AxisDefined");
            }
        }

        public string RefImage
        {
            get { return m_refImage; }
            set
            {
                m_refImage = value;
                OnPropertyChange("RefImage");
            }
        }

        public bool LegLength1
        {
            get { return m_isLgLnth1Def; }
            set
            {
                m_isLgLnth1Def = value;
                OnPropertyChange("LegLength1");
            }
        }

        public bool IsCrucOrTJoint
        {
            get { return m_IsCrucOrTJoint; }
            set
            {
                m_IsCrucOrTJoint = value;
                OnPropertyChange("IsCrucOrTJoint");

                // The beam group check only runs when all three conditions hold: a FolderViewModel
                // exists, the new value is false, and m_type equals the exact, case-sensitive
                // string "TypeA". Setting true never triggers it.
                if (FolderViewModel != null && !m_IsCrucOrTJoint && m_type == "TypeA")
                {
                    // Checks only the first FatigueResult, passing false as the second argument.
                    // The call comes after OnPropertyChange, so listeners already see the new
                    // IsCrucOrTJoint value when it runs.
                    FolderViewModel.FatigueAssessment.IsValidBeamIDGrpSelected(FolderViewModel.FatigueAssessment.FatigueAssessmentMaster.FatigueResult.FirstOrDefault(), false);
                }
            }
        }

        public bool IsValidBeamID
        {
            get { return m_IsValidBeamID; }
            set
            {
                m_IsValidBeamID = value;
                OnPropertyChange("IsValidBeamID");
            }
        }

        /// <summary>
        /// Three states: true, false, or null for not yet decided. Code reading it must handle null
        /// separately from false.
        /// </summary>
        public bool? IsNoEdge
        {
            get { return m_IsNoEdge; }
            set
            {
                m_IsNoEdge = value;
                OnPropertyChange("IsNoEdge");
            }
        }

        public string GrpElemSelText
        {
            get
            {
                return m_GrpElemSelText;
            }
            set
            {
                m_GrpElemSelText = value;
                OnPropertyChange("GrpElemSelText");
            }
        }

        public int GrpElemSelBorder
        {
            get
            {
                return m_GrpElemSelBorder;
            }
            set
            {
                m_GrpElemSelBorder = value;
                OnPropertyChange("GrpElemSelBorder");
            }
        }

        public bool LegLength2
        {
            get { return m_isLgLnth2Def; }
            set
            {
                m_isLgLnth2Def = value;
                OnPropertyChange("LegLength2");
            }
        }

        public bool PlateAngleDefined
        {
            get { return m_ispltAngDef; }
            set
            {
                m_ispltAngDef = value;
                OnPropertyChange("PlateAngleDefined");
            }
        }

        public bool PlateAngleReadOnly
        {
            get { return m_pltAngRdOnly; }
            set
            {
                m_pltAngRdOnly = value;
                OnPropertyChange("PlateAngleReadOnly");
            }
        }

        /// <summary>
        /// Writes through to the model and toggles the ErrorPlateAngle indicator. It expects
        /// FolderViewModel and at least one FatigueResult with one hot spot definition to be in
        /// place, because the chain is dereferenced without checks.
        /// </summary>
        public double PlateAngleAlpha
        {
            get { return m_PlateAngleAlpha; }
            set
            {
                m_PlateAngleAlpha = value;
                // Copies the value onto the first hot spot definition of the first FatigueResult,
                // so the model and this property stay equal. Other definitions in the collection
                // are left unchanged.
                FolderViewModel.FatigueAssessment.FatigueAssessmentMaster.FatigueResult.FirstOrDefault()
                                .FatigueHotSpotDefinition.FirstOrDefault()
                                  .PlateAngleAlpha = PlateAngleAlpha;
                // The check is strict: 135.0 hides the error indicator, while 135.1 or 140 shows
                // it. The indicator is refreshed on every assignment, including assigning the same
                // value again.
                if (m_PlateAngleAlpha > 135)
                    ErrorPlateAngle.Setvisibility();
                else
                    ErrorPlateAngle.Hidevisibility();

                OnPropertyChange("PlateAngleAlpha");
            }
        }

        public bool IsJntTypeDef
        {
            get { return m_isJntTypeDef; }
            set
            {
                m_isJntTypeDef = value;
                OnPropertyChange("IsJntTypeDef");
            }
        }

        public List<SurfaceType> SurfaceList
        {
            get
            {
                return m_surfaceType;
            }

            set
            {
                m_surfaceType = value;
                OnPropertyChange("SurfaceList");
            }
        }

        /// <summary>
        /// Same write-through pattern as PlateAngleAlpha. The selected SurfaceType is copied onto
        /// the first hot spot definition of the first FatigueResult before anything else runs.
        /// </summary>
        public SurfaceType Surface
        {
            get
            {
                return m_surface;
            }

            set
            {
                m_surface = value;
                FolderViewModel.FatigueAssessment.FatigueAssessmentMaster.FatigueResult.FirstOrDefault()
                                   .FatigueHotSpotDefinition.FirstOrDefault()
                                     .Surface = m_surface;
                OnPropertyChange("Surface");
                // Runs after the model already holds the new surface and after OnPropertyChange.
                // Whatever UpdateSelfEvalMap reads from the hot spot definition therefore sees the
                // new value.
                UpdateSelfEvalMap();
            }
        }

        public string PickText
        {
            get
            {
                return pickText;
            }

            set
            {
                pickText = value;
                OnPropertyChange("PickText");
            }
        }


        public bool IsPlate
        {
            get
            {
                return m_isPlate;
            }
            set
            {
                m_isPlate = value;
                OnPropertyChange("IsPlate");
            }
        }

        public bool IsBeamandPlate
        {
            get
            {
                return m_isBeamandPlate;
            }
            set
            {
                m_isBeamandPlate = value;
                OnPropertyChange("IsBeamandPlate");
            }
        }

        public bool IsMultiBeam
        {
            get
            {
                return m_isMultiBeam;
            }
            set
            {
                m_isMultiBeam = value;
                OnPropertyChange("IsMultiBeam");
            }

        }

        public bool TotFatDamage
        {
            get
            {
                return m_TotFatDamage;
            }
            set
            {
                m_TotFatDamage = value;
                OnPropertyChange("TotFatDamage");
            }
        }

        public bool IsMultiBeamAPlate
        {
            get
            {
                return m_isMultiBeamAPlate;
            }
            set
            {
                m_isMultiBeamAPlate = value;
                OnPropertyChange("IsMultiBeamAPlate");
            }
        }

        public double? TotalFatigueDamage
        {
            get
            {
                return m_TotalFatigueDamage;
            }
            set
            {
                m_TotalFatigueDamage = value;
                OnPropertyChange("TotalFatigueDamage");
            }
        }

        /// <summary>
        /// Besides storing the value, the setter recomputes CalculationStatus on the first
        /// FatigueResult. It does so only when a FolderViewModel exists, and it uses the new
        /// FatigueLife to choose the branch.
        /// </summary>
        public double? FatigueLife
        {
            get
            {
                return m_FatigueLife;
            }
            set
            {
                m_FatigueLife = value;
                OnPropertyChange("FatigueLife");
                if (FolderViewModel != null)
                {
                    // Looks up the calculation entry keyed by the first result's Id. The lookup
                    // happens before the branch, so it runs even on paths that later rely on
                    // top10life_vw.
                    var sum = CalculateFatigueInput[FolderViewModel.FatigueAssessment.FatigueAssessmentMaster.FatigueResult.FirstOrDefault().Id];
                    // Only the exact values -1 and 1 select the top10life_vw comparison. Any other
                    // value, including null, falls through to the top-versus-bottom comparison
                    // below.
                    if (FatigueLife == -1 || FatigueLife == 1)
                    {
                        // When top10life_vw is null, the inner block is skipped and the status
                        // goes straight to ModifiedValue.
                        var dLife = top10life_vw;
                        if (dLife != null)
                        {
                            // DlifetopCalculated is turned into a whole number by Convert.ToInt32,
                            // which rounds a numeric value to the nearest integer. For example,
                            // 19.6 becomes 20; with top10life_vw at 25, 20 < 25 gives
                            // AssessedValue.
                            var fLife = Convert.ToInt32(sum.DlifetopCalculated);
                            dLife = top10life_vw;
                            // Equal values do not count as smaller. With fLife 25 and dLife 25 the
                            // status becomes ModifiedValue.
                            if (fLife < dLife)
                            {
                                FolderViewModel.FatigueAssessment.FatigueAssessmentMaster.FatigueResult.FirstOrDefault().CalculationStatus = EnumInputType.AssessedValue;
                            }
                            else
                            {
                                FolderViewModel.FatigueAssessment.FatigueAssessmentMaster.FatigueResult.FirstOrDefault().CalculationStatus = EnumInputType.ModifiedValue;
                            }
                        }
                        else
                            FolderViewModel.FatigueAssessment.FatigueAssessmentMaster.FatigueResult.FirstOrDefault().CalculationStatus = EnumInputType.ModifiedValue;
                    }
                    else
                    {
                        // Both values are rounded with Convert.ToInt32 before comparing. For
                        // example, top 18.2 and bottom 18.4 both become 18; 18 < 18 is false, so
                        // the status is ModifiedValue even though the raw top value is lower.
                        if (Convert.ToInt32(sum.DlifetopCalculated) < Convert.ToInt32(sum.DlifebottomCalculated))
                        {
                            FolderViewModel.FatigueAssessment.FatigueAssessmentMaster.FatigueResult.FirstOrDefault().CalculationStatus = EnumInputType.AssessedValue;
                        }
                        else
                        {
                            FolderViewModel.FatigueAssessment.FatigueAssessmentMaster.FatigueResult.FirstOrDefault().CalculationStatus = EnumInputType.ModifiedValue;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Mirrors the FatigueLife setter, but the branch is still chosen by FatigueLife rather
        /// than by the design value. Only the -1/1 branch actually uses DesignFatigueLife.
        /// </summary>
        public double? DesignFatigueLife
        {
            get
            {
                return m_DesignFatigueLife;
            }
            set
            {
                m_DesignFatigueLife = value;
                OnPropertyChange("DesignFatigueLife");
                if (FolderViewModel != null)
                {
                    // The looked-up entry is used only in the else branch, yet the lookup runs on
                    // both paths.
                    var sum = CalculateFatigueInput[FolderViewModel.FatigueAssessment.FatigueAssessmentMaster.FatigueResult.FirstOrDefault().Id];
                    if (FatigueLife == -1 || FatigueLife == 1)
                    {
                        var fLife = DesignFatigueLife;
                        var dLife = top10life_vw;
                        // & binds tighter than &&, and a lifted comparison involving null is
                        // false. So with dLife at 25, a value of 20 gives AssessedValue, while 30
                        // or null gives ModifiedValue.
                        if (fLife < dLife & fLife != null && dLife != null)
                        {
                            FolderViewModel.FatigueAssessment.FatigueAssessmentMaster.FatigueResult.FirstOrDefault().CalculationStatus = EnumInputType.AssessedValue;
                        }
                        else
                        {
                            FolderViewModel.FatigueAssessment.FatigueAssessmentMaster.FatigueResult.FirstOrDefault().CalculationStatus = EnumInputType.ModifiedValue;
                        }
                    }
                    else
                    {
                        // Same whole-number comparison of top and bottom values as in FatigueLife.
                        // It does not involve DesignFatigueLife at all.
                        if (Convert.ToInt32(sum.DlifetopCalculated) < Convert.ToInt32(sum.DlifebottomCalculated))
                        {
                            FolderViewModel.FatigueAssessment.FatigueAssessmentMaster.FatigueResult.FirstOrDefault().CalculationStatus = EnumInputType.AssessedValue;
                        }
                        else
                        {
                            FolderViewModel.FatigueAssessment.FatigueAssessmentMaster.FatigueResult.FirstOrDefault().CalculationStatus = EnumInputType.ModifiedValue;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The four CombinedDamage properties are plain nullable notifying values. Null stands for
        /// a damage value that has not been set.
        /// </summary>
        public double? CombinedDamageHomogenous
        {
            get
            {
                return m_CombinedDamageHomogenous;
            }
            set
            {
                m_CombinedDamageHomogenous = value;
                OnPropertyChange("CombinedDamageHomogenous");
            }
        }

        public double? CombinedDamageAlternate
        {
            get
            {
                return m_CombinedDamageAlternate;
            }
            set
            {
                m_CombinedDamageAlternate = value;
                OnPropertyChange("CombinedDamageAlternate");
            }
        }

        public double? CombinedDamageNormalBallast
        {
            get
            {
                return m_CombinedDamageNormalBallast;
            }
            set
            {
                m_CombinedDamageNormalBallast = value;
                OnPropertyChange("CombinedDamageNormalBallast");
            }
        }

        public double? CombinedDamageHeavyBallast
        {
            get
            {
                return m_CombinedDamageHeavyBallast;
            }
            set
            {
                m_CombinedDamageHeavyBallast = value;
                OnPropertyChange("CombinedDamageHeavyBallast");
            }
        }
        public bool IsBulkCarrier
        {
            get
            {
                return m_isBulkCarrier;
            }
            set
            {
                m_isBulkCarrier = value;
                OnPropertyChange("IsBulkCarrier");
            }
        }
        public bool IsBCA
        {
            get
            {
                return m_isBcA;
            }
            set
            {
                m_isBcA = value;
                OnPropertyChange("IsBCA");
            }
        }
        public ObservableCollection<string> Folders
        {
            get
            {
                return m_folders;
            }
            set
            {
                m_folders = value;
                OnPropertyChange("Folders");
            }
        }

        public ObservableCollection<string> Groups
        {
            get
            {
                return m_groups;
            }
            set
            {
                m_groups = value;
                OnPropertyChange("Groups");
            }
        }

        public string SelectedResFolder
        {
            get { return m_selectedResFolder; }
            set
            {
                m_selectedResFolder = value;
                OnPropertyChange("SelectedResFolder");
            }
        }

        public string SelectedResGroup
        {
            get { return m_selectedResGroup; }
            set
            {
                m_selectedResGroup = value;
                OnPropertyChange("SelectedResGroup");
            }
        }

        public List<LoadingCondition> LstLoadingCndtn
        {
            get { return m_lstLoadingCndtn; }
            set
            {
                m_lstLoadingCndtn = value;
                OnPropertyChange("LstLoadingCndtn");
            }
        }

        /// <summary>
        /// Nullable, so null stands for no loading condition. SelectedResType relies on this to
        /// clear the choice.
        /// </summary>
        public LoadingCondition? LoadingCndtn
        {
            get { return m_ldcndtn; }
            set
            {
                m_ldcndtn = value;
                OnPropertyChange("LoadingCndtn");
            }
        }

        /// <summary>
        /// Choosing LRFD also clears LoadingCndtn. Other result types leave the current loading
        /// condition as it is.
        /// </summary>
        public ResultType SelectedResType
        {
            get { return m_selectedrestype; }
            set
            {
                m_selectedrestype = value;
                if (this.SelectedResType.Equals(ResultType.LRFD))
                {
                    // Assigned through the property rather than the field, so LoadingCndtn raises
                    // its own notification. That happens before SelectedResType announces its
                    // change.
                    this.LoadingCndtn = null;
                }
                OnPropertyChange("SelectedResType");
            }
        }

        public List<KeyValuePair<StressLocation, string>> LstStrsLocation
        {
            get { return m_lstStrsLocation; }
            set
            {
                m_lstStrsLocation = value;
                OnPropertyChange("LstStrsLocation");
            }
        }

        public string LblCondition
        {
            get { return m_lblCondition; }
            set
            {
                m_lblCondition = value;
                OnPropertyChange("LblCondition");
            }
        }

        /// <summary>
        /// After notifying, the setter refreshes the selected group item, but only while
        /// SelectedTab equals 1. On other tabs the new header index is just stored.
        /// </summary>
        public int SelectedHeader
        {
            get { return m_selectedHeader; }
            set
            {
                m_selectedHeader = value;
                OnPropertyChange("SelectedHeader");

                if (SelectedTab == 1)
                {
                    SetSelectedGroupItem();
                }
            }
        }

        /// <summary>
        /// Acts as a reset trigger. Assigning false clears the tree and tab selections, then sets
        /// the property back to true.
        /// </summary>
        public bool IsHotSpot
        {
            get { return m_isHotSpot; }
            set
            {
                m_isHotSpot = value;
                OnPropertyChange("IsHotSpot");

                //if only selected collection tree reset all
                if (!m_isHotSpot)
                {
                    // Each index is set to -1, meaning nothing is selected. The two image-loading
                    // flags are turned off alongside them.
                    CollTreeFoldrCurrentIndex = -1;
                    CollTreeHotsptCurrentIndex = -1;
                    AddHotspotCurIndx = -1;
                    CollTreeFoldrCurrentIndex1 = -1;
                    CollTreeFoldrToolTip = -1;
                    ResTreeFoldrCurrentIndex = -1;
                    // This assignment re-enters the setter with true. That raises a second
                    // IsHotSpot notification and skips the reset block, so the property ends up
                    // true. For example, setting false notifies false, resets the indices, then
                    // notifies true.
                    IsHotSpot = true;
                    IsToLoadImage = false;
                    IsToLoadImageRes = false;
                    // The tab selection reset comes after IsHotSpot has already been set back to
                    // true. Listeners reacting to that second notification may still see the old
                    // tab index.
                    tcSelectedTab = -1;
                }
            }
        }

        #endregion
    }
}
