/*
 * Holds two fixed group names as compile-time string constants. The class has no fields or
 * behaviour of its own, so the constants are read through the type name.
 */
using System.Runtime.CompilerServices;
using Microsoft.Practices.Unity;
using Csrs.Common.Base;
using Csrs.Common.ValidationRules;
using Csrs.Common.Validation;
using Csrs.Common.CommonEntities;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Constants;
using Csrs.Common.StructuralObjects;
using Csrs.Common;
using Newtonsoft.Json;

namespace Csrs.DataModelEntities.Model.Stage2Model.FEModel
{
    public class GroupForSearchTank
    {
        public const string ExternalShell = "External Shell";
        public const string WaterTight = "Water Tight Elements";
        public GroupForSearchTank()
        {

        }
    }
}
