/*
 * Plain data holder for one load pattern: its name and analysis type, the draught, kr and gm
 * formulas with their actual values, flags, and required and optional filters. It has no
 * behaviour, so callers read and write the public fields directly.
 */
using Csrs.Common.Base;
using Csrs.Common.Validation;
using Csrs.Common;
using Csrs.DataModel.Entities;
using static Csrs.DataModelEntities.Model.ModelEnum;
using Microsoft.Practices.Unity;

namespace Csrs.DataModelEntities.Model
{
    public class GeneralPatternData
    {
        public string patternName;
        public AnalysisType analysisType;
        /// <summary>
        /// The formula and filter fields start as new instances, so they are non-null after
        /// construction until someone assigns null. The scalar fields start at their defaults: null
        /// strings, zero numbers and false flags.
        /// </summary>
        public LDCSFormula draught = new LDCSFormula();
        public LDCSFormula draughtActual = new LDCSFormula();
        public LDCSFormula kr = new LDCSFormula();
        public LDCSFormula gm = new LDCSFormula();
        public string loadingCondition;
        public float krActual;
        public float gmActual;
        public int extShell;
        public float fps;
        public string isLMP;
        public int harbour;
        public Applicability applyFilter;
        public bool isUserDefined;
        public bool isSysDefined;
        public RequiredFilter requiredFilter = new RequiredFilter();
        public OptionalFilter optionalFilter = new OptionalFilter();
    
    
    }
}
