using System;
using Csrs.Common.Base;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// Hold as the built parts use it (a hold of the steel coil loading). (Hold.cs belongs to another version of the program: it rests on
    /// CsrsFrameworkHelper.CheckAndRaiseExceptionIfLocked, Hold.Index known nowhere in this program, and is not built.)
    /// </summary>
    [Serializable]
    public class Hold : BaseItem
    {
        private DataAttribute<string> m_holdID;

        public Hold()
        {
            m_holdID = RegisterNewProperty<string>("HoldID", ValidateData, "Hold ID", false);
        }

        public DataAttribute<string> HoldID
        {
            get { return m_holdID; }
            set { m_holdID = value; }
        }
    }
}
