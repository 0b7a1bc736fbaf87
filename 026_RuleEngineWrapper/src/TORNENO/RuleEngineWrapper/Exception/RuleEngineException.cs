using System;

namespace TORNENO.RuleEngineWrapper.Exception
{
    /// <summary>
    /// The error channel a command holds for the native engine's exceptions. The commands create it
    /// with themselves and dispose it last.
    /// </summary>
    public sealed class RuleEngineException : IDisposable
    {
        /// <summary>Nothing native is held behind it in this build.</summary>
        public void Dispose()
        {
        }
    }
}
