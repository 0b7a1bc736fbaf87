namespace Csrs.Modeler.Entities
{
    /// <summary>
    /// Shared ID counter of the group tree nodes (GroupNodeModel takes the next free ID from it).
    /// </summary>
    public static class GroupNode
    {
        public static int UniqueID { get; set; }

        public static void IncrementUniqueID()
        {
            UniqueID++;
        }
    }
}
