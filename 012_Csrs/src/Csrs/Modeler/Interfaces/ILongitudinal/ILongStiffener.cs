/*
 * Declares a longitudinal stiffener: a wire entity linked by ID to a geometry, an attached strake
 * and a group, and placed by a root node, an angle and a plane.
 */
using Csrs.Modeler.Enum;
using Csrs.Modeler.Interfaces.Transverse;

namespace Csrs.Modeler.Interfaces.ILongitudinal
{
    public interface ILongStiffener : ITxWire, IEntity
    {
        int StiffenerID { get; set; }

        int GeometryID { get; set; }

        int AttachedStrakeID { get; set; }

        int GroupID { get; set; }

        double Angle { get; set; }

        ITxNode RootPoint { get; set; }

        ITxNode WebEnd { get; }

        EPlaneType Plane { get; set; }

        void Initialize(ITxNode rootPoint, double angle);

        /// <summary>
        /// Both factors are nullable and optional, so either may be left out.
        /// </summary>
        void UpdateStiffener(double? flangeFactor = null, double? webFactor = null);
    }
}
