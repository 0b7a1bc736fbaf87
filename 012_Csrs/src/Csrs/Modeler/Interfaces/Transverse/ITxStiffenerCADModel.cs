using Csrs.Modeler.Enum;
using Csrs.Modeler.Interfaces.ILongitudinal;
using devDept.Geometry;
using System.Collections.Generic;

namespace Csrs.Modeler.Interfaces.Transverse
{
    /// <summary>
    /// Class to get and set the Stiffeners Database
    /// </summary>
    public interface ITxStiffenerCADModel : ITxStructureProperties
    {
        /// <summary>
        /// Stiffener Properties (Group ID, Stiffener Collection)
        /// </summary>
        Dictionary<int, ITxStiffenerGroup> StiffenerGroups
        {
            // Keyed by group ID.
            get;
        }

        /// <summary>
        /// All stiffener properties, keyed by stiffener ID.
        /// </summary>
        Dictionary<int, ITxStiffenerProperty> Stiffeners
        {
            // Read-only reference. Change the contents of the dictionary rather than replacing it.
            get;
        }
    }

    /// <summary>
    /// Group of stiffeners placed along one geometry at a set spacing and angle.
    /// </summary>
    public interface ITxStiffenerGroup
    {
        /// <summary>
        /// Key of this group in the StiffenerGroups dictionary. Each stiffener refers back to it
        /// through StiffenerGroupID.
        /// </summary>
        int GroupID { get; set; }
        string GroupName { get; set; }
        /// <summary>
        /// ID of the geometry the group is placed on.
        /// </summary>
        int GeometryID { get; set; }
        List<ITxStiffenerProperty> Stiffeners { get; }
        /// <summary>
        /// Read-only count of the stiffeners in the group.
        /// </summary>
        int StiffenerCount { get; }
        /// <summary>
        /// Distance between neighbouring stiffeners in the group.
        /// </summary>
        double StiffenerSpacing { get; set; }
        /// <summary>
        /// Angle with X axis 
        /// </summary>
        double Angle { get; set; }
        /// <summary>
        /// The group's transverse stiffeners, kept apart from Stiffeners.
        /// </summary>
        List<ITxStiffenerProperty> TransverseStiffeners { get; }
    }

    /// <summary>
    /// A single stiffener, modelled as a line that runs between a start limit entity and an end
    /// limit entity.
    /// </summary>
    public interface ITxStiffenerProperty : ITxLine
    {
        /// <summary>
        /// ID of the structure that owns the stiffener.
        /// </summary>
        int StructureID { get; set; }
        /// <summary>
        /// Key of this stiffener in the Stiffeners dictionary.
        /// </summary>
        int StiffenerID { get; set; }
        string StiffenerName { get; set; }
        /// <summary>
        /// Angle with X axis 
        /// </summary>
        double Angle { get; set; }
        /// <summary>
        /// The segment IDs pair with StartSegment and EndSegment. Keep each ID and its entity in
        /// step when either is changed.
        /// </summary>
        int StartSegmentID { get; set; }
        int EndSegmentID { get; set; }
        IEntity StartSegment { get; set; }
        IEntity EndSegment { get; set; }
        /// <summary>
        /// ID of the owning group, which matches the group's GroupID.
        /// </summary>
        int StiffenerGroupID { get; set; }
    }
}
