using System;
using System.Collections.Generic;
using Microsoft.Practices.ServiceLocation;
using Microsoft.Practices.Unity;

namespace Csrs.Common.Container
{
    /// <summary>
    /// Represents CSRS service locator
    /// </summary>
    public class CsrsServiceLocator : ServiceLocatorImplBase
    {
        /// <summary>
        /// Every lookup through this locator goes to this container; the constructor stores it
        /// without a null check.
        /// </summary>
        private IUnityContainer container;

        /// <summary>
        /// Initialization of service locator constuctor
        /// </summary>
        /// <param name="container"></param>
        public CsrsServiceLocator(IUnityContainer container)
        {
            this.container = container;
        }

        /// <summary>
        /// Performs get instance
        /// </summary>
        /// <param name="serviceType"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        protected override object DoGetInstance(Type serviceType, string key)
        {
            // A null key asks the container for its default, unnamed registration of the type.
            return container.Resolve(serviceType, key);
        }

        /// <summary>
        /// Gets all the instance of service type
        /// </summary>
        /// <param name="serviceType"></param>
        /// <returns></returns>
        protected override IEnumerable<object> DoGetAllInstances(Type serviceType)
        {
            // Unity's ResolveAll returns only named registrations, so a type registered only
            // without a name yields an empty list.
            return container.ResolveAll(serviceType);
        }
    }
}
