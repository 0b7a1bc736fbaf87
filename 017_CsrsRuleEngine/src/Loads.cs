using Csrs.Common;
using Microsoft.Practices.Unity;

namespace Csrs.RuleEngine
{
    /// <summary>
    /// This class triggers the Calculations for ultimate limit state of shear force
    /// and bending moment limit state.
    /// </summary>
    public class Loads
    {
        #region Fields

        private BendingMomentInfo m_bendingMoment;
        private ShearForce m_shearForce;

        #endregion

        #region Constructor
        /// <summary>
        /// Constructor to assign the loading matrix element
        /// </summary>
        public Loads()
        {
            // Both helpers are resolved from the shared Unity container when the object is built,
            // so registrations must already be in place.
            m_bendingMoment = UnityInitializer.Resolver.Resolve<BendingMomentInfo>(Csrs.Common.AppContext.Instance.RuleVersion.ToString());
            // The shear force is resolved under the same rule version name as the line above.
            m_shearForce = UnityInitializer.Resolver.Resolve<ShearForce>(Csrs.Common.AppContext.Instance.RuleVersion.ToString());
        }

        #endregion

        #region Load Bending Moment

        /// <summary>
        /// Method to calculate the still water bendingMoment XL ratio
        /// </summary>
        public void CalculateXLRatioForMaxStillWaterBendingMoment()
        {
            // Each public method passes straight through to the resolved helper and keeps no state
            // of its own here.
            m_bendingMoment.CalculateXLRatioForMaxStillWaterBendingMoment();
        }

        /// <summary>
        /// Method to calculate the still water bending moment at mid Ship
        /// </summary>
        public void CalculateBendingMomentAtMidShip()
        {
            m_bendingMoment.CalculateBendingMomentAtMidShip();
        }

        /// <summary>
        /// Method to calculate the Bending moment for the envelop curve.
        /// </summary>
        public void CalculateBendingMomentForEnvelopCurve()
        {
            m_bendingMoment.CalculateBendingMomentForEnvelopCurve();
        }
        #endregion

        #region  Shear Force

        /// <summary>
        /// Method to calculate the shear force
        /// </summary>
        public void CalculateShearForce()
        {
            m_shearForce.CalculateShearForce();
        }
        #endregion
    }
}
