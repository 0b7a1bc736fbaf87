/*
 * Defines integer result codes for modeler operations: zero means success, and the hex literals
 * one to four each mark a different failure.
 */
namespace Csrs.Modeler.Constants
{
    internal class ErrorCodes
    {
        public const int Success = 0x00000;
        public const int OperationAborted = 0x00001;
        public const int OperationFailed = 0x00002;
        public const int InvalidParameters = 0x00003;
        public const int InvalidFilletRadius = 0x00004;
    }
}
