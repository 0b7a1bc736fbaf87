/*
 * Event arguments holding a settable event name and a string-keyed data dictionary, which the
 * constructor creates empty so EventData is never null for this type.
 */
using System.Collections.Generic;


namespace Csrs.Modeler.Event
{
    public class CancelEventArgs : System.EventArgs
    {
        private Dictionary<string, object> m_cancelEventArgs;
        private string m_eventName;

        public CancelEventArgs(string eventName = "")
        {
            m_eventName = eventName;
            m_cancelEventArgs = new Dictionary<string, object>();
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
        /// <summary>
        /// Only the reference is read-only; handlers can add or change entries in place.
        /// </summary>
        public Dictionary<string, object> EventData
        {
            get
            {
                return m_cancelEventArgs;
            }
        }
    }
}
