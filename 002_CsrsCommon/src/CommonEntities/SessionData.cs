using Csrs.Common.CommonEntities.Enumeration;
using System;
using System.Collections.Generic;

namespace Csrs.Common.CommonEntities
{
    /// <summary>
    /// Written from its callers (022 ShipTypetoTabVisibilityConverter): one shared instance of
    /// each session object type, created on first use.
    /// </summary>
    public static class SessionData
    {
        private static readonly Dictionary<Type, object> m_instances = new Dictionary<Type, object>();

        public static T GetInstance<T>() where T : new()
        {
            lock (m_instances)
            {
                if (!m_instances.TryGetValue(typeof(T), out object instance))
                {
                    instance = new T();
                    m_instances.Add(typeof(T), instance);
                }
                return (T)instance;
            }
        }
    }

    /// <summary>
    /// Written from its callers: the project of the session, whose ship type is the one the
    /// application context holds for the open project.
    /// </summary>
    public class CSRSProject
    {
        public ShipType GetShipType()
        {
            return AppContext.Current.ShipType;
        }
    }
}
