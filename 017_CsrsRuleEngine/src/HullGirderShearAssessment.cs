/*
 * Holds the inputs and results of a hull girder shear assessment for one section model, and
 * computes the side shell shear area A1AtN50 from that section's strakes. The constructor binds
 * the section, takes the principal particulars from the static Instance property and creates the
 * formula and helper objects. It leaves every numeric result at zero and the Qsw attributes null.
 * AreaOfSideShell scans the strake list, sums per-strake areas from the formula object for bilge,
 * side shell, sheer and gunwale strakes, and logs each step through Trace. The properties only
 * store and return values on their backing fields, so callers can set and read them in any order.
 */
using System;
using System.Collections.Generic;
using Csrs.Common.Base;
using Csrs.DataModel.Entities;
using Csrs.DataModel;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.CommonEntities;
using Csrs.NonRuleCalculationsModule;

namespace Csrs.RuleEngine
{
    public partial class HullGirderShearAssessment
    {
        /// <summary>
        /// Public dictionaries keyed by int. The constructor creates both empty, so they are
        /// non-null after construction unless a caller assigns a new value to these public fields.
        /// </summary>
        public Dictionary<int, DataAttribute<double>> QswMinPosValues;
        public Dictionary<int, DataAttribute<double>> QswMinNegValues;

        PrincipleParticularsModel m_ppmodel;
        ShearForce m_shearForce;
        /// <summary>
        /// Formula object that turns a strake's height and net thickness into an area.
        /// AreaOfSideShell calls it once for every matching strake.
        /// </summary>
        HullGirderShearAssessmentFormula_July2012 m_hullGirderShearAsses;
        CompartmentInformation m_centerCompartment;
        /// <summary>
        /// Section whose StrakeList AreaOfSideShell scans. It comes straight from the constructor
        /// argument without a null check, so a null section only fails once AreaOfSideShell
        /// dereferences it.
        /// </summary>
        SectionModel m_currentSection;
        List<BHDInformationDHOT> m_fwdAndAftBulkhead;
        INonRuleManager m_nonRuleManager;

        /// <summary>
        /// A1AtN50 is zero until AreaOfSideShell runs and overwrites it with the summed strake
        /// area, so read it only after that call.
        /// </summary>
        public double A1AtN50;
        public double A2AtN50;
        public double A3AtN50;

        double m_shearForceCorrection;
        double m_tauhPermissible;
        double m_netThickness;
        double m_shearCapacity;

        double m_hBlk;
        double m_xBlk;
        double ltkCoefficient;
        double exponent;
        double f3;
        double m_fdb;
        double k3;
        double m_qstk;
        double m_tauhStik;
        double hk;
        double hk1;
        double m_pstk;
        double m_fstk;
        double m_deltaT;
        double m_tsfi;
        double m_tsiN50;
        double m_zStk;
        double m_bstk;

        /// <summary>
        /// These stay null until a caller assigns them through QswPos and QswNeg, so any reader
        /// must allow for null.
        /// </summary>
        DataAttribute<double> m_qswPos = null;
        DataAttribute<double> m_qswNeg = null;
        double m_qwvPos;
        double m_qwvNeg;
        double m_fdhP = 0;
        double m_fdhN = 0;
        double r;
        double m_ratioR;
        double m_gamma;
        double m_httk;
        double m_lstk;
        /// <summary>
        /// Like QswPos and QswNeg, these start null and are only changed through their properties.
        /// </summary>
        DataAttribute<double> m_qswMinPos = null;
        DataAttribute<double> m_qswMinNeg = null;
        bool m_isStringerEffect = false;

        public HullGirderShearAssessment(SectionModel section)
        {
            m_ppmodel = PrincipleParticularsModel.Instance;
            m_shearForce = new ShearForce();
            m_currentSection = section;
            m_hullGirderShearAsses = new HullGirderShearAssessmentFormula_July2012();
            // Results start at zero, so reading them before AreaOfSideShell gives zero rather than
            // an undefined value.
            A1AtN50 = 0;
            A2AtN50 = 0;
            A3AtN50 = 0;
            m_fdhN = 0;
            m_fdhP = 0;
            m_nonRuleManager = new NonRuleManager();
            m_shearForceCorrection = 0;
            m_tauhPermissible = 0;
            m_fwdAndAftBulkhead = new List<BHDInformationDHOT>();
            m_netThickness = 0;
            // The forward and aft bulkheads stay an empty list here.
            m_lstk = 0;
            // Both dictionaries are created empty here, which is what makes the non-null state
            // described above hold after construction.
            QswMinPosValues = new Dictionary<int, DataAttribute<double>>();
            QswMinNegValues = new Dictionary<int, DataAttribute<double>>();
        }

        public bool IsStringerEffect
        {
            get { return m_isStringerEffect; }
            set { m_isStringerEffect = value; }
        }

        public double StiffenerBreadth
        {
            get { return m_bstk; }
            set { m_bstk = value; }
        }

        public double StiffenerSectionModulus
        {
            get { return m_zStk; }
            set { m_zStk = value; }
        }

        public double TsiN50
        {
            get { return m_tsiN50; }
            set { m_tsiN50 = value; }
        }

        public double Tsfi
        {
            get { return m_tsfi; }
            set { m_tsfi = value; }
        }

        public double DeltaT
        {
            get { return m_deltaT; }
            set { m_deltaT = value; }
        }

        public double StiffenerForce
        {
            get { return m_fstk; }
            set { m_fstk = value; }
        }

        public double StiffenerPressure
        {
            get { return m_pstk; }
            set { m_pstk = value; }
        }

        /// <summary>
        /// StiffenerHeightReduced reads and writes hk1, while StiffenerHeight below uses hk.
        /// </summary>
        public double StiffenerHeightReduced
        {
            get { return hk1; }
            set { hk1 = value; }
        }

        public double StiffenerHeight
        {
            get { return hk; }
            set { hk = value; }
        }

        public double TauhStik
        {
            get { return m_tauhStik; }
            set { m_tauhStik = value; }
        }

        public double StiffenerShearLoad
        {
            get { return m_qstk; }
            set { m_qstk = value; }
        }

        public double ShearFactorK3
        {
            get { return k3; }
            set { k3 = value; }
        }

        public double BottomFactor
        {
            get { return m_fdb; }
            set { m_fdb = value; }
        }

        /// <summary>
        /// The property names here differ from their fields: NumberOfSupports stores into the field
        /// exponent, and StiffenerLength below stores into ltkCoefficient. Search by field when
        /// tracing where a value is used.
        /// </summary>
        public double NumberOfSupports
        {
            get { return exponent; }
            set { exponent = value; }
        }

        public double StiffenerLength
        {
            get { return ltkCoefficient; }
            set { ltkCoefficient = value; }
        }

        public double XBlk
        {
            get { return m_xBlk; }
            set { m_xBlk = value; }
        }

        public double HBlk
        {
            get { return m_hBlk; }
            set { m_hBlk = value; }
        }

        public double ShearCapacity
        {
            get { return m_shearCapacity; }
            set { m_shearCapacity = value; }
        }

        public double NetThickness
        {
            get { return m_netThickness; }
            set { m_netThickness = value; }
        }

        public double TauhPermissible
        {
            get { return m_tauhPermissible; }
            set { m_tauhPermissible = value; }
        }

        public double ShearForceCorrection
        {
            get { return m_shearForceCorrection; }
            set { m_shearForceCorrection = value; }
        }

        public CompartmentInformation CenterCompartment
        {
            get { return m_centerCompartment; }
            set { m_centerCompartment = value; }
        }

        public double ShearFactorF3
        {
            get { return f3; }
            set { f3 = value; }
        }

        public double QwvNeg
        {
            get { return m_qwvNeg; }
            set { m_qwvNeg = value; }
        }

        public double QwvPos
        {
            get { return m_qwvPos; }
            set { m_qwvPos = value; }
        }

        public DataAttribute<double> QswNeg
        {
            get { return m_qswNeg; }
            set { m_qswNeg = value; }
        }

        public DataAttribute<double> QswPos
        {
            get { return m_qswPos; }
            set { m_qswPos = value; }
        }

        public double FdhP
        {
            get { return m_fdhP; }
            set { m_fdhP = value; }
        }

        public double FdhN
        {
            get { return m_fdhN; }
            set { m_fdhN = value; }
        }

        /// <summary>
        /// Radius is the public accessor for the field r.
        /// </summary>
        public double Radius
        {
            get { return r; }
            set { r = value; }
        }

        public double RatioR
        {
            get { return m_ratioR; }
            set { m_ratioR = value; }
        }

        public double Gamma
        {
            get { return m_gamma; }
            set { m_gamma = value; }
        }

        public double StiffenerThickness
        {
            get { return m_httk; }
            set { m_httk = value; }
        }

        public double StiffenerSpan
        {
            get { return m_lstk; }
            set { m_lstk = value; }
        }

        public DataAttribute<double> QswMinPos
        {
            get { return m_qswMinPos; }
            set { m_qswMinPos = value; }
        }

        public DataAttribute<double> QswMinNeg
        {
            get { return m_qswMinNeg; }
            set { m_qswMinNeg = value; }
        }

        /// <summary>
        /// Computes A1AtN50 by summing areas over four strake types of the current section, tracing
        /// each strake's area and the final total.
        /// </summary>
        public void AreaOfSideShell()
        {
            // Each strake type has its own running sum, and all start at zero. A repeated call
            // therefore recomputes A1AtN50 instead of adding to the previous result.
            double a1SC = 0, a1SS = 0, a1SH = 0, a1GW = 0;

            // FindAll returns a new list of the matching strakes. When the section has none of a
            // type, the list is empty, the loop adds nothing, and only the headers are logged.
            var lstAreaStrake = m_currentSection.StrakeList.FindAll(p => p.StrakeType == (StrakeTypes)StrakeTypes.Bilge);
            this.Trace("Area of Bilge Strake", EnumCategory.HGSFormulaApproval, EnumPriority.Low);
            this.Trace("StrakeName\t\t\t\tArea", EnumCategory.HGSFormulaApproval, EnumPriority.Low);
            foreach (StrakeModel strake in lstAreaStrake)
            {
                // The vertical extent of the strake. Math.Abs makes it independent of which end is
                // stored as from or to: from 12 and to 4 gives 8, the same as from 4 and to 12.
                double tk = Math.Abs(strake.HtoStrake.Value - strake.HFromStrake.Value);
                // The thickness passed is the net thickness: the gross thickness minus half the
                // corrosion addition, since division binds before subtraction; for example gross 18
                // and corrosion addition 3 give 18 - 1.5 = 16.5.
                double areaTmp = m_hullGirderShearAsses.AreaOfSideShellFormula(tk,
                    strake.Thickness.Value.GetValueOrDefault() -
                    strake.CorrosionAddition.Value / 2);

                // Each bilge strake's area is added to the bilge sum and traced individually at
                // Low priority.
                a1SC = a1SC + areaTmp;
                this.Trace(strake.StrakeName + " \t\t\t\t " + areaTmp.ToString(), EnumCategory.HGSFormulaApproval, EnumPriority.Low);
            }
            //For Side Shell Strake
            lstAreaStrake = m_currentSection.StrakeList.FindAll(p => p.StrakeType == (StrakeTypes)StrakeTypes.SideShell);
            // The same list variable is reused for each strake type. Each group gets its own
            // heading lines followed by one line per strake.
            this.Trace("Area of SideShell Strake", EnumCategory.HGSFormulaApproval, EnumPriority.Low);
            this.Trace("StrakeName\t\t\t\tArea", EnumCategory.HGSFormulaApproval, EnumPriority.Low);
            foreach (StrakeModel strake in lstAreaStrake)
            {
                double tk = Math.Abs(strake.HtoStrake.Value - strake.HFromStrake.Value);
                // As for bilge strakes, GetValueOrDefault turns a missing thickness into 0. The
                // net thickness passed is then just minus half the corrosion addition.
                double areaTmp = m_hullGirderShearAsses.AreaOfSideShellFormula(tk,
                    strake.Thickness.Value.GetValueOrDefault() -
                    strake.CorrosionAddition.Value / 2);
                a1SS = a1SS + areaTmp;
                this.Trace(strake.StrakeName + " \t\t\t\t " + areaTmp.ToString(), EnumCategory.HGSFormulaApproval, EnumPriority.Low);
            }
            //For Sheer Strake
            lstAreaStrake = m_currentSection.StrakeList.FindAll(p => p.StrakeType == (StrakeTypes)StrakeTypes.SheerStrake);
            this.Trace("Area of SheerStrake Strake", EnumCategory.HGSFormulaApproval, EnumPriority.Low);
            this.Trace("StrakeName\t\t\t\tArea", EnumCategory.HGSFormulaApproval, EnumPriority.Low);
            foreach (StrakeModel strake in lstAreaStrake)
            {
                double tk = Math.Abs(strake.HtoStrake.Value - strake.HFromStrake.Value);
                // Sheer strakes use the same height and net-thickness rule as the groups above,
                // and are summed into a1SH.
                double areaTmp = m_hullGirderShearAsses.AreaOfSideShellFormula(tk,
                    strake.Thickness.Value.GetValueOrDefault() -
                    strake.CorrosionAddition.Value / 2);
                a1SH = a1SH + areaTmp;
                this.Trace(strake.StrakeName + " \t\t\t\t " + areaTmp.ToString(), EnumCategory.HGSFormulaApproval, EnumPriority.Low);
            }

            //For Gunwale Strake
            lstAreaStrake = m_currentSection.StrakeList.FindAll(p => p.StrakeType == (StrakeTypes)StrakeTypes.Gunwale);
            this.Trace("Area of Gunwale Strake", EnumCategory.HGSFormulaApproval, EnumPriority.Low);
            this.Trace("StrakeName\t\t\t\tArea", EnumCategory.HGSFormulaApproval, EnumPriority.Low);
            if (lstAreaStrake != null)
            {
                foreach (StrakeModel strake in lstAreaStrake)
                {
                    double tk = Math.Abs(strake.HtoStrake.Value - strake.HFromStrake.Value);
                    // Gunwale strakes follow the same area rule. Their sum a1GW joins the other
                    // three groups in the total.
                    double areaTmp = m_hullGirderShearAsses.AreaOfSideShellFormula(tk,
                        strake.Thickness.Value.GetValueOrDefault() -
                        strake.CorrosionAddition.Value / 2);
                    a1GW = a1GW + areaTmp;
                    this.Trace(strake.StrakeName + " \t\t\t\t " + areaTmp.ToString(), EnumCategory.HGSFormulaApproval, EnumPriority.Low);
                }
            }
            // The total shear area is the plain sum of the four groups, so the order of the groups
            // does not matter. For example, bilge 0.4, side shell 1.2, sheer 0.3 and gunwale 0.1
            // give 2.0.
            A1AtN50 = a1SC + a1SH + a1GW + a1SS;
            // The total is logged at Medium priority, one level above the Low-priority per-strake
            // lines.
            this.Trace(string.Format(" Total Area --- A1N50 : {0}", A1AtN50),  EnumCategory.HGSFormulaApproval, EnumPriority.Medium);
            
        }

        /// <summary>
        /// Traces a step of the shear assessment to the log.
        /// </summary>
        private void Trace(string message, EnumCategory category, EnumPriority priority)
        {
            // Every trace from this class goes to the common framework logger, with the caller's
            // message, category and priority passed through unchanged.
            Csrs.Common.CsrsFrameworkHelper.Log(message, category, priority);
        }
    }
}
