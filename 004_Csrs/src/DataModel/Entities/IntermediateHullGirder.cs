/*
 * Holds one section's intermediate hull girder values: load combination factors, wave and still
 * water bending moments, stresses, correction coefficients, neutral axis height and net moments of
 * inertia. Each value is wrapped in a DataAttribute that carries a value, a description and a
 * unit. Initialize copies the neutral axis and the inertias from the section's stiffener
 * definition, and the Z of Lcp from the section's local orientation. Accept hands the object to a
 * rule calculator's Visit overload, and Clone gives a shallow copy.
 */
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using System;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// Runtime serialization of this class also needs every field type, including DataAttribute,
    /// AssessmentType and Point3D, to be serializable, or serializing an instance fails.
    /// </summary>
    [Serializable]
    public class IntermediateHullGirder
    {
        private DataAttribute<double> m_cwv;
        private DataAttribute<double> m_cwh;
        private DataAttribute<double> m_mwvLC;
        private DataAttribute<double> m_mwhLC;
        private DataAttribute<double> m_fp;

        private DataAttribute<double> m_cw;
        private DataAttribute<double> m_mwh;
        private DataAttribute<double> m_mswHog;
        private DataAttribute<double> m_mswSag;
        private DataAttribute<double> m_mwvHog;
        private DataAttribute<double> m_mwvSag;
        private DataAttribute<double> m_sigmHgHog;
        private DataAttribute<double> m_sigmHgSag;
        private DataAttribute<double> m_sigmHg;
        private DataAttribute<double> m_fbeta;
        private DataAttribute<double> m_fnlHog;
        private DataAttribute<double> m_fnlSag;
        private DataAttribute<double> m_fm;
        private DataAttribute<double> m_NAz;
        private DataAttribute<double> m_Iyy;
        private DataAttribute<double> m_Izz;
        private DataAttribute<AssessmentType> m_assessementType;
        private DataAttribute<int> m_sectionId;
        private Point3D m_lcp;

        public IntermediateHullGirder()
        {
            // Every double attribute starts at 0 with its description and unit. A freshly built
            // object therefore never returns a null attribute, and a value that nothing has set
            // yet reads as 0.
            m_cwv = new DataAttribute<double>(0, "Load combination factor for vertical wave bending moment, Cwv", "-");
            m_cwh = new DataAttribute<double>(0, "Load combination factor for horizontal wave bending moment, Cwh", "-");
            m_mwvLC = new DataAttribute<double>(0, "Vertical wave bending moment, Mwv-LC", "kNm");
            m_mwhLC = new DataAttribute<double>(0, "Horizontal wave bending moment, Mwh-LC", "kNm");
            m_fp = new DataAttribute<double>(0, "Coefficient, f_p", "-");
            m_cw = new DataAttribute<double>(0, "Wave coefficient, Cw", "m");
            m_mwh = new DataAttribute<double>(0, "Horizontal wave bending moment, Mwh", "kNm");
            m_mswHog = new DataAttribute<double>(0, "Permissible bending moment in hogging conditions", "kNm");
            m_mswSag = new DataAttribute<double>(0, "Permissible bending moment in sagging conditions", "kNm");
            m_mwvHog = new DataAttribute<double>(0, "Vertical wave bending moment in hogging condition, Mwv_h", "kNm");
            m_mwvSag = new DataAttribute<double>(0, "Vertical wave bending moment in sagging condition, Mwv_s", "kNm");
            m_sigmHgHog = new DataAttribute<double>(0, "Sigma_hg with sagging still water bending moment", "N/mm2");
            m_sigmHgSag = new DataAttribute<double>(0, "Sigma_hg with hogging still water bending moment", "N/mm2");
            m_sigmHg = new DataAttribute<double>(0, "Normal stress, sigma_hg", "N/mm2");
            m_fnlHog = new DataAttribute<double>(0, "Coefficient, fnl_vh", "-");
            m_fnlSag = new DataAttribute<double>(0, "Coefficient, fnl_vs", "-");
            m_fm = new DataAttribute<double>(0, "Coefficient, f_m", "-");
            m_fbeta = new DataAttribute<double>(0, "Heading correction factor, F_Beta", "-");
            m_NAz = new DataAttribute<double>(0, "Distance from baseline to horizontal neutral axis, z_n", "m");
            m_Iyy = new DataAttribute<double>(0, "Net vertical hull girder moment of inertia, Iy-n50", "m4");
            m_Izz = new DataAttribute<double>(0, "Net horizontal hull girder moment of inertia, Iz-n50", "m4");
            m_lcp = new Point3D();
            // The section id gets only a value, and the assessment type uses the parameterless
            // constructor, so neither gets a description or unit here.
            m_sectionId = new DataAttribute<int>(0);
            m_assessementType = new DataAttribute<AssessmentType>();
        }

        /// <summary>
        /// Every property returns the attribute object itself. The setter replaces the whole
        /// attribute, including its description and unit, while writing through Value keeps them;
        /// Initialize uses Value for this reason.
        /// </summary>
        public DataAttribute<double> Fp
        {
            get { return m_fp; }
            set { m_fp = value; }
        }
        public DataAttribute<double> Cwv
        {
            get { return m_cwv; }
            set { m_cwv = value; }
        }
        public DataAttribute<double> Cwh
        {
            get { return m_cwh; }
            set { m_cwh = value; }
        }
        public DataAttribute<double> MwvLC
        {
            get { return m_mwvLC; }
            set { m_mwvLC = value; }
        }
        public DataAttribute<double> MwhLC
        {
            get { return m_mwhLC; }
            set { m_mwhLC = value; }
        }
        public DataAttribute<double> Cw
        {
            get { return m_cw; }
            set { m_cw = value; }
        }
        public DataAttribute<double> Mwh
        {
            get { return m_mwh; }
            set { m_mwh = value; }
        }
        public DataAttribute<double> FnlHog
        {
            get { return m_fnlHog; }
            set { m_fnlHog = value; }
        }
        public DataAttribute<double> FnlSag
        {
            get { return m_fnlSag; }
            set { m_fnlSag = value; }
        }
        public DataAttribute<double> Fm
        {
            get { return m_fm; }
            set { m_fm = value; }
        }
        public DataAttribute<double> MswHog
        {
            get { return m_mswHog; }
            set { m_mswHog = value; }
        }
        public DataAttribute<double> MswSag
        {
            get { return m_mswSag; }
            set { m_mswSag = value; }
        }
        public DataAttribute<double> MwvHog
        {
            get { return m_mwvHog; }
            set { m_mwvHog = value; }
        }
        public DataAttribute<double> MwvSag
        {
            get { return m_mwvSag; }
            set { m_mwvSag = value; }
        }
        public DataAttribute<double> SigmHgHog
        {
            get { return m_sigmHgHog; }
            set { m_sigmHgHog = value; }
        }
        public DataAttribute<double> SigmHgSag
        {
            get { return m_sigmHgSag; }
            set { m_sigmHgSag = value; }
        }
        public DataAttribute<double> SigmHg
        {
            get { return m_sigmHg; }
            set { m_sigmHg = value; }
        }
        public DataAttribute<double> NAz
        {
            get { return m_NAz; }
            set { m_NAz = value; }
        }
        public DataAttribute<double> Izz
        {
            get { return m_Izz; }
            set { m_Izz = value; }
        }
        public DataAttribute<double> Iyy
        {
            get { return m_Iyy; }
            set { m_Iyy = value; }
        }
        public DataAttribute<AssessmentType> Assessement
        {
            get { return m_assessementType; }
            set { m_assessementType = value; }
        }
        public Point3D Lcp
        {
            get { return m_lcp; }
            set { m_lcp = value; }
        }
        public DataAttribute<int> SectionId
        {
            get { return m_sectionId; }
            set { m_sectionId = value; }
        }
        public DataAttribute<double> Fbeta
        {
            get { return m_fbeta; }
            set { m_fbeta = value; }
        }
        /// <summary>
        /// MemberwiseClone copies each field as it stands. If DataAttribute and Point3D are
        /// classes, the clone and the original share the same attribute objects, so a Value written
        /// through one is seen through the other. Replacing an attribute through a property setter
        /// affects only the object it is called on.
        /// </summary>
        public IntermediateHullGirder Clone()
        {
            return (IntermediateHullGirder)MemberwiseClone();
        }
        /// <summary>
        /// Double dispatch: the call selects the calculator's Visit overload for
        /// IntermediateHullGirder, so the calculator gets the concrete type without a cast or type
        /// check.
        /// </summary>
        public void Accept(ADataModelRuleCalculator calculator)
        {
            calculator.Visit(this);
        }

        /// <summary>
        /// The section must not be null; a null section throws NullReferenceException at its first
        /// dereference.
        /// </summary>
        public void Initialize(SectionModel section)
        {

            // Without a stiffener definition, NAz, Iyy and Izz keep whatever they held before,
            // which is 0 on a new object.
            if (section.m_stiffenerDefinition != null)
            {
                m_NAz.Value = section.m_stiffenerDefinition.m_NAz;
                m_Iyy.Value = section.m_stiffenerDefinition.m_Iyy;
                m_Izz.Value = section.m_stiffenerDefinition.m_Izz;
            }

            // Runs whether or not a stiffener definition exists. Only Z is copied, so Lcp's X and
            // Y keep their previous values.
            m_lcp.Z = section.m_LocalOrientation.Z;
        }
    }
}
