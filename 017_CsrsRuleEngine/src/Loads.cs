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
            m_bendingMoment = UnityInitializer.Resolver.Resolve<BendingMomentInfo>(MatrixRoleKey.Instance.BendingMoment);
            // The shear force is resolved under the BendingMoment key, the same key as the line
            // above.
            m_shearForce = UnityInitializer.Resolver.Resolve<ShearForce>(MatrixRoleKey.Instance.BendingMoment);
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
            m_bendingMoment.StillWaterBendingMomentDesignLoadRatio();
        }

        /// <summary>
        /// Method to calculate the still water bending moment at mid Ship
        /// </summary>
        public void CalculateBendingMomentAtMidShip()
        {
            m_bendingMoment.StillWaterBendingMomentAtMidship();
        }

        /// <summary>
        /// Method to calculate the Bending moment for the envelop curve.
        /// </summary>
        public void CalculateBendingMomentForEnvelopCurve()
        {
            m_bendingMoment.StillWaterBendingMomentAndDesignLoadRatio();
        }
        #endregion

        #region  Shear Force

        /// <summary>
        /// Method to calculate the shear force
        /// </summary>
        public void CalculateShearForce()
        {
            m_shearForce.Calculate();
        }
        #endregion
    }
}
