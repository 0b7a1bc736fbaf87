using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModelEntities;
using Csrs.DataModelModule;
using Csrs.StiffenerLibrary;
using Microsoft.Practices.Unity;
using System;

namespace Csrs.NonRuleCalculationsModule
{
    /// <summary>
    /// Process-wide registry that maps a rule edition to the implementation registered for it.
    /// </summary>
    public sealed class RuleVersionController
    {
        private RuleVersionController()
        {
            m_container = new UnityContainer();
        }

        /// <summary>
        /// Volatile together with the second null check inside the lock means only one instance is
        /// ever created, even when several threads race on first access.
        /// </summary>
        private static volatile RuleVersionController sm_instance;
        private readonly IUnityContainer m_container;
        private static Object syncRoot = new Object();

        /// <summary>
        /// gets the controller instance
        /// </summary>
        public static RuleVersionController Instance
        {
            get
            {
                if (sm_instance == null)
                {
                    lock (syncRoot)
                    {
                        if (sm_instance == null)
                            sm_instance = new RuleVersionController();
                    }
                }
                return sm_instance;
            }
        }
        public IUnityContainer UnityVersionContainer { get => m_container; }

        /// <summary>
        /// gets a unity container resolving strings to instances;
        /// instances can be passed as function
        /// </summary>
        /// <typeparam name="IType"></typeparam>
        /// <param name="_currentRuleVersion"></param>
        /// <returns></returns>
        public IType Resolve<IType>(EnumRuleVersions _currentRuleVersion)
        {
            IType returnValue = default(IType);
            // Steps from the requested edition down to the edition whose enum value is 0, so an
            // edition without its own registration reuses the nearest earlier one. This relies on
            // the enum values being consecutive from 0.
            for (EnumRuleVersions version = _currentRuleVersion; (int)version >= 0; version--)
            {
                // The lookup uses the edition's enum name as the registration name, so
                // registrations must use exactly that string.
                returnValue = typeof(IType).IsInterface && !UnityVersionContainer.IsRegistered<IType>(version.ToString())
                    ? default(IType)
                    : UnityVersionContainer.Resolve<IType>(version.ToString());
                // Only a null result moves on to the previous edition. An interface type with no
                // registration under that name yields null here instead of a container exception.
                if (returnValue != null)//no need to continue
                    break;
            }

            if (returnValue == null)
            {
                // Callers get a NullReferenceException, not a default value, when no edition down
                // to 0 supplies an implementation.
                throw new NullReferenceException();
            }
            return returnValue;
        }

        public IType Resolve<IType>(string keyValue)
        {
            IType returnValue = default(IType);

            // Uses the given name directly, without stepping back through earlier editions.
            returnValue = m_container.Resolve<IType>(keyValue);

            if (returnValue == null)
            {
                throw new NullReferenceException();
            }
            return returnValue;
        }
    }
}
