/*
 * Gives the draught for a load set under one of five loading conditions. Each public method reads
 * its four draught attributes through InstanceHolder0205.ReadValue and passes them, with the load
 * set id and its own fixed EnumLoadingCondition, to InstanceHolder1054.SelectDraught, then returns
 * that result unchanged. The class holds no state, so the methods can be called in any order.
 */
using Singletons;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModelModule;
using Csrs.StiffenerLibrary;
using Microsoft.Practices.Unity;

namespace Csrs.RuleEngine
{
    class DraughtContainer
    {
        /// <summary>
        /// The constructor sets nothing, since the class has no fields.
        /// </summary>
        public DraughtContainer()
        {
        }

        /// <summary>
        /// Which of tsc, tbal, tbal_h and tbal_n decides the result is left to SelectDraught.
        /// </summary>
        public double HarbourTestingDraught(EnumLoadSetId id, DataAttribute<double> tsc, DataAttribute<double> tbal, DataAttribute<double> tbal_h, DataAttribute<double> tbal_n)
        {
            double retValue = 0;
            // The values are passed in the order tsc, tbal, tbal_h, tbal_n, so reordering them
            // here would hand SelectDraught different draughts.
            retValue = InstanceHolder1054.SelectDraught(EnumLoadingCondition.HarbourTesting, id, InstanceHolder0205.ReadValue(tsc), InstanceHolder0205.ReadValue(tbal), InstanceHolder0205.ReadValue(tbal_h), InstanceHolder0205.ReadValue(tbal_n));
            return retValue;
        }

        /// <summary>
        /// Same flow as HarbourTestingDraught, for homogeneous cargo loading.
        /// </summary>
        public double HomoLoadDraught(EnumLoadSetId id, DataAttribute<double> tsc, DataAttribute<double> tbal, DataAttribute<double> tbal_h, DataAttribute<double> tbal_n)
        {
            double retValue = 0;
            retValue = InstanceHolder1054.SelectDraught(EnumLoadingCondition.HomogeneousCargoLoading, id, InstanceHolder0205.ReadValue(tsc), InstanceHolder0205.ReadValue(tbal), InstanceHolder0205.ReadValue(tbal_h), InstanceHolder0205.ReadValue(tbal_n));
            return retValue;
        }

        /// <summary>
        /// Same flow, for alternate cargo loading.
        /// </summary>
        public double AltLoadDraught(EnumLoadSetId id, DataAttribute<double> tsc, DataAttribute<double> tbal, DataAttribute<double> tbal_h, DataAttribute<double> tbal_n)
        {
            double retValue = 0;
            retValue = InstanceHolder1054.SelectDraught(EnumLoadingCondition.AlternateCargoLoading, id, InstanceHolder0205.ReadValue(tsc), InstanceHolder0205.ReadValue(tbal), InstanceHolder0205.ReadValue(tbal_h), InstanceHolder0205.ReadValue(tbal_n));
            return retValue;
        }

        /// <summary>
        /// Same flow, for the full sea-going condition.
        /// </summary>
        public double FullLoadDraught(EnumLoadSetId id, DataAttribute<double> tsc, DataAttribute<double> tbal, DataAttribute<double> tbal_h, DataAttribute<double> tbal_n)
        {
            double retValue = 0;
            retValue = InstanceHolder1054.SelectDraught(EnumLoadingCondition.SeaGoingFull, id, InstanceHolder0205.ReadValue(tsc), InstanceHolder0205.ReadValue(tbal), InstanceHolder0205.ReadValue(tbal_h), InstanceHolder0205.ReadValue(tbal_n));
            return retValue;
        }

        /// <summary>
        /// Same flow, for the part sea-going condition.
        /// </summary>
        public double PartLoadDraught(EnumLoadSetId id, DataAttribute<double> tsc, DataAttribute<double> tbal, DataAttribute<double> tbal_h, DataAttribute<double> tbal_n)
        {
            double retValue = 0;
            // The initial zero is always replaced by the SelectDraught result.
            retValue = InstanceHolder1054.SelectDraught(EnumLoadingCondition.SeaGoingPart, id, InstanceHolder0205.ReadValue(tsc), InstanceHolder0205.ReadValue(tbal), InstanceHolder0205.ReadValue(tbal_h), InstanceHolder0205.ReadValue(tbal_n));
            return retValue;
        }
    }
}
