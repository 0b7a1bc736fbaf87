using System.Collections.Generic;

namespace Csrs.Modeler.Interfaces.Transverse
{
    /// <summary>
    /// Class to get and set the strakes database
    /// </summary>
    public interface ITxStrakeCADModel : ITxStructureProperties
    {
        /// <summary>
        /// Seam Line Properites (Seam Line ID, Seam Line object)
        /// </summary>
        Dictionary<int, ITxSeamLine> SeamLines
        {
            // Keyed by seam line ID.
            get;
        }

        /// <summary>
        /// Strakes Properites (Strake ID, Strake object)
        /// </summary>
        Dictionary<int, ITxStrakes> Strakes
        {
            // Keyed by strake ID.
            get;
        }
    }

    /// <summary>
    /// Interface for strakes
    /// </summary>
    public interface ITxStrakes : IEntity
    {
        /// <summary>
        /// Get or Set Strake ID
        /// </summary>
        int StrakeID
        {
            // Key of this strake in the Strakes dictionary.
            get;
            set;
        }

        /// <summary>
        /// Get or Set Strake Name
        /// </summary>
        string StrakeName
        {
            get;
            set;
        }

        /// <summary>
        /// Get or Set Outer Contour
        /// </summary>
        ITxWire OuterContour
        {
            // The outer contour is the strake's bounding wire. The inner contours are openings
            // inside it.
            get;
            set;
        }

        /// <summary>
        /// Get Inner Contour
        /// </summary>
        List<ITxWire> InnerContour
        {
            // Read-only list. Add and remove inner contours in place.
            get;
        }

        /// <summary>
        /// Get and Set Geometry ID
        /// </summary>
        int GeometryID
        {
            // ID of the geometry that the strake was cut from.
            get;
            set;
        }

        /// <summary>
        /// Method to get the flag to indicate that strake is defined either by seamline or manually
        /// </summary>
        bool IsDefined
        {
            // True when the strake is defined either by seam lines or manually.
            get;
            set;
        }
    }
}
