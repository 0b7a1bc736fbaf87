using Csrs.Common.Base;
using Csrs.Interfaces;
using System;

namespace Csrs.DataModelEntities.Model
{
    internal static class DataAttributeHelper

    {
        /// <summary>
        /// The number of the module (CsrsModule) a feature (a view or model name) belongs to: the
        /// module whose name the feature's name starts with; 0 when none.
        /// </summary>
        internal static int GetEnumValueFromFeatureName(string featureName)
        {
            foreach (Csrs.Common.CommonEntities.Enumeration.CsrsModule module in Enum.GetValues(typeof(Csrs.Common.CommonEntities.Enumeration.CsrsModule)))
            {
                if (featureName != null && featureName.StartsWith(module.ToString()))
                {
                    return (int)module;
                }
            }
            return 0;
        }

        /// <summary>
        /// Whether the joint type is the bent one (its thicknesses then carry bending moment
        /// forces); null when there is no joint type.
        /// </summary>
        internal static DataAttribute<bool> TypeBMForce(NDataAttribute<Csrs.DataModel.Entities.Enums.FatigueJointType> jointType)
        {
            return jointType == null ? null : new DataAttribute<bool>(jointType.Nvalue == Csrs.DataModel.Entities.Enums.FatigueJointType.Bent);
        }

        /// <summary>
        /// Handles a property that is not checked (read-only, not requested or none): runs action.
        /// </summary>
        internal static void ProcessStaticPropertyAction(IDataAttribute prop, Action action)
        {
            action?.Invoke();
        }

        /// <summary>
        /// Extends the attribute's own value test: a double of -1 or a null or empty string counts
        /// as having no value.
        /// </summary>
        internal static bool HasSomeValue(this IDataAttribute prop)
        {
            DataAttribute<double> da1 = prop as DataAttribute<double>;
            DataAttribute<string> da2 = prop as DataAttribute<string>;

            if (da1 != null)
            {
                if (da1.Value.Equals(-1))
                {
                    return false;
                }
            }

            if (da2 != null)
            {
                if (string.IsNullOrEmpty(da2.Value))
                {
                    return false;
                }

            }
            // Only reached when neither marker matched, so the attribute's own test decides.
            return prop.HasValue;
        }
    }
}
