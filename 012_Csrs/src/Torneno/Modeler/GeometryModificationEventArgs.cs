/*
 * Event data carrying the section and geometry identifiers of a modification.
 */
namespace Csrs.Modeler
{
    using System;
    public class GeometryModificationEventArgs : EventArgs
    {
        public int SectionID { get; set; }
        public int GeometryID { get; set; }
    }
}
