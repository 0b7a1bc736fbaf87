using System.Collections.Generic;
using Csrs.DataModel.Entities;

namespace TORNENO.RuleEngineWrapper.DAC
{
    public partial class DataAccess
    {
        /// <summary>
        /// Reads the panel buckling results the engine holds for the load case: a row of each
        /// panel (FillEppData), written from its caller (the panel buckling screen).
        /// </summary>
        public unsafe void ReadPanelBucklingResults(int lcid, List<EppDTO> rows)
        {
            fillErrMsg(0);
            int count = c2cs.PanelBucklingResultCount(lcid);
            for (int i = 0; i < count; i++)
            {
                CSRS.HDF.PnlBuckResult result;
                c2cs.GetPanelBucklingResult(lcid, i, &result);
                FillEppData(lcid, &result, rows);
            }
            System.GC.KeepAlive(this);
        }
    }
}
