/*
 * Numbers mouse buttons 0 to 5, with None as 0.
 */
namespace Csrs.Common.EventAggregator
{
    public enum MouseButtons
    {
        None = 0,
        Left = 1,
        Right = 2,
        Middle = 3,
        XButton1 = 4,
        XButton2 = 5
    }
}
