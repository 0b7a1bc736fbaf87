/*
 * Adds a Radius to an edge. The base Edge constructor runs first, registering the edge properties
 * and taking the next edge id. Radius is then registered through RegisterNewProperty with
 * ValidateData.
 */
using Csrs.Common.Base;
using Csrs.Common.ValidationRules;
namespace Csrs.DataModel.Entities
{
    public class Arc : Edge
    {
        #region Variable
        DataAttribute<double> m_radius;
        #endregion

        #region Constructor
        public Arc() : base()
        {
            m_radius = RegisterNewProperty<double>("Radius", ValidateData);
        }
        #endregion

        #region Properties
        public DataAttribute<double> Radius
        {
            get
            {
                return m_radius;
            }
            set
            {
                m_radius = value;
            }
        }
        #endregion
    }
}
