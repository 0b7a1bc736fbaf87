using System;

namespace Csrs.RuleEngine
{
	public class PlasticSectionModulusFormula_April2013: PlasticSectionModulusFormula_July2012
	{
		public PlasticSectionModulusFormula_April2013()
		{

		}

		// (23) Effective net plastic modulus Zpl for combined weld area and flange stiffener
		public static new double EffectiveNetPlasticModulus_Zpl(double fw, double hw, double tw, double gamma, double af, double hfctr, double bfctr, double phiw)
		{
			double zpl = 0;

			// Calculation when the web stiffener weld angle (phiw) is less than 75 degree
			if(phiw < 75)
			{
				// Angles are in degrees, converted to radians for Math.Sin and Math.Cos. The
				// divisors 2000 and 1000 come from the rule formula and set the output units.
				zpl = ((fw * hw * hw * tw * Math.Sin(phiw * (Math.PI / 180))) / 2000) + (((2 * gamma - 1) * af * (hfctr * Math.Sin(phiw * (Math.PI / 180)) - bfctr * Math.Cos(phiw * (Math.PI / 180)))) / 1000);
			}
			// Calculation when the web stiffener weld angle (phiw) is equal or greater than 75 degrees
			else if(phiw >= 75 && phiw <= 90)
			{
				// Uses sin = 1 and cos = 0, so at 90 degrees this matches the sloped formula.
				zpl = ((fw * hw * hw * tw) / 2000) + (((2 * gamma - 1) * af * hfctr) / 1000);
			}

			// Stays 0 for angles above 90 and for NaN.
			return zpl;
		}

	}
}
