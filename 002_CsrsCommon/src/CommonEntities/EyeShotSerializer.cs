/*
 * Carries a list of Type objects and a list of plain objects. Both start empty, and either can be
 * replaced whole through its setter.
 */
using System.Collections.Generic;

namespace Csrs.Common.CommonEntities
{
    public class EyeShotSerializer
    {
        private List<System.Type> m_EntityTypeCollection = new List<System.Type>();

        private List<object> m_EntityObjectCollection = new List<object>();

        public EyeShotSerializer()
        {
        }

        public List<System.Type> EntityTypeCollection
        {
            get
            {
                return m_EntityTypeCollection;
            }
            // The setter stores whatever it is given, so assigning null makes the getter return
            // null afterwards.
            set
            {
                m_EntityTypeCollection = value;
            }
        }

        public List<object> EntityObjectCollection
        {
            get
            {
                return m_EntityObjectCollection;
            }
            set
            {
                m_EntityObjectCollection = value;
            }
        }
    }
}
