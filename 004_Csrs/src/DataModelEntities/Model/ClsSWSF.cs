/*
 * Holds the adjustment code, target location, calculated value and MaxSFLC of a load case as
 * registered data attributes, and keeps ADJ and TargetLoaction consistent through two change
 * handlers. Those handlers share m_PropChangedBySystem, so a value written by one handler does not
 * start the other handler's rule again and also skips validation. Both handlers and the validation
 * do nothing unless the item's parent is an activated LoadCase. Validation reports a missing ADJ,
 * Calculated or TargetLoaction unless ADJ is "N", and reports a Calculated outside 0 to 100.
 */
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Validation;
using Csrs.Interfaces;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Csrs.DataModelEntities.Model
{
    public class ClsSWSF : BaseItem
    {
        #region Data
        private DataAttribute<string> m_ADJ;
        private DataAttribute<string> m_MaxSFLC;
        /// <summary>
        /// -1 marks "no value": HasSomeValue treats a double of -1 as empty.
        /// </summary>
        private DataAttribute<double> m_Calculated;
        private DataAttribute<string> m_TargetLoaction;

        private string m_UniqueId;
        /// <summary>
        /// True only while a handler is writing ADJ or TargetLoaction itself; the handlers and
        /// ValidateProperty return early while it is set.
        /// </summary>
        private bool m_PropChangedBySystem;

        #endregion


        public ClsSWSF()
        {
            m_ADJ = RegisterNewProperty<string>("ADJ", ValidateData, CsrsFrameworkHelper.GetResourceText("SWSFADJ", Csrs.Common.Resources.LoadCaseControlResources));
            m_TargetLoaction = RegisterNewProperty<string>("TargetLoaction", ValidateData, CsrsFrameworkHelper.GetResourceText("SWSFTargetLocation", Csrs.Common.Resources.LoadCaseControlResources));
            m_Calculated = RegisterNewProperty<double>("Calculated", ValidateData, CsrsFrameworkHelper.GetResourceText("SWSFCalculated", Csrs.Common.Resources.LoadCaseControlResources));
            // Registered without a validator, and with its own name as display text.
            m_MaxSFLC = RegisterNewProperty<string>("MaxSFLC", null, "MaxSFLC");
            ADJ.Value = string.Empty;
            MaxSFLC.Value = string.Empty;
            // Starts at the -1 "no value" marker rather than 0, so a new item has no calculated
            // value.
            Calculated.Value = -1;
            TargetLoaction.Value = string.Empty;

            // Cleared first so the list holds only these three names, the ones registered with
            // ValidateData.
            NotValidatable.Clear();
            NotValidatable.AddRange(new string[] { ADJ.Name, Calculated.Name, TargetLoaction.Name });

            // Subscribed after the defaults are set, so those assignments do not run the handlers.
            ADJ.PropertyChanged += ADJ_PropertyChanged;
            TargetLoaction.PropertyChanged += TargetLoaction_PropertyChanged;
        }

        #region Properties

        /// <summary>
        /// Adjustment
        /// </summary>
        public DataAttribute<string> ADJ
        {
            get { return m_ADJ; }
            set
            {
                m_ADJ = value;
                OnPropertyChanged("ADJ");
            }
        }

        public DataAttribute<string> MaxSFLC
        {
            get { return m_MaxSFLC; }
            set
            {
                m_MaxSFLC = value;
                OnPropertyChanged("MaxSFLC");
            }
        }

        /// <summary>
        /// Target calculation location
        /// </summary>
        public DataAttribute<string> TargetLoaction
        {
            get { return m_TargetLoaction; }
            set
            {
                m_TargetLoaction = value;
                OnPropertyChanged("TargetLoaction");
            }
        }

        public DataAttribute<double> Calculated
        {
            get { return m_Calculated; }
            set
            {
                m_Calculated = value;
                OnPropertyChanged("Calculated");
            }
        }


        #endregion

        ///<inheritdoc/>
        public override void RaiseError(string propertyname)

        {
            // Raises PropertyChanged before ErrorsChanged, both with the same property name.
            OnPropertyChanged(propertyname);
            ErrorsChanged?.Invoke(this, propertyname);
        }

        #region ADJ_PropertyChanged
        private void ADJ_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (ItemParent == null)
            {
                return;
            }
            LoadCase lc = ItemParent as LoadCase;
            if (!lc.Activated.Value)
            {
                return;
            }
            if (string.IsNullOrEmpty(ADJ.Value))
            {
                return;
            }
            if (m_PropChangedBySystem)
            {
                return;
            }

            // Without the flag, writing TargetLoaction below would run its handler, and that
            // handler could write ADJ back.
            m_PropChangedBySystem = true;

            // ToUpper makes the match case-insensitive. Any other code leaves the other fields
            // unchanged. For example, "n" sets Calculated to -1 and TargetLoaction to "NA"; "NA"
            // is in neither list of the TargetLoaction handler.
            switch (ADJ.Value.ToUpper())
            {
                case "A":
                    TargetLoaction.Value = "";
                    break;
                case "N":
                    Calculated.Value = -1;
                    TargetLoaction.Value = "NA";
                    break;
                case "C":
                    TargetLoaction.Value = "";
                    break;
            }

            m_PropChangedBySystem = false;
        }
        #endregion

        #region TargetLoaction_PropertyChanged
        private void TargetLoaction_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (ItemParent == null)
            {
                return;
            }
            LoadCase lc = ItemParent as LoadCase;
            if (!lc.Activated.Value)
            {
                return;
            }
            if (string.IsNullOrEmpty(TargetLoaction.Value))
            {
                return;
            }
            // Both lookups are case-sensitive. For example, a target of "FWD" with ADJ "C" sets
            // ADJ to "A". The ADJ handler then sees the flag and returns, so "FWD" is not cleared
            // by its "A" case.
            List<string> lstautomatic = new List<string> { "AFT", "FWD", "SLP", "MRFWD", "BOTH" };
            List<string> lstC1 = new List<string> { "C1" };


            if (lstautomatic.Contains(TargetLoaction.Value) && !ADJ.Value.Equals("A"))
            {
                m_PropChangedBySystem = true;
                ADJ.Value = "A";
                m_PropChangedBySystem = false;
                return;
            }
            if (lstC1.Contains(TargetLoaction.Value) && !ADJ.Value.Equals("C"))
            {
                m_PropChangedBySystem = true;
                ADJ.Value = "C";
                m_PropChangedBySystem = false;
                return;
            }

        }
        #endregion

        #region UniqueID


        [JsonIgnore]
        public override string UniqueID
        {
            get
            {
                // For a parent load case numbered 3 this gives "SWSF3"; without a parent it is
                // just "SWSF".
                string strUniqueID = "SWSF";
                if (ItemParent != null)
                {
                    strUniqueID = strUniqueID + ((ItemParent as LoadCase).Number.Value.ToString());
                }
                return strUniqueID;
            }
        }
        #endregion


        #region ValidateObject   
        /// <summary>
        /// True when the load case checks find the adjusted load case unbalanced.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public bool IsUnbalancedLC { get; set; }

        /// <summary>
        /// ValidateProperty may replace ErrorInfo for the keyed attribute before the base class
        /// handles it.
        /// </summary>
        protected override bool ValidateObject(string key, CsrsValidationError ErrorInfo)
        {
            ValidateProperty(ref key, GetItem(key), ref ErrorInfo);
            return base.ValidateObject(key, ErrorInfo);
        }


        /// <summary>
        /// The checks are tried in order and at most one applies. An ADJ of "N" clears the errors
        /// of the other two attributes; otherwise a missing value wins over the range check. With
        /// ADJ "N", validating Calculated or TargetLoaction matches no branch, so neither gets an
        /// error.
        /// </summary>
        private void ValidateProperty(ref string key, IDataAttribute prop, ref CsrsValidationError ErrorInfo)
        {

            if (ItemParent == null)
            {
                return;
            }
            LoadCase lc = ItemParent as LoadCase;
            if (!lc.Activated.Value)
            {
                return;
            }

            if (m_PropChangedBySystem)
            {
                return;
            }



            List<IDataAttribute> props = new List<IDataAttribute> { ADJ, Calculated, TargetLoaction };
            Func<bool> func = new Func<bool>(() =>
            {
                // For example, ADJ "A" with Calculated 120 or -5 gives true. A Calculated of -1
                // never reaches this check, because the missing-value branch catches it first.
                return !string.Equals(ADJ.Value, "N", StringComparison.OrdinalIgnoreCase) && (Calculated.Value < 0 || Calculated.Value > 100);
            });

            // The load case text is formatted with the load case number, and the attribute's
            // display name is appended; error texts are added to this prefix.
            string msg1 = string.Format(CsrsFrameworkHelper.GetResourceText("LoadCase", Csrs.Common.Resources.LoadCaseControlResources),
                lc.Number.Value.ToString()) + prop.DisplayName;

            if (prop.Equals(ADJ) && ADJ.Value.Equals("N", StringComparison.OrdinalIgnoreCase))
            {

                TargetLoaction.ClearError();
                Calculated.ClearError();
                return;
            }
            else if (!ADJ.Value.Equals("N", StringComparison.OrdinalIgnoreCase) && props.Contains(prop) && !prop.HasSomeValue())
            {
                string errmsg = msg1 + CsrsFrameworkHelper.GetErrorMessage("GLC0007");
                ErrorInfo = CsrsFrameworkHelper.CreateValidationError(prop.Name, string.Empty, errmsg, "LDCSModel", true, EnumErrorType.ERROR, EnumErrorCategory.INPUT_VALIDATION, string.Empty, string.Empty, 0, 0);
                return;

            }
            else if (prop.Equals(Calculated) && func())
            {
                string errmsg = msg1 + CsrsFrameworkHelper.GetErrorMessage("GLC0003");
                ErrorInfo = CsrsFrameworkHelper.CreateValidationError(prop.Name, string.Empty, errmsg, "LDCSModel", true, EnumErrorType.ERROR, EnumErrorCategory.INPUT_VALIDATION, string.Empty, string.Empty, 0, 0);

            }



        }
        #endregion






    }
}
