using devDept.Geometry;

namespace Csrs.Modeler
{
    // The kinds of end-point position that record the strake they lie on back on their data model
    // (written from their caller, SectionGeometry.CreateEppIDlistForStrakeID).

    /// <summary>An end-point position on a transverse bulkhead.</summary>
    internal class LongTransverseBulkhead : EndPointPosition
    {
        internal LongTransverseBulkhead(int geomId, Point3D start, Point3D end, int eppId, double breadth, string label)
            : base(geomId, start, end, eppId, breadth, label) { }
    }

    /// <summary>An end-point position on an inner bulkhead.</summary>
    internal class LongInnerBulkHead : EndPointPosition
    {
        internal LongInnerBulkHead(int geomId, Point3D start, Point3D end, int eppId, double breadth, string label)
            : base(geomId, start, end, eppId, breadth, label) { }
    }

    /// <summary>An end-point position on the bottom of the U-shaped shell.</summary>
    internal class LongBottom_UShell : EndPointPosition
    {
        internal LongBottom_UShell(int geomId, Point3D start, Point3D end, int eppId, double breadth, string label)
            : base(geomId, start, end, eppId, breadth, label) { }
    }

    /// <summary>An end-point position on a diaphragm.</summary>
    internal class LongDiaphram : EndPointPosition
    {
        internal LongDiaphram(int geomId, Point3D start, Point3D end, int eppId, double breadth, string label)
            : base(geomId, start, end, eppId, breadth, label) { }
    }
}
