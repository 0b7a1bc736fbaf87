/*
 * Holds one shared ResourceManager for the Csrs.Resources.Errors table in the Csrs.Resources
 * assembly, reached through Instance. The manager is built on the first read of ResourceManager
 * and reused after that.
 */
using System.Resources;

namespace Csrs.Common
{
    /// <summary>
    /// The error texts ("Csrs.Resources.Errors") that the field validators return.
    /// </summary>
    public sealed class ResourceProvider
    {
        private static readonly ResourceProvider m_instance = new ResourceProvider();
        private ResourceManager m_resourceManager;

        /// <summary>
        /// Private, so Instance stays the only object.
        /// </summary>
        private ResourceProvider()
        {
        }

        public static ResourceProvider Instance
        {
            get { return m_instance; }
        }

        public ResourceManager ResourceManager
        {
            get
            {
                return m_resourceManager ?? (m_resourceManager = new ResourceManager("Csrs.Resources.Errors", System.Reflection.Assembly.Load("Csrs.Resources")));
            }
        }
    }
}
