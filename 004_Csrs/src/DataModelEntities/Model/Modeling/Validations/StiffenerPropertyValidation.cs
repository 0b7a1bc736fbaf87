/*
 * Checks one edited field of a stiffener property and returns a message, or an empty string when
 * it passes. Before any field check, Validate finds the property's position among its group
 * siblings in the owning section and appends that number to each message. Profile and material
 * must be non-zero. Bending and shear capacities must be exactly 0 or 100. The angle field is
 * always accepted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;


using Csrs.DataModel.Entities;
using Csrs.Common;
using Csrs.Common.Validation;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;

namespace Csrs.DataModelEntities.Model.Modeling.Validations
{
    /// <summary>
    /// Validation for Stiffener Property
    /// </summary>
    public class StiffenerPropertyValidation : IValidator
    {
        private StiffenerProperty m_model;

        /// <summary>
        /// These field names are matched exactly against the first array element. A name with no
        /// branch below passes.
        /// </summary>
        private const string m_spacing = "StiffenerSpacing";
        private const string m_angle = "Angle";
        private const string m_profile = "StiffProfile";
        private const string m_material = "MaterialID";
        private const string m_Psm = "PSM";
        private const string m_PsmPlus1 = "PSM2";
        private const string m_sBE = "BendingCapacity";
        private const string m_sSE = "ShearCapacity";

        public StiffenerPropertyValidation(StiffenerProperty Model)
        {
            m_model = Model;
        }

        public string Validate(object value)
        {
            // The argument is the same two-element array as in the other validators: the field
            // name, then the edited item. A non-array input makes the indexing throw.
            var fieldAndItem = value as object[];
            var field = fieldAndItem[0] as string;
            var model = fieldAndItem[1] as BaseItem;

            string groupID = string.Empty;
            string validationError = string.Empty;

            if (model != null && model is StiffenerProperty)
            {
                var _stiffProperty = model as StiffenerProperty;

                Root root = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");

                // The group number in messages is the 1-based position of this property among
                // properties sharing its StiffGroupID, ordered by StiffenerID. Example: IDs 7,
                // 3 and 9 give 9 the number 3. The owner must be a SectionModel or the cast
                // throws.
                System.Collections.Generic.IEnumerable<StiffenerProperty> _items = ((SectionModel)_stiffProperty.Parent).StiffenersList.FindAll(item => (int)item.StiffGroupID == (int)_stiffProperty.StiffGroupID);

                // Properties with equal StiffenerID keep their list order, because OrderBy is a
                // stable sort.
                System.Collections.Generic.List<StiffenerProperty> _list = _items.OrderBy(item => (int)item.StiffenerID).ToList();

                // IndexOf gives -1 when the property is not found among the filtered siblings, so
                // the number becomes 0 instead of failing.
                groupID = (_list.IndexOf(_stiffProperty) + 1).ToString();

                // Returns empty, but only after the group lookup above, so even this field needs a
                // SectionModel parent.
                if (field == m_angle)
                {
                    return string.Empty;
                }

                if (field == m_profile)
                {
                    // A zero profile fails. The message is the profile value, a space, the G00075
                    // text and then the group number; with group 2, the text is followed directly
                    // by 2.
                    if (_stiffProperty.StiffProfile == 0)
                    {
                        validationError = CSRSTextFileReader.GetString("G00075") + groupID;
                        return _stiffProperty.StiffProfile + " " + validationError;
                    }
                }

                if (field == m_material)
                {
                    if (_stiffProperty.MaterialID == 0)
                    {
                        validationError = CSRSTextFileReader.GetString("G00075") + groupID;
                        return _stiffProperty.MaterialID + " " + validationError;
                    }
                }

                if (field == m_sBE)
                {
                    // Only the two exact values pass: 0 and 100 return empty, while 50 or 99.9
                    // fails. The comparison is exact on doubles, so a computed 99.99999 also
                    // fails.
                    if (_stiffProperty.BendingCapacity != 0.0 && _stiffProperty.BendingCapacity != 100.0)
                    {
                        validationError = CSRSTextFileReader.GetString("G00075") + groupID;
                        return _stiffProperty.BendingCapacity + " " + validationError;
                    }
                    else
                    {
                        return string.Empty;
                    }
                }

                if (field == m_sSE)
                {
                    // Same 0-or-100 rule as bending capacity, with the shear value leading the
                    // message.
                    if (_stiffProperty.ShearCapacity != 0.0 && _stiffProperty.ShearCapacity != 100.0)
                    {
                        validationError = CSRSTextFileReader.GetString("G00075") + groupID;
                        return _stiffProperty.ShearCapacity + " " + validationError;
                    }
                    else
                    {
                        return string.Empty;
                    }
                }
            }

            // Items that are not StiffenerProperty, and field names without a branch, pass.
            return string.Empty;
        }
    }
}
