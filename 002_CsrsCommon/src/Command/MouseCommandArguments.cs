/*
 * Holds one Action string; SetProps assigns it exactly as setting Action directly would.
 */
namespace Csrs.Common.Command
{
    public class MouseCommandArguments
    {
        public MouseCommandArguments()
        {
        }

        public string Action { get; set; }

        public void SetProps(string action) { Action = action; }
    }
}
