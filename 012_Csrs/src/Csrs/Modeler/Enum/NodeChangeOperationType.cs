namespace Csrs.Modeler.Enum
{
    /// <summary>
    /// Enum to define node change operation type
    /// </summary>
    public enum NodeChangeOperationType
    {
        /// <summary>
        /// Node Type
        /// </summary>
        NodeType,

        /// <summary>
        /// Node Y
        /// </summary>
        Y,

        /// <summary>
        /// Node Z
        /// </summary>
        Z,

        /// <summary>
        /// Connection Type
        /// </summary>
        ConnectionType,

        /// <summary>
        /// Node Radius
        /// </summary>
        Radius,

        /// <summary>
        /// Node Selection
        /// </summary>
        Selection,
    }
}
