/*
 * Holds display texts as nested static classes of const strings. Being const, each text is copied
 * into the code that uses it, so a changed text shows up only where that code is rebuilt.
 */
namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// Texts of the program's entities.
    /// </summary>
    public static class AppStrings
    {
        /// <summary>
        /// Display names of the registered properties of an FE model (FEDataModel).
        /// </summary>
        public static class PropertyKeyValueAttributes
        {
            /// <summary>
            /// Texts for the model's activation and node flags, followed by the titles of its id,
            /// name and type.
            /// </summary>
            public const string ModelActivated = "Model Activated";
            public const string ModelNodeEnabled = "Model Node Enabled";
            public const string ModleIdTitle = "Model Id";
            public const string ModelNameTitle = "Model Name";
            public const string ModelTypeTitle = "Model Type";
            /// <summary>
            /// Six extents, a min and a max for each of the X, Y and Z axes; the Bound set below
            /// keeps the same order.
            /// </summary>
            public const string XMin = "X Min";
            public const string XMax = "X Max";
            public const string YMin = "Y Min";
            public const string YMax = "Y Max";
            public const string ZMin = "Z Min";
            public const string ZMax = "Z Max";
            public const string XMinBound = "X Min Bound";
            public const string XMaxBound = "X Max Bound";
            public const string YMinBound = "Y Min Bound";
            public const string YMaxBound = "Y Max Bound";
            public const string ZMinBound = "Z Min Bound";
            public const string ZMaxBound = "Z Max Bound";
            /// <summary>
            /// Two mesh size texts: the plain one and the one marked as user defined.
            /// </summary>
            public const string MinimumMeshSize = "Minimum Mesh Size";
            public const string MinimumMeshSize_UD = "Minimum Mesh Size, User Defined";
        }
    }
}
