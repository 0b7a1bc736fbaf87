/*
 * Internal contract for ruler hosts; UpdateRulers takes the origin by ref, so an implementer may
 * change the caller's point.
 */
using Csrs.Modeler.Structures;
using System.Windows;

namespace Csrs.Modeler.Interfaces
{
    internal interface IRulerHost
    {
        void UpdateRulers(CsrsRange horizontal, CsrsRange vertical, ref devDept.Geometry.Point2D origin);

        Point CurrentLocation { get; set; }
    }
}
