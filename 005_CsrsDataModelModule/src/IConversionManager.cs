/*
 * Declares two steps that each take a file version number and the latest versioned root.
 */
using Csrs.Common.Interfaces;

namespace Csrs.DataModelModule
{
    public interface IConversionManager
    {
        void RunConversion(int fileVersion, IVersionedRoot latestRoot);
        void FillOldRoots(int fileVersion, IVersionedRoot latestRoot);
    }
}
