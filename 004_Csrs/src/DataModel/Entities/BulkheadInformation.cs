/*
 * Holds one row of a ship's bulkhead table: its frame, name, corrugation, upper and lower stool
 * data, bulkhead type and the section values taken over from another project. The constructor
 * registers each editable field with BaseItem under a property name, display label and unit, each
 * with the ValidateData callback. The property setters replace whole attribute objects, and most
 * of them raise a change notification under the registered name. Validation runs from
 * ValidateObject into ValidateProperty, which reads the shared Root container for the bulkhead
 * rows and frame locations. It checks the lower stool frames and heights against the neighbouring
 * rows, allows at most one row of certain bulkhead types, and clears stool data when the row has
 * no lower stool before it reports an error code.
 */
#region Namespace Declarations

using System;
using System.ComponentModel;
using System.Linq;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;

using Csrs.Common;
using Csrs.Common.Helpers;
using Csrs.Common.ValidationRules;
using Csrs.Common.Validation;
using Csrs.Interfaces;
using Newtonsoft.Json;

#endregion

namespace Csrs.DataModel.Entities
{
    public class BulkheadInformation : BaseItem
    {
        /// <summary>
        /// Each attribute field is assigned in the constructor, by RegisterNewProperty for plain
        /// values or RegisterNewNullProperty for NDataAttribute values whose Nvalue may be null.
        /// ValidateProperty compares the validation key with each attribute's PropertyName to pick
        /// which check to run.
        /// </summary>
        private DataAttribute<int> m_bulkHeadID;
        private DataAttribute<string> m_bulkHeadName;
        private DataAttribute<int> m_frameNumber;
        private DataAttribute<bool> m_isCorrugatedBHD;
        private NDataAttribute<double> m_depthOfCorrugation;
        private DataAttribute<CorrDirectionTypes> m_directionOfCorrugation;
        private DataAttribute<bool> m_isUpperStool;
        private DataAttribute<bool> m_isLowerStool;
        private NDataAttribute<double> m_afterHeight;
        private NDataAttribute<double> m_forwardHeight;
        private NDataAttribute<int> m_afterFrameNumber;
        private NDataAttribute<int> m_forwardFrameNumber;
        private NDataAttribute<int> m_BHDIntersecOffSet;
        /// <summary>
        /// The constructor labels these three as stool width at top, stool width at bottom and
        /// stool height, all in mm, whatever their field names suggest.
        /// </summary>
        private NDataAttribute<double> m_distFrSteelAft, m_distAftToSteelFwd, m_widthLowerStrakeDetailAft;
        public string m_isfirstorlastrow;
        /// <summary>
        /// Selection state only: it is not registered as an attribute and is excluded from JSON.
        /// </summary>
        bool m_isSelected = false;
        public BulkheadInformation()
        {
            // The first argument is the registered property name, which can differ from the C#
            // member, as with m_bulkHeadName registered as "BulkHeadInfo".
            m_bulkHeadID = RegisterNewProperty<int>("BulkHeadID", ValidateData, "Bulk Head ID", false, null, EnumInputType.textbox);
            m_bulkHeadName = RegisterNewProperty<string>("BulkHeadInfo", ValidateData, "Bulk Head Information", false, null, EnumInputType.textbox);
            m_frameNumber = RegisterNewProperty<int>("FrameNumber", ValidateData, "Frame Number", false, null, EnumInputType.textbox);
            m_isCorrugatedBHD = RegisterNewProperty<bool>("IsCorrugatedBHD", ValidateData, "Is Corrugated BHD", true, null, EnumInputType.textbox);
            // Corrugation depth, stool heights, stool frames and the intersection offset are
            // nullable, so an unset value stays distinct from zero; the stool height check treats
            // both as missing.
            m_depthOfCorrugation = RegisterNewNullProperty<double>("CorrDepth", ValidateData, "Depth Of Corrugation", true, "mm", EnumInputType.textbox);
            m_directionOfCorrugation = RegisterNewProperty<CorrDirectionTypes>("CorrDirection", ValidateData, "Direction Of Corrugation", true, null, EnumInputType.textbox);
            m_isUpperStool = RegisterNewProperty<bool>("IsUpperStool", ValidateData, "Is Upper Stool", true, null, EnumInputType.textbox);
            m_isLowerStool = RegisterNewProperty<bool>("IsLowerStool", ValidateData, "Is Lower Stool", true, null, EnumInputType.textbox);
            m_afterHeight = RegisterNewNullProperty<double>("AfterHeight", ValidateData, "Aft Height", true, "mm", EnumInputType.textbox);
            m_forwardHeight = RegisterNewNullProperty<double>("ForwardHeight", ValidateData, "Fwd Height", true, "mm", EnumInputType.textbox);
            m_afterFrameNumber = RegisterNewNullProperty<int>("AfterFN", ValidateData, "Aft Frame Number", true, null, EnumInputType.textbox);
            m_forwardFrameNumber = RegisterNewNullProperty<int>("ForwardFN", ValidateData, "Fwd Frame Number", true, null, EnumInputType.textbox);
            m_BHDIntersecOffSet = RegisterNewNullProperty<int>("BHDIntersecOffSet", ValidateData, "BHD Intersection OffSet", true, "mm", EnumInputType.textbox);
            m_distFrSteelAft = RegisterNewNullProperty<double>("DistFrSteelAft", ValidateData, "Stool width at top", true, "mm", EnumInputType.textbox);
            m_distAftToSteelFwd = RegisterNewNullProperty<double>("DistAftToSteelFwd", ValidateData, "Stool width at bottom", true, "mm", EnumInputType.textbox);
            m_widthLowerStrakeDetailAft = RegisterNewNullProperty<double>("WidthLowerStrakeDetailAft", ValidateData, "Stool height", true, "mm", EnumInputType.textbox);
            // m_bulkHeadType is declared further down but is registered here together with the
            // other fields.
            m_bulkHeadType = RegisterNewProperty<BulkHeadType>("TypeOfBulkHead",ValidateData, "Type of Bulkhead", true, null, EnumInputType.textbox);
            // StartTime takes DateTime.Now when the entry is constructed and uses
            // EnumInputType.Ignore, unlike the textbox fields above.
            m_startTime = RegisterNewProperty<DateTime?>("StartTime", ValidateData, "Start Time", false, null, EnumInputType.Ignore, DateTime.Now);

            // After registration, listeners are told once about the four lower stool values that
            // ValidateProperty checks and may clear.
            this.RaisePropertyChanged(new string[] { m_afterFrameNumber.PropertyName, m_forwardFrameNumber.PropertyName, m_afterHeight.PropertyName, m_forwardHeight.PropertyName });
        }

        /// <summary>
        /// The BulkHeadID setter raises no notification, like BulkHeadInfo's; ShipTypeId at the end
        /// returns this same attribute object, so changes made through either name are shared.
        /// </summary>
        [JsonIgnore]
        public DataAttribute<int> BulkHeadID
        {
            get
            {
                return this.m_bulkHeadID;
            }

            set
            {
                this.m_bulkHeadID = value;
            }
        }

        [JsonIgnore]
        public bool IsSelected
        {
            get
            {
                return m_isSelected;
            }
            set
            {
                m_isSelected = value;
                RaisePropertyChanged("IsSelected");
            }
        }

        public DataAttribute<string> BulkHeadInfo
        {
            get
            {
                return this.m_bulkHeadName;
            }

            set
            {
                this.m_bulkHeadName = value;
            }
        }

        public DataAttribute<int> FrameNumber
        {
            get
            {
                return this.m_frameNumber;
            }

            // Assigning replaces the attribute object itself rather than its value, so bindings on
            // the old object learn of the swap only through the notification raised here.
            set
            {
                this.m_frameNumber = value;
                RaisePropertyChanged("FrameNumber");
            }
        }

        public DataAttribute<bool> IsCorrugatedBHD
        {
            get
            {
                return this.m_isCorrugatedBHD;
            }

            set
            {
                this.m_isCorrugatedBHD = value;
                RaisePropertyChanged("IsCorrugatedBHD");
            }
        }

        public NDataAttribute<double> CorrDepth
        {
            get
            {
                return this.m_depthOfCorrugation;
            }

            set
            {
                this.m_depthOfCorrugation = value;
                RaisePropertyChanged("CorrDepth");
            }
        }

        public DataAttribute<CorrDirectionTypes> CorrDirection
        {
            get
            {
                return this.m_directionOfCorrugation;
            }

            set
            {
                this.m_directionOfCorrugation = value;
                RaisePropertyChanged("CorrDirection");
            }
        }

        public DataAttribute<bool> IsUpperStool
        {
            get
            {
                return this.m_isUpperStool;
            }

            set
            {
                this.m_isUpperStool = value;
                RaisePropertyChanged("IsUpperStool");
            }
        }

        public DataAttribute<bool> IsLowerStool
        {
            get
            {
                return this.m_isLowerStool;
            }

            set
            {
                this.m_isLowerStool = value;
                RaisePropertyChanged("IsLowerStool");
            }
        }

        public NDataAttribute<double> AfterHeight
        {
            get
            {
                return this.m_afterHeight;
            }

            set
            {
                this.m_afterHeight = value;
                RaisePropertyChanged("AfterHeight");
            }
        }

        public NDataAttribute<double> ForwardHeight
        {
            get
            {
                return this.m_forwardHeight;
            }

            set
            {
                this.m_forwardHeight = value;
                RaisePropertyChanged("ForwardHeight");
            }
        }

        public NDataAttribute<int> AfterFN
        {
            get
            {
                return this.m_afterFrameNumber;
            }

            set
            {
                this.m_afterFrameNumber = value;
                RaisePropertyChanged("AfterFN");
            }
        }

        public NDataAttribute<int> ForwardFN
        {
            get
            {
                return this.m_forwardFrameNumber;
            }

            set
            {
                this.m_forwardFrameNumber = value;
                RaisePropertyChanged("ForwardFN");
            }
        }

        /// <summary>
        /// Stool dimensions the TCB stool volume reads (mm): the width at the top of the stool,
        /// the width at its foot and its height.
        /// </summary>
        public NDataAttribute<double> DistFrSteelAft { get => m_distFrSteelAft; set => m_distFrSteelAft = value; }
        public NDataAttribute<double> DistAftToSteelFwd { get => m_distAftToSteelFwd; set => m_distAftToSteelFwd = value; }
        public NDataAttribute<double> WidthLowerStrakeDetailAft { get => m_widthLowerStrakeDetailAft; set => m_widthLowerStrakeDetailAft = value; }

        /// <summary>
        /// Set when the rows are generated from the bulkhead frame table: the aft peak and
        /// collision bulkheads stand on design frames, and the aft peak bulkhead is not stiffened.
        /// </summary>
        /// <summary>The frame the bulkhead stands at, as the holds name their bounding bulkheads.</summary>
        [Newtonsoft.Json.JsonIgnore] public int Header => FrameNumber.Value;
        /// <summary>
        /// IsDesignFrame defaults to false, while IsStiffener defaults to true.
        /// </summary>
        public bool IsDesignFrame { get; set; }
        public bool IsStiffener { get; set; } = true;

        /// <summary>
        /// Stiffener spacing of the bulkhead (mm).
        /// </summary>
        public NDataAttribute<double> Spacing { get; } = new NDataAttribute<double>();

        public NDataAttribute<int> BHDIntersecOffSet
        {
            get
            {
                return this.m_BHDIntersecOffSet;
            }

            set
            {
                this.m_BHDIntersecOffSet = value;
                RaisePropertyChanged("BHDIntersecOffSet");
            }
        }

        /// <summary>
        /// Excluded from JSON; holds a text marker for the row and raises no notification when set.
        /// </summary>
        [JsonIgnore]
        public string IsFirstorLastRow
        {
            get
            {
                return this.m_isfirstorlastrow;
            }

            set
            {
                this.m_isfirstorlastrow = value;
            }
        }

        /// <summary>
        /// Corrugation input starts enabled and the type starts editable; both flags notify
        /// listeners when changed.
        /// </summary>
        bool m_isCorrugationEnabled = true;
        bool m_isTypeReadOnly = false;
        private DataAttribute<BulkHeadType> m_bulkHeadType;

        public DataAttribute<BulkHeadType> TypeOfBulkHead 
        {
            get 
            {
                return this.m_bulkHeadType;
            }

            set
            {
                this.m_bulkHeadType = value;
                RaisePropertyChanged("TypeOfBulkHead");
            }
        }
        public bool IsCorrugationEnabled
        {
            get
            {
                return m_isCorrugationEnabled;
            }

            set
            {
                m_isCorrugationEnabled = value;
                RaisePropertyChanged("IsCorrugationEnabled");
            }
        }

        
        public bool IsTypeReadOnly
        {
            get
            {
                return m_isTypeReadOnly;
            }

            set
            {
                m_isTypeReadOnly = value;
                RaisePropertyChanged("IsTypeReadOnly");
            }
        }

        private DataAttribute<DateTime?> m_startTime;

        /// <summary>
        /// When the entry was started (its creation); the model checks that an entry with a frame
        /// number has one.
        /// </summary>
        public DataAttribute<DateTime?> StartTime
        {
            get { return m_startTime; }
            set { m_startTime = value; }
        }

        /// <summary>
        /// The entry's index in the bulkhead information rows, or null when it is not one of them.
        /// </summary>
        [JsonIgnore]
        private int? Position
        {
            get
            {
                // A missing Root or bulkhead collection, or a row that is not in the collection,
                // gives -1 and so null. The index is looked up again on every read, and
                // ValidateProperty reads it several times.
                int index = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root")?.BulkHeadCollection?.IndexOf(this) ?? -1;
                return index < 0 ? (int?)null : index;
            }
        }

        /// <summary>
        /// The entry has no lower stool: its stool frames and heights are cleared.
        /// </summary>
        private void OnRemovingLowerStool()
        {
            m_afterFrameNumber.Nvalue = null;
            m_forwardFrameNumber.Nvalue = null;
            m_afterHeight.Nvalue = null;
            m_forwardHeight.Nvalue = null;
        }

        /// <summary>
        /// ErrorInfo is passed by value here but by ref to ValidateProperty, so an error created
        /// there replaces this local copy, and that new error is what the base validation receives.
        /// </summary>
        protected override bool ValidateObject(string key, CsrsValidationError ErrorInfo)
        {
            ValidateProperty(ref key, GetItem(key), ref ErrorInfo);
            return base.ValidateObject(key, ErrorInfo);
        }

        private void ValidateProperty(ref string key, IDataAttribute _attribute, ref CsrsValidationError ErrorInfo)
        {
            // "N0000" means no error; an error is reported at the end only if a check has replaced
            // it.
            string strErrorCode = "N0000";
            // The item name joins the bulkhead name and the validated attribute's name, for
            // example "Bulkhead Information :BHD1-ForwardFN".
            string uniqueItemNames = "Bulkhead Information :" + m_bulkHeadName.Value + "-" + _attribute.PropertyName;

            Root root = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
            // Rows outside Root's bulkhead collection skip every check, the stool clearing
            // included, and so never report an error.
            if (root?.BulkHeadCollection != null && root.BulkHeadCollection.Contains(this))
            {
                if (string.Compare(key, m_forwardFrameNumber.PropertyName) == 0)
                {
                    // The forward stool frame must match a defined frame location. SingleOrDefault
                    // throws InvalidOperationException if two locations share that frame number.
                    if (root.FrameLocations.SingleOrDefault(p => p.FrameNumber.Value == m_forwardFrameNumber) == null && m_isLowerStool)
                    { strErrorCode = "G00018";}
                    else if (m_forwardFrameNumber.Value < m_frameNumber && m_isLowerStool)
                    {
                        strErrorCode = "G0024";
                        // The frame number is appended straight to the code: at frame 40 the code
                        // becomes "G002440". With no arguments, string.Format leaves the text
                        // unchanged.
                        strErrorCode = string.Format(strErrorCode + m_frameNumber.Value, Array.Empty<object>());//for BulkHead Frame Number
                    }
                    else if (root.BulkHeadCollection != null && m_isLowerStool)
                    {
                        // A null Position compares as false and the first row has index 0, so
                        // neither is checked against its neighbours.
                        if (Position > 0)
                        {
                            // The stool frame must lie between the previous row's frame and the
                            // next row's frame, and the last row has no upper bound. With rows at
                            // frames 20, 40 and 60, the row at 40 accepts a forward frame of 55
                            // and rejects 65. A frame of 35 is caught earlier as G0024.
                            if (!(root.BulkHeadCollection[Position.Value - 1].FrameNumber.Value <= m_forwardFrameNumber
                                && (Position.Value + 1 >= root.BulkHeadCollection.Count || root.BulkHeadCollection[Position.Value + 1].FrameNumber.Value >= m_forwardFrameNumber)))
                            {
                                strErrorCode = "GBI0001";
                            }
                        }
                    }
                }

                if (string.Compare(key, m_afterFrameNumber.PropertyName) == 0)
                {
                    // Mirrors the forward frame check: the aft stool frame must be a defined frame
                    // location, must not lie forward of the bulkhead frame, and must lie between
                    // the neighbouring rows.
                    if (root.FrameLocations.SingleOrDefault(p => p.FrameNumber.Value == m_afterFrameNumber) == null && m_isLowerStool)
                    { strErrorCode = "G00018"; }
                    else if (m_afterFrameNumber.Value > m_frameNumber && m_isLowerStool)
                    {
                        // An aft frame greater than the bulkhead frame fails, for example aft
                        // frame 45 at frame 40 gives "G002340".
                        strErrorCode = "G0023";
                        strErrorCode = string.Format(strErrorCode + m_frameNumber.Value, Array.Empty<object>());//for BulkHead Frame Number
                    }
                    else if (root.BulkHeadCollection != null && m_isLowerStool)
                    {
                        if (Position > 0)
                        {
                            if (!(root.BulkHeadCollection[Position.Value - 1].FrameNumber.Value <= m_afterFrameNumber
                                && (Position.Value + 1 >= root.BulkHeadCollection.Count || root.BulkHeadCollection[Position.Value + 1].FrameNumber.Value >= m_afterFrameNumber)))
                            {
                                strErrorCode = "GBI0001";
                            }
                        }
                    }
                }

                if (string.Compare(key, m_afterHeight.PropertyName) == 0 && m_isLowerStool)
                {
                    // With a lower stool, the aft height is required: a null value and an explicit
                    // 0 both give GNB0001.
                    if (!m_afterHeight.Nvalue.HasValue || (m_afterHeight.Nvalue.HasValue && m_afterHeight.Value == 0))
                    { strErrorCode = "GNB0001"; }
                }

                if (string.Compare(key, m_forwardHeight.PropertyName) == 0 && m_isLowerStool)
                {
                    // The forward height follows the same rule as the aft height.
                    if (!m_forwardHeight.Nvalue.HasValue || (m_forwardHeight.Nvalue.HasValue && m_forwardHeight.Value == 0))
                    { strErrorCode = "GNB0001"; }
                }

                if (string.Compare(key, TypeOfBulkHead.PropertyName) == 0)
                {
                    // Only bottom shell, stringer, top shell and transverse top bulkheads are
                    // limited to one row each; other types may repeat. For a duplicate, the error
                    // code carries a message text in place of a code.
                    if (TypeOfBulkHead.Value == BulkHeadType.BottomShell || TypeOfBulkHead.Value == BulkHeadType.Stringer || TypeOfBulkHead.Value == BulkHeadType.TopShell || TypeOfBulkHead.Value == BulkHeadType.TransverseTop)
                    {
                        // BulkHeadCollection is non-null here because of the enclosing check; the
                        // row compares by reference against all other rows.
                        if(root.BulkHeadCollection.Any(p => p != this && p.TypeOfBulkHead.Value == TypeOfBulkHead.Value))
                            strErrorCode = "cannot define more than one " + TypeOfBulkHead.Value.ToDescription() + " bulkhead";
                    }
                }

                // This step runs whatever key is being validated, so validating any property of a
                // row without a lower stool clears its stool frames and heights as a side effect.
                if (!m_isLowerStool)
                {
                    if (m_afterFrameNumber.HasValue || m_forwardFrameNumber.HasValue || m_afterHeight.Nvalue.HasValue || m_forwardHeight.Nvalue.HasValue)
                    {
                        OnRemovingLowerStool();
                    }
                }
            }

            // Ordinal comparison against the no-error code; only a changed code produces an error
            // object, and it is tagged with the key, item name and class name.
            if (string.CompareOrdinal(strErrorCode, "N0000") != 0)
            {
                ErrorInfo = CsrsValidationError.CreateErrorInfo(key, uniqueItemNames, strErrorCode, this.GetType().Name);
            }
        }

        /// <summary>
        /// The bulkhead's frame position and the next bulkhead's, and its section values (length, areas,
        /// section moduli, end slopes) as the basic-data import takes them from another project
        /// (ModelManager.ImportBulkheadInformation); whether it is shown on the second sheet and printed.
        /// </summary>
        public DataAttribute<int> StationNoLoc { get; set; } = new DataAttribute<int>(0);
        public DataAttribute<int> NextStationNoLoc { get; set; } = new DataAttribute<int>(0);
        public DataAttribute<double> Length { get; set; } = new DataAttribute<double>(0.0);
        public DataAttribute<double> Area { get; set; } = new DataAttribute<double>(0.0);
        public DataAttribute<double> CADD_Area { get; set; } = new DataAttribute<double>(0.0);
        public DataAttribute<double> SMDArea { get; set; } = new DataAttribute<double>(0.0);
        public DataAttribute<double> SMDWByTable { get; set; } = new DataAttribute<double>(0.0);
        public DataAttribute<double> SMDWByFormula { get; set; } = new DataAttribute<double>(0.0);
        public DataAttribute<double> CaddA2 { get; set; } = new DataAttribute<double>(0.0);
        public DataAttribute<double> SlopeAtStart { get; set; } = new DataAttribute<double>(0.0);
        public DataAttribute<double> SlopeAtEnd { get; set; } = new DataAttribute<double>(0.0);
        /// <summary>
        /// A row is shown on the second sheet by default but is not printable until Printable is
        /// set.
        /// </summary>
        public bool DisplayOnSheet2 { get; set; } = true;
        public bool Printable { get; set; }

        /// <summary>Whether the bulkhead is a transverse one, which raises the allowable buckling utilisation of the inner bottom beside it.</summary>
        public DataAttribute<bool> IsTransverse { get; set; } = new DataAttribute<bool>(false);
    
        /// <summary>The stool heights the frame viewport draws for a corrugated bulkhead (not given: only the upper stool is drawn).</summary>
        public double? LowerStoolHeight { get; set; }
        public double? UpperStoolHeight { get; set; }
        public double? MiddleHeight { get; set; }
        /// <summary>Whether the bulkhead is part of the model and lies on the board line (both needed to draw its middle part).</summary>
        public bool IsIncludedInModel { get; set; }
        public bool IsLocatedInBoardLine { get; set; }

        /// <summary>The frame number, name and id of a bulkhead row (as the frame viewport reads them).</summary>
        public static int GetIdBhdFrameNumber(BulkheadInformation info) => info.FrameNumber.Value;
        public static string GetBhdIdentifier(BulkheadInformation info) => info.BulkHeadInfo.Value;
        /// <summary>
        /// The int frame id converts to int?, so this never returns null.
        /// </summary>
        public static int? GetIdBhdID(BulkheadInformation info) => info.BulkHeadID.Value;
        /// <summary>The bulkhead's number as the compartment screen matches it with a hold's.</summary>
        [Newtonsoft.Json.JsonIgnore] public DataAttribute<int> ShipTypeId => BulkHeadID;
}
}
