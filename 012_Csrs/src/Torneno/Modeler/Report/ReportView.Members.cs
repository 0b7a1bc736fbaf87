using devDept.Geometry;
using TornenoLabel = devDept.Eyeshot.Entities.Text;

namespace Csrs.Modeler.Report
{
    /// <summary>Members of the report view its callers use that its file lacks (written from those callers).</summary>
    partial class ReportView
    {
        /// <summary>A report label of the text at the point, written in the plane, the given height.</summary>
        private static TornenoLabel PlaceText(Plane plane, Point3D point, string text, int font) => new TornenoLabel(plane, point, text, font);
    }
}
