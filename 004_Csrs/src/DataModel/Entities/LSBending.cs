/*
 * Holds eight nullable double stress values for hull bending, each family (SigmaL, SigmaLP,
 * SigmaLF, SigmaLFp) split into a hogging and a sagging value. The constructor registers every
 * value as a named attribute with a label and the unit N/mm2. The properties return those
 * attribute objects themselves, so callers read and write values through them rather than through
 * plain doubles.
 */
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using System.Diagnostics.CodeAnalysis;

namespace Csrs.DataModel.Entities
{
    // LS 4.8E Wave Induced Stresses
    public class LSBending : BaseItem
    {
        #region Members

        /// <summary>
        /// Each field holds the attribute returned by registration in the constructor; the fields
        /// are not readonly, so a property setter can replace that object.
        /// </summary>
        private NDataAttribute<double> m_sigmaLHog;
        private NDataAttribute<double> m_sigmaLSag;
        private NDataAttribute<double> m_sigmaLPHog;
        private NDataAttribute<double> m_sigmaLPSag;
        private NDataAttribute<double> m_sigmaLFHog;
        private NDataAttribute<double> m_sigmaLFSag;
        private NDataAttribute<double> m_sigmaLFpHog;
        private NDataAttribute<double> m_sigmaLFpSag;
        #endregion
        #region Constructors and Overrides
        public LSBending()
        {
            // Every registration passes the property name through nameof, so renaming a property
            // keeps the registered key in step. All eight share the validator, the flag true, the
            // unit and EnumInputType.Automatic.
            m_sigmaLHog = RegisterNewNullProperty<double>(nameof(SigmaLHog), ValidateData, "Normal stress in Hogging condition,Sigma_L", true, "N/mm2", EnumInputType.Automatic);
            m_sigmaLSag = RegisterNewNullProperty<double>(nameof(SigmaLSag), ValidateData, "Normal stress in Sagging condition,Sigma_L", true, "N/mm2", EnumInputType.Automatic);
            m_sigmaLPHog = RegisterNewNullProperty<double>(nameof(SigmaLPHog), ValidateData, "Normal stress in Hogging condition,Sigma_L", true, "N/mm2", EnumInputType.Automatic);
            m_sigmaLPSag = RegisterNewNullProperty<double>(nameof(SigmaLPSag), ValidateData, "Normal stress in Sagging condition,Sigma_L", true, "N/mm2", EnumInputType.Automatic);
            m_sigmaLFHog = RegisterNewNullProperty<double>(nameof(SigmaLFHog), ValidateData, "Normal stress in Hogging condition,Sigma_L", true, "N/mm2", EnumInputType.Automatic);
            m_sigmaLFSag = RegisterNewNullProperty<double>(nameof(SigmaLFSag), ValidateData, "Normal stress in Sagging condition,Sigma_L", true, "N/mm2", EnumInputType.Automatic);
            // Only the SigmaLFp pair has labels of its own; the other six share the two Sigma_L
            // hogging and sagging labels, so the property name is what tells them apart.
            m_sigmaLFpHog = RegisterNewNullProperty<double>(nameof(SigmaLFpHog), ValidateData, "Flooded At Harbour - Hogging", true, "N/mm2", EnumInputType.Automatic);
            m_sigmaLFpSag = RegisterNewNullProperty<double>(nameof(SigmaLFpSag), ValidateData, "Flooded At Harbour - Sagging", true, "N/mm2", EnumInputType.Automatic);
        }

        /// <summary>
        /// Setters only assign the field and do not register the new object, so whatever
        /// registration did for the original instance is not repeated for a replacement.
        /// </summary>
        public NDataAttribute<double> SigmaLHog { get => m_sigmaLHog; set => m_sigmaLHog = value; }
        public NDataAttribute<double> SigmaLSag { get => m_sigmaLSag; set => m_sigmaLSag = value; }
        public NDataAttribute<double> SigmaLPHog { get => m_sigmaLPHog; set => m_sigmaLPHog = value; }
        public NDataAttribute<double> SigmaLPSag { get => m_sigmaLPSag; set => m_sigmaLPSag = value; }
        public NDataAttribute<double> SigmaLFHog { get => m_sigmaLFHog; set => m_sigmaLFHog = value; }
        public NDataAttribute<double> SigmaLFSag { get => m_sigmaLFSag; set => m_sigmaLFSag = value; }
        public NDataAttribute<double> SigmaLFpHog { get => m_sigmaLFpHog; set => m_sigmaLFpHog = value; }
        public NDataAttribute<double> SigmaLFpSag { get => m_sigmaLFpSag; set => m_sigmaLFpSag = value; }
        #endregion
    }
}
