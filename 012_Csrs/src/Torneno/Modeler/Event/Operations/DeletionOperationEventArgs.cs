using System;
using System.Linq;
using Csrs.Modeler.Interfaces.Transverse;

namespace Csrs.Modeler.Event.Operations
{
    /// <summary>
    /// DeletionOperationEventArgs
    /// </summary>
    public class DeletionOperationEventArgs : BaseOperationEventArgs
    {
        /// <summary>
        /// DeletionOperationEventArgs constructor
        /// </summary>
        /// <param name="commandName">Command Name</param>
        /// <param name="selectedEntities">List of selected entities</param>
        public DeletionOperationEventArgs(string commandName, double[] selectedEntities) : base(commandName)
        {
            // This overload leaves IsGraphicsSelection false and SelectedGraphicsEntities null;
            // only the ids are carried.
            SelectedEntities = selectedEntities;
        }

        /// <summary>
        /// DeletionOperationEventArgs constructor
        /// </summary>
        /// <param name="commandName">Command Name</param>
        /// <param name="selectedEntities">List of selected entities</param>
        public DeletionOperationEventArgs(string commandName, params IEntity[] selectedEntities) : base(commandName)
        {
            // A null or empty array leaves SelectedEntities null rather than empty, so readers
            // must check for null before iterating.
            if (selectedEntities != null && selectedEntities.Count() > 0)
            {
                // Ids are copied out in the same order as the entities, so SelectedEntities[k]
                // belongs to SelectedGraphicsEntities[k].
                SelectedEntities = selectedEntities.Select(p=>(double)p.ID).ToArray();
                m_selectedEntities = selectedEntities;
                // Set only when at least one entity was passed, so the flag also signals that
                // SelectedGraphicsEntities is non-null.
                m_isGraphicsSelection = true;
            }
        }

        bool m_isGraphicsSelection = false;
        IEntity[] m_selectedEntities;
        /// <summary>
        /// List of selected entities
        /// </summary>
        public double[] SelectedEntities { get; private set; }

        /// <summary>
        /// True if selected entities are graphics selection
        /// </summary>
        public bool IsGraphicsSelection { get => m_isGraphicsSelection; set => m_isGraphicsSelection = value; }
        /// <summary>
        /// List of selected graphics entities
        /// </summary>
        public IEntity[] SelectedGraphicsEntities { get => m_selectedEntities; }
    }
}
