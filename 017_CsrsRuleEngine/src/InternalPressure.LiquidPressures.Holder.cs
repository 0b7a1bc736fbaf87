/*
 * Exposes three liquid pressure terms as instance methods that hand their arguments to the static
 * Formula class and return its results unchanged. No state is read or kept here, so the calls need
 * no order.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.DataModel.Entities;
using Csrs.RuleEngine;
using Csrs.Common.CommonEntities;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.StructuralObjects;
using Csrs.DataModel;
using Csrs.DataModelModule;
using Microsoft.Practices.Unity;

namespace Csrs.RuleEngine
{
    public partial class InternalPressure
    {


        /// <summary>
        /// Common term.
        /// </summary>
        /// <returns>Distance in meters.</returns>
        public double Full_l(AssessmentType assessment, ContentType contentType, double z0, double z, double lfs, double phi)
        {
            // The distance comes wholly from Formula.Full_l, with lfs and phi passed in the order
            // received.
            return Formula.Full_l(assessment, contentType, z0, z, lfs, phi);
        }


        /// <summary>
        /// Common term
        /// </summary>
        /// <returns>Distance in meters.</returns>
        public double Full_t(AssessmentType assessment, ContentType contentType, double z0, double z, double btop, double theta)
        {
            return Formula.Full_t(assessment, contentType, z0, z, btop, theta);
        }


        /// <summary>
        /// Calculate the static pressure of liquid of compartment interested.
        /// </summary>
        public DataAttribute<double> StaticLiquidPressure_Pls(AssessmentType assessment, EnumDesignLoadScenario loadScenario, BWEMethodType bweMethod, ContentType contentType, double z, double fcd, double density, double ztop, double ppv, double hair, double pdrop)
        {
            // Formula takes fcd, density, ztop and then z, while this method takes z first, so the
            // arguments are reordered here. A caller must follow this method's order, not
            // Formula's.
            var pressureData = Formula.StaticLiquidPressure_Pls(assessment, loadScenario, bweMethod, contentType, fcd, density, ztop, z, ppv, hair, pdrop);
            return pressureData;
        }
    }
}
