using System;

namespace Csrs.DataModelEntities.Enums
{
    /// <summary>
    /// Enum for StiffenerWeb direction.
    /// </summary>
    public enum StfWebDir
    {
        /// <summary>
        /// Json.NET reads these attributes only on properties and fields, so enum members may still
        /// be written by name.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("Stiffener Side")]
        StiffenerSide = 1,
        [Newtonsoft.Json.JsonProperty("Reversed Stiffener Side")]
        ReversedStiffenerSide = 2,
        [Newtonsoft.Json.JsonProperty("By Orientation Vector")]
        ByOrientationVector = 3
    }

    /// <summary>
    /// Enum for the displacement calculation methods
    /// </summary>
    public enum RelDispCalcMethod
    {
        /// <summary>
        /// Values start at 1, so zero matches neither method.
        /// </summary>
        M1 = 1,
        M2 = 2
    }
}

namespace Csrs.DataModel.Entities.Enums
{
    /// <summary>
    /// Enum for the way an axis is defined
    /// </summary>
    public enum DefineAxisType
    {
        /// <summary>
        /// Values start at 1, so default(DefineAxisType) is neither ByNode nor ByVector.
        /// </summary>
        ByNode = 1,
        ByVector = 2,
        // Members the fatigue assessment uses.
        ByElement,
        Decals,
        Global,
        Normal,
        ThreeNodes
    }
}
