using System;

namespace Csrs.DataModelEntities.ExceptionHandling
{
    /// <summary>
    /// Written from its caller (009 LDCSDataIntegration): input data of the load case control that
    /// cannot be used, with the message shown to the user.
    /// </summary>
    public class DataException : Exception
    {
        public DataException(string message) : base(message)
        {
        }
    }
}
