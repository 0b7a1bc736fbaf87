/*
 * Holds the permissible hull girder bending stresses for four conditions (sea going, harbour and
 * testing, flooded at sea, flooded at harbour) as nullable attributes registered with the BaseItem
 * base.
 */
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;

namespace Csrs.DataModel.Entities
{
    public class PermissibleStress : BaseItem
    {
        private NDataAttribute<double> m_sigmaPermS;

        public NDataAttribute<double> SigmaPermS
        {
            get { return m_sigmaPermS; }
            set { m_sigmaPermS = value; }
        }

        private NDataAttribute<double> m_sigmaPermP;

        public NDataAttribute<double> SigmaPermP
        {
            get { return m_sigmaPermP; }
            set { m_sigmaPermP = value; }
        }

        private NDataAttribute<double> m_sigmaPermF;

        public NDataAttribute<double> SigmaPermF
        {
            get { return m_sigmaPermF; }
            set { m_sigmaPermF = value; }
        }


        /// <summary>
        /// Each stress is registered under its property name with ValidateData, a description and
        /// the unit N/mm2. SigmaPermFp is declared after the constructor but registered here with
        /// the rest, so all four exist once construction ends.
        /// </summary>
        public PermissibleStress()
        {
            m_sigmaPermS = RegisterNewNullProperty<double>("SigmaPermS", ValidateData, "Permissible hull girder bending stress in sea going condition, Sigma_perm", "N/mm2");
            m_sigmaPermP = RegisterNewNullProperty<double>("SigmaPermP", ValidateData, "Permissible hull girder bending stress in harbour and testing condition, Sigma_perm", "N/mm2");
            m_sigmaPermF = RegisterNewNullProperty<double>("SigmaPermF", ValidateData, "Permissible hull girder bending stress in flooded at sea condition, Sigma_perm", "N/mm2");
            m_sigmaPermFp = RegisterNewNullProperty<double>("SigmaPermFp", ValidateData, "Permissible Stress - Flooded at Harbour", "N/mm2");
        }

        private NDataAttribute<double> m_sigmaPermFp;

        public NDataAttribute<double> SigmaPermFp
        {
            get { return m_sigmaPermFp; }
            set { m_sigmaPermFp = value; }
        }
    }
}
