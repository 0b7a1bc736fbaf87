using Csrs.Common.Base;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// Holds the still water and wave induced bending moments for hogging and sagging. None of the
    /// four attributes is set up by the constructor, so each stays null until assigned.
    /// </summary>
    public class BendingMomentProp : BaseItem
    {
        public BendingMomentProp():
            base()
        {
        }

        /// <summary>
        /// Still water Hogging Moment
        /// </summary>
        public DataAttribute<double> MswHog { get; set; }

        /// <summary>
        /// Still water Saging Moment
        /// </summary>
        public DataAttribute<double> MswSag { get; set; }

        /// <summary>
        /// Wave induced Hogging Moment
        /// </summary>
        public DataAttribute<double> MwvHog { get; set; }

        /// <summary>
        /// Wave induced Saging Moment
        /// </summary>
        public DataAttribute<double> MwvSag { get; set; }
    }
}
