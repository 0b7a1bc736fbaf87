using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Modeler.Interfaces.Transverse;

namespace Csrs.Modeler.Event.Operations
{
    /// <summary>
    /// Base class for update operation used to update geometry.
    /// </summary>
    public abstract class UpdateOperationEventArgs : BaseOperationEventArgs
    {
        /// <summary>
        /// Identifies the geometry whose update is being reported. It is set through the
        /// constructor or the FilterId setter.
        /// </summary>
        private int m_filterId;
        private string m_property;
        /// <summary>
        /// Not set by the constructor, so it defaults to false until assigned.
        /// </summary>
        private bool m_isGraphicsUpdate;


        /// <summary>
        /// A null property name is allowed, and is used by callers such as the tripping bracket
        /// creation.
        /// </summary>
        public UpdateOperationEventArgs(string commandName, int filterId,string property) : base(commandName)
        {
            m_filterId = filterId;
            m_property = property;
        }

        public int FilterId
        {
            get
            {
                return m_filterId;
            }
            set
            {
                m_filterId = value;
            }
        }

        public string Property
        {
            get
            {
                return m_property;
            }

            set
            {
                m_property = value;
            }
        }

        public bool IsGraphicsUpdate
        {
            get
            {
                return m_isGraphicsUpdate;
            }
            set
            {
                m_isGraphicsUpdate = value;
            }
        }
    }

    /// <summary>
    /// Specific class using to update Strake geometry.
    /// </summary>
    public class StrakeUpdateOperationEventArgs : UpdateOperationEventArgs
    {
        public StrakeUpdateOperationEventArgs(string commandName, int filterId, string property) : base(commandName, filterId,property)
        {
        }

        /// <summary>The strake (a seam moved by rubber banding) by the coordinates of its two ends.</summary>
        public StrakeUpdateOperationEventArgs(string commandName, double[] coordinates, string property) : base(commandName, 0, property)
        {
            Coordinates = coordinates;
        }

        /// <summary>Start then end point, x, y and z of each.</summary>
        public double[] Coordinates { get; private set; }

        /// <summary>The update is also sent to the views beside the one it was made in.</summary>
        public bool IsPublishToSibling { get; set; }

        /// <summary>
        /// Carries both end references together with their names and entities, so that a listener
        /// can rebuild the strake between them.
        /// </summary>
        public bool IsGraphicsSelection { get; set; }
        public int StartSegmentId { get; set; }
        public string StartSegmentName { get; set; }
        public int EndSegmentId { get; set; }
        public string EndSegmentName { get; set; }
        /// <summary>
        /// Angle and Offset together describe how the strake is placed relative to its end
        /// references.
        /// </summary>
        public double Angle { get; set; }
        public OffsetMethodsEnum Offset { get; set; }
        public IEntity StartEntity { get; set; }
        public IEntity EndEntity { get; set; }
    }
    /// <summary>
    /// Specific class using to update Stiffener geometry.
    /// </summary>
    public class StiffenerUpdateOperationEventArgs : UpdateOperationEventArgs
    {
        public StiffenerUpdateOperationEventArgs(string commandName, int filterId, string property) : base(commandName, filterId, property)
        {
            
        }
    }

    /// <summary>
    /// Specific class using to update Hull Stringer geometry.
    /// </summary>
    public class HSUpdateOperationEventArgs : UpdateOperationEventArgs
    {
        public HSUpdateOperationEventArgs(string commandName, int filterId, string property) : base(commandName, filterId, property)
        {
            
        }
    }

    /// <summary>
    /// Specific class using to update Tripping bracket geometry.
    /// </summary>
    public class TBUpdateOperationEventArgs : UpdateOperationEventArgs
    {
        public TBUpdateOperationEventArgs(string commandName, int filterId, string property) : base(commandName, filterId, property)
        {
            
        }
    }

    /// <summary>
    /// Specific class using to update flat bar geometry.
    /// </summary>
    public class FBUpdateOperationEventArgs : UpdateOperationEventArgs
    {
        public FBUpdateOperationEventArgs(string commandName, int filterId, string property) : base(commandName, filterId, property)
        {
           
        }
    }

}
