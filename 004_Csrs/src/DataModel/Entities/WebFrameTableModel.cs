/*
 * Keeps the web frame spacing rows of each frame type and the web frame locations of each type,
 * and validates the rows of the region the user has selected. Region labels such as "Floor" or
 * "Aft/Fore Part" are turned into FrameType keys through m_DicFrames. IsValid only does this work
 * when IsValidStateChanged reports a change. It first drops rows that have neither an end frame
 * nor a frame spacing count, then reports the first row whose start frame, end frame and count are
 * not all set. That report is a fatal validation error, and IsValid returns false.
 */
using System;
using System.Collections.Generic;
using Csrs.Common.Base;
using Csrs.Common;
using Csrs.Common.StructuralObjects;
using Csrs.Common.ValidationRules;
using Csrs.Common.CommonEntities.Enumeration;
using Newtonsoft.Json;
using System.Linq;
using Csrs.Common.Validation;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// Web frame table model class
    /// </summary>
    public class WebFrameTableModel : BaseItem
    {
        /// <summary>
        /// The WebFrameTableModel of the open project's Root.
        /// </summary>
        public static WebFrameTableModel Instance => Csrs.Common.CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").WebFrameTableModel;

        /// <summary>
        /// Stays null until WebFSCollection is assigned. After that, the getter fills an empty
        /// dictionary with one empty row collection for each of eleven frame types.
        /// </summary>
        private ObservableDictionary<FrameType, ObservableCollectionExtention<WebFrameSpacing>> m_frameSpacingColl = null;
        private ObservableDictionary<FrameType, ObservableCollectionExtention<WebFrameLocation>> m_frameLocColl = null;

        /// <summary>
        /// Backing value for LastUpdateTS; the setter keeps it from being earlier than the moment
        /// it was set.
        /// </summary>
        private DateTime m_lastUpdateTS;
        
        /// <summary>
        /// Maps the region labels held in SelectedRegion to frame types. Keys are compared exactly,
        /// so "Side " with its trailing space must match the label character for character.
        /// </summary>
        private Dictionary<string, FrameType> m_DicFrames;
        //AFR3.0
        //LTA F0277 01 STIFFENER DETAILS NODE 03 START RECORD ATTRIBUTES (WEBFRAMESPACINGS
        public WebFrameTableModel()
        {
            m_frameSpacingColl = null;
            m_frameLocColl = null;
            
            m_DicFrames = new Dictionary<string, FrameType>();

            m_DicFrames.Add("Floor", FrameType.FLOOR);
            m_DicFrames.Add("Hopper", FrameType.HOPPER);
            m_DicFrames.Add("Side ", FrameType.SIDESHELL);
            m_DicFrames.Add("Deck/Topside", FrameType.TOPSIDE);

            // The composite labels "Aft/Fore Part" and "Upper/Lower Stool" are deliberately
            // absent. IsValid splits them into these single keys ("AftDeck"/"AftSide",
            // "Upper"/"Lower").
            m_DicFrames.Add("Upper", FrameType.UPPERSTOOL);
            m_DicFrames.Add("Lower", FrameType.LOWERSTOOL);
            m_DicFrames.Add("Duct Keel", FrameType.DUCTKEEL);
            m_DicFrames.Add("AftDeck", FrameType.AFTFOREDECK);
            m_DicFrames.Add("AftSide", FrameType.AFTFORESIDE);
        }
        /// <summary>
        /// Web gs frames
        /// </summary>
        public ObservableDictionary<FrameType, ObservableCollectionExtention<WebFrameSpacing>> WebFSCollection
        {
            get
            {
                // The dictionary is filled only when it exists and is empty, so an assigned,
                // populated dictionary is left as is and an unassigned one is returned as null.
                // BULKHEAD and OTHERS get collections here but have no region label in
                // m_DicFrames.
                if (m_frameSpacingColl != null && m_frameSpacingColl.Count == 0)
                {
                    m_frameSpacingColl.Add(FrameType.FLOOR, new ObservableCollectionExtention<WebFrameSpacing>());
                    m_frameSpacingColl.Add(FrameType.HOPPER, new ObservableCollectionExtention<WebFrameSpacing>());
                    m_frameSpacingColl.Add(FrameType.SIDESHELL, new ObservableCollectionExtention<WebFrameSpacing>());
                    m_frameSpacingColl.Add(FrameType.TOPSIDE, new ObservableCollectionExtention<WebFrameSpacing>());

                    m_frameSpacingColl.Add(FrameType.DUCTKEEL, new ObservableCollectionExtention<WebFrameSpacing>());
                    m_frameSpacingColl.Add(FrameType.BULKHEAD, new ObservableCollectionExtention<WebFrameSpacing>());
                    m_frameSpacingColl.Add(FrameType.OTHERS, new ObservableCollectionExtention<WebFrameSpacing>());
                    m_frameSpacingColl.Add(FrameType.LOWERSTOOL, new ObservableCollectionExtention<WebFrameSpacing>());
                    m_frameSpacingColl.Add(FrameType.UPPERSTOOL, new ObservableCollectionExtention<WebFrameSpacing>());
                    m_frameSpacingColl.Add(FrameType.AFTFOREDECK, new ObservableCollectionExtention<WebFrameSpacing>());
                    m_frameSpacingColl.Add(FrameType.AFTFORESIDE, new ObservableCollectionExtention<WebFrameSpacing>());
                }
                return m_frameSpacingColl;
            }
            set
            {
                m_frameSpacingColl = value;
                // The new dictionary is handed to SetParent before listeners are notified, so
                // observers see it already attached.
                SetParent(m_frameSpacingColl);
                RaisePropertyChangedEvent("WebFSCollection");
            }
        }

        /// <summary>
        /// The web frame spacing ranges by web frame type (WebFSCollection), as the frame checks name them.
        /// </summary>
        [JsonIgnore]
        public ObservableDictionary<FrameType, ObservableCollectionExtention<WebFrameSpacing>> WebFrameSpacing
        {
            // Same object as WebFSCollection, including its lazy filling; excluded from JSON so
            // the data is not written twice.
            get { return WebFSCollection; }
        }

        /// <summary>
        /// Web gs locations
        /// </summary>
        [CompareIgnore]
        public ObservableDictionary<FrameType, ObservableCollectionExtention<WebFrameLocation>> WebFLCollection
        {
            get
            {
                // Unlike WebFSCollection, nothing is created here, so callers must expect null
                // until a dictionary is assigned.
                return m_frameLocColl;
            }
            set
            {
                m_frameLocColl = value;
            }
        }

        /// <summary>
        /// Get / Set Last update timestamp property
        /// </summary>
        public override DateTime LastUpdateTS
        {
            get
            {
                return m_lastUpdateTS;
            }
            set
            {
                m_lastUpdateTS = value;
                // A value earlier than the current time is replaced with DateTime.Now unless the
                // framework disables the check. For example, assigning yesterday's time stores the
                // time of the assignment, while a future time is kept.
                if (DateTime.Compare(m_lastUpdateTS, DateTime.Now) < 0 &&
                    !CsrsFrameworkHelper.DisableTSDateCheck())
                {
                    m_lastUpdateTS = DateTime.Now;
                }
            }
        }

        /// <summary>
        /// Currently Selected Region
        /// </summary>
        public string SelectedRegion { get; set; }

        /// <summary>The web frame locations that constrain a zone's rows: whether a zone has them, and which they are.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public WebFrameTableModel WebFrameConstraint => this;

        /// <summary>The spacing rows of every zone, as one list a row is removed from.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public WebFrameSpacingRows WebFrameSpacings => new WebFrameSpacingRows(this);

        /// <summary>
        /// Light wrapper built anew on every read of WebFrameSpacings. It lets a row be removed
        /// without knowing its frame type.
        /// </summary>
        public sealed class WebFrameSpacingRows
        {
            private readonly WebFrameTableModel m_table;

            public WebFrameSpacingRows(WebFrameTableModel table)
            {
                m_table = table;
            }

            /// <summary>
            /// Any stops at the first collection whose Remove succeeds, so at most one collection
            /// loses the row. The result is false when no spacing dictionary exists or no
            /// collection holds the row.
            /// </summary>
            public bool Remove(WebFrameSpacing row) => m_table.WebFSCollection != null && m_table.WebFSCollection.Values.Any(rows => rows.Remove(row));
        }

        /// <summary>
        /// True only when a location dictionary exists and has an entry for the type, even an empty
        /// one.
        /// </summary>
        public bool ConstraintInfo(FrameType frameType) => WebFLCollection != null && WebFLCollection.ContainsKey(frameType);

        /// <summary>
        /// Returns null instead of throwing when ConstraintInfo is false.
        /// </summary>
        public ObservableCollectionExtention<WebFrameLocation> GetConstraintType(FrameType frameType) => ConstraintInfo(frameType) ? WebFLCollection[frameType] : null;

        /// <summary>
        /// Create the validation rules for this model
        /// </summary>
        /// <returns></returns>
        //AFR3.0 
        //LTA F0277 02 STIFFENER DETAILS NODE 03 VALIDATION
        protected override List<Rule> CreateRules()
        {
            List<Rule> containerRules = base.CreateRules();
            return containerRules;
        }

        /// <summary>
        /// The keys are built from GetType().Name. They link this model's StartFrame to
        /// FrameTableModel's and its FrameNumber to BulkheadFrameTableModel's, so a subclass would
        /// register under its own type name.
        /// </summary>
        protected override void AddDependentValidations()
        {
            //Start of frame dependent validation
            AddDependentValidation(this.GetType().Name + "-StartFrame", typeof(FrameTableModel).Name + "-StartFrame");
            AddRule(this.GetType().Name + "-StartFrame", DependentPropertyValidator.Validate, true);

            //Frame number dependent validation
            AddDependentValidation(this.GetType().Name + "-FrameNumber", typeof(BulkheadFrameTableModel).Name + "-FrameNumber");
            AddRule(this.GetType().Name + "-FrameNumber", DependentPropertyValidator.Validate, true);

            base.AddDependentValidations();
        }

        /// <summary>
        /// Get dependent model of the current data model
        /// </summary>
        /// <returns></returns>
        //LTA F5695 06
        //LTA F0277 54 DATABASE SCHEMA CHANGE
        //LTA F0277 01 STIFFENER DETAILS NODE 03 START RECORD ATTRIBUTES (WEBFRAMESPACINGS
        public override BaseItem GetDependentModel()
        {
            // The Root is resolved from the container on each call. IsValid uses the returned
            // model's type name as the related model of its "Please enter" error.
            Root rootObj = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
            return rootObj.FrameTableModel;
        }
        /// <summary>
        /// Checks Validate method
        /// </summary>
        /// <returns></returns>
        //AFR3.0
        //LTA F0277 06 STIFFENER DETAILS NODE START RECORD STRUCTURAL FRAMING DATA VALIDATION
        // LTA F0277 12 STIFFENTER DETAILS NODE 04 FRAME SPACING DATA VALIDATION
        //// LTA F0277 13 STIFFENTER DETAILS NODE 05 WEB FRAME LOCATION DATA VALIDATION
        public override bool IsValid()
        {
            
            bool result;
            // Without a validation state change, none of the region checks run and the model
            // reports itself invalid.
            if (this.IsValidStateChanged())
            {
                if (this.SelectedRegion != null)
                {
                    // Plain region labels go through cleanup, the single-row completeness check
                    // and then ValidateRows. Labels not in the map fall to the composite branch or
                    // are not checked at all.
                    if (m_DicFrames.ContainsKey(this.SelectedRegion))
                    {
                        DeleteRows(this.SelectedRegion);
                        ObservableCollectionExtention<WebFrameSpacing> webFrameSpacingColl = this.WebFSCollection[m_DicFrames[this.SelectedRegion]];
                        // The single-row check runs after DeleteRows, so a lone row holding only a
                        // start frame has already been removed and never reaches it. A lone row
                        // with, say, StartFrame 10 and EndFrame 20 but no count gets the general
                        // "Please enter ... data" message instead of a field-specific one.
                        if (webFrameSpacingColl.Count == 1)
                        {
                            WebFrameSpacing webFrameSpacings = webFrameSpacingColl[0];
                            if (!webFrameSpacings.StartFrame.HasValue || !webFrameSpacings.EndFrame.HasValue || !webFrameSpacings.NoOfFSBtwnWF.HasValue)
                            {
                                string valMessage = "Please enter " + CsrsFrameworkHelper.GetLocalizedDisplayNameForModel(this.GetType().Name) + " data before proceeding to the next task";
                                CsrsValidationError valError = new CsrsValidationError(this.GetType().Name, null, valMessage, this.GetDependentModel().GetType().Name, false,
                               EnumErrorType.FATAL, EnumErrorCategory.ErrorCategory1, null, null, 0, 0);
                                CsrsFrameworkHelper.AddValidationError(valError);
                                return false;
                            }
                        }
                        //LTA F0320 Region missing
                        if (!ValidateRows(this.SelectedRegion))
                           return false;
                    }
                    else if (this.SelectedRegion == "Aft/Fore Part" || this.SelectedRegion == "Upper/Lower Stool")
                    {                        
                        // A composite region is validated as its two parts in turn. If the first
                        // part fails, the second part's rows are neither cleaned up nor checked.
                        string SelectedRegion1;
                        string SelectedRegion2;
                        if (this.SelectedRegion == "Aft/Fore Part")
                        {
                            SelectedRegion1 = "AftDeck";
                            SelectedRegion2 = "AftSide";
                        }
                        else
                        {
                            SelectedRegion1 = "Upper";
                            SelectedRegion2 = "Lower";
                        }
                        DeleteRows(SelectedRegion1);
                        if (!ValidateRows(SelectedRegion1))
                            return false;
                        DeleteRows(SelectedRegion2);
                        if (!ValidateRows(SelectedRegion2))
                            return false;                       

                    }
                }
                //LTA F0320 EP condition
                result = !this.IsSummaryNodeEnabled();
            }
            else
            {
                result = false;
            }
            return result;
        }
        private void DeleteRows(string SelectedRegion)
        {
            // Picks rows that lack both EndFrame and NoOfFSBtwnWF, whatever their StartFrame.
            // ToList copies them first, so removing rows inside the loop does not change the
            // sequence being enumerated.
            var fSpacings = m_frameSpacingColl[m_DicFrames[SelectedRegion]].Where(p => !p.EndFrame.HasValue && !p.NoOfFSBtwnWF.HasValue).ToList();

            foreach (var wfSpacing in fSpacings)
            {
                // These rows all have a null EndFrame, and a lifted comparison of null with 0 is
                // true. Every selected row is therefore cleared and removed.
                if (wfSpacing.EndFrame != 0)
                {
                    wfSpacing.StartFrame = null;
                    wfSpacing.EndFrame = null;
                    wfSpacing.NoOfFSBtwnWF = null;
                    m_frameSpacingColl[m_DicFrames[SelectedRegion]].Remove(wfSpacing);
                }
            }
        }

        private bool ValidateRows(string SelectedRegion)
        {
            string errRegionCode = null;
            // Turns the region label into the prefix shown in the error's field name, e.g. "Side "
            // becomes "SideShell: End frame". An unknown label leaves the prefix null.
            if (SelectedRegion == "Floor")
            {
                errRegionCode = "Floor";
            }
            if (SelectedRegion == "Hopper")
            {
                errRegionCode = "Hopper";
            }
            if (SelectedRegion == "Side ")
            {
                errRegionCode = "SideShell";
            }
            if (SelectedRegion == "Deck/Topside")
            {
                errRegionCode = "TopSide";
            }
            if (SelectedRegion == "Upper")
            {
                errRegionCode = "UpperStool";
            }
            if (SelectedRegion == "Lower")
            {
                errRegionCode = "LowerStool";
            }
            if (SelectedRegion == "Duct Keel")
            {
                errRegionCode = "DuctKeel";
            }
            if (SelectedRegion == "AftDeck")
            {
                errRegionCode = "AftForeDeck";
            }
            if (SelectedRegion == "AftSide")
            {
                errRegionCode = "AftForeSide";
            }

            // Rows run after DeleteRows, so each remaining row has an end frame or a count. Here
            // rows with no StartFrame are flagged, e.g. {Start null, End 20, Count 3}.
            var fSpacings1 = m_frameSpacingColl[m_DicFrames[SelectedRegion]].Where(p => !p.StartFrame.HasValue && (p.EndFrame.HasValue || p.NoOfFSBtwnWF.HasValue)).ToList();

            // Each loop returns on its first row, so at most one error is added per call. The
            // start frame check wins over the end frame check, which wins over the count check.
            foreach (var wfSpacings in fSpacings1)
            {
                CsrsFrameworkHelper.AddValidationError(new CsrsValidationError(wfSpacings.UniqueID, errRegionCode + ": Start frame", CsrsFrameworkHelper.GetErrorMessage("G0006"),
                                                   "WebFrameTableModel", false, EnumErrorType.FATAL, EnumErrorCategory.ErrorCategory1, null, null, 0, 0));
                //Mark the object as valid state changed
                wfSpacings.EnableValidationState();

                return false;
            }

            // For example, {Start 5, End null, Count 2} passes the start check and fails here with
            // an "End frame" error.
            var fSpacings2 = m_frameSpacingColl[m_DicFrames[SelectedRegion]].Where(p => !p.EndFrame.HasValue && (p.StartFrame.HasValue || p.NoOfFSBtwnWF.HasValue)).ToList();

            foreach (var wfSpacings in fSpacings2)
            {
                CsrsFrameworkHelper.AddValidationError(new CsrsValidationError(wfSpacings.UniqueID, errRegionCode + ": End frame", CsrsFrameworkHelper.GetErrorMessage("G0006"),
                                                   "WebFrameTableModel", false, EnumErrorType.FATAL, EnumErrorCategory.ErrorCategory1, null, null, 0, 0));
                wfSpacings.EnableValidationState();
                return false;
            }

            // For example, {Start 5, End 20, Count null} is reported here. A row missing all three
            // values never reaches this point, because DeleteRows removed it.
            var fSpacings3 = m_frameSpacingColl[m_DicFrames[SelectedRegion]].Where(p => !p.NoOfFSBtwnWF.HasValue && (p.StartFrame.HasValue || p.EndFrame.HasValue)).ToList();

            foreach (var wfSpacings in fSpacings3)
            {
                CsrsFrameworkHelper.AddValidationError(new CsrsValidationError(wfSpacings.UniqueID, errRegionCode + ": Number of framespacings between webframes", CsrsFrameworkHelper.GetErrorMessage("G0006"),
                                                   "WebFrameTableModel", false, EnumErrorType.FATAL, EnumErrorCategory.ErrorCategory1, null, null, 0, 0));
                wfSpacings.EnableValidationState();

                return false;
            }

            // Reached only when every remaining row of the region has all three values set.
            return true;
        }

        /// <summary>The table's description, as the basic-data import copies it.</summary>
        public string Description { get; set; }
    }
}
