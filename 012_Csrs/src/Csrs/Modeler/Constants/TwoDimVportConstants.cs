namespace Csrs.Modeler.Constants
{
    /// <summary>
    /// Contains the constants used in TwoDimensionalViewportViewModel class
    /// </summary>
    internal class TwoDimVportConstants
    {
        /// <summary>
        /// Represent the StiffenerOffset.
        /// </summary>
        public const string StiffenerOffset = "StiffenerOffset";

        /// <summary>
        /// Represent the OffsetFrom.
        /// </summary>
        public const string OffsetFrom = "OffsetFrom";

        /// <summary>
        /// Represent the StiffDisplayGroupID.
        /// </summary>
        public const string StiffDisplayGroupID = "StiffDisplayGroupID";

        /// <summary>
        /// Represent the AttachedPlateAngle.
        /// </summary>
        public const string AttachedPlateAngle = "AttachedPlateAngle";

        /// <summary>
        /// Represent the StiffenerDisplayAngle.
        /// </summary>
        public const string StiffenerDisplayAngle = "DisplayAngle";

        /// <summary>
        /// Represent the NodeType.
        /// </summary>
        public const string NodeType = "NodeType";

        /// <summary>
        /// Represent the Radius.
        /// </summary>
        public const string Radius = "Radius";

        /// <summary>
        /// Represent the InputMethod.
        /// </summary>
        public const string InputMethod = "InputMethod";

        /// <summary>
        /// Represent the memberType.
        /// </summary>
        public const string MemberType = "MemberType";

        /// <summary>
        /// Represent the isSelected.
        /// </summary>
        public const string IsSelected = "IsSelected";

        /// <summary>
        /// Represent the strakePts.
        /// </summary>
        public const string StrakePts = "StrakePts";

        /// <summary>
        /// Represent the strakeName.
        /// </summary>
        public const string StrakeName = "StrakeName";

        /// <summary>
        /// Represent the entityData.
        /// </summary>
        public const string EntityData = "EntityData";

        /// <summary>
        /// Represent the edgeMode.
        /// </summary>
        public const string EdgeMode = "EdgeMode";

        /// <summary>
        /// Represent the compartmentMode.
        /// </summary>
        public const string CompartmentMode = "CompartmentMode";

        /// <summary>
        /// Represent the select.
        /// </summary>
        public const string Select = "Select";

        /// <summary>
        /// Represent the StrakeID.
        /// </summary>
        public const string StrakeID = "StrakeID";

        /// <summary>
        /// Represent the corrosion.
        /// </summary>
        public const string Corrosion = "Corrosion";

        /// <summary>
        /// Represent the strakeWidth.
        /// </summary>
        public const string StrakeWidth = "StrakeWidth";

        /// <summary>
        /// Represent the IuternalID.
        /// </summary>
        public const string InternalStrakeID = "InternalStrakeID";

        /// <summary>
        /// Represent the startY.
        /// </summary>
        public const string StartY = "StartY";

        /// <summary>
        /// Represent the startZ.
        /// </summary>
        public const string StartZ = "StartZ";

        /// <summary>
        /// Represent the endY.
        /// </summary>
        public const string EndY = "EndY";

        /// <summary>
        /// Represent the endZ.
        /// </summary>
        public const string EndZ = "EndZ";

        /// <summary>
        /// Represent the Thickness.
        /// </summary>
        public const string Thickness = "Thickness";

        /// <summary>
        /// Represent ther bending efficiency.
        /// </summary>
        public const string BendingEfficiency = "BendingCapacity";

        /// <summary>
        /// Represent ther shear efficiency.
        /// </summary>
        public const string ShearEfficiency = "ShearCapacity";

        /// <summary>
        /// Represent the Material.
        /// </summary>
        public const string Material = "MaterialID";

        /// <summary>
        /// Represent the S-Parameter Material.
        /// </summary>
        public const string SMaterial = "Material";
    }
}
