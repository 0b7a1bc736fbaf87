/*
 * Computes a tank's shear values in a fixed order: Gamma from its depth, area and displacement,
 * then R using Gamma, then RatioR, and writes RatioR, R and Gamma to the general log.
 */
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using Microsoft.Practices.Unity;
using Singletons;

namespace Csrs.RuleEngine
{
    public partial class HullGirderShearAssessment
    {
        public void CalcR(TankInformation _tank)
        {
            // Gamma goes into a field first because the R call on the next line reads it.
            m_gamma = m_hullGirderShearAsses.Gamma(_tank.Depth, _tank.Area, _tank.Displacement);
            // R = f(n, zNa, A, Gamma)
            m_r = m_hullGirderShearAsses.R(exponent, _tank.HeightFromNA, _tank.Area, m_gamma);
            m_ratioR = m_hullGirderShearAsses.RatioR(A1AtN50, A2AtN50, A3AtN50, _tank.Length, _tank.Depth, _tank.HeightFromNA, r, ltkCoefficient);
            SingletonHolder092.Write(string.Format("RatioR : {0}", m_ratioR), EnumCategory.General, EnumPriority.Normal);
            SingletonHolder092.Write(string.Format("R : {0} \t Gamma : {1} ", r, m_gamma), EnumCategory.General, EnumPriority.Normal);
        }
    }
}
