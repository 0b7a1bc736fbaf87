/*
 * Fills the view model's shared allSectionsTuples collection with a fixed table of 37 section
 * entries. Each entry pairs a display label with five boolean flags. Rows are appended one by one
 * in the written order, and the collection is not cleared first, so what it holds afterwards
 * depends on its contents before the call.
 */
using Csrs.Common.Base;
using Csrs.Stage2.Common.SelectionInterfaces;
using Csrs.Stage2.Common.ViewInterfaces;
using System;

namespace Csrs.FEModelModule.ViewModel
{
    public partial class ModelTreeViewModel : BaseViewModel, IGroupTreeService, IGroupTreeSync
    {
        #region FuelGroup
        /// <summary>
        /// Each row is Tuple.Create(label, flag1, flag2, flag3, flag4, flag5). The label is a
        /// three-letter code followed by a description in parentheses. Code that reads the
        /// collection by position sees SHL at the front of this block and MSC at the end.
        /// </summary>
        private void PopulateGroupTreeDefaultSectionsMap()
        {
            // Most rows set all five flags to true. The rows that differ are the ones to check
            // when editing a flag column.
            allSectionsTuples.Add(Tuple.Create("SHL (Side Shell)", true, true, true, true, true));
            allSectionsTuples.Add(Tuple.Create("BTM (Bottom Shell)", true, true, true, true, true));
            allSectionsTuples.Add(Tuple.Create("BLG (Bilge)", true, true, true, true, true));
            allSectionsTuples.Add(Tuple.Create("DEC (Upper Deck)", true, true, true, true, true));
            allSectionsTuples.Add(Tuple.Create("INB (Inner Bottom)", true, true, true, true, true));
            // INS has only its fourth flag false. HST, NTS, WVP and NVW follow the same pattern.
            allSectionsTuples.Add(Tuple.Create("INS (Inner Skin BHD)", true, true, true, false, true));
            allSectionsTuples.Add(Tuple.Create("HSP (Hopper Sloping Plate)", true, true, true, true, true));
            // TSP is the first row whose first two flags are false, while its last three are true.
            allSectionsTuples.Add(Tuple.Create("TSP (Topside Sloping Plate)", false, false, true, true, true));
            // LBD sets only the first flag, and SWH further down does the same.
            allSectionsTuples.Add(Tuple.Create("LBD (Long. BHD (Not on Centerline))", true, false, false, false, false));
            // CTB sets only the second and third flags.
            allSectionsTuples.Add(Tuple.Create("CTB (Centerline Long. BHD)", false, true, true, false, false));
            allSectionsTuples.Add(Tuple.Create("TBD (Trans. BHD)", true, true, true, true, true));
            allSectionsTuples.Add(Tuple.Create("BGR (WT Bottom Girder)", true, true, true, true, true));
            allSectionsTuples.Add(Tuple.Create("HST (WT Stringer)", true, true, true, false, true));
            allSectionsTuples.Add(Tuple.Create("WTF (WT Floor)", true, true, true, true, true));
            allSectionsTuples.Add(Tuple.Create("WHP (WT Hopper Web)", true, true, true, true, true));
            allSectionsTuples.Add(Tuple.Create("WVP (WT Vertical  Web)", true, true, true, false, true));
            // WTP sets only the fourth flag, matching NTW and HDF.
            allSectionsTuples.Add(Tuple.Create("WTP (WT Topside Web)", false, false, false, true, false));
            // LSP sets only the third flag.
            allSectionsTuples.Add(Tuple.Create("LSP (Long. Stool (Upper/Lower))", false, false, true, false, false));
            allSectionsTuples.Add(Tuple.Create("STP (Trans. Stool (Upper/Lower))", false, false, true, true, true));
            // HCO sets only the last two flags.
            allSectionsTuples.Add(Tuple.Create("HCO (Hatch Coaming)", false, false, false, true, true));
            allSectionsTuples.Add(Tuple.Create("WTB (WT Boundary)", true, true, true, true, true));
            allSectionsTuples.Add(Tuple.Create("NBG (NT Bottom Girder)", true, true, true, true, true));
            allSectionsTuples.Add(Tuple.Create("NTS (NT Stringer)", true, true, true, false, true));
            allSectionsTuples.Add(Tuple.Create("NDG (NT Deck Girder)", true, true, true, true, true));
            allSectionsTuples.Add(Tuple.Create("NDT (NT Deck Transverse)", true, true, true, true, true));
            allSectionsTuples.Add(Tuple.Create("SWH (Swash BHD)", true, false, false, false, false));
            allSectionsTuples.Add(Tuple.Create("HGT (Hor. Girder on Trans. BHD)", true, true, false, false, false));
            allSectionsTuples.Add(Tuple.Create("NTF (NT Floor )", true, true, true, true, true));
            allSectionsTuples.Add(Tuple.Create("NWP (NT Web in Cargo Tank)", true, true, false, false, false));
            allSectionsTuples.Add(Tuple.Create("NHW (NT Hopper Web)", true, true, true, true, true));
            allSectionsTuples.Add(Tuple.Create("NVW (NT Vertical Web)", true, true, true, false, true));
            allSectionsTuples.Add(Tuple.Create("NTW (NT Topside Web)", false, false, false, true, false));
            allSectionsTuples.Add(Tuple.Create("HDF (Hold Frame)", false, false, false, true, false));
            allSectionsTuples.Add(Tuple.Create("DIA (Diaphragm)", true, true, true, true, true));
            allSectionsTuples.Add(Tuple.Create("BKT (Bracket)", true, true, true, true, true));
            allSectionsTuples.Add(Tuple.Create("FCP (Face Plate)", true, true, true, true, true));
            // MSC is appended last, so after this call it is the final entry added by this method.
            allSectionsTuples.Add(Tuple.Create("MSC (Miscellaneous Plate)", true, true, true, true, true));
        }
        #endregion
    }

}
