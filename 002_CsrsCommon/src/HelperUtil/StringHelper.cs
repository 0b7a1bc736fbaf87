using System.Text;

namespace Csrs.Common.HelperUtil
{
    /// <summary>
    /// Represents string helper class
    /// </summary>
    public static class StringHelper
    {
        /// <summary>
        /// Removes special character from the string
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string RemoveSpecialCharacters(string str)
        {
            StringBuilder sb = new StringBuilder();
            // Keeps only ASCII letters and digits, so accented letters, spaces and punctuation are
            // all dropped; e.g. "A-1 b" becomes "A1b". A null string throws here.
            foreach (char c in str)
            {
                if ((c >= '0' && c <= '9') || (c >= 'A' && c <= 'Z') || (c >= 'a' && c <= 'z'))
                {
                    sb.Append(c);
                }
            }
            return sb.ToString();
        }
    }
}
