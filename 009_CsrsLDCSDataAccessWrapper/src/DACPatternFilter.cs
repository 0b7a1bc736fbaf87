namespace Csrs.LDCSDataAccessWrapper
{
    /// <summary>
    /// The filter values of a tanker master pattern query (GetFilterData): the code strings put in
    /// the SQL and the flags that add the conditional pattern terms.
    /// </summary>
    public class DACPatternFilterOT
    {
        public string aTypeString;
        public string mTypeString;
        public string nString;
        public string shipTypeStr;
        public string versionStr;
        public string optionStr;
        public bool crossTieFlag;
        public bool lmAFlag;
        public bool lmEFlag;
    }

    /// <summary>
    /// The filter values of a bulk carrier master pattern query (GetFilterData).
    /// </summary>
    public class DACPatternFilterBC
    {
        public string aTypeString;
        public string mTypeString;
        public string nString;
        public string shipTypeStr;
        public string versionStr;
        public string optionStr;
        public string mhsString;
        public string mpStr;
        public string bhl;
        public string bcLmdBLAString;
        public string bcLmdBLFString;
        public string bcLmdBTEString;
        public bool notationAFlag;
        public bool bhlFlag;
        public bool lmBLAFlag;
        public bool lmBLFFlag;
        public bool lmBTEFlag;
    }
}
