/*
 * Helpers for the panel opening view model: one decides from the edit record, the Trailer1 flag
 * and the current UI choices whether the panel IDs text is editable, one turns a string into a
 * lowercase hex SHA-256 digest, and one parses a double. The two converters return 0 on success
 * and -1 on failure, and pass their result back through a ref parameter.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows;
using Csrs.Common.Base;
using Infragistics.Windows;
using Infragistics.Windows.DataPresenter;
using Infragistics.Windows.Editors;
using Csrs.Common;
using Microsoft.Practices.ServiceLocation;
using Mapper = Csrs.Common.Mapper;
using System.Security.Cryptography;

namespace Csrs.StrengthAssessmentModule.ViewModel
{
    public partial class PanelOpeningViewModel : BaseViewModel
    {
        #region All Private Methods

        #region GetIsPanelIdsTextEnabled
        /// <summary>
        /// Checks run in order, and the first rule that matches decides the result.
        /// </summary>
        private Boolean GetIsPanelIdsTextEnabled()
        {
            if (ViewModelPayload.IsTractorOnlyTrailer(this.EditRecord))
            {
                if (this.VmPayload.Trailer1.Value)
                {
                    // A null text enables the field before the radio-button, dropdown and text
                    // checks run.
                    if (this.TxtPanelIds == null)
                    {
                        return true;
                    }

                    // IsChecked is a nullable bool, so null counts as not checked.
                    if (this.RdoYes1.IsChecked == true || this.RdoYes2.IsChecked == true || this.RdoYes3.IsChecked == true)
                    {
                        return false;
                    }

                    if (this.DdlPanelCount.SelectedIndex == 0)
                    {
                        return false;
                    }

                    if (this.TxtPanelIds.Contains("Greater than 50"))
                    {
                        return false;
                    }

                    return true;
                }
            }
            // Reached when the record is not a tractor-only trailer or when Trailer1 is false.
            return false;
        }
        #endregion

        #region Gen256Hash
        /// <summary>
        /// Method to Generate HASH
        /// </summary>
        /// <param name="rawdata">raw data</param>
        /// <param name="outhash">output hash</param>
        /// <returns>hash</returns>
        private int Gen256Hash(string rawdata, ref string outhash)
        {
            try
            {
                // Create a SHA256   
                using (SHA256 sha256Hash = SHA256.Create())
                {
                    // ComputeHash - returns byte array  
                    byte[] bytes = sha256Hash.ComputeHash(Encoding.UTF8.GetBytes(rawdata));

                    // Convert byte array to a string   
                    StringBuilder builder = new StringBuilder();
                    for (int i = 0; i < bytes.Length; i++)
                    {
                        // The "x2" format writes two lowercase hex digits per byte, so the 32-byte
                        // digest becomes 64 characters.
                        builder.Append(bytes[i].ToString("x2"));
                    }

                    outhash = builder.ToString();
                    return 0;
                }
            }
            catch (Exception)
            {
                // On failure, outhash keeps whatever value the caller passed in.
                return -1;
            }
        }
        #endregion

        /// <summary>
        /// Method to parse string double
        /// </summary>
        private int CustomDoubleParse(string inputfield, ref double outval)
        {
            // The parse uses the current culture's number format, so "abc" gives outval 0 and
            // returns -1.
            if (!Double.TryParse(inputfield, out outval))
            {
                outval = 0;
                return -1;
            }

            return 0;
        }
        #endregion
    }
}
