/*
 * Lazily creates one shared DimensionCommunicator that holds a list pairing string keys with
 * actions. GetInstance builds it on the first call, while DataModel only returns the field, so
 * DataModel is null until GetInstance has run.
 */
using Csrs.Modeler;
using System;
using System.Collections.Generic;

namespace Csrs.Modeler
{
    public class DimensionCommunicator
    {
        public static DimensionCommunicator m_dimensionCommunicator;
        public List<KeyValuePair<String, Action>> Callback;
        private DimensionCommunicator()
        {
            Callback = new List<KeyValuePair<string, Action>>();
        }
        /// <summary>The instance, if one has been made.</summary>
        public static DimensionCommunicator DataModel => m_dimensionCommunicator;
        /// <summary>
        /// Creates the instance on the first call and returns that same object on every later call.
        /// </summary>
        public static DimensionCommunicator GetInstance()
        {
            if (m_dimensionCommunicator == null)
            {
                m_dimensionCommunicator = new DimensionCommunicator();
            }
            return m_dimensionCommunicator;
        }
    }

}
