using System.Collections.Generic;
using System.Linq;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration.ColumnBuckling;
using Csrs.DataModel.Entities;
using CSRS.DAC;

namespace TORNENO.RuleEngineWrapper.RuleEngineCommand
{
    /// <summary>
    /// The section property command of a column section (its caller: the column buckling view
    /// model): Execute computes the section's properties in the engine from its type and
    /// dimensions and writes them into the section's properties. Error 1: no section, or a
    /// dimension of its type missing. Errors are reported under the RSP prefix.
    /// </summary>
    public class ManagedSectionProperty : ManagedRuleCommand
    {
        private ColumnSectionDefinition section_;
        private int errCode_;

        public void setSection(ColumnSectionDefinition section)
        {
            section_ = section;
        }

        public override int Execute()
        {
            if (section_ == null || !section_.SectionType.Nvalue.HasValue)
                return errCode_ = 1;
            Dictionary<string, double?> dims = System.Enum.GetNames(typeof(ColumnSectionDimensions))
                .ToDictionary(n => n, n => ((NDataAttribute<double>)section_.GetItem(n)).Nvalue);
            double[] p = SectionPropertyCalc.Compute((int)section_.SectionType.Nvalue.Value, dims);
            if (p == null)
                return errCode_ = 1;
            ColumnSectionProperties props = section_.SectionProp;
            NDataAttribute<double>[] targets = { props.Apill, props.MomentOfInertiaY, props.MomentOfInertiaZ, props.TorsionalConstant, props.Ipol, props.Cwarp, props.ShearCentreY, props.ShearCentreZ, props.RadiusOfGyrationY, props.RadiusOfGyrationZ };
            for (int i = 0; i < targets.Length; i++)
                targets[i].Nvalue = p[i];
            return errCode_ = 0;
        }

        protected override int getErrCode()
        {
            return errCode_;
        }

        protected override string getAddErrMsg()
        {
            return section_ == null ? string.Empty : section_.Name.Value;
        }

        protected override string getErrPrefix()
        {
            return "RSP";
        }
    }
}
