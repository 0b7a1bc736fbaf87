/*
 * Exposes principal-particular calculations and rule checks for a ship, forwarding each call to a
 * PrincipalParticular implementation chosen by the current rule version. The implementation is
 * resolved once, in the constructor, and reused for every later call. Only RuleVersion goes
 * elsewhere, to a ProjectSetup instance the class creates itself.
 */
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common;
using Microsoft.Practices.Unity;
using System;

namespace Csrs.RuleEngine
{
    public class BasicData
    {
        private ProjectSetup CurrentProject;
        /// <summary>
        /// Assigned only in the constructor, so a rule version set after this object exists does
        /// not change which implementation answers its calls.
        /// </summary>
        private PrincipalParticular CurrentPrincipalParticular;

        public BasicData()
        {
            CurrentProject = new ProjectSetup();
            // The principal-particular implementation is resolved under the name of the selected
            // rule version, so the registration made for that version answers.
            CurrentPrincipalParticular = UnityInitializer.Resolver.Resolve<PrincipalParticular>(Csrs.Common.AppContext.Instance.RuleVersion.ToString());
        }

        public double BlockCoefficient_Cb(double l, double b, double tsc, double mouldedDisplacement)
        {
            return CurrentPrincipalParticular.BlockCoefficient_Cb(l, b, tsc, mouldedDisplacement);
        }

        public double MouldedDisplacement_Delta(double l, double b, double tsc, double cb)
        {
            return CurrentPrincipalParticular.MouldedDisplacement_Delta(l, b, tsc, cb);
        }

        public double RuleLength_L(double lwl, double lpp, bool rudder_stock, double dfp)
        {
            return CurrentPrincipalParticular.RuleLength_L(lwl, lpp, rudder_stock, dfp);
        }

        public double DistanceBetweenAEAP(double l , double lpp, double dfp)
        {
            return CurrentPrincipalParticular.DistanceBetweenAEAP(l, lpp, dfp);
        }

        /// <summary>
        /// The check methods return whatever string the resolved implementation produces; this
        /// class adds no interpretation of its own.
        /// </summary>
        public string RuleLength_LCheck(double l, ShipType shipType)
        {
            return CurrentPrincipalParticular.RuleLength_LCheck(l, shipType);
        }

        public string FBLength_LCheck(double l , ShipType shipType)
        {
            return CurrentPrincipalParticular.FBLength_LCheck(l, shipType);
        }

        public string RuleLengthMouldedBreadth_Check(double l, double b)
        {
            return CurrentPrincipalParticular.RuleLengthMouldedBreadth_Check(l, b);
        }

        public string MouldedBreadthMouldedDepth_Check(double l, double d)
        {
            return CurrentPrincipalParticular.MouldedBreadthMouldedDepth_Check(l, d);
        }

        public string BlockCoefficient_CbCheck(double cb)
        {
            return CurrentPrincipalParticular.BlockCoefficient_CbCheck(cb);
        }

        public string DoubleBottom_Check(double b, double heightDoubleBottom, ShipType shipType)
        {
            return CurrentPrincipalParticular.DoubleBottom_Check(b, heightDoubleBottom, shipType);
        }

        public string DoubleSideWidth_Check(double deadWeight, ShipType shipType , double doubleSideWidth)
        {
            return CurrentPrincipalParticular.DoubleSideWidth_Check(deadWeight, shipType, doubleSideWidth);
        }

        /// <summary>
        /// Passes the date to the ProjectSetup owned by this instance; it does not re-resolve
        /// CurrentPrincipalParticular.
        /// </summary>
        public void RuleVersion(DateTime? date)
        {
            CurrentProject.RuleVersion(date);
        }

        public double UnladenGrabMass(double l , EnumClassNotation ClassNotation)
        {
            return CurrentPrincipalParticular.UnladenGrabMass(l, ClassNotation);
        }
    }
}
