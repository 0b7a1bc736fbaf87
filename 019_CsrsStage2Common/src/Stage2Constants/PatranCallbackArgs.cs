/*
 * Holds four const strings, each of three pipe-separated segments ending in a pipe, with no dotted
 * function name, unlike the calls in PatranCommands.
 */
namespace Csrs.Stage2.Common.Stage2Constants
{
    public class PatranCallbackArgs
    {
        public const string CopyDef_PickedNodes = "csrs_panels|copydef|Nodes_Written|";
        public const string CopyDef_PatranReadNodes = "csrs_panels|copydef|Nodes_Read|";

        public const string Export_FEMAP_csv_Done = "csrs_yield_assess|ResultsExport|CSVDone|";

        public const string Export_Patran_DB_Done = "csrs_yield_assess|ResultsExport|PatDBDone|";
    }
}
