/*
 * Two const double factors; ErrorFactor is one tenth of RegenFactor.
 */
namespace Csrs.Modeler.Constants
{
    public class TxConstants
    {
        public const double RegenFactor = 0.01;
        public const double ErrorFactor = 0.001;
    }
}
