/*
 * Holds one load case as public, mutable fields with no logic, so nothing here checks the values
 * or keeps them consistent with each other.
 */
namespace Csrs.DataModelEntities.Model
{
    public class GUILoadCase
    {
        public int load_case_id;
        public int pattern_id;
        public string pattern_name;
        public string condition;
        public string edw_name;
        public float draught;
        public float gm;
        public float kr;
        public string swbm_adj;
        public string swbm_sign;
        public float swbm_cbmlc;
        public float swsf_csflc;
        public string swsf_adj;
        public string max_cflc;
        public string swsf_location;
        public string swsf_option;
        public int swbm_editable;
        public int is_user_defined;
        public int is_sys_defined;

        /// <summary>
        /// Fields start at their defaults: zero for numbers and null for strings.
        /// </summary>
        public GUILoadCase()
        {

        }
    }
}
