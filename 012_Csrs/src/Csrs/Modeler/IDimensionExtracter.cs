/*
 * Declares one operation that turns a composite curve of a given stiffener profile type into
 * Eyeshot dimension entities at a font size.
 */
using Csrs.Common.CommonEntities.Enumeration;
using devDept.Eyeshot.Entities;
using System.Collections.Generic;

namespace Csrs.Modeler
{
    public interface IDimensionExtracter
    {
        List<Dimension> ExtractDimension(CompositeCurve compCurve, StiffenerProfileType stiffenerProType, double dimensionFontSize, Dictionary<string, object> DimensionPoints);
    }
}
