/*
 * Completion event arguments built in one of two ways: from a name with an empty data dictionary,
 * or from operation arguments whose EventID becomes this object's EventID.
 */
using Csrs.Modeler.Event.Operations;
using System;
using System.Collections.Generic;

namespace Csrs.Modeler.Event
{
    public class CompletedEventArgs:EventArgs
    {
        private Dictionary<string,object> m_completeEventArgs;
        private string m_eventName;
        private BaseOperationEventArgs m_operationEventArgs;

        public CompletedEventArgs(string eventName="")
        {
            m_eventName = eventName;
            m_completeEventArgs = new Dictionary<string, object>();
        }
        /// <summary>
        /// This constructor does not create the data dictionary, so EventData returns null for
        /// instances built here. eventArgs must be non-null because its EventID is read at once.
        /// </summary>
        public CompletedEventArgs(BaseOperationEventArgs eventArgs)
        {
            m_operationEventArgs = eventArgs;
            m_eventName = m_operationEventArgs.EventID;
        }
        public string EventID
        {
            get
            {
                return m_eventName;
            }
            set
            {
                m_eventName = value;
            }
        }
        public Dictionary<string,object> EventData
        {
            get
            {
                return m_completeEventArgs;
            }
        }
        /// <summary>
        /// Returns null when the string constructor was used.
        /// </summary>
        public BaseOperationEventArgs EventArgs
        {
            get
            {
                return m_operationEventArgs;
            }
        }
    }
}
