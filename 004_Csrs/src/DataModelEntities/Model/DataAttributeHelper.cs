using Csrs.Common.Base;
using Csrs.Interfaces;
using System;

namespace Csrs.DataModelEntities.Model
{
    internal static class DataAttributeHelper

    {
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
