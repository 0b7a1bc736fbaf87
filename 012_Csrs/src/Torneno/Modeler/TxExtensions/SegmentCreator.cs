/*
 * Declares an empty class with only a parameterless constructor.
 */
using Csrs.Modeler.Interfaces.Transverse;
using devDept.Eyeshot.Entities;
using devDept.Geometry;

namespace Csrs.Modeler.TxExtensions
{
    class SegmentCreator
    {
        public SegmentCreator()
        { }
    }
}
