/*
 * Report option flags for the boundary condition, end beam force and rigid link force checks.
 */
using System;

namespace Csrs.DataModel.Entities
{
    [Serializable]
    public class ReportBCModel : ReportBaseModel
    {
        public bool Boundary_Condition_Check { get; set; }

        public bool End_Beam_Force_Check { get; set; }

        public bool Rigid_Link_Force_Check { get; set; }
    }
}
