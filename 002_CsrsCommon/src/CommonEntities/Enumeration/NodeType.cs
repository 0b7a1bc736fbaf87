namespace Csrs.Common.CommonEntities.Enumeration
{
    public enum NodeType
    {
        /// <summary>
        /// Freeform is 0 and is the default node type.
        /// </summary>
        [Localize("Freeform")]
        Freeform,

        [Localize("YIntersection")]
        YIntersection,

        [Localize("ZIntersection")]
        ZIntersection,

        [Localize("ExistingNode")]
        ExistingNode,
        /// <summary>
        /// The node a geometry starts at, as the node rows name it in their IDs; not offered in lists.
        /// </summary>
        [Localize("None")]
        StartNode,
        // Members the 022 font colour converter maps.
        [Localize("None")]
        Root,
        [Localize("None")]
        XLcgNode,
        [Localize("None")]
        YLcgNode,
        [Localize("None")]
        ZLcbNode,
        // Members the modeler reads.
        [Localize("None")]
        Intersection = 9,
        [Localize("None")]
        End = 10,
        [Localize("None")]
        Inline = 11,
        [Localize("None")]
        CSCrossFrame = 12,
        [Localize("None")]
        CSLongFrameNode = 13
    }
}
