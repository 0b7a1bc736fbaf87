using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Validation;
using Csrs.Interfaces;
using System;
using System.Linq;
using System.Reflection;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// Represents a collection of SteelCoil in a single ship
    /// </summary> 
    public class SteelCoilModel : BaseItem
    {
        /// <summary>
        /// The SteelCoilModel of the open project's Root.
        /// </summary>
        public static SteelCoilModel Instance => Csrs.Common.CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").SteelCoilModel;

        private NDataAttribute<int> m_lCCount;
        private Common.StructuralObjects.ObservableCollectionExtention<Hold> m_holdColl;


        /// <summary>
        /// Constructor
        /// </summary>
        public SteelCoilModel()
        {
            // The final true marks Load Condition Count as required; IsValid walks that many load
            // conditions, so a null or zero count skips every hold check.
            m_lCCount = RegisterNewNullProperty<int>(nameof(LCCount), ValidateData, "Load Condition Count", true);
            m_holdColl = null;
            m_dirtDepth = RegisterNewNullProperty<double>(nameof(DirtDepth), ValidateData, "Dirt depth", true, "mm", EnumInputType.Normal);


        }

        private NDataAttribute<double> m_dirtDepth;

        /// <summary>
        /// Depth of the dirt on the coils (mm); the steel coil check allows at most 10.
        /// </summary>
        public NDataAttribute<double> DirtDepth
        {
            get { return m_dirtDepth; }
            set { m_dirtDepth = value; }
        }

        /// <summary>
        /// Get or Sets number of Load condition in model
        /// </summary>
        public NDataAttribute<int> LCCount
        {
            get { return m_lCCount; }
            set { m_lCCount = value; }
        }

        /// <summary>
        /// Get or Sets the holds in model
        /// </summary>
        public Common.StructuralObjects.ObservableCollectionExtention<Hold> HoldColl
        {
            get { return m_holdColl; }
            set { m_holdColl = value; }
        }

        /// <summary>The holds under the name the steel coil view gives them.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public Common.StructuralObjects.ObservableCollectionExtention<Hold> HoldsList
        {
            get { return m_holdColl; }
        }

        /// <summary>
        /// Gives every hold as many loading conditions as LCCount asks for: missing ones are
        /// added, those beyond the count dropped.
        /// </summary>
        public void UpdateLoadingConditions()
        {
            int count = LCCount.Nvalue ?? 0;
            foreach (Hold hold in HoldColl ?? new Common.StructuralObjects.ObservableCollectionExtention<Hold>())
            {
                hold.LoadConditions = hold.LoadConditions ?? new Common.StructuralObjects.ObservableCollectionExtention<CHLCForSC>();
                while (hold.LoadConditions.Count < count)
                    hold.LoadConditions.Add(new CHLCForSC());
                while (hold.LoadConditions.Count > count)
                    hold.LoadConditions.RemoveAt(hold.LoadConditions.Count - 1);
            }
        }

        /// <summary>
        /// Numbers the holds chosen for steel coils (their place in the steel coil loading, from
        /// 1); the others have none.
        /// </summary>
        public void ApplyCaseSelection()
        {
            int place = 0;
            foreach (Hold hold in HoldColl ?? new Common.StructuralObjects.ObservableCollectionExtention<Hold>())
                hold.Index = hold.SteelCoil.Value ? ++place : (int?)null;
        }

        /// <summary>
        /// Validates the data and returns the false if anything is wrong 
        /// </summary>
        /// <returns></returns>
        public override bool IsValid()
        {

            bool isValid = true;


            int row = 0;

            // Only a positive count reaches the loop; CHLC must hold at least LCCount entries for
            // each enabled hold, or the index throws.
            if (LCCount.Value > 0)
            {
                for (int lcIndex = 0; lcIndex < LCCount.Value; lcIndex++)
                {
                    // Messages number load conditions from one, so index 0 is reported as Load
                    // Condition 1.
                    row = lcIndex + 1;
                    foreach (var hold in HoldColl)
                    {
                        // Holds whose SBVC is disabled hold no coil data to check and are skipped
                        // entirely.
                        if (hold.SteelCoil.Value)
                        {
                            // Reflection picks up every public property, so a new NDataAttribute
                            // property added to the CHLC item type is checked here with no change
                            // to this method.
                            foreach (var item in hold.LoadConditions[lcIndex].GetType().GetProperties().ToList())
                            {
                                if (item.PropertyType.Name.Contains("NDataAttribute"))
                                {
                                    // KeyCoilLoc is only required when it is enabled and its value
                                    // is 1; otherwise a null there is accepted.
                                    if (item.Name.Contains("KeyCoilLoc"))
                                    {
                                        if (hold.LoadConditions[lcIndex].KeyCoilLoc.IsEnabled && (int)hold.LoadConditions[lcIndex].KeyCoilLoc.Value == 1)
                                        {
                                            var attribute1 = item.GetValue(hold.LoadConditions[lcIndex]) as INDataAttribute;
                                            if (!CheckNullForDataAttribute(attribute1, row, hold.HoldID.Value))
                                            {
                                                // The loop keeps going after a failure so that every
                                                // missing field raises its own error message, not
                                                // just the first.
                                                isValid = false;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        var attribute2 = item.GetValue(hold.LoadConditions[lcIndex]) as INDataAttribute;
                                        if (!CheckNullForDataAttribute(attribute2, row, hold.HoldID.Value))
                                        {
                                            isValid = false;
                                        }
                                    }

                                }
                            }
                        }
                    }
                }
            }


            return isValid;
        }

        /// <summary>
        /// Raises an error for a null attribute value and returns false; any non-null value, zero
        /// included, passes.
        /// </summary>
        private bool CheckNullForDataAttribute(INDataAttribute _obj, int? _row, string _holdId)
        {
            if (_obj.Value == null)
            {
                var values = _obj.Name + " " + CsrsFrameworkHelper.GetErrorMessage("G00074") + " at Load Condition " + _row + " at Hold " + _holdId;

                CsrsFrameworkHelper.AddValidationError(CsrsValidationError.CreateErrorInfo(_obj.ItemName(), null, values, nameof(SteelCoilModel)));
                // Runs the attribute's own validation so its error state also shows against the
                // field.
                _obj.RaiseError();
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Validates the data in this object and update the error object acoordingly
        /// </summary>
        /// <param name="_key">Property name through which this method invoked</param> 
        /// <param name="ErrorInfo">Errorobject to be passed</param> 
        /// <returns></returns>
        protected override bool ValidateObject(string _key, CsrsValidationError ErrorInfo)
        {
            var root = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
            var steelCoilModel = root.SteelCoilModel;
            // The validator is made once per instance and reused on later calls.
            RegisterValidator(Validator ?? new SteelCoilValidator(steelCoilModel));

            var objectArgument = new object[] { _key, this };
            var objValidationStatus = Validator.Validate(objectArgument);
            // "N0000" is compared case-insensitively as the no-error status; only other non-empty
            // codes replace ErrorInfo.
            if (!string.IsNullOrEmpty(objValidationStatus) && string.Compare(objValidationStatus, "N0000", true) != 0)
                ErrorInfo = CsrsValidationError.CreateErrorInfo(_key, "", objValidationStatus, GetType().Name);

            return base.ValidateObject(_key, ErrorInfo);
        }

    }
}
