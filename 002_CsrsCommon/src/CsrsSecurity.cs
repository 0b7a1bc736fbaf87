/*
 * Reports, from the SecurityReq app setting, whether security is required, and picks one of two
 * status codes from that.
 */
using System;
using System.Configuration;

namespace Csrs.Common
{
    public class CsrsSecurity
    {
        private string value;

        public CsrsSecurity()
        {

        }

        public bool IsSecurityReq()
        {
            bool result = false;
            value = ConfigurationManager.AppSettings["SecurityReq"];
            // A missing or unparsable setting leaves result false; "True" matches regardless of
            // case.
            Boolean.TryParse(value, out result);
            return result;
        }

        public String LicenseCheck()
        {
            if(IsSecurityReq())
			{
                return "S0003";
            }
            return "N0000";
        }
    }
}
