/*
 * Declares a stiffener group on one geometry, with stiffeners keyed by ID, a settable spacing and
 * a read-only count.
 */
using System.Collections.Generic;

namespace Csrs.Modeler.Interfaces.ILongitudinal
{
    public interface ILongStiffenerGroup
    {
        int GeometryID { get; set; }

        int GroupID { get; set; }

        Dictionary<int, ILongStiffener> Stiffeners { get; }

        double StiffenerSpacing { get; set; }

        int StiffenerCount { get; }
    }
}
