/*
 * Sets up the scantling of a corrugated element by copying both flange breadths, deriving the web
 * breadth and setting the thickness, then calls CalculateSection. It optionally records the
 * web-breadth inputs and reports the three breadths.
 */
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using System;

namespace Csrs.RuleEngine
{
    public partial class LCBLocalScantling
    {
        public void Calculate()
        {
            Scantling.Flange1.Breadth.Value = Elem.Flange1.Dimension.Value;
            Scantling.Flange2.Breadth.Value = Elem.Flange2.Dimension.Value;
            // Web breadth is the hypotenuse of projected breadth b and corrugation depth dcg, e.g.
            // b = 300, dcg = 400 gives 500 mm.
            Scantling.Web.Breadth.Value = Math.Sqrt(Math.Pow((double)Elem.ProjectedWeb.Dimension.Value, 2) + Math.Pow((double)Elem.CorrugationDepth.Dimension.Value, 2));
            Scantling.Thickness.Value = EffectiveTW;
            CalculateSection();

            if (Composite.IntermediateCalc)
            {
                // Both inputs b and dcg are logged under the same rule reference.
                Scantling.Web.Breadth.AddIntermediateCalc(Elem.ProjectedWeb.Dimension.Value.CSRIntermediateCalc("Projected web breadth, b", "mm"), "1-6-4/1.2.1", "");
                Scantling.Web.Breadth.AddIntermediateCalc(Elem.CorrugationDepth.Dimension.Value.CSRIntermediateCalc("Depth of corrugation, dcg", "mm"), "1-6-4/1.2.1", "");
            }
            // Each report line starts with a line break so the entries stack.
            CSRReport(string.Format("\r\nFlange 1 Breadth (Bf1): {0}", Scantling.Flange1.Breadth.Value), EnumCategory.General, EnumPriority.Low);
            CSRReport(string.Format("\r\nFlange 2 Breadth (Bf2): {0}", Scantling.Flange2.Breadth.Value), EnumCategory.General, EnumPriority.Low);
            CSRReport(string.Format("\r\nBreadth of web (Bw): {0}", Scantling.Web.Breadth.Value), EnumCategory.General, EnumPriority.Low);
        }
    }
}
