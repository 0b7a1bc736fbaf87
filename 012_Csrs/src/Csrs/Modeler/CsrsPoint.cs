/*
 * Eyeshot point entity that keeps the Point3D given to its constructor in Node, plus a reference
 * id; ToPoint3D returns the live Position.
 */
using devDept.Eyeshot.Entities;
using devDept.Graphics;
using devDept.Geometry;

namespace Csrs.Modeler
{
    class CsrsPoint:Point
    {
        public CsrsPoint(Point3D pos, int size) : 
            base(pos, size)
        {
            Node = pos;
        }
        internal Point3D Node { get; set; }
        internal int RefernceId { get; set; }
        internal Point3D ToPoint3D() => Position;
    }
}
