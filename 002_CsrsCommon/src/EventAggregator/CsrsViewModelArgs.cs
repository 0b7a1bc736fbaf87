/*
 * Payload classes for UI messages, many of which are the payload types of the events declared
 * alongside them. They cover mouse actions, section and geometry loads, navigation, assessments,
 * graphics selection, ribbon, print and import state, progress, reports and imports. Each is a
 * plain mutable bag: a publisher creates it, sets properties and publishes it, and subscribers
 * read the same instance, so nothing here validates values. Most reference-typed properties start
 * null, and only a few classes create their collections in the constructor. Several classes expose
 * one backing value under more than one property name, so writing through any of those names
 * changes what all of them return.
 */
namespace Csrs.Common.EventAggregator
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Windows.Forms;    
    using Csrs.Common.CommonEntities.Enumeration;
    using Csrs.Common.StructuralObjects;

    /// <summary>
    /// Describes a mouse action: the WinForms button and the X/Y position, plus free text in
    /// MyMessage. Until a publisher sets them, the button is None, the coordinates are 0 and the
    /// text is null.
    /// </summary>
    public class CsrsMouseEventArgs
    {
        public CsrsMouseEventArgs()
        {

        }
        public string MyMessage { get; set; }
        public MouseButtons Button { get; set; }
        public int X { get; set; }
        public int Y { get; set; }
    }
    #region CsrsViewModelChange -- 08-07-2021
    /// <summary>
    /// Carries only a Name, which stays null unless the publisher sets it.
    /// </summary>
    public class CsrsViewModelChangeArgs
    {
        #region public members 
        public CsrsViewModelChangeArgs()
        {
        }
        public string Name
        {
            get;
            set;
        }

        #endregion
    }
    #endregion

    #region Load Section Events Args -- 12-07-2021
    /// <summary>
    /// Identifies a section to load. GeometryID and SectionID are nullable, so a subscriber can
    /// tell "not given" (null) apart from an id of 0.
    /// </summary>
    public class LoadSectionEventArgs
    {
        #region public members 
        public LoadSectionEventArgs()
        {
        }
        public int? GeometryID
        {
            get;
            set;
        }
        public string Type
        {
            get;
            set;
        }
        public int? SectionID
        {
            get;
            set;
        }
        public string Name
        {
            get;
            set;
        }
        #endregion
    }
    #endregion

    #region Nav Events Args -- 12-07-2021

    /// <summary>
    /// Payload of NavPaneEvent. NavPaneIndex defaults to 0, so an index that was never set reads
    /// the same as the first pane.
    /// </summary>
    public class NavEventArg
    {
        #region public members 
        public NavEventArg()
        {
        }

        public bool IsNavMinimized
        {
            get;
            set;
        }

        public int NavPaneIndex { get; set; } 

        /// <summary>The view the navigation pane asks for.</summary>
        public string ViewToLoad { get; set; }
        #endregion
    }
    #endregion
    #region Load Section Events Args -- 12-07-2021
    /// <summary>
    /// Has the same fields as LoadSectionEventArgs plus a GeomNavView object, so subscribers
    /// receive the navigation entry itself and not only its ids.
    /// </summary>
    public class LoadSectionNavEventArgs
    {
        #region public members 
        public LoadSectionNavEventArgs()
        {
        }
        public int? GeometryID
        {
            get;
            set;
        }
        public string Type
        {
            get;
            set;
        }
        public int? SectionID
        {
            get;
            set;
        }
        public string Name
        {
            get;
            set;
        }
        public GeomNavView GeomNavView
        {
            get;
            set;
        }
        #endregion
    }
    #endregion

    #region Create Geometry Events Args -- 12-07-2021

    /// <summary>
    /// Names a section and a geometry and can carry the navigation lists. The constructor creates
    /// neither list, so GeometryList and SectionNavList are null until a publisher assigns them.
    /// </summary>
    public class CreateGeometryEventArgs
    {
        public CreateGeometryEventArgs()
        { }
        public int? SectionID
        {
            get;set;
        }
        public int? GeometryID
        {
            get; set;
        }

        public ObservableCollectionExtention<GeomNavView> GeometryList { get; set; }
        public ObservableCollectionExtention<SectionNavView> SectionNavList { get; set; }
    }
    #endregion

    #region Zoom Events Args -- 12-07-2021
    /// <summary>
    /// ZoomFactor is held as text, so a subscriber that needs a number has to parse it and handle
    /// text that isn't one.
    /// </summary>
    public class ZoomEventArgs
    {
        public ZoomEventArgs()
        {
        }
        public string ZoomFactor { get; set; }
    }
    #endregion

    #region Assessment Events Args -- 11-08-2021
    /// <summary>
    /// Section is typed object, so subscribers must cast it to whatever type the publisher stored.
    /// IsStatusClear starts false.
    /// </summary>
    public class CsrsAssessmentEventArgs
    {
        #region public members 
        public CsrsAssessmentEventArgs()
        {

        }
        public object Section { get; set; }
        public string SectionName { get; set; }
        public string SelectedItem { get; set; }
        public bool IsStatusClear { get; set; }

        /// <summary>
        /// Starts true, unlike the other flags in these classes, so view results counts as enabled
        /// unless a publisher turns it off.
        /// </summary>
        private bool m_isViewResultsEnable = true;
        public bool IsViewResultsEnable
        {
            get { return m_isViewResultsEnable; }
            set { m_isViewResultsEnable = value; }
        } 
        #endregion
    }

    /// <summary>
    /// The hull girder, local scantling, ultimate and residual classes share the same three members
    /// as CsrsAssessmentEventArgs, without its flags. Each is a separate type, so each can be the
    /// payload of a different event. All three fields stay null until set.
    /// </summary>
    public class CsrsHullGirderAssessmentEventArgs
    {
        #region public members 
        public CsrsHullGirderAssessmentEventArgs()
        {

        }
        public object Section { get; set; }
        public string SectionName { get; set; }
        public string SelectedItem { get; set; }
        #endregion
    }

    public class CsrsLocalScantlingAssessmentEventArgs
    {
        #region public members 
        public CsrsLocalScantlingAssessmentEventArgs()
        {

        }
        public object Section { get; set; }
        public string SectionName { get; set; }
        public string SelectedItem { get; set; }
        #endregion
    }

    public class CsrsUltimateAssessmentEventArgs
    {
        #region public members 
        public CsrsUltimateAssessmentEventArgs()
        {

        }
        public object Section { get; set; }
        public string SectionName { get; set; }
        public string SelectedItem { get; set; }
        #endregion
    }

    public class CsrsResidualAssessmentEventArgs
    {
        #region public members 
        public CsrsResidualAssessmentEventArgs()
        {

        }
        public object Section { get; set; }
        public string SectionName { get; set; }
        public string SelectedItem { get; set; }
        #endregion
    }
    #endregion
    #region Graphics Events Args -- 19-08-2021
    /// <summary>
    /// Its only content is whether the graphics tab is now the selected one; it is false until set.
    /// </summary>
    public class CsrsGraphicsTabChangedEventArgs
    {
        #region public members 
        public CsrsGraphicsTabChangedEventArgs()
        {

        }
        public bool IsGraphicsTabSelected { get; set; }
        #endregion
    }

    /// <summary>
    /// The constructor creates the id list, and SelectedItems has no setter. Subscribers therefore
    /// get a non-null list, and publishers fill it in place with Add rather than replacing it.
    /// UltimateElementOption is a plain int that starts at 0.
    /// </summary>
    public class CsrsUltimateGraphicsSelectEventArgs
    {
        #region public members 
        public CsrsUltimateGraphicsSelectEventArgs()
        {
            m_selectedSegmentList = new List<int>();
        }
        public int UltimateElementOption { get; set; }
        private List<int> m_selectedSegmentList;
        public List<int> SelectedItems => m_selectedSegmentList ;
        #endregion
    }

    /// <summary>
    /// Holds two separate selections. StiffenerSelCollection holds integer ids; it is created empty
    /// in the constructor and can't be reassigned. SelectedItems holds string rows and is null
    /// until a publisher assigns it.
    /// </summary>
    public class CsrsUltiGraptoGridSelectEventArgs
    {
        #region public members 
        public CsrsUltiGraptoGridSelectEventArgs()
        {
            m_selectedSegmentList = new List<int>();
        }
        public int UltimateElementOption { get; set; }
        private List<int> m_selectedSegmentList;
        public List<string> SelectedItems
        { get; set; }
        // The selection under the names the modeler's selection manager uses: the picked
        // stiffeners' ids, their grid rows (SelectedItems) and the row picked.
        public List<int> StiffenerSelCollection => m_selectedSegmentList;
        /// <summary>
        /// StiffenerGridSelCollection and SelectedItemTable store nothing of their own; both
        /// forward to SelectedItems. Assigning a list through any of the three names therefore
        /// replaces it for all three.
        /// </summary>
        public List<string> StiffenerGridSelCollection { get => SelectedItems; set => SelectedItems = value; }
        public List<string> SelectedItemTable { get => SelectedItems; set => SelectedItems = value; }
        /// <summary>
        /// Starts at 0 until set, which is the same value as the first row.
        /// </summary>
        public int SelectedItemIndex { get; set; }
        #endregion
    }

    /// <summary>
    /// Its only content is the bending element option as an int, which starts at 0.
    /// </summary>
    public class CsrsBendingGraphicsSelectEventArgs
    {
        #region public members 
        public CsrsBendingGraphicsSelectEventArgs()
        {
            
        }
        public int BendingElementOption { get; set; }
        
        #endregion
    }

    /// <summary>
    /// CanVisible says whether the progress display shows. No range is enforced on ProgressValue,
    /// so whatever scale the publisher uses passes through unchanged.
    /// </summary>
    public class CsrsProgressEventArgs
    {
        #region public members 
        public CsrsProgressEventArgs()
        {

        }
        public bool CanVisible { get; set; }
        public double ProgressValue { get; set; }
        /// <summary>
        /// What is in progress (StatusProgressBar.ProgressSource).
        /// </summary>
        public string Message { get; set; }
        #endregion
    }

    /// <summary>
    /// Carries the status text of a file save together with CanShow, which says whether that text
    /// is displayed; CanShow defaults to false.
    /// </summary>
    public class CsrsAssessmentFileSaveEventArgs
    {
        #region public members 
        public CsrsAssessmentFileSaveEventArgs()
        {

        }
        public string FileSavingStatus { get; set; }
        public bool CanShow { get; set; }
        #endregion
    }

    #endregion


    /// <summary>
    /// Payload of RuleEngineCompletionStatusEvent; StatusMessage is its only content and is null
    /// until set.
    /// </summary>
    public class RuleEngineCompletionStatusEventArgs
    {
        public RuleEngineCompletionStatusEventArgs()
        {
            
        }

        public string StatusMessage { get; set; }
    }

    /// <summary>
    /// A keyed message bag. The dictionary is created once in the constructor and is never
    /// replaced.
    /// </summary>
    public class CADEventArgs
    {
        #region public members 
        public CADEventArgs()
        {
            m_cadEventMessage = new System.Collections.Generic.Dictionary<string, object>();
        }

        private System.Collections.Generic.Dictionary<string, object> m_cadEventMessage;
        /// <summary>
        /// Read-only as a reference: the dictionary can't be swapped, but anyone holding the args
        /// can add, change or remove its entries.
        /// </summary>
        public System.Collections.Generic.Dictionary<string, object> CADEventMessage => m_cadEventMessage;        

        // The message under the names the modeler's selection manager uses: Add, Properties,
        // Arguments and the indexer all reach the one dictionary.
        public void Add(string key, object value) => m_cadEventMessage.Add(key, value);
        public System.Collections.Generic.Dictionary<string, object> Properties => m_cadEventMessage;
        public System.Collections.Generic.Dictionary<string, object> Arguments => m_cadEventMessage;
        /// <summary>
        /// Add throws ArgumentException when the key already exists, while the indexer's setter
        /// overwrites. For example, args["Mode"] = 1 followed by args["Mode"] = 2 leaves 2, but
        /// Add("Mode", 2) after the first assignment throws. The getter returns null for a missing
        /// key instead of throwing, so a stored null and an absent key read the same. A null key
        /// throws in every path.
        /// </summary>
        public object this[string key] { get => m_cadEventMessage.TryGetValue(key, out var v) ? v : null; set => m_cadEventMessage[key] = value; }

        #endregion
    }

    /// <summary>
    /// Viewport command given as action text and a DisplayModes value. SetAction and
    /// SetDisplayModes only assign those two properties and offer method forms of the setters.
    /// </summary>
    public class ViewportActionEventArgs
    {
        public ViewportActionEventArgs()
        {
            
        }

        public string ViewPortAction { get; set; }

        public DisplayModes ViewPortMode { get; set; }

        public void SetAction(string action) { ViewPortAction = action; }

        public void SetDisplayModes(DisplayModes modes) { ViewPortMode = modes; }
    }

    /// <summary>
    /// Dimension command given as text plus a DimensionType in DimentionMode. Until assigned, the
    /// text is null and the mode is the enum default.
    /// </summary>
    public class DimensionActionEventArgs
    {
        public DimensionActionEventArgs()
        {

        }

        public string DimensionAction { get; set; }
        public DimensionType DimentionMode { get; set; }
        

    }

    /// <summary>
    /// Neither SegmentIds nor SelectedRecords is created here, so both are null until a publisher
    /// assigns them. SelectedItem is plain text.
    /// </summary>
    public class CsrsLocalScantlingGraphicsEventArgs
    {
        public CsrsLocalScantlingGraphicsEventArgs()
        {

        }

        public string SelectedItem { get; set; }
        public System.Collections.Generic.List<int> SegmentIds { get; set; }
        public ObservableCollection<object> SelectedRecords { get; set; }
    }

    /// <summary>
    /// Segment id lists grouped under string keys. The dictionary is created in the constructor and
    /// can't be replaced, so publishers add keys to it. IsGraphicsSelectionCompleted is false until
    /// set.
    /// </summary>
    public class LocalScantlingCADEventArgs
    {
        #region public members 
        public LocalScantlingCADEventArgs()
        {
            m_selectedSegmentList = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<int>>();
        }

        private System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<int>> m_selectedSegmentList;
        public System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<int>> SelectedSegmentList => m_selectedSegmentList;
        public bool IsGraphicsSelectionCompleted { get; set; }
        #endregion
    }

    /// <summary>
    /// Its only content is SectionId, which is 0 until set.
    /// </summary>
    public class CsrsHullGirderShearEventArgs
    {
        #region Public Properties
        public int SectionId { get; set; }
        #endregion
    }

    /// <summary>
    /// The constructor sets _IsNotSelected to true, so a new instance means "nothing selected"
    /// until a publisher clears it. EppId_index and Ctrlplusclick start at 0 and false.
    /// </summary>
    public class CsrsHullGirderCadEventsArgs
    {
        #region Public Consturctor
        public CsrsHullGirderCadEventsArgs()
        {
            _IsNotSelected = true;
        }
        #endregion
        #region Public Properties
        public bool _IsNotSelected { get; set; }
        public int EppId_index { get; set; }
        public bool Ctrlplusclick { get; set; }
        #endregion
    }

    /// <summary>
    /// Carries no data: publishing AddSectionEvent is the whole message.
    /// </summary>
    public class AddSectionEventArgs
    {

    }

    /// <summary>
    /// Its only content is whether the window is active; it is false until set.
    /// </summary>
    public class WindowActivatedArgs
    {
        public WindowActivatedArgs()
        {

        }

        public bool IsWindowActive { get; set; }
    }
    #region Ribbon Menu Events  

    /// <summary>
    /// Every bool starts false and both dictionaries start null. A publisher that sets only the
    /// flags it cares about leaves every other flag false and both dictionaries null.
    /// </summary>
    public class RibbonMenuEventArgs
    {
        public RibbonMenuEventArgs()
        {

        }

        public bool IsViewTabVisible { get; set; }

        public bool IsLongModelingViewTabItemsVisible { get; set; }

        /// <summary>
        /// To set V1.9 features for enable/disable in Ribbon
        /// </summary>
        public System.Collections.Generic.Dictionary<EnumLabelOptions,bool> LabelOptionsToEnable { get; set; }

        // Flags the module navigation views publish on selection (false turns the ribbon item off).
        public bool CanEnableTankDetection { get; set; }
        public bool CanEnableTankVolume { get; set; }
        /// <summary>Save ribbon item can be clicked; IsSaveButtonEnable is the other name of this flag.</summary>
        public bool IsClickable { get; set; }
        /// <summary>
        /// Forwards to IsClickable, so the two names can't disagree; the last write through either
        /// one wins.
        /// </summary>
        public bool IsSaveButtonEnable { get => IsClickable; set => IsClickable = value; }
        public bool IsPreVisible { get; set; }
        /// <summary>
        /// ShowRibbonMenu, RemoveMenu, RemoveTab and RefreshRibbonBar are independent flags;
        /// nothing here keeps them consistent with one another.
        /// </summary>
        public bool ShowRibbonMenu { get; set; }
        public bool RemoveMenu { get; set; }
        public bool RemoveTab { get; set; }
        public bool RefreshRibbonBar { get; set; }
        public bool IsDataImportAvailable { get; set; }
        public bool IsEnabled { get; set; }
        public bool ShowRebaseline { get; set; }
        public bool Export { get; set; }
        public bool EnablePrint { get; set; }
        public bool IsOutputSelected { get; set; }
        /// <summary>Modeller entries shown in the ribbon menu.</summary>
        public bool IsModellerVisible { get; set; }
        /// <summary>Labels shown in the ribbon menu, and the database load and save items.</summary>
        public System.Collections.Generic.Dictionary<EnumLabelOptions, bool> LabelVisibilityDictionary { get; set; }
        public bool LoadFromDBEnable { get; set; }
        public bool SaveToDBEnabled { get; set; }
    }

    /// <summary>
    /// Hide states for nodes, seams and stiffeners. Each Set method only assigns its matching
    /// property, SetIshideStiffenerSelected included.
    /// </summary>
    public class RibbonMenuHideEventArgs
    {
        public RibbonMenuHideEventArgs()
        {

        }

        public bool IsHideNodeSelected { get; set; }
        public bool IsHideSeamSelected { get; set; }
        public bool IsHideStiffenerSelected { get; set; }

        public void SetIsHideNodeSelected(bool value) { IsHideNodeSelected = value; }
        public void SetIsHideSeamSelected(bool value) { IsHideSeamSelected = value; }
        public void SetIshideStiffenerSelected(bool value) { IsHideStiffenerSelected = value; }
    }

    public class PrintEventArgs
    {
        public PrintEventArgs()
        {

        }

        public bool IsPrintOptionsEnabled { get; set; }
        public bool IsPrintVisible { get; set; }

        /// <summary>Other names the navigation views use for IsPrintOptionsEnabled.</summary>
        public bool Enable { get => IsPrintOptionsEnabled; set => IsPrintOptionsEnabled = value; }
        /// <summary>
        /// Enable, EnablePrintOptions and EnableOptionMenu hold nothing themselves. Writing false
        /// through any one of them turns off IsPrintOptionsEnabled and the other two.
        /// EnableReportMenu has its own storage, so none of these writes changes it.
        /// </summary>
        public bool EnablePrintOptions { get => IsPrintOptionsEnabled; set => IsPrintOptionsEnabled = value; }
        public bool EnableOptionMenu { get => IsPrintOptionsEnabled; set => IsPrintOptionsEnabled = value; }

        /// <summary>The reports menu is enabled with the print options.</summary>
        public bool EnableReportMenu { get; set; }

        /// <summary>True when the print options are for the current tab.</summary>
        public bool CurrentTab { get; set; }

        /// <summary>Export shown with the print options.</summary>
        public bool IsExportVisible { get; set; }
    }

    public class ImportEventArgs
    {
        public ImportEventArgs()
        {

        }

        public bool IsImportVisible { get; set; }

        /// <summary>Import menu enabled; the navigation views set it under the other names below.</summary>
        public bool EnableImportMenu { get; set; }
        /// <summary>
        /// Together with EnableImportMenu, these seven names are eight properties sharing one flag.
        /// Reading any of them returns the last value written through any of them. IsImportVisible
        /// has its own storage.
        /// </summary>
        public bool CanEnableImport { get => EnableImportMenu; set => EnableImportMenu = value; }
        public bool IsImportEnable { get => EnableImportMenu; set => EnableImportMenu = value; }
        public bool IsImport { get => EnableImportMenu; set => EnableImportMenu = value; }
        public bool Enable { get => EnableImportMenu; set => EnableImportMenu = value; }
        public bool IsMenuImportEnabled { get => EnableImportMenu; set => EnableImportMenu = value; }
        public bool IsEnabled { get => EnableImportMenu; set => EnableImportMenu = value; }
        public bool EnableImport { get => EnableImportMenu; set => EnableImportMenu = value; }
    }

    /// <summary>
    /// Two independent check states; both can be true at the same time.
    /// </summary>
    public class UltResEventArgs
    {
        public UltResEventArgs()
        {

        }
        public bool IsUltimateChecked { get; set; }
        public bool IsResidualChecked { get; set; }
    }
    #endregion
    #region Reports Events

    /// <summary>
    /// Param is text, and SectionId holds a list of ids that is null until assigned.
    /// </summary>
    public class ReportsGraphicsImageEventArgs
    {
        public ReportsGraphicsImageEventArgs()
        {

        }

        public string Param { get; set; }
        public System.Collections.Generic.List<int> SectionId { get; set; }
    }

    /// <summary>
    /// The payload of both ReportNavigationEvent and ReportNavigationCompleteEvent; ViewName is its
    /// only content.
    /// </summary>
    public class ReportNavigationEventArgs
    {
        public ReportNavigationEventArgs()
        {

        }

        public string ViewName { get; set; }
    }

    /// <summary>
    /// Its only content is a file name, which is null until set.
    /// </summary>
    public class ReportImageCaptureEventArgs
    {
        public ReportImageCaptureEventArgs()
        {

        }

        public string FileName { get; set; }
    }

    public class ReportImageCaptureProgressEventArgs
    {
        public ReportImageCaptureProgressEventArgs()
        {

        }
        public int PercentComplete { get; set; }
        public bool Error { get; set; }

        /// <summary>The report charts' names: the progress (PercentComplete) and whether capture goes on.</summary>
        public int Progress { get => PercentComplete; set => PercentComplete = value; }
        /// <summary>
        /// Progress forwards to PercentComplete with no clamping, so setting 150 reads back as 150
        /// through both names. inProgress and Error are separate flags.
        /// </summary>
        public bool inProgress { get; set; }
    }

    #endregion
    #region Common Evemts
    /// <summary>
    /// ContainerGroup and the entries of ImportedGroups are typed object, so subscribers cast them.
    /// The list is null until assigned.
    /// </summary>
    public class GroupsImportedEventArgs
    {
        public GroupsImportedEventArgs()
        {

        }

        public object ContainerGroup { get; set; }
        public System.Collections.Generic.List<object> ImportedGroups { get; set; }
    }

    /// <summary>
    /// Carries no data; the event is the whole message.
    /// </summary>
    public class ModelImportedEventArgs
    {
        public ModelImportedEventArgs()
        {
           
        }
    }    
    #endregion
}
