using System;
using Csrs.Common.Base;

namespace Csrs.DataModelEntities.Model
{
    /// <summary>
    /// The draught entry of a load pattern, as the built LoadPattern holds it. (LDCSDraught.cs belongs to another version of the program:
    /// it rests on DataModelContainer, Resourse, PopulateDataDictionaryAttributes, ErrorWarningLogs, Root.CORE.DrivingCharAxleSpacing and LoadPattern.PatternTechName/IsAbnormalLoad/LCLDReference, known nowhere in this program, and is not built.)
    /// </summary>
    [Serializable]
    public class LDCSDraught : BaseItem
    {
        public DataAttribute<float> Default { get; set; } = new DataAttribute<float>();
    }
}
