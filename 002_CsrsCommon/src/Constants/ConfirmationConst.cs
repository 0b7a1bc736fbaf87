/*
 * Two string constants; TVCalcTitle holds "TVTitle", not its own name.
 */
namespace Csrs.Common.Constants
{
    public class ConfirmationConst
    {
        public const string TVCalcTitle = "TVTitle";
        public const string TVReCalc = "TVReCalc";
    }
}
