/*
 * Holds one tank section's start and end X coordinates, mirror flags and start and end shapes as
 * registered data attributes, and checks that the coordinates fit the section's ranges. The
 * constructor resolves a dialog service, registers the attributes through BaseItem and then groups
 * them as dependents. The fields stay null until RegisterProperties runs, so that order must hold.
 * When ValidateObject is called with the XS or XE name, it runs XSRelationship or XERelationship,
 * sets or clears the error on that attribute, records the outcome in LastCheckPassed and then
 * defers to the base check. Each relationship method returns "N0000" on a pass or a message on a
 * failure, and shows a warning box before each range failure but not when the value is missing.
 */
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.ValidationRules;
using Csrs.Common.Validation;
using Csrs.Interfaces;
using Microsoft.Practices.Unity;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// RegisterNewProperty, IsActive, ValidateObject and UniqueID are reached through base, so
    /// BaseItem supplies the registration, the validation hook and the base identifier used below.
    /// </summary>
    public class DTSTankData : BaseItem
    {
        /// <summary>
        /// The ranges both coordinates are checked against, each with inclusive StartX and EndX.
        /// When there are several, only the first and last entries are read. The field stays null
        /// until RangeList is assigned.
        /// </summary>
        private List<RangeTuple> m_RangeList;

        /// <summary>
        /// End mirror flag, registered with a false default and listed in the dependent group.
        /// </summary>
        private DataAttribute<bool> m_MirrorE;

        private DataAttribute<bool> m_MirrorS;

        /// <summary>
        /// End shape, held as a plain object rather than a data attribute, so it gets no validation
        /// callback; its setter re-runs the End-X check instead.
        /// </summary>
        private ShapeDefinition m_ShapeE;

        private ShapeDefinition m_ShapeS;

        /// <summary>
        /// Backs EndShapeID; created by RegisterNewNullProperty, unlike the DataAttribute fields.
        /// </summary>
        private NDataAttribute<int> m_iShapeE;

        private NDataAttribute<int> m_iShapeS;

        /// <summary>
        /// End X coordinate; null means not entered, which XERelationship reports with the G0006
        /// message before any range test.
        /// </summary>
        private DataAttribute<double?> m_XE;

        /// <summary>
        /// Start X coordinate; null fails XSRelationship with the G0006 message, and a null XE
        /// makes the end-after-start test pass.
        /// </summary>
        private DataAttribute<double?> m_XS;

        /// <summary>
        /// Created by its initializer rather than in RegisterProperties, so it exists before any
        /// constructor body runs and carries no ValidateData callback.
        /// </summary>
        private DataAttribute<Guid> m_DTSID = new DataAttribute<Guid>();

        /// <summary>
        /// Gets or sets Model ID 
        /// </summary>
        [JsonIgnore]
        public int ModelID { get; set; }

        /// <summary>
        /// Both relationship methods use this to show a warning box on each range failure; it is
        /// resolved from the container once per instance.
        /// </summary>
        private IDialogService m_dialogService;

        public DTSTankData() : base()
        {
            m_dialogService = CsrsFrameworkHelper.ResolveContainerObject<IDialogService>();
            // The properties are registered before the rules that name them.
            RegisterProperties();
            AddValidationRules();
        }

        #region  Validations
        private void AddValidationRules()
        {
            // The first four names come from the attributes' own GetPropertyName, so they match
            // the registered names; "ShapeUniqueID" is a plain string matching the notification
            // raised when a shape is assigned.
            AddGroupOfDependents(new[] { m_MirrorE.GetPropertyName(), m_MirrorS.GetPropertyName(), m_XE.GetPropertyName(), m_XS.GetPropertyName(), "ShapeUniqueID" });
        }

        private void RemoveTankDefintionErrors(bool bValid)
        {
            TankDefinition tankDefinition = Parent as TankDefinition;

            // Errors on the tank definition are removed only when both coordinates are set and
            // both shapes exist with non-zero XSeg. End coordinates must also have been entered on
            // the definition. If the parent is not a TankDefinition, nothing is removed.
            if (bValid)
            {
                if (m_XS.GetPropertyValue().HasValue && ShapeS != null && ShapeS.XSeg != 0)
                {
                    if (m_XE.GetPropertyValue().HasValue && ShapeE != null && ShapeE.XSeg != 0 && tankDefinition != null && tankDefinition.IsEndCoordsEntered == true)
                    {
                        // The definition's own BogieQtyUniqueId is the key whose errors are
                        // removed.
                        tankDefinition.RemoveTankDefinitionErrors(tankDefinition.BogieQtyUniqueId);
                    }
                }
            }
        }

        protected override bool ValidateObject(string key, CsrsValidationError ErrorInfo)
        {

            // IsActive is true only while the range checks below run and is reset before the base
            // check.
            base.IsActive = true;

            bool valid = true;

            // Only the XS and XE keys run range checks. Any other key leaves valid at true, so
            // LastCheckPassed becomes true for that call.
            if (string.Compare(key, m_XS.GetPropertyName()) == 0)
            {
                string strValue = string.Empty;

                // Either the pass token or a message; the message is stored on XS through
                // SetError.
                strValue = XSRelationship();
                if (string.Compare(strValue, "N0000") != 0)
                {
                    valid = false;
                    XS.SetError(strValue);
                }
                else
                {
                    valid = true;
                    XS.RemoveError();
                }
            }

            // A separate if rather than else; since XE and XS are registered under different
            // names, at most one branch matches a key.
            if (string.Compare(key, m_XE.GetPropertyName()) == 0)
            {
                string strValue = string.Empty;

                strValue = XERelationship();

                if (string.Compare(strValue, "N0000") != 0)
                {
                    valid = false;
                    XE.SetError(strValue);
                }
                else
                {
                    valid = true;
                    XE.RemoveError();
                }
            }

            base.IsActive = false;

            // LastCheckPassed reflects only the key validated in this call. A failure on XS can be
            // overwritten by a later passing XE check.
            LastCheckPassed = valid;

            // The method returns the base class's result, not valid, so the range outcome reaches
            // callers only through the attribute errors and LastCheckPassed.
            return (base.ValidateObject(key, ErrorInfo));
        }

        private string XSRelationship()
        {
            try
            {
                // A missing start fails with the G0006 message and no dialog.
                if (!this.XS.GetPropertyValue().HasValue)
                {
                    return CsrsFrameworkHelper.GetErrorMessage("G0006");
                }
                // Exactly one range takes the else branch. Zero or several ranges take this one.
                // With zero ranges First throws, and with a null list Count throws; either way the
                // catch logs the exception and the method returns the pass token.
                bool m_bTankUndoReDoFlag = RangeList.Count == 1;
                if (!m_bTankUndoReDoFlag)
                {
                    // Only the first and last ranges are compared. With three ranges, a value that
                    // lies only in the middle one counts as outside every range.
                    var firstRange = RangeList.First();
                    var lastRange = RangeList.Last();

                    bool endInFirstRange = false;
                    bool endInLastRange = false;
                    bool startInFirstRange = false;
                    bool startInLastRange = false;
                    // Both bounds are inclusive, so a value equal to XLimit or X1 passes.
                    if (XE.GetPropertyValue().HasValue == true)
                    {
                        // With a first range of [0,10], XE=10 gives true and XE=10.5 gives false.
                        endInFirstRange = (firstRange.StartX) <= (XE.GetPropertyValue().Value) &&
                            ((XE.GetPropertyValue().Value) <= firstRange.EndX);
                        endInLastRange = (lastRange.StartX) <= (XE.GetPropertyValue().Value) &&
                            ((XE.GetPropertyValue().Value) <= lastRange.EndX);
                    }

                    if (XS.GetPropertyValue().HasValue == true)
                    {
                        startInFirstRange = (firstRange.StartX) <= (XS.GetPropertyValue().Value) &&
                             ((XS.GetPropertyValue().Value) <= firstRange.EndX);
                        startInLastRange = (lastRange.StartX) <= (XS.GetPropertyValue().Value) &&
                            ((XS.GetPropertyValue().Value) <= lastRange.EndX);
                    }


                    if (XE.GetPropertyValue().HasValue == true)
                    {
                        if (XS.GetPropertyValue().HasValue == true)
                        {
                            // This rejects a pair split across the first and last ranges. With
                            // ranges [0,10] and [20,30], XS=25 and XE=5 give startInLastRange and endInFirstRange
                            // true, so the pair is refused.
                            if ((endInFirstRange && startInLastRange) || (endInLastRange && startInFirstRange))
                            {
                                m_dialogService.ShowMessageBox("Invalid X Co-ord", "The Value of End-X coord (m) and Start-X coord (m) coord must lie in the Same Range.", MessageBoxButton.OK, MessageBoxImage.Warning, null);
                                SignalPropertyChanged("XS");
                                return "The Value of X-End and X-Start must lie in the Same Range.";
                            }
                        }
                    }

                    // With ranges [0,10] and [20,30], XS=15 leaves both start flags false and
                    // fails here.
                    if (startInFirstRange == false && startInLastRange == false)
                    {
                        m_dialogService.ShowMessageBox("Invalid X Co-ord", "The Value of Start-X coord (m) must lie in one of the valid Ranges.", MessageBoxButton.OK, MessageBoxImage.Warning, null);
                        SignalPropertyChanged("XS");
                        return "The Value of X-Start must lie in one of the valid Ranges.";
                    }

                    if (startInFirstRange || startInLastRange)
                    {
                        // This is a lifted nullable comparison, so if either coordinate is null,
                        // <= is false and the pair passes. XS=5 with XE=5 fails, and XS=5 with
                        // XE=6 passes.
                        if (XE.GetPropertyValue() <= XS.GetPropertyValue() && XE.GetPropertyValue().HasValue && XS.GetPropertyValue().HasValue)
                        {
                            m_dialogService.ShowMessageBox("Invalid X Co-ord", "The Value of End-X coord (m) cannot be smaller than or equal to Start-X coord (m). Please enter a valid value.", MessageBoxButton.OK, MessageBoxImage.Warning, null);
                            SignalPropertyChanged("XS");
                            return "The Value of End-X coord (m) cannot be smaller than or equal to Start-X coord (m). Please enter a valid value.";
                        }
                        return "N0000";
                    }
                    else if (XE.GetPropertyValue().HasValue == true && XS.GetPropertyValue().HasValue == true)
                    {
                        m_dialogService.ShowMessageBox("Invalid X Co-ord", "Start-X coord (m) and End-X coord (m) must lie in the same section.", MessageBoxButton.OK, MessageBoxImage.Warning, null);
                        SignalPropertyChanged("XS");
                        return "Start-X and End-X must lie in the same section.";
                    }
                }
                else
                {
                    // With a single range, only XS is tested against it, inclusive at both ends.
                    // XE is checked only for lying after XS.
                    var rangeList = this.RangeList.First();
                    bool check = ((rangeList.StartX <= XS.GetPropertyValue()) &&
                           (XS.GetPropertyValue() <= rangeList.EndX));
                    if (!check)
                    {
                        m_dialogService.ShowMessageBox("Invalid X coord", "Start-X coord (m) and End-X coord (m) must lie in the Valid Range.", MessageBoxButton.OK, MessageBoxImage.Warning, null);
                        SignalPropertyChanged("XS");
                        return "Start-X coord (m) and End-X coord (m) must lie in the Valid Range.";
                    }

                    // As above, a null XE makes the comparison false, so a start entered alone
                    // passes.
                    if (XE.GetPropertyValue()<= XS.GetPropertyValue() && XE.GetPropertyValue().HasValue && XS.GetPropertyValue().HasValue)
                    {
                        m_dialogService.ShowMessageBox("Invalid X Co-ord", "The Value of End-X coord (m) coord cannot be smaller than or equal to Start-X coord (m). Please enter a valid value.", MessageBoxButton.OK, MessageBoxImage.Warning, null);
                        SignalPropertyChanged("XS");
                        return "The Value of End-X coord (m) cannot be smaller than or equal to Start-X coord (m). Please enter a valid value.";
                    }
                    return "N0000";
                }


            }
            catch (Exception ex)
            {

                // Any exception is logged at low priority and falls through to the pass token, so
                // a check that throws counts as passed.
                Logger.LogMessage(ex.Message, EnumCategory.DataModel, EnumPriority.Low);
            }
            return "N0000";
        }


        private string XERelationship()
        {
            try
            {
                // A missing end fails with the G0006 message and no dialog.
                if (!this.XE.GetPropertyValue().HasValue)
                {
                    return CsrsFrameworkHelper.GetErrorMessage("G0006");
                }
                bool m_bTankUndoReDoFlag = RangeList.Count == 1;
                if (!m_bTankUndoReDoFlag)
                {
                    var firstRange = RangeList.First();
                    var lastRange = RangeList.Last();

                    bool endInFirstRange = false;
                    bool endInLastRange = false;
                    bool startInFirstRange = false;
                    bool startInLastRange = false;
                    if (this.XE.GetPropertyValue().HasValue == true)
                    {
                        // These are the same flags as in XSRelationship, so the split-range rule
                        // gives the same verdict from either side; only the messages and the
                        // notified name differ.
                        endInFirstRange = (firstRange.StartX) <= (this.XE.GetPropertyValue().Value) &&
                          ((this.XE.GetPropertyValue().Value) <= firstRange.EndX);
                        endInLastRange = (lastRange.StartX <= this.XE.GetPropertyValue().Value) &&
                            ((this.XE.GetPropertyValue().Value) <= lastRange.EndX);
                    }

                    if (this.XS.GetPropertyValue().HasValue == true)
                    {
                        startInFirstRange = (firstRange.StartX) <= (this.XS.GetPropertyValue().Value) &&
                           ((this.XS.GetPropertyValue().Value) <= firstRange.EndX);
                        startInLastRange = (lastRange.StartX) <= (this.XS.GetPropertyValue().Value) &&
                            ((this.XS.GetPropertyValue().Value) <= lastRange.EndX);
                    }

                    if (this.XE.GetPropertyValue().HasValue == true)
                    {
                        if (this.XS.GetPropertyValue().HasValue == true)
                        {
                            if ((endInFirstRange && startInLastRange) || (endInLastRange && startInFirstRange))
                            {
                                m_dialogService.ShowMessageBox("End-X", "The Value of X-End and X-Start must lie in the Same Range.", MessageBoxButton.OK, MessageBoxImage.Warning, null);
                                SignalPropertyChanged("XE");
                                return "The Value of X-End and X-Start must lie in the Same Range.";
                            }
                        }
                    }

                    // Here the end must lie in the first or last range, while the start need not,
                    // which mirrors the XS check.
                    if (endInFirstRange == false && endInLastRange == false)
                    {
                        m_dialogService.ShowMessageBox("End-X", "The Value of X-End must lie in one of the valid Ranges.", MessageBoxButton.OK, MessageBoxImage.Warning, null);
                        SignalPropertyChanged("XE");
                        return "The Value of X-End must lie in one of the valid Ranges.";
                    }

                    if (endInFirstRange || endInLastRange)
                    {

                        // A null XS makes the lifted comparison false, so an end entered alone
                        // passes. XS=20 with XE=18 fails.
                        if (this.XE.GetPropertyValue() <= this.XS.GetPropertyValue() && this.XE.GetPropertyValue().HasValue && this.XS.GetPropertyValue().HasValue)
                        {
                            m_dialogService.ShowMessageBox("End-X", "The Value of X-End cannot be smaller than or equal to XS. Please enter a valid value.", MessageBoxButton.OK, MessageBoxImage.Warning, null);
                            SignalPropertyChanged("XE");
                            return "The Value of X-End cannot be smaller than or equal to XS. Please enter a valid value.";
                        }
                        return "N0000";
                    }
                    else if (this.XE.GetPropertyValue().HasValue == true && this.XS.GetPropertyValue().HasValue == true)
                    {
                        m_dialogService.ShowMessageBox("End-X", "Start-X and End-X must lie in the same section.", MessageBoxButton.OK, MessageBoxImage.Warning, null);
                        SignalPropertyChanged("XE");
                        return "Start-X and End-X must lie in the same section.";
                    }
                }
                else
                {
                    var rangeList = this.RangeList.First();
                    // XE cannot be null here, since the null case returned at the top.
                    bool check = ((rangeList.StartX <= this.XE.GetPropertyValue().Value) &&
                           (this.XE.GetPropertyValue().Value <= rangeList.EndX));
                    if (!check)
                    {
                        m_dialogService.ShowMessageBox("End-X", "Start-X and End-X must lie in the Valid Range.", MessageBoxButton.OK, MessageBoxImage.Warning, null);
                        SignalPropertyChanged("XE");
                        return "Start-X and End-X must lie in the Valid Range.";
                    }

                    if (this.XE.GetPropertyValue() <= this.XS.GetPropertyValue() && this.XE.GetPropertyValue().HasValue && this.XS.GetPropertyValue().HasValue)
                    {
                        m_dialogService.ShowMessageBox("End-X", "The Value of X-End cannot be smaller than or equal to XS. Please enter a valid value.", MessageBoxButton.OK, MessageBoxImage.Warning, null);
                        SignalPropertyChanged("XE");
                        return "The Value of X-End cannot be smaller than or equal to XS. Please enter a valid value.";
                    }
                    return "N0000";
                }


            }
            catch (Exception ex)
            {

                // As in XSRelationship, an exception is treated as a pass after logging.
                Logger.LogMessage(ex.Message, EnumCategory.DataModel, EnumPriority.Low);
            }
            return "N0000";
        }
        #endregion

        #region Properties

        /// <summary>
        /// Neither value is read by the range checks, which take their bounds from RangeList.
        /// </summary>
        public double TankLmin { get; set; }
        public double TankLmax { get; set; }

        /// <summary>
        /// A plain property with no notification, so assigning a new list does not re-check XS or
        /// XE.
        /// </summary>
        public List<RangeTuple> RangeList
        {
            get { return m_RangeList; }
            set { m_RangeList = value; }
        }

        /// <summary>
        /// This setter runs only when the attribute object itself is replaced, and then it raises
        /// MirrorE.
        /// </summary>
        public DataAttribute<bool> MirrorE
        {
            get { return m_MirrorE; }
            set
            {
                m_MirrorE = value;
                SignalPropertyChanged("MirrorE");
            }
        }
        public DataAttribute<bool> MirrorS
        {
            get { return m_MirrorS; }
            set
            {
                m_MirrorS = value;
                SignalPropertyChanged("MirrorS");
            }
        }

        public ShapeDefinition ShapeE
        {
            get { return m_ShapeE; }
            set
            {
                m_ShapeE = value;
                // Assigning a shape re-runs the End-X check, which can show a warning dialog
                // during the assignment. LastCheckPassed is updated before the change notification is
                // raised.
                LastCheckPassed = (String.Compare(XERelationship(), "N0000") == 0);
                SignalPropertyChanged("ShapeE");
                SetDependencyTankShapeListEnumeration(value);
            }
        }

        public ShapeDefinition ShapeS
        {
            get { return m_ShapeS; }
            set
            {
                m_ShapeS = value;
                // This also runs the End-X check, not the Start-X one, so after a start shape is
                // assigned LastCheckPassed reflects XE.
                LastCheckPassed = (String.Compare(XERelationship(), "N0000") == 0);
                SignalPropertyChanged("ShapeS");
                SetDependencyTankShapeListEnumeration(value);
            }
        }

        /// <summary>
        /// Unlike the other attribute properties, the setters of both shape IDs raise no change
        /// notification.
        /// </summary>
        public NDataAttribute<int> EndShapeID
        {
            get { return m_iShapeE; }
            set { m_iShapeE = value; }
        }

        public NDataAttribute<int> StartShapeID
        {
            get { return m_iShapeS; }
            set { m_iShapeS = value; }
        }

        /// <summary>
        /// Replacing the attribute raises XE. ValidateObject compares keys with m_XE's registered
        /// name, so a replacement carrying another name would no longer match.
        /// </summary>
        public DataAttribute<double?> XE
        {
            get { return m_XE; }
            set
            {
                m_XE = value;
                SignalPropertyChanged("XE");
            }
        }
        public DataAttribute<double?> XS
        {
            get { return m_XS; }
            set
            {
                m_XS = value;
                SignalPropertyChanged("XS");
            }
        }

        /// <summary>
        /// Replacing the attribute raises DTSID, and UniqueID then reads the new Guid.
        /// </summary>
        public DataAttribute<Guid> DTSID
        {
            get { return m_DTSID; }
            set
            {
                m_DTSID = value;
                SignalPropertyChanged("DTSID");
            }
        }

        public override string UniqueID
        {
            get
            {
                // The identifier concatenates the base UniqueID with the DTSID Guid text, so each section
                // gets a distinct key under the same base.
                return base.UniqueID.ToString() + DTSID.GetPropertyValue().ToString();
            }
        }
        #endregion

        /// <summary>
        /// Whether the last coordinate check passed (only the key checked last counts). The
        /// checks call it IsValid, which BaseItem already holds as its validity check; written
        /// from its callers.
        /// </summary>
        [JsonIgnore]
        public bool LastCheckPassed { get; set; }

        /// <summary>Other names of the start and end shapes (the transverse section screen's).</summary>
        [JsonIgnore]
        public ShapeDefinition StartShape => ShapeS;
        [JsonIgnore]
        public ShapeDefinition EndShape => ShapeE;
        [JsonIgnore]
        public ShapeDefinition FirstShape => ShapeS;
        [JsonIgnore]
        public ShapeDefinition SecondShape => ShapeE;
        /// <summary>
        /// Reads and writes DTSID.Value directly, so setting ID raises no DTSID notification,
        /// unlike the DTSID setter.
        /// </summary>
        [JsonIgnore]
        public Guid ID { get => DTSID.Value; set => DTSID.Value = value; }

        /// <summary>
        /// What linking a tank to the FE model sets (the transverse section screen): its logical
        /// component, the model file and length, its frame ranges, whether it is enabled and a
        /// round (diameter) tank, its shape and the shell's, and its global Y and Z.
        /// </summary>
        public int? LogicalComponentID { get; set; }
        public string FileName { get; set; }
        public double MatLength { get; set; }
        /// <summary>
        /// Uses the same RangeTuple type as RangeList, but the coordinate checks read only
        /// RangeList.
        /// </summary>
        public List<RangeTuple> NodeIds { get; set; }
        public bool IsEnabled { get; set; }
        public bool IsDiameterTypeTank { get; set; }
        public ShapeDefinition Shape { get; set; }
        public ShapeDefinition ShellShape { get; set; }
        /// <summary>
        /// Both are nullable, so an unset position stays distinct from zero.
        /// </summary>
        public double? GlobalY { get; set; }
        public double? GlobalZ { get; set; }

        /// <summary>
        /// A start or end shape was chosen: the fields that depend on the shape (the mirror flags
        /// and the X coordinates, grouped with "ShapeUniqueID") are told. Written from its callers.
        /// </summary>
        private void SetDependencyTankShapeListEnumeration(ShapeDefinition shape)
        {
            SignalPropertyChanged("ShapeUniqueID");
        }

        private void RegisterProperties()
        {
            // Each call registers the attribute under a name, with ValidateData as its callback
            // and a display label. The mirror flags start false, and XE and XS get no default
            // argument.
            m_MirrorE = base.RegisterNewProperty<bool>("MirrorE", ValidateData, "MirrorE", false);
            m_MirrorS = base.RegisterNewProperty<bool>("MirrorS", ValidateData, "MirrorS", false);
            m_XE = base.RegisterNewProperty<double?>("XE", ValidateData, "XE");
            m_XS = base.RegisterNewProperty<double?>("XS", ValidateData, "XS");

            // RegisterNewNullProperty gives the NDataAttribute fields behind StartShapeID and
            // EndShapeID; their labels contain spaces, unlike their names.
            m_iShapeS = base.RegisterNewNullProperty<int>("StartShapeID", ValidateData, "Start Shape ID");
            m_iShapeE = base.RegisterNewNullProperty<int>("EndShapeID", ValidateData, "End Shape ID");
        }
    }
}
