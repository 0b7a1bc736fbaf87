/*
 * Checks one edited field of a section or a material zone and returns a message, or an empty
 * string when the value passes. Validate takes the field name and the edited item as a two-element
 * array. It picks a branch by the item's type and the field name, and returns at the first rule
 * that fails. Message texts are looked up by key through CSRSTextFileReader.
 */
using System;
using System.Text;

using System.Text.RegularExpressions;
using System.Collections.ObjectModel;

using Csrs.DataModel.Entities;
using Csrs.Common;
using Csrs.Common.Validation;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;

namespace Csrs.DataModelEntities.Model.Modeling.Validations
{
    /// <summary>
    /// Validation for Section Model
    /// </summary>
    public partial class SectionValidator : IValidator
    {
        private object m_model;
        /// <summary>
        /// These field names are compared by exact, case-sensitive equality with the first array
        /// element. Any other field name passes unchecked.
        /// </summary>
        private string m_frmNo = "FrameNo";
        private string m_offset = "Offset";
        private string m_mtrlZone = "MaterialZone";
        private string m_materialID = "MaterialID";

        public SectionValidator(object Model)
        {
            m_model = Model;
        }

        /// <summary>
        /// value must be an object array whose first element is the field name and whose second is
        /// the edited item. A non-array or a shorter array makes the indexing throw. A non-string
        /// name or a non-BaseItem item just becomes null, and the call returns empty.
        /// </summary>
        public string Validate(object value)
        {
            var fieldAndItem = value as object[];
            var field = fieldAndItem[0] as string;
            var model = fieldAndItem[1] as BaseItem;

            string validationError = string.Empty;

            #region No Group - Model Tab

            if (model != null && model is SectionModel)
            {
                SectionModel sectionModel = model as SectionModel;

                Root root = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
                
                if (field == m_frmNo)
                {
                    // A frame number left blank while CloneFrameNo is set is reported before any
                    // other frame rule. The message ends with the frame value followed by
                    // DataMissing.
                    if (!sectionModel.FrameNo.Nvalue.HasValue && !String.IsNullOrEmpty(sectionModel.CloneFrameNo))
                    {
                        validationError = CSRSTextFileReader.GetString("G00113");
                        return validationError + " " + sectionModel.FrameNo + "DataMissing";
                    }

                    // The other frame rules come from the SetErrors overload with an out message.
                    // A false result returns that message, and a true result falls through to the
                    // empty result.
                    if (!SetErrors(sectionModel, sectionModel.FrameNo, out validationError))
                            return validationError;
                }

                if (field == m_offset)
                {
                    if (sectionModel != null)
                    {
                        if (IsValidOffset(sectionModel, out validationError) == false)
                        {
                            return validationError;
                        }
                    }
                }

                if (field == m_mtrlZone)
                {
                    if (sectionModel != null)
                    {
                        // Zones are scanned only when IsValidMaterialZone accepts the section. The
                        // first zone with MaterialID 0 ends the scan, and its Zone value is
                        // formatted into the SE0001 text, so any later unassigned zones are not
                        // reported in the same call.
                        if (IsValidMaterialZone(sectionModel))
                        {
                            Collection<MaterialZone> sectionMtrlZones = sectionModel.MaterialZone;
                            foreach (MaterialZone mtrlZone in sectionMtrlZones)
                            {
                                if (mtrlZone.MaterialID == 0)
                                {
                                    validationError = string.Format(CSRSTextFileReader.GetString("SE0001"), mtrlZone.Zone.Value);
                                    return validationError;
                                }
                            }
                        }
                    }
                }
            }

            #endregion

            #region Material Zones - Section Tab

            // A MaterialZone edited on its own gets the same SE0001 rule as the section-wide scan
            // above, so both paths give identical text for a zone.
            if (model != null && model is MaterialZone)
            {
                MaterialZone mtrlZone = model as MaterialZone;

                if (field == m_materialID)
                {
                    if (mtrlZone != null && mtrlZone.MaterialID == 0)
                    {
                        validationError = string.Format(CSRSTextFileReader.GetString("SE0001"), mtrlZone.Zone.Value);
                        return validationError;
                    }
                }
            }

            #endregion

            // Empty means the field passed or had no rule for this item type.
            return string.Empty;
        }

        /// <summary>
        /// Reads FrameNo through its int conversion and returns true.
        /// </summary>
        private bool SetErrors(SectionModel pSectionModel)
        {
            bool isok = false;

            int frameNo = pSectionModel.FrameNo;
            pSectionModel.FrameNo.ToString();

            isok = true;
            return isok;
        }
    }
}
