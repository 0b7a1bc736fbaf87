/*
 * Holds a ship's frame table: the distance from AP to frame 0, the frame spacing rows and the
 * frame locations, with checks that must pass before the next task. IsValid runs the base
 * validation first. It then reports a missing or blank table as one model-level error, or flags
 * each spacing-row field whose entry is missing. Only when no field is flagged does it save the
 * calculated data and return whether any errors remain. AddDependentValidations ties the
 * start-frame, end-frame, x/L and AE-to-AP checks to PrincipleParticularsModel, which
 * GetDependentModel takes from the container's Root. Many read-only properties are other names for
 * the same two collections, and a few of them give an empty collection when the stored one is
 * null.
 */
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.StructuralObjects;
using Csrs.Common.Validation;
using Csrs.Common.ValidationRules;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// Derives from BaseItem, whose helpers (RegisterNewProperty, LogError, AddRule, HaveErrors)
    /// carry the property registration, error logging and rule checks used here.
    /// </summary>
    public class FrameTableModel : BaseItem
    {
        /// <summary>
        /// The FrameTableModel of the open project's Root.
        /// </summary>
        public static FrameTableModel Instance => Csrs.Common.CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").FrameTableModel;

        #region member variables

        /// <summary>
        /// Registered in the constructor under the key "APToFR0Dist", the same name the property
        /// setter raises in its change notice.
        /// </summary>
        private DataAttribute<double> m_distFromApToFrame0;
        /// <summary>
        /// Stays null until FSCollection is assigned; IsValid treats null as an empty table, and
        /// the enumeration helpers substitute an empty collection.
        /// </summary>
        private ObservableCollectionExtention<FrameSpacing> m_frameSpacingColl;
        private ObservableCollectionExtention<FrameLocation> m_frameLocColl;
        /// <summary>
        /// Only stored and returned here; nothing in this class computes it, and it is marked
        /// JsonIgnore.
        /// </summary>
        private int m_CalculatedEndframe;
        /// <summary>
        /// Backs LastUpdateTS and starts at DateTime.MinValue until it is assigned.
        /// </summary>
        DateTime _lastUpdateTS;
        #endregion

        #region Constructor

        public FrameTableModel()
        {
            // Both collections start null, so every reader below must allow for null, as IsValid
            // and the null-coalescing helpers do.
            this.m_frameLocColl = null;
            this.m_frameSpacingColl = null;


            // The attribute is checked by ValidateData, measured in mm and entered as a float; by
            // its label, positive values lie forward of AP.
            this.m_distFromApToFrame0 = RegisterNewProperty<double>("APToFR0Dist", ValidateData, "Distance from AP to FR0(Positive fwd)", true, "mm", EnumInputType.Float);
        }

        #endregion

        #region public properties

        /// <summary>
        /// Gets or sets Measured Hull Data from AP
        /// </summary>
        public DataAttribute<double> APToFR0Dist
        {
            get
            {
                return this.m_distFromApToFrame0;
            }

            set
            {
                // Replaces the whole attribute object, so anything holding the old DataAttribute
                // keeps the old instance; the notice lets bound views re-read it.
                this.m_distFromApToFrame0 = value;
                OnPropertyChanged("APToFR0Dist");
            }
        }

        /// <summary>The number of frame spacing rows, as the basic-data import copies it.</summary>
        public DataAttribute<int> FrameSpacingNumber { get; set; } = new DataAttribute<int>(0);

        /// <summary>
        /// Gets or sets m_spacingCollection
        /// </summary>
        public ObservableCollectionExtention<FrameSpacing> FSCollection
        {
            get
            {
                return this.m_frameSpacingColl;
            }

            set
            {
                this.m_frameSpacingColl = value;
                // Passes the new collection to OnCollectionChanged, so assigning FSCollection
                // notifies listeners.
                this.OnCollectionChanged(this, value);
            }
        }

        /// <summary>
        /// Gets or sets m_frameLocCollection
        /// </summary>
        [CompareIgnore()]
        public ObservableCollectionExtention<FrameLocation> FLCollection
        {
            get
            {
                return this.m_frameLocColl;
            }

            set
            {
                // Unlike FSCollection, assigning this raises no change notice, and CompareIgnore
                // leaves it out of model comparison.
                this.m_frameLocColl = value;
            }
        }

        /// <summary>
        /// The frame spacing ranges (FSCollection), as the frame checks name them.
        /// </summary>
        [JsonIgnore]
        public ObservableCollectionExtention<FrameSpacing> FrameSpacing
        {
            get { return FSCollection; }
        }

        /// <summary>
        /// Like FrameSpacing above and FrameSpacingCollection, FrameSpacings and FrameSpacingList
        /// below, this returns the stored FSCollection instance itself, which may be null, so edits
        /// through any of these names act on the same table.
        /// </summary>
        [JsonIgnore]
        public ObservableCollectionExtention<FrameSpacing> FrameSpacingTable => FSCollection;

        /// <summary>The shear force view's names (BasicData) of the frame spacing rows and frame locations.</summary>
        [JsonIgnore]
        public ObservableCollectionExtention<FrameSpacing> FrameSpacingCollection => FSCollection;
        [Newtonsoft.Json.JsonIgnore]
        public ObservableCollectionExtention<FrameSpacing> FrameSpacings => FSCollection;
        [JsonIgnore]
        public ObservableCollectionExtention<FrameLocation> FrameLocationCollection => FLCollection;

        /// <summary>
        /// The frame locations (FLCollection), as the frame checks name them.
        /// </summary>
        [JsonIgnore]
        public ObservableCollectionExtention<FrameLocation> FrameLocation
        {
            get { return FLCollection; }
        }

        /// <summary>
        /// Gets or sets CalculatedEndframe
        /// </summary>
        [JsonIgnore]
        public int CalculatedEndframe
        {
            get
            {
                return this.m_CalculatedEndframe;
            }

            set
            {
                this.m_CalculatedEndframe = value;
            }
        }
        #region Compare Code Modification
        public override DateTime LastUpdateTS
        {
            get
            {
                return _lastUpdateTS;
            }
            set
            {
                _lastUpdateTS = value;
                // Because && short-circuits, ValidateAndLogError runs only for a past timestamp. A
                // past value on a model that fails validation is replaced with the current time; a
                // future value, or a past value on a model that passes, is kept as assigned.
                if (DateTime.Compare(_lastUpdateTS, DateTime.Now) < 0 && !ValidateAndLogError())
                {
                    _lastUpdateTS = DateTime.Now;
                }
            }
        }

        #endregion

        #endregion
        #region Implementation of Abstract Methods

        /// <summary>
        /// Defines Dependent Validations of Model
        /// </summary>
        protected override void AddDependentValidations()
        {
            //Dependent Validation-StartFrame validation
            AddDependentValidation(this.GetType().Name + "-StartFrame", typeof(PrincipleParticularsModel).Name + "-RuleLength");
            //Dependent Validation- EndFrame validation
            AddDependentValidation(this.GetType().Name + "-EndFrame", typeof(PrincipleParticularsModel).Name + "-RuleLength");
            //Dependent Validation- x/L validation
            AddDependentValidation(this.GetType().Name + "-x/L", typeof(PrincipleParticularsModel).Name + "-RuleLength");
            // Unlike the first three keys, which depend on RuleLength, the AE-to-AP check depends
            // on the same-named key of PrincipleParticularsModel.
            AddDependentValidation(this.GetType().Name + "-AEToAPDist", typeof(PrincipleParticularsModel).Name + "-AEToAPDist");

            // Each dependent key also gets a rule run by DependentPropertyValidator.Validate, so a
            // change in the linked particulars field re-checks the frame fields.
            AddRule(this.GetType().Name + "-StartFrame", DependentPropertyValidator.Validate, true);

            AddRule(this.GetType().Name + "-EndFrame", DependentPropertyValidator.Validate, true);

            AddRule(this.GetType().Name + "-x/L", DependentPropertyValidator.Validate, true);

            AddRule(this.GetType().Name + "-AEToAPDist", DependentPropertyValidator.Validate, true);


            // Incremental save call
            this.SaveIntermediateData();

        }

        /// <summary>
        /// Returns the Dependent Model of current Model
        /// </summary>
        /// <returns></returns>
        public override BaseItem GetDependentModel()
        {
            // The Root is resolved on each call, so the result follows the Root the container
            // holds at that moment.
            Root rootModel = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
            return rootModel.PrincipleParticularsModel;
        }
        /// <summary>
        /// Check for validation
        /// </summary>
        /// <returns></returns>
        public override bool IsValid()
        {
            Boolean isModelValid;
            Boolean isValidationSuccessful = true;
            string error = string.Empty;
            // If the base validation fails, the table is not examined and the method falls through
            // to return false.
            if (this.ValidateAndLogError())
            {
                // A null or empty collection, or a single row with no start frame, end frame or
                // spacing, counts as no frame table at all. This gives one model-level error
                // instead of errors for each field.
                if (this.m_frameSpacingColl == null || this.m_frameSpacingColl.Count == 0 || ((this.m_frameSpacingColl.Count == 1) && !this.m_frameSpacingColl[0].EndFrame.Nvalue.HasValue && !this.m_frameSpacingColl[0].StartFrame.Nvalue.HasValue && !this.m_frameSpacingColl[0].Spacing.Nvalue.HasValue))
                {
                    string errDesc = "Please enter " + this.GetType().Name + " data before proceeding to the next task";
                    CsrsValidationError csrsvalidationerror = LogError(this.GetType().Name, null, errDesc, this.GetType().Name);
                    LogError(csrsvalidationerror);
                    return false;
                }
                else
                {                   
                    // A single row that reaches here has at least one of its three values, and it
                    // must have all three to pass.
                    if (this.m_frameSpacingColl.Count == 1)
                    {
                        FrameSpacing lastSpacing = ((this.m_frameSpacingColl)[0]);
                        if (!(lastSpacing.EndFrame.Nvalue.HasValue && lastSpacing.StartFrame.Nvalue.HasValue && lastSpacing.Spacing.Nvalue.HasValue))
                        {
                            string errDesc = "Please enter " + this.GetType().Name + " data before proceeding to the next task";
                            CsrsValidationError csrsvalidationerror = LogError(this.GetType().Name, null, errDesc, this.GetType().Name);
                            LogError(csrsvalidationerror);
                            return false;
                        }
                    }
                    else
                    {
                        // Checks every row except the last, which is checked below by the same
                        // rules. A row with none of the three values is skipped, and a row holding
                        // only a start frame matches none of the checks.
                        foreach (var spacing in this.m_frameSpacingColl.Take(this.m_frameSpacingColl.Count - 1))
                        {
                            if (spacing.EndFrame.Nvalue.HasValue && spacing.StartFrame.Nvalue.HasValue && spacing.Spacing.Nvalue.HasValue)
                            {
                                continue;
                            }
                            // The row number shown is ID + 1; a row with ID 2 is reported as "row
                            // 3".
                            int srNO = (spacing.ID.Value + 1);
                            error = string.Format(CsrsFrameworkHelper.GetErrorMessage("G0006") + " in row " + srNO.ToString());
                            // An end frame is demanded only when a spacing is given, and a spacing
                            // only when an end frame is given. For example, start 10 and spacing
                            // 700 with no end flags End Frame No.
                            if (!spacing.EndFrame.Nvalue.HasValue && spacing.Spacing.Nvalue.HasValue)
                            {
                                LogError(LogError(spacing.EndFrame.GetKey(), "End Frame No.", error, "FrameTableModel"));
                                spacing.EndFrame.RaiseError();
                                isValidationSuccessful = false;
                            }
                            if(spacing.EndFrame.Nvalue.HasValue && !spacing.Spacing.Nvalue.HasValue)
                            {
                                LogError(LogError(spacing.Spacing.GetKey(), "Spacing", error, "FrameTableModel"));
                                spacing.Spacing.RaiseError();
                                isValidationSuccessful = false;
                            }
                            // A missing start frame is an error only when the end frame or the
                            // spacing was entered. A row with only an end frame is therefore
                            // flagged on both Spacing and Start Frame No.
                            if (!spacing.StartFrame.Nvalue.HasValue)
                            {
                                if (!spacing.EndFrame.Nvalue.HasValue && !spacing.Spacing.Nvalue.HasValue)
                                {
                                    continue;
                                }
                                else
                                {
                                    LogError(LogError(spacing.StartFrame.GetKey(), "Start Frame No.", error, "FrameTableModel"));
                                    spacing.StartFrame.RaiseError();
                                    isValidationSuccessful = false;
                                }
                            }
                        }
                        // The last row gets the same three checks, numbered from its own ID.
                        int finalSrNO = (this.m_frameSpacingColl[this.m_frameSpacingColl.Count - 1].ID.Value + 1);
                        error = string.Format(CsrsFrameworkHelper.GetErrorMessage("G0006") + " in row " + finalSrNO.ToString());
                        if (!this.m_frameSpacingColl[this.m_frameSpacingColl.Count - 1].EndFrame.Nvalue.HasValue && this.m_frameSpacingColl[this.m_frameSpacingColl.Count - 1].Spacing.Nvalue.HasValue)
                        {
                            LogError(LogError(this.m_frameSpacingColl[this.m_frameSpacingColl.Count - 1].EndFrame.GetKey(), "End Frame No.", error, "FrameTableModel"));
                            this.m_frameSpacingColl[this.m_frameSpacingColl.Count - 1].EndFrame.RaiseError();
                            isValidationSuccessful = false;
                        }
                        if (this.m_frameSpacingColl[this.m_frameSpacingColl.Count - 1].EndFrame.Nvalue.HasValue && !this.m_frameSpacingColl[this.m_frameSpacingColl.Count - 1].Spacing.Nvalue.HasValue)
                        {
                            LogError(LogError(this.m_frameSpacingColl[this.m_frameSpacingColl.Count - 1].Spacing.GetKey(), "Spacing", error, "FrameTableModel"));
                            this.m_frameSpacingColl[this.m_frameSpacingColl.Count - 1].Spacing.RaiseError();
                            isValidationSuccessful = false;
                        }
                        if (!this.m_frameSpacingColl[this.m_frameSpacingColl.Count - 1].StartFrame.Nvalue.HasValue)
                        {
                            if (this.m_frameSpacingColl[this.m_frameSpacingColl.Count - 1].EndFrame.Nvalue.HasValue || this.m_frameSpacingColl[this.m_frameSpacingColl.Count - 1].Spacing.Nvalue.HasValue)
                            {
                                LogError(LogError(this.m_frameSpacingColl[this.m_frameSpacingColl.Count - 1].StartFrame.GetKey(), "Start Frame No.", error, "FrameTableModel"));
                                this.m_frameSpacingColl[this.m_frameSpacingColl.Count - 1].StartFrame.RaiseError();
                                isValidationSuccessful = false;
                            }
                        }
                        // Returning only after every row is checked lets all faulty fields be
                        // flagged and raised in one pass.
                        if (!isValidationSuccessful)
                        {
                            return false;
                        }
                    }
                    // Calculated data is saved only once the table passes; the result still comes
                    // from HaveErrors, so any error already logged makes the model invalid.
                    SaveCalculatedData(this.GetType().Name);
                    isModelValid = !this.HaveErrors();
                    return isModelValid;
                }
            }
            // Reached only when ValidateAndLogError fails at the start.
            return false;
        }

        #endregion

    
        // The forms the hull girder loads screen's ruler reads (written from its calls): the
        // spacing ranges in turn, the frame locations and the position of a frame.
        [JsonIgnore]
        public int Count => FSCollection?.Count ?? 0;
        /// <summary>
        /// A null FSCollection gives an empty enumeration, and Count gives 0, so callers can loop
        /// and query without a null check.
        /// </summary>
        public IEnumerator<FrameSpacing> GetEnumerator() => (FSCollection ?? new ObservableCollectionExtention<FrameSpacing>()).GetEnumerator();
        public IEnumerable<FrameSpacing> Where(Func<FrameSpacing, bool> predicate) => Enumerable.Where(FSCollection ?? new ObservableCollectionExtention<FrameSpacing>(), predicate);
        public bool Any(Func<FrameSpacing, bool> predicate) => Enumerable.Any(FSCollection ?? new ObservableCollectionExtention<FrameSpacing>(), predicate);
        [JsonIgnore]
        public ObservableCollectionExtention<FrameLocation> FrameLocations => FLCollection ?? new ObservableCollectionExtention<FrameLocation>();
        /// <summary>The frames the compartment points' first X values are read from.</summary>
        [JsonIgnore]
        public ObservableCollectionExtention<FrameLocation> Frames => FrameLocations;

        /// <summary>The distance of a frame from the AP, from the frame locations (0 for a frame not listed).</summary>
        public double FramePosition(int frameNo) => FLCollection?.FirstOrDefault(l => l.FrameNumber.Value == frameNo)?.DistanceFromAP.Value ?? 0;

        /// <summary>The spacing ranges and the frame locations, as the report charts read them.</summary>
        [JsonIgnore]
        public ObservableCollectionExtention<FrameSpacing> FrameSpacingList => FSCollection;
        /// <summary>
        /// Unlike FrameLocations, this returns FLCollection as stored and can be null.
        /// </summary>
        [JsonIgnore]
        public ObservableCollectionExtention<FrameLocation> FrameLocationList => FLCollection;
}
}
