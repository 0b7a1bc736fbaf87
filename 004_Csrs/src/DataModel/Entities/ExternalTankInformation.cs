/*
 * Adds a plain integer model ID to the inherited compartment row, held in a field rather than
 * registered as a validated data attribute.
 */
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;

namespace Csrs.DataModel.Entities
{
    public class ExternalTankInformation : CompartmentInformation
    {
        #region Member Variables
        int m_ModelID;
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public ExternalTankInformation()
            : base()
        { 

        }
        #endregion

        #region External Tank specific Properties
        public int ModelID
        {
            get { return m_ModelID; }
            // Only stores the value; no property change is raised and no validation runs.
            set
            {
                m_ModelID = value;
            }
        }
        #endregion
    }
}
