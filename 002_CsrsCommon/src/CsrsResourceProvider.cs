/*
 * Looks up resource objects by key from a named resource set in an assembly, which defaults to
 * Csrs.Resources. ResourceManager instances are cached across all providers in a static dictionary
 * held through weak references. The garbage collector may therefore reclaim them, and a later
 * lookup rebuilds the manager. The Get, Resolve and GetString methods all go through the indexer.
 */
using System.Collections.Generic;
using System.Reflection;
using System.Resources;

using Csrs.Common.Interfaces;

namespace Csrs.Common
{
    internal class CsrsResourceProvider : IResourceProvider
    {
        /// <summary>
        /// Shared by every instance, and access is serialized by locking on the dictionary itself.
        /// The key is ResourceName alone.
        /// </summary>
        internal static Dictionary<string, System.WeakReference> m_resourceManagers = new Dictionary<string, System.WeakReference>();

        string m_assembly = "Csrs.Resources";

        #region IResourceProvider Members

        public string ResourceName
        {
            get; set;
        }

        public string Assembly
        {
            get { return m_assembly; }
            set
            {
                m_assembly = value;
            }
        }

        public object this[string key]
        {
            get
            {
                ResourceManager rm = GetResourceManager();
                if (rm != null)
                {
                    // GetObject returns null for a key that is absent from an existing resource
                    // set.
                    return rm.GetObject(key);
                }
                return null;
            }
        }

        public string Dictionary
        {
            get { return ResourceName; }
            set { ResourceName = value; }
        }

        public void Initialize(string resourceName)
        {
            ResourceName = resourceName;
        }

        public object Get(string key)
        {
            return this[key];
        }

        public object Resolve(string key)
        {
            return this[key];
        }

        public string GetString(string key)
        {
            // A resource that is not a string yields null rather than an exception.
            return this[key] as string;
        }
        #endregion

        private ResourceManager GetResourceManager()
        {
            lock (m_resourceManagers)
            {
                System.WeakReference wr = null;
                ResourceManager rm = null;

                // Without a resource name there is nothing to look up, so the indexer returns
                // null.
                if (ResourceName == null)
                {
                    return null;
                }

                if (m_resourceManagers.TryGetValue(ResourceName, out wr))
                {
                    // A collected target leaves a dead entry. That entry is removed so a fresh
                    // manager can be added below.
                    rm = wr.Target as ResourceManager;
                    if (rm == null)
                    {
                        m_resourceManagers.Remove(ResourceName);
                    }
                }

                if (rm == null)
                {
                    // Prefers an assembly already loaded in the AppDomain, matched ordinally by
                    // simple name, and loads it by name only when none is found.
                    System.Reflection.Assembly asmLoaded = System.Array.Find(System.AppDomain.CurrentDomain.GetAssemblies(), (s => string.CompareOrdinal(s.GetName().Name, Assembly) == 0));
                    asmLoaded = asmLoaded ?? System.Reflection.Assembly.Load(Assembly);
                    if (asmLoaded != null)
                    {
                        rm = new ResourceManager(ResourceName, asmLoaded);
                    }

                    if (!(m_resourceManagers.ContainsKey(ResourceName)))
                    {
                        m_resourceManagers.Add(ResourceName, new System.WeakReference(rm));
                    }
                }

                return rm;
            }
        }
    }
}
