/*
 * Holds one load pattern as public, mutable fields with no logic; draught, gm and kr each carry
 * Default, LMD and Actual floats plus a formula string.
 */
using System.Collections.Generic;

namespace Csrs.DataModelEntities.Model
{
    public class GUILoadPattern
    {
        public int analysisType;
        public string patternName;
        public string condition;

        public float draughtDefault;
        public float draughtLMD;
        public float draughtActual;
        public string draughtFormula;

        public float gmDefault;
        public float gmLMD;
        public float gmActual;
        public string gmFormula;

        public float krDefault;
        public float krLMD;
        public float krActual;
        public string krFormula;

        public int draughtEditable;
        public int gmEditable;
        public int krEditable;
        public int isLMP;
        public int isNoRule;
        public int isUserDefined;
        public int isSysDefined;

        /// <summary>
        /// Both collections start empty with each instance, so they are non-null until reassigned;
        /// nothing here keeps the map and the list in step.
        /// </summary>
        public Dictionary<int, TankInfo> tankInfoMap = new Dictionary<int, TankInfo>();
        public List<TankInfo> lstTankInfo = new List<TankInfo>();

        public GUILoadPattern()
        {

        }
    }
}
