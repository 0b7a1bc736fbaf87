/*
 * Extends the resource markup helper so that a resource string holding JSON is returned parsed, as
 * the dictionaries, arrays and primitives JavaScriptSerializer produces.
 */
using System.Web.Script.Serialization;
using Csrs.Common;
using Microsoft.Practices.Unity;

namespace Csrs.Common
{
    public class CsrsScriptMarkupResxHelper : CsrsMarkupResxHelper
    {
        public CsrsScriptMarkupResxHelper()
        {
        }

        public override object this[string Key]
        {
            get
            {
                try
                {
                    object Result = null;
                    Result = new JavaScriptSerializer().DeserializeObject(base[Key] as string);
                    return Result;
                }
                catch (CsrsException csrsEx)
                {
                    CsrsMessageBox.Show(csrsEx);
                    return null;
                }
                catch (System.ArgumentException)
                {
                    // Malformed JSON raises an ArgumentException and yields null. So does a
                    // missing or non-string resource, which reaches the parser as null.
                    return null;
                }
            }
        }
    }
}
