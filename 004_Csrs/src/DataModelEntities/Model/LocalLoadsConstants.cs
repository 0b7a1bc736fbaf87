/*
 * Three string constants naming the total, static and dynamic load components.
 */
using Csrs.Common.Validation;
using Csrs.DataModel.Entities;

namespace Csrs.DataModelEntities.Model
{
    public class LocalLoadsConstants
    {
        public const string Component_Total = "Total";
        public const string Component_Static = "Static";
        public const string Component_Dynamic = "Dynamic";
    }
}
