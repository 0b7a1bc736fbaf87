using System.Threading;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// The running numbers that keep the keys of the fatigue screening errors apart.
    /// </summary>
    public static class HashValue
    {
        private static int s_value;

        public static int GetNextValue()
        {
            return Interlocked.Increment(ref s_value);
        }
    }
}
