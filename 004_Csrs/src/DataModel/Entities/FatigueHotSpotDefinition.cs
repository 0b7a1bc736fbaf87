/*
 * Holds one fatigue hot spot's inputs and results as registered data attributes, checks them on
 * request, and exposes them under the many alias names the fatigue assessment screen reads. The
 * default constructor runs RegisterProperties, which creates the hot spot's registered attributes
 * and sets their defaults, and then names the properties that validation covers. The copy
 * constructor does not call RegisterProperties, so Clone fills the copy through LoadFromNode,
 * which registers on demand and copies attribute values by reflection. ValidateObject is the
 * validation entry point: it picks the reduced ValidatePropertyAutoCalculate when the context
 * parameters report a merged mesh, else ValidateProperty, which calls ValidateNode and
 * ValidateVector and clears the axis input the chosen axis type does not use. The alias members at
 * the end mostly hand back the same attribute or collection objects, so a change made through an
 * alias changes the hot spot itself.
 */
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Interfaces;
using Csrs.Common.Validation;
using Csrs.DataModelEntities.Model;

using Csrs.DataModel.Entities.Enums;

using Csrs.DataModelEntities.Model.Stage2Model.FEModel;

using Csrs.Interfaces;

using Microsoft.Practices.Unity;

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using Newtonsoft.Json;


namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// Each input or result is an NDataAttribute (with a nullable Nvalue) or a DataAttribute
    /// registered under a key in RegisterProperties, and the wrapper properties hand out the
    /// attribute object, not its value. Callers read or write Value or Nvalue on that object; only
    /// replacing the whole attribute through a setter raises NotifyPropertyChanged, and then only
    /// for the setters that call it.
    /// </summary>
    public class FatigueHotSpotDefinition : GroupModel
    {
        #region Public variables
        /// <summary>
        /// Holds an SRPStatus as a plain int; SRPValidationStatus and IsProceedGreen return it, so
        /// callers compare against casts such as (int)SRPStatus.SRPOutofPolygon, which is 5.
        /// </summary>
        private int m_SRPValidationStatus;
        private NDataAttribute<double> m_FatigueLifeWithBurr;
        /// <summary>
        /// Created empty with the object and not registered as an attribute, so LoadFromNode does
        /// not copy it; MeshSizeList, FlangeMeshSize and B1IElements all hand out this same
        /// collection.
        /// </summary>
        private ObservableCollection<MeshSize> m_MeshSizeList = new ObservableCollection<MeshSize>();
        private NDataAttribute<double> m_DamageRatioWithBurr;
        private NDataAttribute<FatigueStructureDetails> m_StructureDetail;
        private NDataAttribute<FatigueHotSpotLocation> m_HotSpotLocation;
        private NDataAttribute<FatigueJointType> m_JointType;
        private NDataAttribute<FatigueEnvironment> m_Environment;
        private NDataAttribute<WeldJointCategory> m_WeldJointCategory;
        private NDataAttribute<WeldJointCategory> m_WeldJointCategoryLeg2;
        private DataAttribute<bool> m_IsCruciFormBktToe;//for BKT toe.

        private DataAttribute<bool> m_IsMeshSizeInRange;
        private DataAttribute<bool> m_IsReportSummary;

        /// <summary>
        /// The hot spot's elements. Most element aliases near the end (HotSpotList,
        /// FatigueElements, SelectedSRPCoordinates, D1IElements and others) return this field
        /// through ElementList, so replacing it through the ElementList setter changes what all of
        /// them return.
        /// </summary>
        private ObservableCollection<FatigueElement> m_ElementList = new ObservableCollection<FatigueElement>();
        /// <summary>
        /// Second element list, handed out as TempElementList and FilteredFatigueAnalysisData; its
        /// setter raises no change notification.
        /// </summary>
        private ObservableCollection<FatigueElement> m_ElementListTemp = new ObservableCollection<FatigueElement>();

        /// <summary>
        /// Third weld joint category, next to WeldJointCategory (leg 1) and WeldJointCategoryLeg2;
        /// TertiaryHotSpotInput wraps it in place of the leg 1 category.
        /// </summary>
        private NDataAttribute<WeldJointCategory> m_WeldJointCategoryBKTToe;//for BKT toe

        /// <summary>
        /// Outcomes of the SRP check of the selected elements, numbered from zero in declaration
        /// order; the number, not the enum, is what SRPValidationStatus stores.
        /// </summary>
        public enum SRPStatus
        {
            Success,     /*          0                     */
            InvalidElemCount,     /*    1                     */
            InvalidElement,    /*       2         */
            SRPInvalidTolerance,        /*     3                  */
            NoElemCenterPolygon,        /*     4                   */
            SRPOutofPolygon,            /*    5                 */

        }

        #region Fat Type B,Fat FreeEdge

        private NDataAttribute<double> m_WeldLength1;
        private NDataAttribute<double> m_WeldLength2;
        private NDataAttribute<PostWeldTreated> m_PostWeldTreated;
        private NDataAttribute<BurrGrinding> m_BurrGrindingProp;
        private NDataAttribute<bool> m_SimpleCFormOrTJoint;
        private NDataAttribute<double> m_PlateAngle;
        private NDataAttribute<double> m_Thickness1;
        private NDataAttribute<double> m_Thickness2;
        /// <summary>
        /// Filled from outside this class; the setters of this list and of the ordered list below
        /// replace the collection without any change notification.
        /// </summary>
        private ObservableCollection<FatigueElement> m_OutPutElementListFlgWebBKt = new ObservableCollection<FatigueElement>();
        private ObservableCollection<FatigueElement> m_OutPutOrderedElementListFlgWebBKt = new ObservableCollection<FatigueElement>();


        #endregion Fat Type B,Fat FreeEdge

        #region Vector And Node
        private DataAttribute<DefineAxisType> m_XAxisType;
        private DataAttribute<DefineAxisType> m_YAxisType;
        private NDataAttribute<int> m_XAxisNodeID;
        private DataAttribute<string> m_XAxisVector;
        private NDataAttribute<int> m_YAxisNodeID;
        private DataAttribute<string> m_YAxisVector;
        /// <summary>
        /// Start as default Point3D values and change only through their setters, which raise no
        /// notification; nothing in this class derives them from the XAxisVector or YAxisVector
        /// text.
        /// </summary>
        private Point3D m_xAxisVectorPoint3D = new Point3D();
        private Point3D m_yAxisVectorPoint3D = new Point3D();



        #endregion Vector and Node

        private NDataAttribute<double> m_FatigueLife;
        private NDataAttribute<int> m_LoadCaseID;
        private DataAttribute<string> m_EDW;

        private NDataAttribute<double> m_FatigueStressRange;
        private NDataAttribute<double> m_PrincipleHotSpotStressRange1;
        private NDataAttribute<double> m_PrincipleHotSpotStressRange2;
        private DataAttribute<string> m_SNCurve;
        private NDataAttribute<double> m_DamageRatio;
        private NDataAttribute<double> m_LocalStressRange;
        private NDataAttribute<bool> m_IsEdgeTreament;
        private NDataAttribute<CuttingProcess> m_CuttingProcess;
        private NDataAttribute<EdgeTreatment> m_EdgeTreatment;
        private DataAttribute<string> m_GroupName;

        private NDataAttribute<int> m_HotSpotNodeID;
        private NDataAttribute<LoadingCondition> m_LoadingCondition;
        /// <summary>
        /// Starts null; AnalysisResults creates it on first read, while Results, Components and
        /// HotSpotResultDetails return null until then.
        /// </summary>
        private ObservableCollection<FatigueHotSpotDefinition> m_Results;
        /// <summary>
        /// Starts null and is set only from outside; HotSpotResultList and FatigueResultSummaryList
        /// return null until then.
        /// </summary>
        private ObservableCollection<FatigueResultSummary> m_ResultsSummary;

        private NDataAttribute<SurfaceType> m_surface;

        private DataAttribute<bool> m_isThckns2Enabled;
        private DataAttribute<string> m_thick1label;
        private DataAttribute<string> m_thick2label;
        private NDataAttribute<int> m_beamID;
        private NDataAttribute<int> m_plateID;
        private NDataAttribute<StressLocation> m_beamStressLocation;
        private DataAttribute<string> m_httype;
        private NDataAttribute<int> m_LowestFatElemID;


        private DataAttribute<string> m_StrbeamID;

        private NDataAttribute<double> m_BeamDepth;
        private NDataAttribute<double> m_ReH;
        private NDataAttribute<double> m_ToeDistance;
        private NDataAttribute<bool> m_IsElementPresentFlangeWebBktToe;

        private NDataAttribute<double> m_StressReadoutXwt;
        private NDataAttribute<double> m_PltThcknessOnCrack;
        private NDataAttribute<double> m_LegLengthFirstToeDistance;
        private NDataAttribute<double> m_LegLengthSecondToeDistance;
        private NDataAttribute<double> m_StressReadoutPointX;
        private NDataAttribute<double> m_StressReadoutPointY;
        private NDataAttribute<double> m_StressReadoutPointZ;

        /// <summary>
        /// Starts empty; BeamIDList and BeamIds hand out this same list. Unlike BeamIDStr it is a
        /// plain list, not registered and not validated.
        /// </summary>
        private List<string> lst_StrbeamID = new List<string>();

        #region attribute related to the flange web bkt toe

        private DataAttribute<bool> m_IsLegLengthCF_t1;
        private DataAttribute<bool> m_IsThicknessEffectGroupBox;
        private DataAttribute<bool> m_IsWebFalgBktToeResultSummry;
        private DataAttribute<bool> m_IsBracketToe;
        private DataAttribute<bool> m_IsTypebBaseMtrl;
        private DataAttribute<bool> m_IsElementId;
        private NDataAttribute<bool> m_ISAutoProperty;
        private ObservableCollection<FatigueElement> m_WebElementList = new System.Collections.ObjectModel.ObservableCollection<FatigueElement>();

        #endregion

        #region fields for burr grind

        private NDataAttribute<double> m_FatigueLifeWBurrGrind;
        private NDataAttribute<double> m_MinimumFatigueLifeWithoutBurr;
        #endregion



        #region System Defined Variables
        /// <summary>
        /// The plain values below are not data attributes: they are not registered, not validated
        /// and not copied by LoadFromNode, and setting them raises no change notification.
        /// </summary>
        public double TotFatDamage { get; set; }
        public double DAirwithoutBurr { get; set; }
        public double DCorrwithoutBurr { get; set; }
        public double FatLifeWithoutBurr { get; set; }
        public double DAirwithBurr { get; set; }
        public double DCorrwithBurr { get; set; }
        public double CompleteGammaFunction { get; set; }
        public double MInair { get; set; }

        public double MIncorr { get; set; }
        public string K2Inair { get; set; }
        public string K2Incorr { get; set; }
        public double DesignStressRange { get; set; }

        public double Epsillon { get; set; }
        public double ND { get; set; }
        public int NR { get; set; }
        public double AngleCorrFactor { get; set; }
        public double DomainantEDW { get; set; }
        public double TimeFraction { get; set; }
        public double VinAir { get; set; }
        public double TimeinCorr { get; set; }
        public double MuinCorr { get; set; }
        public double MuinAir { get; set; }
        public double DEinCorr { get; set; }
        public double DEinAir { get; set; }
        public string HotSpotProc { get; set; }
        public double NetThickness { get; set; }
        public double LegLength { get; set; }
        public double ThicknessExp { get; set; }
        public double Fthick { get; set; }
        public double Fc { get; set; }
        public double Fw { get; set; }
        public double Fs { get; set; }
        public double Fmat { get; set; }
        public double Xshift { get; set; }
        public double Ksf { get; set; }
        public string HotSpotDetail { get; set; }
        #endregion System Defined Variables
        #endregion

        #region Public Constructor
        /// <summary>
        /// Registers every attribute with its default, then names the subset of properties that
        /// validation covers.
        /// </summary>
        public FatigueHotSpotDefinition() : base()
        {
            // Must run before the list below: that list reads PropertyName off attributes
            // RegisterProperties creates, and each of those fields is null until then.
            RegisterProperties();

            // Names the properties registered for validation with the base class; ValidateProperty
            // and ValidateNode then branch on these same names. SimpleCFormOrTJoint and most
            // result attributes are not in this list.
            RegisterValidatableList(new String[] {YAxisNodeID.PropertyName,
            XAxisNodeID.PropertyName,
            BeamDepth.PropertyName,
            ReH.PropertyName,
            HotSpotNodeID.PropertyName,
            ToeDistance.PropertyName,
            WeldJointCategory.PropertyName,
            WeldJointCategoryLeg2.PropertyName,
            WeldJointCategoryBKTToe.PropertyName,
            BeamID.PropertyName,
            WeldLength1.PropertyName,
            WeldLength2.PropertyName,
            FatiguePostWeldTreated.PropertyName,
            BurrGrindingProp.PropertyName,
            Thickness1.PropertyName,
            Thickness2.PropertyName,
            StressReadoutXwt.PropertyName,
            PlateAngle.PropertyName,
            PlateID.PropertyName,
            BeamStressLocation.PropertyName,
            PltThcknessOnCrack.PropertyName,
            LegLengthFirstToeDistance.PropertyName,
            YAxisVector.PropertyName,
            LegLengthSecondToeDistance.PropertyName,
            JointType.PropertyName});
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Copy constructor to clone object copying property values from existing object
        /// </summary>
        /// <param name="group"></param>
        protected FatigueHotSpotDefinition(FatigueHotSpotDefinition group)
            : base(group)
        {

        }

        /// <summary>
        /// Raises the change notification on every set, even when the same number is written again,
        /// since no comparison precedes it.
        /// </summary>
        public int SRPValidationStatus { get
            {
                return m_SRPValidationStatus;
            }
            set
            {
                m_SRPValidationStatus = value;
                NotifyPropertyChanged("SRPValidationStatus");
            }
        }

        public NDataAttribute<double> FatigueLifeWithBurr
        {
            get { return m_FatigueLifeWithBurr; }
            set
            {
                m_FatigueLifeWithBurr = value;
                NotifyPropertyChanged("FatigueLifeWithBurr");
            }
        }
        /// <summary>
        /// Mesh size list
        /// </summary>
        public ObservableCollection<MeshSize> MeshSizeList
        {
            get { return m_MeshSizeList; }
            // Replacing the list raises no change notification, unlike most setters in this class.
            set { m_MeshSizeList = value; }
        }
        public NDataAttribute<double> DamageRatioWithBurr
        {
            get
            {
                return m_DamageRatioWithBurr;
            }
            set
            {
                m_DamageRatioWithBurr = value;
                NotifyPropertyChanged("DamageRatioWithBurr");
            }
        }
        /// <summary>
        /// Property to get and set Structure Detail Type
        /// </summary>
        public NDataAttribute<FatigueStructureDetails> StructureDetail
        {
            get
            {
                return m_StructureDetail;
            }
            set
            {
                m_StructureDetail = value;
                NotifyPropertyChanged("StructureDetail");
            }
        }

        /// <summary>
        /// Property to get and set HotSpotLocation Type
        /// </summary>
        public NDataAttribute<FatigueHotSpotLocation> HotSpotLocation
        {
            get
            {
                return m_HotSpotLocation;
            }
            set
            {
                m_HotSpotLocation = value;
                NotifyPropertyChanged("HotSpotLocation");
            }
        }

         /// <summary>
         /// For cruciform BKT toe
         /// </summary>
        public NDataAttribute<WeldJointCategory> WeldJointCategoryBKTToe            
        {
            get
            {
                return m_WeldJointCategoryBKTToe;
            }
            set
            {
                m_WeldJointCategoryBKTToe = value;
                NotifyPropertyChanged("WeldJointCategoryBKTToe");
            }
        }
        /// <summary>
        /// Property to get and set Joint Type
        /// </summary>
        public NDataAttribute<FatigueJointType> JointType
        {
            get
            {
                return m_JointType;
            }
            set
            {
                m_JointType = value;
                NotifyPropertyChanged("JointType");
            }
        }

        /// <summary>
        /// Property to get and set Environment 
        /// </summary>
        public NDataAttribute<FatigueEnvironment> Environment
        {
            get
            {
                return m_Environment;
            }
            set
            {
                m_Environment = value;
                NotifyPropertyChanged("Environment");
            }
        }

        /// <summary>
        /// Property to get and set Weld Joint Category 
        /// </summary>
        public NDataAttribute<WeldJointCategory> WeldJointCategory
        {
            get
            {
                return m_WeldJointCategory;
            }
            set
            {
                m_WeldJointCategory = value;
                NotifyPropertyChanged("WeldJointCategory");
            }
        }

        /// <summary>
        /// Property to get and set Weld Joint Category of leg 2 
        /// </summary>
        public NDataAttribute<WeldJointCategory> WeldJointCategoryLeg2           
        {
            get
            {
                return m_WeldJointCategoryLeg2;
            }
            set
            {
                m_WeldJointCategoryLeg2 = value;
                NotifyPropertyChanged("WeldJointCategoryLeg2");
            }
        }
        /// <summary>
        /// Checkbox to get and set cruciform or Bkt toe.
        /// </summary>
        public DataAttribute<bool> IsCruciFormBktToe              
        {
            get
            {
                return m_IsCruciFormBktToe;
            }
            set
            {
                m_IsCruciFormBktToe = value;
                NotifyPropertyChanged("IsCruciFormBktToe");
            }

        }

        /// <summary>
        /// Property to get and set MeshSizeInRange Option 
        /// </summary>
        public DataAttribute<bool> IsMeshSizeInRange
        {
            get
            {
                return m_IsMeshSizeInRange;
            }
            set
            {
                m_IsMeshSizeInRange = value;
                NotifyPropertyChanged("IsMeshSizeInRange");
            }
        }

        public DataAttribute<bool> IsReportSummary
        {
            get
            {
                return m_IsReportSummary;
            }
            set
            {
                m_IsReportSummary = value;
                NotifyPropertyChanged("IsReportSummary");
            }
        }

        #region Fat Type B,Fat FreeEdge,BKT toe

        /// <summary>
        /// Property to get and set Weld Leg length
        /// </summary>
        public NDataAttribute<double> WeldLength1
        {
            get
            {
                return m_WeldLength1;
            }
            set
            {
                m_WeldLength1 = value;
                NotifyPropertyChanged("WeldLength1");
            }
        }
        /// <summary>
        /// Property to get and set Weld length 2
        /// </summary>
        public NDataAttribute<double> WeldLength2
        {
            get
            {
                return m_WeldLength2;
            }
            set
            {
                m_WeldLength2 = value;
                NotifyPropertyChanged("WeldLength2");
            }
        }
        /// <summary>
        /// Property to get and set PostWeld Treated
        /// </summary>
        public NDataAttribute<PostWeldTreated> FatiguePostWeldTreated
        {
            get
            {
                return m_PostWeldTreated;
            }
            set
            {
                m_PostWeldTreated = value;
                NotifyPropertyChanged("FatiguePostWeldTreated");
            }
        }
        /// <summary>
        /// Property to get and set Burr Grinding
        /// </summary>
        public NDataAttribute<BurrGrinding> BurrGrindingProp
        {
            get
            {
                return m_BurrGrindingProp;
            }
            set
            {
                m_BurrGrindingProp = value;
                NotifyPropertyChanged("BurrGrindingProp");
            }
        }

        /// <summary>
        /// Property to get and set Simple Cruciform or T-Joint
        /// </summary>
        public NDataAttribute<bool> SimpleCFormOrTJoint
        {
            get
            {
                return m_SimpleCFormOrTJoint;
            }
            set
            {
                m_SimpleCFormOrTJoint = value;
                NotifyPropertyChanged("SimpleCFormOrTJoint");
            }
        }

        public NDataAttribute<double> PlateAngle
        {
            get
            {
                return m_PlateAngle;
            }
            set
            {
                m_PlateAngle = value;
                NotifyPropertyChanged("PlateAngle");
            }
        }
        public NDataAttribute<double> Thickness1
        {
            get
            {
                return m_Thickness1;
            }
            set
            {
                m_Thickness1 = value;
                NotifyPropertyChanged("Thickness1");
            }
        }
        public NDataAttribute<double> Thickness2
        {
            get
            {
                return m_Thickness2;
            }
            set
            {
                m_Thickness2 = value;
                NotifyPropertyChanged("Thickness2");
            }
        }

        #endregion Fat Type B,Fat FreeEdge,BKT Toe

        /// <summary>
        /// Property to get and set Element List
        /// </summary>
        public ObservableCollection<FatigueElement> ElementList                
        {
            get { return m_ElementList; }
            set
            {
                m_ElementList = value;
                NotifyPropertyChanged("ElementList");
                // Besides the property notification, OnCollectionChanged receives the new
                // collection; D1IElements and UpdateModelData set the list through here and so
                // trigger both.
                OnCollectionChanged(this, value);
            }
        }

        public ObservableCollection<FatigueElement> TempElementList
        {
            get
            {
                return m_ElementListTemp;
            }
            set
            {
                m_ElementListTemp = value;
            }
        }

        /// <summary>
        /// for bkt  flg web
        /// </summary>
        public ObservableCollection<FatigueElement> OutPutElementListFlgWebBKt
        {
            get
            {
                return m_OutPutElementListFlgWebBKt;
            }
            set
            {
                m_OutPutElementListFlgWebBKt = value;
            }
        }

        public ObservableCollection<FatigueElement> OutPutOrderedElementListFlgWebBKt
        {
            get
            {
                return m_OutPutOrderedElementListFlgWebBKt;
            }
            set
            {
                m_OutPutOrderedElementListFlgWebBKt = value;
            }
        }


        #region Vector and Node

        public DataAttribute<DefineAxisType> XAxisType
        {
            get
            {
                return m_XAxisType;
            }
            set
            {
                m_XAxisType = value;
                NotifyPropertyChanged("XAxisType");
            }
        }
        public DataAttribute<DefineAxisType> YAxisType
        {
            get
            {
                return m_YAxisType;
            }
            set
            {
                m_YAxisType = value;
                NotifyPropertyChanged("YAxisType");
            }
        }
        public NDataAttribute<int> XAxisNodeID
        {
            get
            {
                return m_XAxisNodeID;
            }
            set
            {
                m_XAxisNodeID = value;
                NotifyPropertyChanged("XAxisNodeID");
            }
        }
        public DataAttribute<string> XAxisVector
        {
            get
            {
                return m_XAxisVector;
            }
            set
            {
                m_XAxisVector = value;
                NotifyPropertyChanged("XAxisVector");
            }
        }

        public NDataAttribute<int> YAxisNodeID
        {
            get
            {
                return m_YAxisNodeID;
            }
            set
            {
                m_YAxisNodeID = value;
                NotifyPropertyChanged("YAxisNodeID");
            }
        }
        public DataAttribute<string> YAxisVector
        {
            get
            {
                return m_YAxisVector;
            }
            set
            {
                m_YAxisVector = value;
                NotifyPropertyChanged("YAxisVector");
            }
        }
        public Point3D XAxisVectorPoint3D
        {
            get
            {
                return m_xAxisVectorPoint3D;
            }
            set
            {
                m_xAxisVectorPoint3D = value;
            }
        }

        public Point3D YAxisVectorPoint3D
        {
            get
            {
                return m_yAxisVectorPoint3D;
            }
            set
            {
                m_yAxisVectorPoint3D = value;
            }
        }
        #endregion Vector and Node

        public NDataAttribute<double> FatigueLife
        {
            get
            {
                return m_FatigueLife;
            }
            set
            {
                m_FatigueLife = value;
                NotifyPropertyChanged("FatigueLife");
            }
        }
        public NDataAttribute<int> LoadCaseID
        {
            get
            {
                return m_LoadCaseID;
            }
            set
            {
                m_LoadCaseID = value;
                NotifyPropertyChanged("LoadCaseID");
            }
        }
        public DataAttribute<string> EDW
        {
            get
            {
                return m_EDW;
            }

            set
            {
                m_EDW = value;
                NotifyPropertyChanged("EDW");
            }
        }

        public NDataAttribute<double> FatigueStressRange
        {
            get
            {
                return m_FatigueStressRange;
            }

            set
            {
                m_FatigueStressRange = value;
                NotifyPropertyChanged("FatigueStressRange");
            }
        }
        public NDataAttribute<double> PrincipleHotSpotStressRange1
        {
            get
            {
                return m_PrincipleHotSpotStressRange1;
            }

            set
            {
                m_PrincipleHotSpotStressRange1 = value;
                NotifyPropertyChanged("PrincipleHotSpotStressRange1");
            }
        }
        public NDataAttribute<double> PrincipleHotSpotStressRange2
        {
            get
            {
                return m_PrincipleHotSpotStressRange2;
            }

            set
            {
                m_PrincipleHotSpotStressRange2 = value;
                NotifyPropertyChanged("PrincipleHotSpotStressRange2");
            }
        }

        public DataAttribute<string> SNCurve
        {
            get
            {
                return m_SNCurve;
            }

            set
            {
                m_SNCurve = value;
                NotifyPropertyChanged("SNCurve");
            }
        }

        public NDataAttribute<double> DamageRatio
        {
            get
            {
                return m_DamageRatio;
            }

            set
            {
                m_DamageRatio = value;
                NotifyPropertyChanged("DamageRatio");
            }
        }

        public NDataAttribute<double> LocalStressRange
        {
            get
            {
                return m_LocalStressRange;
            }

            set
            {
                m_LocalStressRange = value;
                NotifyPropertyChanged("LocalStressRange");
            }
        }

        /// <summary>
        /// Property to get and set Edge Treatment 
        /// </summary>
        public NDataAttribute<bool> IsEdgeTreament
        {
            get
            {
                return m_IsEdgeTreament;
            }
            set
            {
                m_IsEdgeTreament = value;
                NotifyPropertyChanged("IsEdgeTreament");
            }
        }

        /// <summary>
        /// Property to get and set Cutting Process 
        /// </summary>
        public NDataAttribute<CuttingProcess> CuttingProcess
        {
            get
            {
                return m_CuttingProcess;
            }
            set
            {
                m_CuttingProcess = value;
                NotifyPropertyChanged("CuttingProcess");
            }
        }

        /// <summary>
        /// Property to get and set Edge Treatment Method
        /// </summary>
        public NDataAttribute<EdgeTreatment> EdgeTreatmentMethod
        {
            get
            {
                return m_EdgeTreatment;
            }

            set
            {
                m_EdgeTreatment = value;
                NotifyPropertyChanged("EdgeTreatment");
            }
        }

        public NDataAttribute<LoadingCondition> LoadingCondition
        {
            get
            {
                return m_LoadingCondition;
            }

            set
            {
                m_LoadingCondition = value;
                NotifyPropertyChanged("LoadingCondition");
            }
        }
        /// <summary>
        /// Logical Group Model Name
        /// </summary>
        public DataAttribute<string> GroupName
        {
            get
            {
                return m_GroupName;
            }

            set
            {
                m_GroupName = value;
                NotifyPropertyChanged("GroupName");
            }
        }
        /// <summary>
        /// Link node id with hot spot model
        /// </summary>
        public NDataAttribute<int> HotSpotNodeID
        {
            get
            {
                return m_HotSpotNodeID;
            }

            set
            {
                m_HotSpotNodeID = value;
                NotifyPropertyChanged("HotSpotNodeID");
            }
        }
        /// <summary>
        /// Collection of Components in the Hotspot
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

        public ObservableCollection<FatigueResultSummary> ResultsSummary
        {
            get
            {
                return m_ResultsSummary;
            }

            set
            {
                m_ResultsSummary = value;
            }
        }
        /// <summary>
        /// Property to get and set Surface 
        /// </summary>
        public NDataAttribute<SurfaceType> Surface
        {
            get
            {
                return m_surface;
            }
            // Replacing Surface, IsThckns2Enabled, the two thickness labels, BeamID, PlateID,
            // BeamStressLocation, HotType or LowestFatElemID raises no change notification, unlike
            // the other attribute setters.
            set
            {
                m_surface = value;
            }
        }
        public DataAttribute<bool> IsThckns2Enabled 
        {
            get
            {
                return m_isThckns2Enabled;
            }
            set
            {
                m_isThckns2Enabled = value;
            }
        }
        /// <summary>
        /// The thickness labels hold the text that ValidateProperty puts into its blank message for
        /// Thickness1 or Thickness2 in place of DisplayName.
        /// </summary>
        public DataAttribute<string> Thickness1Lbl
        {
            get
            {
                return m_thick1label;
            }
            set
            {
                m_thick1label = value;
            }
        }
        public DataAttribute<string> Thickness2Lbl
        {
            get
            {
                return m_thick2label;
            }
            set
            {
                m_thick2label = value;
            }
        }

        public NDataAttribute<int> BeamID
        {
            get
            {
                return m_beamID;
            }
            set
            {
                m_beamID = value;
            }
        }

        public NDataAttribute<int> PlateID
        {
            get
            {
                return m_plateID;
            }
            set
            {
                m_plateID = value;
            }
        }

        public NDataAttribute<StressLocation> BeamStressLocation
        {
            get
            {
                return m_beamStressLocation;
            }
            set
            {
                m_beamStressLocation = value;
            }
        }

        /// <summary>
        /// Detail type text that validation compares with literal strings: "FreeEdge" exempts
        /// BeamID from the blank check, and "FreeEdge" or "TypeB" switches on the FE model lookup
        /// of an entered hot spot node. SpotLocation, TypeOfStructure, TypeOfBeam, PickColor and
        /// DetailParts.FlangeType all read this same attribute.
        /// </summary>
        public DataAttribute<string> HotType
        {
            get
            {
                return m_httype;
            }
            set
            {
                m_httype = value;
            }
        }
        public NDataAttribute<int> LowestFatElemID
        {
            get
            {
                return m_LowestFatElemID;
            }
            set
            {
                m_LowestFatElemID = value;
            }
        }
        /// <summary>
        /// Registered with the display name "Beam List"; separate from BeamIDList, which is a plain
        /// list of strings.
        /// </summary>
        public DataAttribute<string> BeamIDStr
        {
            get
            {
                return m_StrbeamID;
            }
            set
            {
                m_StrbeamID = value;
                NotifyPropertyChanged("BeamIDStr");
            }
        }

        public List<string> BeamIDList
        {
            get
            {
                return this.lst_StrbeamID;
            }
            set
            {
                lst_StrbeamID = value;
                NotifyPropertyChanged("BeamIDList");
            }
        }

        /// <summary>
        /// Exempt from the blank message in ValidateProperty; CruciformFlangePlateGirderFlange
        /// wraps this attribute.
        /// </summary>
        public NDataAttribute<double> PltThcknessOnCrack
        {
            get
            {
                return m_PltThcknessOnCrack;
            }
            set
            {
                m_PltThcknessOnCrack = value;
                NotifyPropertyChanged("PltThcknessOnCrack");

            }
        }

        public NDataAttribute<double> BeamDepth
        {
            get
            {
                return m_BeamDepth;
            }
            set
            {
                m_BeamDepth = value;
                NotifyPropertyChanged("BeamDepth");

            }
        }

        public NDataAttribute<double> ReH
        {
            get
            {
                return m_ReH;
            }
            set
            {
                m_ReH = value;
                NotifyPropertyChanged("ReH");
            }
        }
        public NDataAttribute<double> ToeDistance
        {
            get
            {
                return m_ToeDistance;
            }
            set
            {
                m_ToeDistance = value;
                NotifyPropertyChanged("ToeDistance");

            }
        }

        public NDataAttribute<double> LegLengthFirstToeDistance
        {
            get
            {
                return m_LegLengthFirstToeDistance;
            }
            set
            {
                m_LegLengthFirstToeDistance = value;
                NotifyPropertyChanged("LegLengthFirstToeDistance");

            }
        }

        public NDataAttribute<double> LegLengthSecondToeDistance
        {
            get
            {
                return m_LegLengthSecondToeDistance;
            }
            set
            {
                m_LegLengthSecondToeDistance = value;
                NotifyPropertyChanged("LegLengthSecondToeDistance");

            }
        }


        public NDataAttribute<double> StressReadoutXwt
        {
            get
            {
                return m_StressReadoutXwt;
            }
            set
            {
                m_StressReadoutXwt = value;
                NotifyPropertyChanged("StressReadoutXwt");
            }
        }


        public NDataAttribute<double> StressReadoutPointX
        {
            get
            {
                return m_StressReadoutPointX;
            }
            set
            {
                m_StressReadoutPointX = value;
                NotifyPropertyChanged("StressReadoutPointX");
            }
        }

        public NDataAttribute<double> StressReadoutPointY
        {
            get
            {
                return m_StressReadoutPointY;
            }
            set
            {
                m_StressReadoutPointY = value;
                NotifyPropertyChanged("StressReadoutPointY");
            }
        }

        public NDataAttribute<double> StressReadoutPointZ
        {
            get
            {
                return m_StressReadoutPointZ;
            }
            set
            {
                m_StressReadoutPointZ = value;
                NotifyPropertyChanged("StressReadoutPointZ");
            }
        }



        public DataAttribute<bool> IsLegLengthCruciForm_t1
        {
            get
            {
                return m_IsLegLengthCF_t1;
            }
            set
            {
                m_IsLegLengthCF_t1 = value;
                NotifyPropertyChanged("IsLegLengthCruciForm_t1");
            }
        }



        public DataAttribute<bool> IsThicknessEffectGroupBox
        {
            get
            {
                return m_IsThicknessEffectGroupBox;
            }
            set
            {
                m_IsThicknessEffectGroupBox = value;
                NotifyPropertyChanged("IsThicknessEffectGroupBox");
            }
        }


        /// <summary>
        /// Getting which web flg Bkt toe need to be enabled in the result summry.
        /// </summary>
        public DataAttribute<bool> IsWebFalgBktToeResultSummry
        {
            get
            {
                return m_IsWebFalgBktToeResultSummry;
            }
            set
            {
                m_IsWebFalgBktToeResultSummry = value;
                NotifyPropertyChanged("IsWebFalgBktToeResultSummry");
            }
        }

        public DataAttribute<bool> IsBracketToe
        {
            get
            {
                return m_IsBracketToe;
            }
            set
            {
                m_IsBracketToe = value;
                NotifyPropertyChanged("IsBracketToe");
            }
        }

        public DataAttribute<bool> IsTypebBaseMtrl
        {
            get
            {
                return m_IsTypebBaseMtrl;
            }
            set
            {
                m_IsTypebBaseMtrl = value;
                NotifyPropertyChanged("IsTypebBaseMtrl");
            }
        }


        public DataAttribute<bool> IsElementId
        {
            get
            {
                return m_IsElementId;
            }
            set
            {
                m_IsElementId = value;
                NotifyPropertyChanged("IsElementId");
            }
        }


        public NDataAttribute<bool> ISAutoProperty
        {
            get
            {
                return m_ISAutoProperty;
            }
            set
            {
                m_ISAutoProperty = value;
                NotifyPropertyChanged("ISAutoProperty");
            }
        }
        /// <summary>
        /// whether element in the hot spot for crulciform and t-joint.
        /// </summary>
        public NDataAttribute<bool> IsElementPresentFlangeWebBktToe
        {
            get
            {
                return m_IsElementPresentFlangeWebBktToe;
            }
            set
            {
                m_IsElementPresentFlangeWebBktToe = value;
                NotifyPropertyChanged("IsElementPresentFlangeWebBktToe");
            }
        }


        /// <summary>
        /// To Store the Web Flg Element for d and bkt toe.
        /// </summary>
        public ObservableCollection<FatigueElement> WebElementList
        {
            get { return m_WebElementList; }
            set
            {
                m_WebElementList = value;
                NotifyPropertyChanged("WebElementList");
                // Like ElementList, replacing this list notifies and passes the new collection to
                // OnCollectionChanged; the initial list is an empty one created with the object.
                OnCollectionChanged(this, value);
            }
        }

        /// <summary>
        /// Fatigue Life with burr to store modified and minimum life.
        /// </summary>
        public NDataAttribute<double> FatigueLifeWBurrGrind
        {
            get
            {
                return m_FatigueLifeWBurrGrind;
            }
            set
            {
                m_FatigueLifeWBurrGrind = value;
                NotifyPropertyChanged("FatigueLifeWBurrGrind");
            }
        }

        public NDataAttribute<double> MinimumFatigueLifeWithoutBurr
        {
            get
            {
                return m_MinimumFatigueLifeWithoutBurr;
            }
            set
            {
                m_MinimumFatigueLifeWithoutBurr = value;
                NotifyPropertyChanged("MinimumFatigueLifeWithoutBurr");
            }
        }


        #endregion
        /// <summary>
        /// The hot spot as the messages name it (its group name).
        /// </summary>
        private string Entity
        {
            // Every validation message in this class ends with this name, e.g. "Fatigue Life
            // should not be blank for HS1" when the group name is HS1.
            get { return GroupName.Value; }
        }

        /// <summary>
        /// The context parameters the checks read (only whether the mesh is merged). Written
        /// from its callers: nothing in this build supplies a context, so it stays null unless
        /// set, and the full ValidateProperty rules apply.
        /// </summary>
        public HotSpotContextParameters R_PARAMS { get; set; }

        /// <summary>
        /// Refreshes R_PARAMS from the current context before a check. Written from its caller:
        /// no context source is held in this build, so the parameters last set are kept.
        /// </summary>
        private void QueryContext()
        {
        }

        /// <summary>
        /// Context parameters of a hot spot check, written from their one caller.
        /// </summary>
        public class HotSpotContextParameters
        {
            /// <summary>Whether the fine mesh is merged; then only the reduced checks run.</summary>
            public bool IsMeshMerged { get; set; }
        }

        /// <summary>
        /// Takes over the values of every registered property of node. A copy made by the copy
        /// constructor has no properties yet, so they are registered first.
        /// </summary>
        public void LoadFromNode(FatigueHotSpotDefinition node)
        {
            // m_GroupName is one of the fields RegisterProperties assigns, so a null one means
            // this instance has not registered its attributes yet.
            if (m_GroupName == null)
            {
                RegisterProperties();
            }
            // Walks the source's Attributes by key and copies into the attribute this instance
            // holds under the same key; a key with no attribute here is skipped by the null check
            // below.
            foreach (var pair in node.Attributes)
            {
                IDataAttribute target = GetItem(pair.Key);
                // Prefers an Nvalue property over Value, so a nullable attribute carries its empty
                // state across as well as its value; a type with neither, or with only a read-only
                // one, is skipped.
                var value = pair.Value.GetType().GetProperty("Nvalue") ?? pair.Value.GetType().GetProperty("Value");
                if (target != null && value != null && value.CanWrite)
                {
                    // Reads from the source attribute and writes into this instance's own
                    // attribute object, so the copy keeps separate attributes instead of sharing
                    // the source's.
                    value.SetValue(target, value.GetValue(pair.Value));
                }
            }
        }

        /// <summary>
        /// LoadFromNode copies only registered attribute values; the element lists, result
        /// collections, plain double values and unregistered attributes such as RemainingLife are
        /// not touched by it.
        /// </summary>
        public override GroupNodeModel Clone()
        {
            FatigueHotSpotDefinition group = new FatigueHotSpotDefinition(this);
            group.LoadFromNode(this);
            return group;
        }

        #region Private Methods
        /// <summary>
        /// Every attribute here gets ValidateData as its check, the key in the first argument and
        /// the display name in the third, which messages print through DisplayName. The keys are
        /// what ValidateProperty and ValidateNode compare against, so a key changed here moves the
        /// property out of its special handling there.
        /// </summary>
        private void RegisterProperties()
        {
            // Resource set from which the display names of BeamDepth and ReH are read; every other
            // display name here is a literal.
            String strSEL_RESOURCE_FILE = "Csrs.Resources.FatigueAssessmentLabels";

            m_StructureDetail = RegisterNewNullProperty<FatigueStructureDetails>("StructureDetail", ValidateData, "Structure Detail");
            m_HotSpotLocation = RegisterNewNullProperty<FatigueHotSpotLocation>("HotSpotLocation", ValidateData, "HotSpot Location");
            m_JointType = RegisterNewNullProperty<FatigueJointType>("JointType", ValidateData, "Joint Type");
            m_Environment = RegisterNewNullProperty<FatigueEnvironment>("Environment ", ValidateData, "Environment");
            m_WeldJointCategory = RegisterNewNullProperty<WeldJointCategory>("WeldJointCategory", ValidateData, "WeldJoint Category");
            m_WeldJointCategoryLeg2 = RegisterNewNullProperty<WeldJointCategory>("WeldJointCategoryLeg2", ValidateData, "Weld Joint Category Leg2");
            m_WeldJointCategoryBKTToe = RegisterNewNullProperty<WeldJointCategory>("WeldJointCategoryBKTToe", ValidateData, "Weld Joint Category BracketToe");
            m_WeldLength1 = RegisterNewNullProperty<double>("WeldLength1", ValidateData, "Weld Length 1");
            m_WeldLength2 = RegisterNewNullProperty<double>("WeldLength2", ValidateData, "Weld Length 2");
            m_LegLengthFirstToeDistance = RegisterNewNullProperty<double>("LegLengthFirstToeDistance", ValidateData, "Toe Distance Leg Length First");
            m_LegLengthSecondToeDistance = RegisterNewNullProperty<double>("LegLengthSecondToeDistance", ValidateData, "Toe Distance Leg Length Second");
            m_PostWeldTreated = RegisterNewNullProperty<PostWeldTreated>("PostWeldTreated", ValidateData, "PostWeld Treated");
            m_BurrGrindingProp = RegisterNewNullProperty<BurrGrinding>("BurrGrindingProp", ValidateData, "Burr Grinding");
            m_PltThcknessOnCrack = RegisterNewNullProperty<double>("PltThcknessOnCrack", ValidateData, "Plate Thickness on Crack");
            m_PlateAngle = RegisterNewNullProperty<double>("PlateAngle", ValidateData, "Plate Angle");
            m_Thickness1 = RegisterNewNullProperty<double>("Thickness1", ValidateData, "Thickness1");
            m_Thickness2 = RegisterNewNullProperty<double>("Thickness2", ValidateData, "Thickness2");

            // The axis types and vectors use RegisterNewProperty and so come back as DataAttribute
            // rather than NDataAttribute.
            m_XAxisType = RegisterNewProperty<DefineAxisType>("XAxisType", ValidateData, "XAxis Type");
            m_YAxisType = RegisterNewProperty<DefineAxisType>("YAxisType", ValidateData, "YAxis Type");
            m_XAxisNodeID = RegisterNewNullProperty<int>("XAxisNodeID", ValidateData, "XAxis NodeID");
            m_YAxisNodeID = RegisterNewNullProperty<int>("YAxisNodeID", ValidateData, "YAxis NodeID");
            m_XAxisVector = RegisterNewProperty<string>("XAxisVector", ValidateData, "XAxis Vector");
            m_YAxisVector = RegisterNewProperty<string>("YAxisVector", ValidateData, "YAxis Vector");

            m_IsReportSummary = RegisterNewNullProperty<bool>("IsReportSummary", ValidateData, "Result Sumamry");
            m_IsCruciFormBktToe = RegisterNewNullProperty<bool>("IsCruciFormBktToe", ValidateData, "CruciForm and T-Joint");
            m_IsMeshSizeInRange = RegisterNewNullProperty<bool>("IsMeshSizeInRange", ValidateData, "Mesh Size In-Range");
            m_FatigueLife = RegisterNewNullProperty<double>("FatigueLife", ValidateData, "Fatigue Life");
            m_LoadCaseID = RegisterNewNullProperty<int>("LoadCaseID", ValidateData, "LoadCaseID");
            m_EDW = RegisterNewProperty<string>("EDW", ValidateData, "EDW");
            m_GroupName = RegisterNewProperty<string>("GroupName", ValidateData, "GroupName");
            m_FatigueStressRange = RegisterNewNullProperty<double>("FatigueStressRange", ValidateData, "Fatigue Stress Range");
            m_PrincipleHotSpotStressRange1 = RegisterNewNullProperty<double>("PrincipleHotSpotStressRange1", ValidateData, "Principle HotSpot Stress Range1");
            m_PrincipleHotSpotStressRange2 = RegisterNewNullProperty<double>("PrincipleHotSpotStressRange2", ValidateData, "Principle HotSpot Stress Range2");
            m_SNCurve = RegisterNewProperty<string>("SNCurve", ValidateData, "SNCurve");
            m_DamageRatio = RegisterNewNullProperty<double>("DamageRatio", ValidateData, "Damage Ratio");
            m_DamageRatioWithBurr = RegisterNewNullProperty<double>("DamageRatioWithBurr", ValidateData, "Damage Ratio With Burr");
            m_FatigueLifeWithBurr = RegisterNewNullProperty<double>("FatigueLifeWithBurr", ValidateData, "Fatigue Life With Burr");
            m_LocalStressRange = RegisterNewNullProperty<double>("LocalStressRange", ValidateData, "Local Stress Range");
            m_IsEdgeTreament = RegisterNewNullProperty<bool>("EdgeTreament", ValidateData, "Edge Treament");
            m_CuttingProcess = RegisterNewNullProperty<CuttingProcess>("CuttingProcess", ValidateData, "Cutting Process");
            m_EdgeTreatment = RegisterNewNullProperty<EdgeTreatment>("EdgeTreatment", ValidateData, "Edge Treatment");
            m_HotSpotNodeID = RegisterNewNullProperty<int>("HotSpotNodeID", ValidateData, "HotSpotNodeID");
            m_LoadingCondition = RegisterNewNullProperty<LoadingCondition>("LoadingCondition", ValidateData, "Loading Condition");
            m_surface = RegisterNewNullProperty<SurfaceType>("Surface", ValidateData, "Surface");
            m_isThckns2Enabled = RegisterNewProperty<bool>("IsThckns2Enabled", ValidateData, "IsThckns2Enabled");
            m_thick1label = RegisterNewProperty<String>("Thickness1Lbl", ValidateData, "Thickness1Lbl");
            m_thick2label = RegisterNewProperty<String>("Thickness2Lbl", ValidateData, "Thickness2Lbl");
            m_beamID = RegisterNewNullProperty<int>("BeamID", ValidateData, "BeamID");
            m_StrbeamID = RegisterNewProperty<string>("BeamIDStr", ValidateData, "Beam List");
            m_BeamDepth = RegisterNewNullProperty<double>("BeamDepth", ValidateData, (CsrsFrameworkHelper.GetResourceText("ThicknessBktToetn50", strSEL_RESOURCE_FILE)));
            m_ISAutoProperty = RegisterNewNullProperty<bool>("ISAutoProperty", ValidateData, "Auto calculate");

            m_StressReadoutXwt = RegisterNewNullProperty<double>("StressReadoutXwt", ValidateData, "Stress Read out Xwt");

            m_StressReadoutPointX = RegisterNewNullProperty<double>("StressReadoutPointX", ValidateData, "Stress Read out Point X");

            m_StressReadoutPointY = RegisterNewNullProperty<double>("StressReadoutPointY", ValidateData, "Stress Read out Point Y");

            m_StressReadoutPointZ = RegisterNewNullProperty<double>("StressReadoutPointZ", ValidateData, "Stress Read out Point Z");

            m_FatigueLifeWBurrGrind = RegisterNewNullProperty<double>("FatigueLifeWBurrGrind", ValidateData, "Fatigue Life With Burr Grind");
            m_MinimumFatigueLifeWithoutBurr = RegisterNewNullProperty<double>("MinimumFatigueLifeWithoutBurr", ValidateData, "Minimum Fatigue Life WithOut Burr Grind");
            m_IsElementPresentFlangeWebBktToe = RegisterNewNullProperty<bool>("IsElementPresentFlangeWebBktToe", ValidateData, "Element Present for FlangeWebBktToe");
            m_IsThicknessEffectGroupBox = RegisterNewProperty<bool>("IsThicknessEffectGroupBox", ValidateData, "Thickness Effect Calculation");

            m_IsLegLengthCF_t1 = RegisterNewProperty<bool>("IsLegLengthCruciForm_t1", ValidateData, "Leg Length Cruci Form");

            m_ReH = RegisterNewNullProperty<double>("ReH", ValidateData, (CsrsFrameworkHelper.GetResourceText("YieldStressReH", strSEL_RESOURCE_FILE)));
            m_ToeDistance = RegisterNewNullProperty<double>("ToeDistance", ValidateData, "Toe Distance");

            m_LowestFatElemID = RegisterNewNullProperty<int>("LowestFatElemID", ValidateData, "LowestFatElemID");

            m_plateID = RegisterNewNullProperty<int>("PlateID", ValidateData, "PlateID");
            m_beamStressLocation = RegisterNewNullProperty<StressLocation>("BeamStressLOcation", ValidateData, "BeamStressLOcation");
            m_httype = RegisterNewProperty<string>("HotType", ValidateData, "HotType");

            // Thickness2 starts enabled on every new hot spot.
            m_isThckns2Enabled.Value = true;

            m_IsWebFalgBktToeResultSummry = RegisterNewProperty<bool>("IsWebFalgBktToeResultSummry", ValidateData, "Flange web Bkt toe Result Sumamry");
            m_IsBracketToe = RegisterNewProperty<bool>("IsBracketToe", ValidateData, "Bracket Toe");
            m_IsTypebBaseMtrl = RegisterNewProperty<bool>("IsTypebBaseMtrl", ValidateData, "Base Material Type");
            m_IsElementId = RegisterNewProperty<bool>("IsElementId", ValidateData, "Is ElementId");


            // Both axes start defined by node, so on a new hot spot ValidateProperty skips the
            // vector inputs and validates node IDs instead.
            m_XAxisType.Value = DefineAxisType.ByNode;
            m_YAxisType.Value = DefineAxisType.ByNode;

            // Registered after the defaults are set; it has no entry in the validatable list the
            // constructor builds.
            m_SimpleCFormOrTJoint = RegisterNewNullProperty<bool>("SimpleCFormOrTJoint", ValidateData, "Simple Cruciform or T-Joint");
        }
        /// <summary>
        /// Entry point for one property key. The three framework flags and keys that name no
        /// attribute pass at once with true; for an attribute, one of the two check paths fills
        /// ErrorInfo and the base class's result is returned.
        /// </summary>
        protected override bool ValidateObject(string key, CsrsValidationError ErrorInfo)
        {
            if (key != "ShowContextMenu" && key != "IsSystemDefined" && key != "IsNodeEnabled" && GetProperty(key) != null)
            {
                IDataAttribute prop = GetProperty(key);

                QueryContext();
                if (R_PARAMS != null)
                {
                    // A merged mesh switches to the reduced check of node and read-out fields
                    // only; the axis clearing, the FE model lookups and the vector format check in
                    // ValidateProperty do not run then.
                    if (Convert.ToBoolean(R_PARAMS.IsMeshMerged))
                    {
                        ValidatePropertyAutoCalculate(ref key, prop, ref ErrorInfo);
                    }
                    else
                    {
                        ValidateProperty(ref key, prop, ref ErrorInfo);
                    }
                }
                else
                {
                    ValidateProperty(ref key, prop, ref ErrorInfo);
                }

                // ErrorInfo is a value parameter here, so an error the helpers create through ref
                // reaches this base call but not the caller's variable.
                return base.ValidateObject(key, ErrorInfo);
            }

            return true;

        }

        /// <summary>
        /// Reduced check for a merged mesh: only YAxisNodeID, XAxisNodeID, HotSpotNodeID and
        /// StressReadoutXwt can produce an error, the blank message, and only when the property is
        /// editable and IsRequestedProperty holds for it. No FE model lookup happens here.
        /// </summary>
        private void ValidatePropertyAutoCalculate(ref string key, IDataAttribute prop, ref CsrsValidationError ErrorInfo)
        {
            // Message category of the fatigue assessment view, passed as the last argument of each
            // error built in this method.
            int nMsgCategory = DataAttributeHelper.GetEnumValueFromFeatureName("FatigueAssessmentView");
            // Null, read-only and unrequested properties skip the error step and go to the else
            // branch below.
            if ((prop != null) && !prop.IsReadOnly && IsRequestedProperty(prop.PropertyName))
            {
                if (prop.PropertyName.Equals("YAxisNodeID") || prop.PropertyName.Equals("XAxisNodeID") || prop.PropertyName.Equals("HotSpotNodeID") || prop.PropertyName.Equals("StressReadoutXwt"))
                {
                    // E.g. "HotSpotNodeID should not be blank for HS1", since HotSpotNodeID is
                    // registered with its key as display name, while StressReadoutXwt shows
                    // "Stress Read out Xwt".
                    string msg = string.Format("{0} should not be blank for {1}", prop.DisplayName, Entity);
                    // Used as both the display name and the module text of the error; the error
                    // key joins the property name, the number GetEnumValueFromFeatureName gives
                    // for this class's name and "FatigueAssessmentModel", so each property gets
                    // its own key.
                    string displayName = "Fatigue Assessment";
                    // Create the validation error
                    ErrorInfo = CsrsValidationError.CreateValidationError(prop.PropertyName + DataAttributeHelper.GetEnumValueFromFeatureName(GetType().Name) + "FatigueAssessmentModel", "", msg, "FatigueAssessmentModel", displayName, true,
                    EnumErrorType.Error, EnumErrorCategory.Numeric,
                          "", displayName, "", DataAttributeHelper.GetEnumValueFromFeatureName(GetType().Name), nMsgCategory);
                }

            }

            else
            {
                // A null, read-only or unrequested property goes to the static action handler with
                // an empty action.
                DataAttributeHelper.ProcessStaticPropertyAction(prop, () => { });
            }
        }

        /// <summary>
        /// Full rule set: first the blank message for editable, requested properties with the
        /// exemptions below, then node and vector checks for requested ones, then the axis-type
        /// clean-up. Each later error replaces the earlier one in ErrorInfo, so only the last one
        /// created reaches the base class.
        /// </summary>
        private void ValidateProperty(ref string key, IDataAttribute prop, ref CsrsValidationError ErrorInfo)
        {
            int nMsgCategory = DataAttributeHelper.GetEnumValueFromFeatureName("FatigueAssessmentView");
            if ((prop != null) && !prop.IsReadOnly && IsRequestedProperty(prop.PropertyName))
            {
                // For an editable, requested property these names return before every later step,
                // including ValidateNode, ValidateVector and the axis clean-up; e.g. such a
                // PlateID does not reach the plate lookup from here.
                if (prop.PropertyName == "WeldLength1"
                    || prop.PropertyName == "WeldLength2"
                    || prop.PropertyName == "PlateID"
                    || prop.PropertyName == "BeamStressLocation"
                    || prop.PropertyName == "Thickness2"
                    || prop.PropertyName == "Thickness1"
                    || prop.PropertyName == "JointType"
                    || prop.PropertyName == "YAxisVector"
                    )
                {
                    return;
                }

                // An axis defined by vector needs no node, so its node property leaves here
                // without any check.
                if (((prop.PropertyName == "XAxisNodeID") && (XAxisType.Value == DefineAxisType.ByVector))
                        || ((prop.PropertyName == "YAxisNodeID") && (YAxisType.Value == DefineAxisType.ByVector)))
                {
                    return;
                }

                // Likewise an axis defined by node needs no vector; with the default ByNode types,
                // both vector properties leave here.
                if (((prop.PropertyName == "XAxisVector") && (this.XAxisType.Value == DefineAxisType.ByNode))
                        || ((prop.PropertyName == "YAxisVector") && (this.YAxisType.Value == DefineAxisType.ByNode)))
                {
                    return;
                }
                if (prop.PropertyName.Equals("Thickness1") || prop.PropertyName.Equals("Thickness2") && DataAttributeHelper.TypeBMForce(JointType) != null && DataAttributeHelper.TypeBMForce(JointType).Value == true)
                {
                    // The blank message names the thickness by its label text, e.g. the current
                    // value of Thickness1Lbl, not by DisplayName.
                    var filed = prop.PropertyName.Equals("Thickness1") ? Thickness1Lbl.Value : Thickness2Lbl.Value;

                    string msg = string.Format("{0} should not be blank for {1}", filed, Entity);
                    string displayName = "Fatigue Assessment";
                    // Create the validation error
                    ErrorInfo = CsrsValidationError.CreateValidationError(prop.PropertyName + DataAttributeHelper.GetEnumValueFromFeatureName(GetType().Name) + "FatigueAssessmentModel", "", msg, "FatigueAssessmentModel", displayName, true,
                    EnumErrorType.Error, EnumErrorCategory.Numeric,
                          "", displayName, "", DataAttributeHelper.GetEnumValueFromFeatureName(GetType().Name), nMsgCategory);
                }

                else if (!prop.PropertyName.Equals("WeldJointCategoryLeg2")
                    && !prop.PropertyName.Equals("ToeDistance")
                    && !prop.PropertyName.Equals("StressReadoutXwt")
                    && !prop.PropertyName.Equals("ReH")
                    && !prop.PropertyName.Equals("BeamDepth")
                    && !prop.PropertyName.Equals("Thickness1")
                    && !prop.PropertyName.Equals("Thickness2")
                    && !prop.PropertyName.Equals("PlateID")
                    && !prop.PropertyName.Equals("PlateAngle")
                    && !prop.PropertyName.Equals("BeamStressLOcation"))
                {
                    // Of the properties that reach here, BeamID escapes the blank message only on
                    // a FreeEdge hot spot, and PltThcknessOnCrack always escapes it. E.g. with
                    // HotType "TypeB" a requested BeamID gives "BeamID should not be blank for
                    // HS1"; with "FreeEdge" it gives nothing here.
                    if ((!m_httype.Value.Equals("FreeEdge") || !prop.PropertyName.Equals("BeamID"))
                        && (!prop.PropertyName.Equals("PltThcknessOnCrack")))
                    {
                        // Same pattern as the other messages: the property's display name, then
                        // the hot spot's group name.
                        string msg = string.Format("{0} should not be blank for {1}", prop.DisplayName, Entity);
                        string displayName = "Fatigue Assessment";
                        // Create the validation error
                        ErrorInfo = CsrsValidationError.CreateValidationError(prop.PropertyName + DataAttributeHelper.GetEnumValueFromFeatureName(GetType().Name) + "FatigueAssessmentModel", "", msg, "FatigueAssessmentModel", displayName, true,
                        EnumErrorType.Error, EnumErrorCategory.Numeric,
                              "", displayName, "", DataAttributeHelper.GetEnumValueFromFeatureName(GetType().Name), nMsgCategory);
                    }
                }
            }
            // Node and vector checks run for any requested property, read-only ones included,
            // because this sits outside the editable test above.
            if (IsRequestedProperty(prop.PropertyName))
            {
                ValidateNode(prop, ref ErrorInfo);
                ValidateVector(prop, ref ErrorInfo);
            }
            // When either axis type is checked, both axes are brought in line: the input its type
            // does not use is cleared, e.g. switching X to ByVector clears XAxisNodeID. After
            // this, at most the matching input of each axis holds a value.
            if (prop.PropertyName == "XAxisType" || prop.PropertyName == "YAxisType")
            {
                if (XAxisType.Value == DefineAxisType.ByNode && XAxisVector.HasValue)
                {
                    XAxisVector.Clear();
                }

                if (XAxisType.Value == DefineAxisType.ByVector && XAxisNodeID.HasValue)
                {
                    XAxisNodeID.Clear();
                }

                if (YAxisType.Value == DefineAxisType.ByNode && YAxisVector.HasValue)
                {
                    YAxisVector.Clear();
                }

                if (YAxisType.Value == DefineAxisType.ByVector && YAxisNodeID.HasValue)
                {
                    YAxisNodeID.Clear();
                }
            }
            else
            {
                // Any property other than the two axis types goes to the static action handler
                // with an empty action.
                DataAttributeHelper.ProcessStaticPropertyAction(prop, () => { });
            }
        }

        /// <summary>
        /// FE model lookups of node, beam and plate IDs and the rule that the three nodes differ,
        /// plus required-value rules for several fields. Each failing rule overwrites ErrorInfo, so
        /// with two failures the later one is reported; e.g. an invalid X node that also equals the
        /// Y node ends with the "Cannot be same" message.
        /// </summary>
        private void ValidateNode(IDataAttribute prop, ref CsrsValidationError ErrorInfo)
        {
            int nMsgCategory = DataAttributeHelper.GetEnumValueFromFeatureName("FatigueAssessmentView");

            // An axis's node ID is only checked while that axis is defined by node; the hot spot
            // node is checked whatever the axis types are.
            if (prop.PropertyName == "HotSpotNodeID" || (prop.PropertyName == "XAxisNodeID" && XAxisType.Value == DefineAxisType.ByNode)
                || (prop.PropertyName == "YAxisNodeID" && YAxisType.Value == DefineAxisType.ByNode))
            {
                if (prop.PropertyName == "HotSpotNodeID")
                {
                    int nodeID = 0;
                    // A value that does not parse leaves nodeID at 0.
                    int.TryParse(prop.Value.ToString(), out nodeID);
                    if (!HotSpotNodeID.Nvalue.HasValue)
                    {
                        // The validator is resolved from the Unity container under the name
                        // "FEValidator" for each lookup, not held between calls.
                        IFEValidator validator = UnityContainerExtensions.Resolve<IFEValidator>(CsrsFrameworkHelper.Container, "FEValidator");
                        if (!validator.IsValidNode(nodeID))
                        {
                            string msg = string.Format("Please Enter a Valid {0} for {1}", prop.DisplayName, Entity);
                            string displayName = "Fatigue Assessment";
                            // Create the validation error
                            ErrorInfo = CsrsValidationError.CreateValidationError(prop.PropertyName + DataAttributeHelper.GetEnumValueFromFeatureName(GetType().Name) + "FatigueAssessmentModel", "", msg, "FatigueAssessmentModel", displayName, true,
                            EnumErrorType.Error, EnumErrorCategory.Numeric,
                                  "", displayName, "", DataAttributeHelper.GetEnumValueFromFeatureName(GetType().Name), nMsgCategory);
                        }
                    }
                    else if (HotType.Value == "FreeEdge" || HotType.Value == "TypeB")
                    {
                        // With a node ID entered, the FE model lookup runs only for FreeEdge and
                        // TypeB details; other detail types get no lookup of the hot spot node
                        // here.
                        IFEValidator validator = UnityContainerExtensions.Resolve<IFEValidator>(CsrsFrameworkHelper.Container, "FEValidator");
                        if (HotSpotNodeID.Nvalue.HasValue && !validator.IsValidNode(nodeID))
                        {
                            string msg = string.Format("Please Enter a Valid {0} for {1}", prop.DisplayName, Entity);
                            string displayName = "Fatigue Assessment";
                            // Create the validation error
                            ErrorInfo = CsrsValidationError.CreateValidationError(prop.PropertyName + DataAttributeHelper.GetEnumValueFromFeatureName(GetType().Name) + "FatigueAssessmentModel", "", msg, "FatigueAssessmentModel", displayName, true,
                            EnumErrorType.Error, EnumErrorCategory.Numeric,
                                  "", displayName, "", DataAttributeHelper.GetEnumValueFromFeatureName(GetType().Name), nMsgCategory);
                        }
                    }

                    // && binds tighter than ||, so each other node is compared only when it holds
                    // a value. E.g. hot spot 1205 with X node 1205 and no Y node gives the
                    // same-node error; with X node 1206 and no Y node, this rule passes.
                    if (XAxisNodeID.Nvalue.HasValue && XAxisNodeID.Value == nodeID || YAxisNodeID.Nvalue.HasValue && YAxisNodeID.Value == nodeID)
                    {
                        // The message names the other two fields by PropertyName, e.g.
                        // "XAxisNodeID", not by display name.
                        string msg = string.Format("{0} Cannot be same as {1} or {2} for {3}", prop.DisplayName, XAxisNodeID.PropertyName, YAxisNodeID.PropertyName, Entity);
                        string displayName = "Fatigue Assessment";
                        // Create the validation error
                        ErrorInfo = CsrsValidationError.CreateValidationError(prop.PropertyName + DataAttributeHelper.GetEnumValueFromFeatureName(GetType().Name) + "FatigueAssessmentModel", "", msg, "FatigueAssessmentModel", displayName, true,
                        EnumErrorType.Error, EnumErrorCategory.Numeric,
                              "", displayName, "", DataAttributeHelper.GetEnumValueFromFeatureName(GetType().Name), nMsgCategory);
                    }
                }
                else if (prop.PropertyName == "XAxisNodeID")
                {
                    int nodeID = 0;
                    int.TryParse(prop.Value.ToString(), out nodeID);

                    //Validating XAxisNodeID
                    if (XAxisNodeID.Nvalue.HasValue)
                    {
                        // An X node is only looked up when one is entered; a blank one passes this
                        // rule.
                        IFEValidator validator = UnityContainerExtensions.Resolve<IFEValidator>(CsrsFrameworkHelper.Container, "FEValidator");
                        if (!validator.IsValidNode(nodeID))
                        {
                            string msg = string.Format("Please Enter a Valid {0} for {1}", prop.DisplayName, Entity);
                            string displayName = "Fatigue Assessment";
                            // Create the validation error
                            ErrorInfo = CsrsValidationError.CreateValidationError(prop.PropertyName + DataAttributeHelper.GetEnumValueFromFeatureName(GetType().Name) + "FatigueAssessmentModel", "", msg, "FatigueAssessmentModel", displayName, true,
                            EnumErrorType.Error, EnumErrorCategory.Numeric,
                                  "", displayName, "", DataAttributeHelper.GetEnumValueFromFeatureName(GetType().Name), nMsgCategory);
                        }
                    }


                    // The same duplicate rule seen from the X side: the X node is compared with
                    // the hot spot and Y nodes.
                    if (HotSpotNodeID.Nvalue.HasValue && HotSpotNodeID.Value == nodeID || YAxisNodeID.Nvalue.HasValue && YAxisNodeID.Value == nodeID)
                    {
                        string msg = string.Format("{0} Cannot be same as {1} or {2} for {3}", prop.DisplayName, HotSpotNodeID.PropertyName, YAxisNodeID.PropertyName, Entity);
                        string displayName = "Fatigue Assessment";
                        // Create the validation error
                        ErrorInfo = CsrsValidationError.CreateValidationError(prop.PropertyName + DataAttributeHelper.GetEnumValueFromFeatureName(GetType().Name) + "FatigueAssessmentModel", "", msg, "FatigueAssessmentModel", displayName, true,
                        EnumErrorType.Error, EnumErrorCategory.Numeric,
                              "", displayName, "", DataAttributeHelper.GetEnumValueFromFeatureName(GetType().Name), nMsgCategory);
                    }
                    else
                    {
                        ValidationManager.RemoveError("YAxisNodeID0FEModel");
                    }
                }
                else if (prop.PropertyName == "YAxisNodeID")
                {
                    // Mirror of the X-axis branch with the roles of X and Y swapped.
                    int nodeIDY = 0;
                    int.TryParse(prop.Value.ToString(), out nodeIDY);

                    //Validating YAxisNodeID
                    if (YAxisNodeID.Nvalue.HasValue)
                    {
                        IFEValidator validator = UnityContainerExtensions.Resolve<IFEValidator>(CsrsFrameworkHelper.Container, "FEValidator");
                        if (!validator.IsValidNode(nodeIDY))
                        {
                            string msg = string.Format("Please Enter a Valid {0} for {1}", prop.DisplayName, Entity);
                            string displayName = "Fatigue Assessment";
                            // Create the validation error
                            ErrorInfo = CsrsValidationError.CreateValidationError(prop.PropertyName + DataAttributeHelper.GetEnumValueFromFeatureName(GetType().Name) + "FatigueAssessmentModel", "", msg, "FatigueAssessmentModel", displayName, true,
                            EnumErrorType.Error, EnumErrorCategory.Numeric,
                                  "", displayName, "", DataAttributeHelper.GetEnumValueFromFeatureName(GetType().Name), nMsgCategory);
                        }
                    }

                    if (HotSpotNodeID.Nvalue.HasValue && HotSpotNodeID.Value == nodeIDY || XAxisNodeID.Nvalue.HasValue && XAxisNodeID.Value == nodeIDY)
                    {
                        string msg = string.Format("{0} Cannot be same as {1} or {2} for {3}", prop.DisplayName, HotSpotNodeID.PropertyName, XAxisNodeID.PropertyName, Entity);
                        string displayName = "Fatigue Assessment";
                        // Create the validation error
                        ErrorInfo = CsrsValidationError.CreateValidationError(prop.PropertyName + DataAttributeHelper.GetEnumValueFromFeatureName(GetType().Name) + "FatigueAssessmentModel", "", msg, "FatigueAssessmentModel", displayName, true,
                        EnumErrorType.Error, EnumErrorCategory.Numeric,
                              "", displayName, "", DataAttributeHelper.GetEnumValueFromFeatureName(GetType().Name), nMsgCategory);
                    }
                    else
                    {
                        ValidationManager.RemoveError("XAxisNodeID0FEModel");
                    }
                }
            }

            // BeamID needs both a value and a valid stiffener: a blank one gives the same "Please
            // Enter a Valid Beam ID" message as an ID the model rejects.
            if (prop.PropertyName == "BeamID")
            {
                int Id = 0;
                // The parsed ID, 0 when the text does not parse, is what IsValidStiffener
                // receives.
                int.TryParse(prop.Value.ToString(), out Id);
                if (BeamID.Nvalue.HasValue)
                {
                    IFEValidator validator = UnityContainerExtensions.Resolve<IFEValidator>(CsrsFrameworkHelper.Container, "FEValidator");
                    if (!validator.IsValidStiffener(Id))
                    {
                        string msg = string.Format("Please Enter a Valid {0} for {1}", "Beam ID", Entity);
                        string displayName = "Fatigue Assessment";
                        // Create the validation error
                        ErrorInfo = CsrsValidationError.CreateValidationError(prop.PropertyName + DataAttributeHelper.GetEnumValueFromFeatureName(GetType().Name) + "FatigueAssessmentModel", "", msg, "FatigueAssessmentModel", displayName, true,
                        EnumErrorType.Error, EnumErrorCategory.Numeric,
                              "", displayName, "", DataAttributeHelper.GetEnumValueFromFeatureName(GetType().Name), nMsgCategory);
                    }
                }
                else
                {
                    string msg = string.Format("Please Enter a Valid {0} for {1}", "Beam ID", Entity);
                    string displayName = "Fatigue Assessment";
                    // Create the validation error
                    ErrorInfo = CsrsValidationError.CreateValidationError(prop.PropertyName + DataAttributeHelper.GetEnumValueFromFeatureName(GetType().Name) + "FatigueAssessmentModel", "", msg, "FatigueAssessmentModel", displayName, true,
                    EnumErrorType.Error, EnumErrorCategory.Numeric,
                          "", displayName, "", DataAttributeHelper.GetEnumValueFromFeatureName(GetType().Name), nMsgCategory);
                }
            }

            // PlateID is optional: only an entered ID is looked up with IsValidPlate, and a blank
            // one passes.
            if (prop.PropertyName == "PlateID")
            {
                int Id = 0;
                int.TryParse(prop.Value.ToString(), out Id);
                // Resolved before the value test, so the container is queried even for a blank
                // plate ID.
                IFEValidator validator = UnityContainerExtensions.Resolve<IFEValidator>(CsrsFrameworkHelper.Container, "FEValidator");
                if (PlateID.Nvalue.HasValue && !validator.IsValidPlate(Id))
                {
                    string msg = string.Format("Please Enter a Valid {0} for {1}", prop.DisplayName, Entity);
                    string displayName = "Fatigue Assessment";
                    // Create the validation error
                    ErrorInfo = CsrsValidationError.CreateValidationError(prop.PropertyName + DataAttributeHelper.GetEnumValueFromFeatureName(GetType().Name) + "FatigueAssessmentModel", "", msg, "FatigueAssessmentModel", displayName, true,
                    EnumErrorType.Error, EnumErrorCategory.Numeric,
                          "", displayName, "", DataAttributeHelper.GetEnumValueFromFeatureName(GetType().Name), nMsgCategory);
                }
            }

            if (prop.PropertyName == "BeamDepth")
            {
                double Id = 0;
                double.TryParse(prop.Value.ToString(), out Id);
                if (m_BeamDepth != null)
                {
                    if (m_BeamDepth.Value == null)
                    {
                        String msg = "<S>t</S><U  FontSize=8>n50</U><S>, mm should not be blank for " + Entity + "</S>";
                        String displayName = "Fatigue Assessment";
                        // Create the validation error
                        ErrorInfo = CsrsValidationError.CreateValidationError(prop.PropertyName + DataAttributeHelper.GetEnumValueFromFeatureName(GetType().Name) + "FatigueAssessmentModel", "", msg, "FatigueAssessmentModel", displayName, true,
                        EnumErrorType.Error, EnumErrorCategory.Numeric,
                              "", displayName, "", DataAttributeHelper.GetEnumValueFromFeatureName(GetType().Name), nMsgCategory);
                    }
                }
            }

            if (prop.PropertyName == "ReH")
            {
                double Id = 0;
                double.TryParse(prop.Value.ToString(), out Id);
                if (m_ReH != null)
                {
                    if (m_ReH.Value == null)
                    {
                        String msg = "<S>R</S><U  FontSize=8>eH</U><S>, N/mm</S><P>2</P> <S>should not be blank for " + Entity + "</S>";
                        String displayName = "Fatigue Assessment";
                        // Create the validation error
                        ErrorInfo = CsrsValidationError.CreateValidationError(prop.PropertyName + DataAttributeHelper.GetEnumValueFromFeatureName(GetType().Name) + "FatigueAssessmentModel", "", msg, "FatigueAssessmentModel", displayName, true,
                        EnumErrorType.Error, EnumErrorCategory.Numeric,
                              "", displayName, "", DataAttributeHelper.GetEnumValueFromFeatureName(GetType().Name), nMsgCategory);
                    }
                }
            }

            if (prop.PropertyName == "ToeDistance")
            {
                if (m_WeldJointCategory.Value == Enums.WeldJointCategory.TJoint || m_WeldJointCategory.Value == Enums.WeldJointCategory.Cruciform)
                {
                    if (m_ToeDistance != null)
                    {
                        if (m_ToeDistance.Value == null)
                        {
                            String msg = string.Format("{0}, mm should not be blank for {1}", prop.DisplayName, Entity);
                            String displayName = "Fatigue Assessment";
                            // Create the validation error
                            ErrorInfo = CsrsValidationError.CreateValidationError(prop.PropertyName + DataAttributeHelper.GetEnumValueFromFeatureName(GetType().Name) + "FatigueAssessmentModel", "", msg, "FatigueAssessmentModel", displayName, true,
                            EnumErrorType.Error, EnumErrorCategory.Numeric,
                                  "", displayName, "", DataAttributeHelper.GetEnumValueFromFeatureName(GetType().Name), nMsgCategory);
                        }
                    }
                }
            }


            if (prop.PropertyName == "WeldJointCategory")
            {
                if (m_WeldJointCategory != null)
                {
                    if (m_WeldJointCategory.Value == null)
                    {
                        String msg = string.Format("{0} should not be blank for {1}", prop.DisplayName, Entity);
                        String displayName = "Fatigue Assessment";
                        // Create the validation error
                        ErrorInfo = CsrsValidationError.CreateValidationError(prop.PropertyName + DataAttributeHelper.GetEnumValueFromFeatureName(GetType().Name) + "FatigueAssessmentModel", "", msg, "FatigueAssessmentModel", displayName, true, EnumErrorType.Error, EnumErrorCategory.Numeric,
                                "", displayName, "", DataAttributeHelper.GetEnumValueFromFeatureName(GetType().Name), nMsgCategory);

                    }
                }
            }
            if (prop.PropertyName == "WeldJointCategoryLeg2")
            {
                if (m_WeldJointCategory != null)
                {
                    if (m_WeldJointCategory.Value == null)
                    {
                        String msg = string.Format("{0} should not be blank for {1}", prop.DisplayName, Entity);
                        String displayName = "Fatigue Assessment";
                        // Create the validation error
                        ErrorInfo = CsrsValidationError.CreateValidationError(prop.PropertyName + DataAttributeHelper.GetEnumValueFromFeatureName(GetType().Name) + "FatigueAssessmentModel", "", msg, "FatigueAssessmentModel", displayName, true, EnumErrorType.Error, EnumErrorCategory.Numeric,
                        "", displayName, "", DataAttributeHelper.GetEnumValueFromFeatureName(GetType().Name), nMsgCategory);
                    }
                }
            }
        }

        /// <summary>
        /// Checks an axis vector's text: it must split on commas into exactly three parts, and at
        /// least one part must parse to a non-zero number. It applies only to the vector of an axis
        /// defined by vector.
        /// </summary>
        private void ValidateVector(IDataAttribute prop, ref CsrsValidationError ErrorInfo)
        {
            int nMsgCategory = DataAttributeHelper.GetEnumValueFromFeatureName("FatigueAssessmentView");

            if ((prop.PropertyName == "XAxisVector" && XAxisType.Value == DefineAxisType.ByVector && !XAxisVector.HasValue)
            || (prop.PropertyName == "YAxisVector" && YAxisType.Value == DefineAxisType.ByVector && !YAxisVector.HasValue))
            {
                string[] coords = prop.Value.ToString().Split(',');
                // E.g. "1,0" or "1,0,0,0" fail here with the x,y,z format message, and the return
                // skips the zero test.
                if (coords.Count() != 3)
                {
                    string msg = string.Format("{0} should be in x,y,z format for {1}", prop.DisplayName, Entity);
                    string displayName = "Fatigue Assessment";
                    // Create the validation error
                    ErrorInfo = CsrsValidationError.CreateValidationError(prop.PropertyName + DataAttributeHelper.GetEnumValueFromFeatureName(GetType().Name) + "FatigueAssessmentModel", "", msg, "FatigueAssessmentModel", displayName, true,
                    EnumErrorType.Error, EnumErrorCategory.Numeric,
                          "", displayName, "", DataAttributeHelper.GetEnumValueFromFeatureName(GetType().Name), nMsgCategory);
                    return;
                }

                // A part that does not parse counts as zero, because TryParse leaves result at 0;
                // so "0,abc,0" fails as all zero, while "0,0,2" passes at its third part and stops
                // the loop there.
                bool allCoordsZero = true;
                double result;
                foreach (string x in coords)
                {
                    double.TryParse(x, out result);
                    if (result != 0)
                    {
                        allCoordsZero = false;
                        break;
                    }
                }
                if (allCoordsZero)
                {
                    string msg = string.Format("{0} atleast one among x,y,z should be non zero for {1}", prop.DisplayName, Entity);
                    string displayName = "Fatigue Assessment";
                    // Create the validation error
                    ErrorInfo = CsrsValidationError.CreateValidationError(prop.PropertyName + DataAttributeHelper.GetEnumValueFromFeatureName(GetType().Name) + "FatigueAssessmentModel", "", msg, "FatigueAssessmentModel", displayName, true,
                    EnumErrorType.Error, EnumErrorCategory.Numeric,
                          "", displayName, "", DataAttributeHelper.GetEnumValueFromFeatureName(GetType().Name), nMsgCategory);
                }
            }
        }

        #endregion
        #region Members the fatigue assessment screen reads
        // The hot spot under the names and shapes the fatigue assessment screen's pieces read it
        // by. Where a piece names an attribute this hot spot already holds, the member hands on
        // that attribute; the rest are the piece's own state, written from its callers.

        /// <summary>The hot spot's name in the tree.</summary>
        [JsonIgnore]
        public string HotSpotName
        {
            // Reads and writes the base DisplayText, which GetAllUnderlyingElementGroupsNames and
            // strFatigueHotSpot also use; messages use GroupName through Entity instead, so the
            // tree name and the message name can differ.
            get { return DisplayText; }
            set { DisplayText = value; }
        }

        [JsonIgnore]
        public NDataAttribute<PostWeldTreated> PostWeldTreated
        {
            // Returns the same attribute as FatiguePostWeldTreated; with no setter here, the
            // attribute itself can only be replaced through FatiguePostWeldTreated.
            get { return FatiguePostWeldTreated; }
        }

        [JsonIgnore]
        public NDataAttribute<WeldJointCategory> WeldJointCategoryLeg1
        {
            // Leg 1 is the plain WeldJointCategory attribute under another name.
            get { return WeldJointCategory; }
        }

        /// <summary>The structural detail chosen for the hot spot.</summary>
        public FatigueStructureDetails GetStructureDetail()
        {
            // Returns Value, not the nullable Nvalue that HotSpotInput.StructureDetails gives.
            return StructureDetail.Value;
        }

        // What the batch re-run's fatigue life reads of the hot spot: its element (none yet: the spot is a candidate),
        // its further locations, each an element and the value D read there (the spot is assessed once each has one),
        // and its results under other names.
        [JsonIgnore]
        public int? ElementNumber { get; set; }
        /// <summary>
        /// Get-only and created with the object, so callers add to it rather than replace it; as it
        /// is not an attribute, LoadFromNode does not copy it into a clone.
        /// </summary>
        [JsonIgnore]
        public ObservableCollection<AdditionalLocation> AdditionalHotSpotLocation { get; } = new ObservableCollection<AdditionalLocation>();
        /// <summary>
        /// The same collection as ResultsSummary under another name; setting either sets both.
        /// </summary>
        [JsonIgnore]
        public ObservableCollection<FatigueResultSummary> HotSpotResultList { get { return ResultsSummary; } set { ResultsSummary = value; } }
        [JsonIgnore]
        public ObservableCollection<FatigueHotSpotDefinition> HotSpotResultDetails { get { return Results; } set { Results = value; } }

        /// <summary>A further location of the hot spot: its element and the value D read there.</summary>
        public class AdditionalLocation
        {
            public int? ElementNumber { get; set; }
            public double? D { get; set; }
        }

        /// <summary>The tree status of the hot spot (its NodeStatus).</summary>
        [JsonIgnore]
        public GroupTreeNodeStatus Status
        {
            // Status, StatusNode and GroupStatus all read and write the same base NodeStatus.
            get { return NodeStatus; }
            set { NodeStatus = value; }
        }

        [JsonIgnore]
        public GroupTreeNodeStatus StatusNode
        {
            get { return NodeStatus; }
            set { NodeStatus = value; }
        }

        /// <summary>The type of the hot spot's detail ("TypeA", "TypeB", "CruciformFlange" ...; empty while none).</summary>
        [JsonIgnore]
        public string SpotLocation
        {
            // HotType's Value with null turned into an empty string, so callers can compare it
            // without a null check.
            get { return HotType.Value ?? string.Empty; }
        }

        [JsonIgnore]
        public DataAttribute<string> TypeOfStructure
        {
            get { return HotType; }
        }

        /// <summary>The toe distance, null while none is entered.</summary>
        [JsonIgnore]
        public double? DistanceOfToe
        {
            // Nvalue, so a blank toe distance comes back as null rather than a number.
            get { return ToeDistance.Nvalue; }
        }

        /// <summary>The input values of the hot spot as nullable values.</summary>
        [JsonIgnore]
        public HotSpotInputValues HotSpotInput
        {
            // Each read builds a new wrapper, but it holds the hot spot's own attribute objects,
            // so its values are live and writing its WeldJointCategory writes the attribute here.
            // The three inputs differ only in which category they wrap: leg 1, leg 2 or the BKT
            // toe.
            get { return new HotSpotInputValues(StructureDetail, HotSpotLocation, Surface, FatiguePostWeldTreated, BurrGrindingProp, WeldJointCategory, HotType); }
        }

        [JsonIgnore]
        public HotSpotInputValues SecondaryHotSpotInput
        {
            get { return new HotSpotInputValues(StructureDetail, HotSpotLocation, Surface, FatiguePostWeldTreated, BurrGrindingProp, WeldJointCategoryLeg2, HotType); }
        }

        [JsonIgnore]
        public HotSpotInputValues TertiaryHotSpotInput
        {
            get { return new HotSpotInputValues(StructureDetail, HotSpotLocation, Surface, FatiguePostWeldTreated, BurrGrindingProp, WeldJointCategoryBKTToe, HotType); }
        }

        [JsonIgnore]
        public EnvironmentInputValue EnvironmentInput
        {
            // A fresh wrapper on each read over the same Environment attribute.
            get { return new EnvironmentInputValue(Environment); }
        }

        // The parts of the hot spot whose changes the screen follows: the hot spot itself.
        [JsonIgnore]
        public FatigueHotSpotDefinition FatigueHotSpotInput { get { return this; } }
        /// <summary>
        /// Material and the members below return this object itself; JsonIgnore makes Json.NET skip
        /// them, so serializing does not walk back into the same object through them.
        /// </summary>
        [JsonIgnore]
        public FatigueHotSpotDefinition Material { get { return this; } }
        [JsonIgnore]
        public FatigueHotSpotDefinition MaterialProperties { get { return this; } }
        [JsonIgnore]
        public FatigueHotSpotDefinition Reinforcement { get { return this; } }
        [JsonIgnore]
        public FatigueHotSpotDefinition TypeBBeamProperties { get { return this; } }
        [JsonIgnore]
        public FatigueHotSpotDefinition WeldDetail { get { return this; } }
        [JsonIgnore]
        public FatigueHotSpotDefinition PlateDetail { get { return this; } }

        /// <summary>The stress read-out point (X, Y, Z); zero until the rule engine has read it out.</summary>
        [JsonIgnore]
        public double Length
        {
            // Length, Width and Height are the X, Y and Z of the read-out point as plain doubles;
            // HotSpotX, HotSpotY and HotSpotZ hand out the attributes themselves.
            get { return StressReadoutPointX.Value; }
        }

        [JsonIgnore]
        public double Width
        {
            get { return StressReadoutPointY.Value; }
        }

        [JsonIgnore]
        public double Height
        {
            get { return StressReadoutPointZ.Value; }
        }

        /// <summary>The elements of the hot spot.</summary>
        [JsonIgnore]
        public ObservableCollection<FatigueElement> HotSpotList
        {
            // HotSpotList and the element aliases down to D1IElements all return ElementList,
            // except FilteredFatigueAnalysisData, which returns TempElementList.
            get { return ElementList; }
        }

        [JsonIgnore]
        public ObservableCollection<FatigueElement> FatigueElements
        {
            get { return ElementList; }
        }

        [JsonIgnore]
        public ObservableCollection<FatigueElement> SelectedFatigueAnalysisData
        {
            get { return ElementList; }
        }

        [JsonIgnore]
        public ObservableCollection<FatigueElement> FilteredFatigueAnalysisData
        {
            get { return TempElementList; }
        }

        [JsonIgnore]
        public ObservableCollection<FatigueElement> FlangeFatigueElements
        {
            get { return ElementList; }
        }

        [JsonIgnore]
        public ObservableCollection<FatigueElement> SelectedSRPCoordinates
        {
            get { return ElementList; }
        }

        [JsonIgnore]
        public ObservableCollection<FatigueElement> D1IElements
        {
            get { return ElementList; }
            // Setting D1IElements goes through the ElementList setter, so it notifies and calls
            // OnCollectionChanged, and it keeps the given collection itself rather than the copy
            // UpdateModelData makes.
            set { ElementList = value; }
        }

        [JsonIgnore]
        public ObservableCollection<MeshSize> FlangeMeshSize
        {
            // FlangeMeshSize and B1IElements both return MeshSizeList.
            get { return MeshSizeList; }
        }

        [JsonIgnore]
        public ObservableCollection<MeshSize> B1IElements
        {
            get { return MeshSizeList; }
        }

        // Lists the pieces fill while picking, before the picked elements become the hot spot's.
        [JsonIgnore]
        public ObservableCollection<FatigueElement> FlangeElements { get; } = new ObservableCollection<FatigueElement>();
        /// <summary>
        /// These picking lists are get-only, created with the object and separate from one another
        /// and from ElementList; nothing in this class moves their contents into ElementList.
        /// </summary>
        [JsonIgnore]
        public ObservableCollection<FatigueElement> FlangeElementDetails { get; } = new ObservableCollection<FatigueElement>();
        [JsonIgnore]
        public ObservableCollection<FatigueElement> BTIelements { get; } = new ObservableCollection<FatigueElement>();
        [JsonIgnore]
        public ObservableCollection<FatigueElement> B2IElements { get; } = new ObservableCollection<FatigueElement>();
        [JsonIgnore]
        public ObservableCollection<FatigueElement> SelectedSRPCoordinates0 { get; } = new ObservableCollection<FatigueElement>();
        [JsonIgnore]
        public ObservableCollection<FatigueElement> lstElementAndNodesInELG1AndELG2 { get; } = new ObservableCollection<FatigueElement>();
        [JsonIgnore]
        public ObservableCollection<FatigueElement> lstSelectedElementsForIGU { get; } = new ObservableCollection<FatigueElement>();
        [JsonIgnore]
        public ObservableCollection<FatigueElement> lstSelectedRSEM { get; } = new ObservableCollection<FatigueElement>();

        /// <summary>Makes the given elements the hot spot's elements.</summary>
        public void UpdateModelData(ObservableCollection<FatigueElement> elements)
        {
            // Passing ElementList itself changes nothing; any other collection is copied into a
            // new one, so later edits to the caller's collection do not reach the hot spot, and
            // the setter's notification and OnCollectionChanged follow. A null argument fails in
            // the ObservableCollection constructor.
            if (!ReferenceEquals(elements, ElementList))
            {
                ElementList = new ObservableCollection<FatigueElement>(elements);
            }
        }

        /// <summary>Number of elements of the hot spot.</summary>
        [JsonIgnore]
        public int ElementCount
        {
            // ElementCount and NoOfElements give the same count.
            get { return ElementList.Count; }
        }

        [JsonIgnore]
        public int NoOfElements
        {
            get { return ElementList.Count; }
        }

        /// <summary>The SRP check result of the selected elements (an SRPStatus value).</summary>
        [JsonIgnore]
        public int IsProceedGreen
        {
            // Returns the stored int, e.g. 0 for SRPStatus.Success and 4 for NoElemCenterPolygon.
            get { return SRPValidationStatus; }
        }

        // Node and element picks under the screen's names.
        [JsonIgnore]
        public NDataAttribute<int> NodeId
        {
            // NodeId and NhsNode hand out HotSpotNodeID, XNodeId and NxNode XAxisNodeID, YNodeId
            // YAxisNodeID; they are the same attribute objects, so a value set through one shows
            // in all.
            get { return HotSpotNodeID; }
        }

        [JsonIgnore]
        public NDataAttribute<int> XNodeId
        {
            get { return XAxisNodeID; }
        }

        [JsonIgnore]
        public NDataAttribute<int> YNodeId
        {
            get { return YAxisNodeID; }
        }

        [JsonIgnore]
        public NDataAttribute<int> BeamId
        {
            get { return BeamID; }
        }

        [JsonIgnore]
        public List<string> BeamIds
        {
            // The same list object as BeamIDList.
            get { return BeamIDList; }
        }

        [JsonIgnore]
        public NDataAttribute<int> PlateId
        {
            get { return PlateID; }
        }

        // Plate thickness of the detail's plate (the hot spot's first thickness).
        [JsonIgnore]
        public PlateThicknessValue TypeAGirderPanel { get { return new PlateThicknessValue(Thickness1); } }
        /// <summary>
        /// TypeAGirderPanel and CruciformWebGirderWeb both wrap Thickness1, so setting
        /// PlateThickness on either writes Thickness1; CruciformFlangePlateGirderFlange writes
        /// PltThcknessOnCrack.
        /// </summary>
        [JsonIgnore]
        public PlateThicknessValue CruciformWebGirderWeb { get { return new PlateThicknessValue(Thickness1); } }
        [JsonIgnore]
        public PlateThicknessValue CruciformFlangePlateGirderFlange { get { return new PlateThicknessValue(PltThcknessOnCrack); } }

        /// <summary>The results per loading condition and surface.</summary>
        [JsonIgnore]
        public ObservableCollection<FatigueHotSpotDefinition> Components
        {
            // Components is Results by another name; it stays null until Results is set or
            // AnalysisResults is read.
            get { return Results; }
        }

        [JsonIgnore]
        public FatigueHotSpotDefinition Component { get { return this; } }

        [JsonIgnore]
        public NDataAttribute<FatigueJointType> Joint
        {
            get { return JointType; }
        }

        [JsonIgnore]
        public NDataAttribute<LoadingCondition> Condition
        {
            get { return LoadingCondition; }
        }

        [JsonIgnore]
        public SurfaceType Location
        {
            // Value of Surface as a plain SurfaceType, not nullable.
            get { return Surface.Value; }
        }

        [JsonIgnore]
        public ObservableCollection<FatigueResultSummary> FatigueResultSummaryList
        {
            get { return ResultsSummary; }
        }

        // Result values of the last calculation.
        [JsonIgnore]
        public NDataAttribute<double> RemainingLife { get; } = new NDataAttribute<double>();
        /// <summary>
        /// Like RemainingLife above, these result attributes are created with the object but not
        /// registered, so they are not validated and LoadFromNode does not copy them into a clone.
        /// </summary>
        [JsonIgnore]
        public NDataAttribute<double> InspectedFatigueLife { get; } = new NDataAttribute<double>();
        [JsonIgnore]
        public NDataAttribute<double> InspectedFatigueLifeUnSelected { get; } = new NDataAttribute<double>();
        [JsonIgnore]
        public NDataAttribute<int> EBPFlag { get; } = new NDataAttribute<int>();

        /// <summary>Messages and rows of the last analysis, cleared with the results.</summary>
        [JsonIgnore]
        public ObservableCollection<FatigueHotSpotDefinition> AnalysisResults
        {
            // Creates Results on first read when it is null, so this member does not return null,
            // whereas Results and Components can; clearing this collection clears Results, being
            // the same object.
            get { return Results ?? (Results = new ObservableCollection<FatigueHotSpotDefinition>()); }
        }

        [JsonIgnore]
        public ObservableCollection<string> AnalysisResultMessages { get; } = new ObservableCollection<string>();

        /// <summary>The end nodes of the hot spot's X and Y axes.</summary>
        [JsonIgnore]
        public int AxisEndNodeId
        {
            // AxisEndNodeId and RollingNodeId read Value of the X and Y node attributes as plain
            // ints, unlike XNodeId and YNodeId, which hand out the attributes.
            get { return XAxisNodeID.Value; }
        }

        [JsonIgnore]
        public int RollingNodeId
        {
            get { return YAxisNodeID.Value; }
        }

        /// <summary>The text of the hot spot location chosen for the detail.</summary>
        [JsonIgnore]
        public string NodeNo { get; set; }

        /// <summary>The detail type the element picking works for ("FreeEdge" picks stiffeners).</summary>
        [JsonIgnore]
        public string PickColor
        {
            // HotType's Value without the null-to-empty step that SpotLocation applies.
            get { return HotType.Value; }
        }

        /// <summary>
        /// The element group names of the hot spot in Patran: one per element, the hot spot's group
        /// name followed by the element; null when it has no elements.
        /// </summary>
        public string[] GetAllUnderlyingElementGroupsNames(bool includeSelf)
        {
            // With no elements the result is null, or just the hot spot's own name when
            // includeSelf is set.
            if (ElementList.Count == 0)
            {
                return includeSelf ? new[] { DisplayText } : null;
            }
            // Each element gives DisplayText, an underscore and its ElementID value. E.g.
            // DisplayText "HS1" with elements 12 and 15 gives { "HS1", "HS1_12", "HS1_15" } with
            // includeSelf, else { "HS1_12", "HS1_15" }; duplicate element IDs give duplicate
            // names.
            var names = ElementList.Select(e => DisplayText + "_" + e.ElementID.Value);
            return (includeSelf ? new[] { DisplayText }.Concat(names) : names).ToArray();
        }

        /// <summary>
        /// Created on the first read of FlangeDataModelEntity and then shared by all the detail
        /// aliases, so values set on it (OriginXCoordinate, MaxHeight, FTGELG1KC) are seen through
        /// any of them.
        /// </summary>
        private DetailParts m_detailParts;

        /// <summary>The parts of the hot spot's detail (flange, bend, hot spot position ...).</summary>
        [JsonIgnore]
        public DetailParts FlangeDataModelEntity { get { return m_detailParts ?? (m_detailParts = new DetailParts(this)); } }
        [JsonIgnore]
        public DetailParts HotSpotDefinition { get { return FlangeDataModelEntity; } }
        [JsonIgnore]
        public DetailParts StructureDefinition { get { return FlangeDataModelEntity; } }
        [JsonIgnore]
        public DetailParts HotSpot { get { return FlangeDataModelEntity; } }
        [JsonIgnore]
        public DetailParts BendDefinition { get { return FlangeDataModelEntity; } }
        [JsonIgnore]
        public DetailParts FlangeDefinition { get { return FlangeDataModelEntity; } }
        [JsonIgnore]
        public DetailParts ManagedELG1KC { get { return FlangeDataModelEntity; } }

        // Positions of the elements around the stress read-out point (SRP), from the last read-out.
        [JsonIgnore]
        public double CNDElementCenterXCoordinate { get; set; }
        /// <summary>
        /// These positions and offsets are plain values written by callers; nothing in this class
        /// computes them.
        /// </summary>
        [JsonIgnore]
        public double CNDElementCenterYCoordinate { get; set; }
        [JsonIgnore]
        public double RSEMRingEleCenterXCoordinate { get; set; }
        [JsonIgnore]
        public double RSEMRingEleCenterYCoordinate { get; set; }
        [JsonIgnore]
        public double RepairOffSet { get; set; }
        [JsonIgnore]
        public double RepairDepth { get; set; }
        [JsonIgnore]
        public double HorizationalOffSet { get; set; }

        // The reference nodes of the stress read-out under the names the screen reads them by.
        [JsonIgnore]
        public NDataAttribute<int> NhsNode { get { return HotSpotNodeID; } }
        [JsonIgnore]
        public NDataAttribute<int> NxNode { get { return XAxisNodeID; } }

        /// <summary>The hot spot's tree status under the name the element copy sets it by.</summary>
        [JsonIgnore]
        public GroupTreeNodeStatus GroupStatus
        {
            get { return NodeStatus; }
            set { NodeStatus = value; }
        }

        /// <summary>The elements whose stresses give the read-out (the hot spot's elements).</summary>
        [JsonIgnore]
        public ObservableCollection<FatigueElement> FatigueValueResults { get { return ElementList; } }

        // Inputs of the stress read-out of a cruciform web and of free edges.
        [JsonIgnore]
        public NDataAttribute<int> WebElement { get; } = new NDataAttribute<int>();
        /// <summary>
        /// Like WebElement above, these read-out inputs are unregistered attributes created with
        /// the object, outside validation and outside LoadFromNode.
        /// </summary>
        [JsonIgnore]
        public NDataAttribute<double> StressZoneX1 { get; } = new NDataAttribute<double>();
        [JsonIgnore]
        public NDataAttribute<double> StressZoneX2 { get; } = new NDataAttribute<double>();
        [JsonIgnore]
        public NDataAttribute<double> StressZoneY { get; } = new NDataAttribute<double>();
        [JsonIgnore]
        public NDataAttribute<double> BrittleCrackSizeAssessment { get; } = new NDataAttribute<double>();
        [JsonIgnore]
        public NDataAttribute<double> KmNotchedBar { get; } = new NDataAttribute<double>();

        /// <summary>The angles of the element groups read in from Patran and how they came about.</summary>
        [JsonIgnore]
        public AngleInput InputGroup { get; } = new AngleInput();
        /// <summary>
        /// InputGroup and SeeqFEGroup are separate AngleInput objects, each created with the hot
        /// spot and get-only.
        /// </summary>
        [JsonIgnore]
        public AngleInput SeeqFEGroup { get; } = new AngleInput();

        /// <summary>The damage of the hot spot, marked while it is being calculated.</summary>
        [JsonIgnore]
        public DamageItem FatigueDamageItem { get; } = new DamageItem();

        /// <summary>
        /// Checks that the hot spot can be calculated: it needs its elements and its hot spot node.
        /// Returns null when it can, else what is missing.
        /// </summary>
        public string FatigueCalculateTypeCA(bool showMessage)
        {
            // Elements are checked first: with neither elements nor a hot spot node the answer is
            // "Elements", with 3 elements and no node it is "HotSpotNodeID", and with both present
            // it is null.
            if (ElementList.Count == 0)
            {
                return "Elements";
            }
            return HotSpotNodeID.Nvalue.HasValue ? null : "HotSpotNodeID";
        }

        /// <summary>An angle read in from Patran and how it came about.</summary>
        public class AngleInput
        {
            public double? Angle { get; set; }
            public EnumInputType InputType { get; set; }
        }

        public class DamageItem
        {
            public bool IsItemCalculated { get; set; }
        }

        // The detail's values under the names the multi-beam picking reads them by.
        [JsonIgnore]
        public FatigueStructureDetails StructureType { get { return StructureDetail.Value; } }
        /// <summary>
        /// TypeofWeld, like StructureType above, reads Value; ElementID below is the BeamID
        /// attribute, not an element's ID.
        /// </summary>
        [JsonIgnore]
        public FatigueJointType TypeofWeld { get { return JointType.Value; } }
        [JsonIgnore]
        public DataAttribute<string> TypeOfBeam { get { return HotType; } }
        [JsonIgnore]
        public NDataAttribute<int> ElementID { get { return BeamID; } }
        [JsonIgnore]
        public NDataAttribute<double> HotSpotX { get { return StressReadoutPointX; } }
        [JsonIgnore]
        public NDataAttribute<double> HotSpotY { get { return StressReadoutPointY; } }
        [JsonIgnore]
        public NDataAttribute<double> HotSpotZ { get { return StressReadoutPointZ; } }
        /// <summary>
        /// The element list once more, under the name the multi-beam picking reads.
        /// </summary>
        [JsonIgnore]
        public ObservableCollection<FatigueElement> ListWeldingProperties { get { return ElementList; } }

        /// <summary>The module the hot spot is assessed in, as its messages name it.</summary>
        [JsonIgnore]
        public string ModuleName { get { return "Fatigue Assessment"; } }

        // Further inputs of the automatic element picking.
        [JsonIgnore]
        public double HoleDrumTemperature { get; set; }
        /// <summary>
        /// These picking inputs are plain values set by callers; HotSpotType is an int separate
        /// from HotType's text, and nothing here links the two.
        /// </summary>
        [JsonIgnore]
        public int HotSpotType { get; set; }
        [JsonIgnore]
        public double TubeOD { get; set; }
        [JsonIgnore]
        public NDataAttribute<int> EdgeCutMaterialCategory { get; } = new NDataAttribute<int>();
        [JsonIgnore]
        public NDataAttribute<double> HotspotStressRangeCoefficient { get; } = new NDataAttribute<double>();

        // The hot spot under the names the cross-check compares its rows with.
        [JsonIgnore]
        public string strFatigueHotSpot { get { return DisplayText; } }
        /// <summary>
        /// The cross-check names read the same values as elsewhere: eStructureType is
        /// StructureDetail.Value, jointclassType JointType.Value and EnumWeldClass the leg 1
        /// category.
        /// </summary>
        [JsonIgnore]
        public FatigueStructureDetails eStructureType { get { return StructureDetail.Value; } }
        [JsonIgnore]
        public FatigueJointType jointclassType { get { return JointType.Value; } }
        [JsonIgnore]
        public WeldJointCategory EnumWeldClass { get { return WeldJointCategory.Value; } }

        /// <summary>The parts of a hot spot's detail, over the hot spot's attributes.</summary>
        public class DetailParts
        {
            /// <summary>
            /// Only the owner is stored; the read-only members below read the owner's attributes on
            /// each call, while the three settable values are held here.
            /// </summary>
            private readonly FatigueHotSpotDefinition m_owner;

            public DetailParts(FatigueHotSpotDefinition owner)
            {
                m_owner = owner;
            }

            /// <summary>
            /// Structuredetails and StructureDetails, and hotspotLoc and Location, are duplicate
            /// names for the same values; BentOrStraight is the joint type.
            /// </summary>
            public FatigueStructureDetails Structuredetails { get { return m_owner.StructureDetail.Value; } }
            public FatigueStructureDetails StructureDetails { get { return m_owner.StructureDetail.Value; } }
            public FatigueHotSpotLocation hotspotLoc { get { return m_owner.HotSpotLocation.Value; } }
            public FatigueHotSpotLocation Location { get { return m_owner.HotSpotLocation.Value; } }
            public FatigueJointType BentOrStraight { get { return m_owner.JointType.Value; } }
            public string FlangeType { get { return m_owner.HotType.Value; } }

            /// <summary>The mesh origin and the largest mesh height the mesh-size check compares with.</summary>
            public double? OriginXCoordinate { get; set; }
            public double? MaxHeight { get; set; }

            /// <summary>The stress concentration factor at the first element group.</summary>
            public double? FTGELG1KC { get; set; }
        }

        /// <summary>The input values of a hot spot as the screen reads them: nullable values of its attributes.</summary>
        public class HotSpotInputValues
        {
            /// <summary>
            /// Holds the owner's attribute objects, not copies of their values, so a read after a
            /// change sees the new value.
            /// </summary>
            private readonly NDataAttribute<FatigueStructureDetails> m_detail;
            private readonly NDataAttribute<FatigueHotSpotLocation> m_location;
            private readonly NDataAttribute<SurfaceType> m_surface;
            private readonly NDataAttribute<PostWeldTreated> m_postWeld;
            private readonly NDataAttribute<BurrGrinding> m_burr;
            private readonly NDataAttribute<WeldJointCategory> m_category;
            private readonly DataAttribute<string> m_type;

            public HotSpotInputValues(NDataAttribute<FatigueStructureDetails> detail, NDataAttribute<FatigueHotSpotLocation> location, NDataAttribute<SurfaceType> surface,
                NDataAttribute<PostWeldTreated> postWeld, NDataAttribute<BurrGrinding> burr, NDataAttribute<WeldJointCategory> category, DataAttribute<string> type)
            {
                m_detail = detail;
                m_location = location;
                m_surface = surface;
                m_postWeld = postWeld;
                m_burr = burr;
                m_category = category;
                m_type = type;
            }

            public FatigueStructureDetails? StructureDetails { get { return m_detail.Nvalue; } }
            public FatigueHotSpotLocation? HSSectionLocation { get { return m_location.Nvalue; } }
            public SurfaceType? SurfaceType { get { return m_surface.Nvalue; } }
            public PostWeldTreated? IsWeldTreated { get { return m_postWeld.Nvalue; } }
            public BurrGrinding? BurrGrinding { get { return m_burr.Nvalue; } }

            public WeldJointCategory? WeldJointCategory
            {
                get { return m_category.Nvalue; }
                // The only writable value: it writes Nvalue of the wrapped category attribute,
                // which is the hot spot's leg 1, leg 2 or BKT toe category depending on which
                // input built this wrapper.
                set { m_category.Nvalue = value; }
            }

            /// <summary>The weld joint categories given for the hot spot (its chosen one).</summary>
            public List<WeldJointCategory> WeldJointCat
            {
                // A new list on each read, with one entry when a category is set and none when it
                // is blank; adding to it changes nothing in the hot spot.
                get { return m_category.Nvalue.HasValue ? new List<WeldJointCategory> { m_category.Nvalue.Value } : new List<WeldJointCategory>(); }
            }

            /// <summary>
            /// Value, so it can be null where SpotLocation gives an empty string.
            /// </summary>
            public string StructDetailType { get { return m_type.Value; } }
        }

        /// <summary>The environment of a hot spot as a nullable value.</summary>
        public class EnvironmentInputValue
        {
            private readonly NDataAttribute<FatigueEnvironment> m_environment;

            public EnvironmentInputValue(NDataAttribute<FatigueEnvironment> environment)
            {
                m_environment = environment;
            }

            /// <summary>
            /// Nvalue, so a blank environment comes back as null.
            /// </summary>
            public FatigueEnvironment? Environment { get { return m_environment.Nvalue; } }
        }

        /// <summary>A plate thickness of the hot spot as a nullable value.</summary>
        public class PlateThicknessValue
        {
            private readonly NDataAttribute<double> m_thickness;

            public PlateThicknessValue(NDataAttribute<double> thickness)
            {
                m_thickness = thickness;
            }

            public double? PlateThickness
            {
                get { return m_thickness.Nvalue; }
                // Writes through to the wrapped thickness attribute; setting null blanks it.
                set { m_thickness.Nvalue = value; }
            }
        }
        #endregion

        /// <summary>
        /// A plain coordinate pair with public fields; MeshSizeList holds these.
        /// </summary>
        public class MeshSize
        {
            public double X;
            public double Y;
        }
    }
}
