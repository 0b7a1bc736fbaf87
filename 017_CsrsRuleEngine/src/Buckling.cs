/*
 * Runs buckling checks for one plate panel or one corrugated-bulkhead strake and keeps every
 * working value in a single IntermediateBuckling held in m_outModelBuckling. For a panel,
 * CalculateBucklingForNonLCBStructure loads the panel's material and section and builds three load
 * points in LCP. For each hog/sag case it then computes hull-girder stresses, and for each stress
 * combination it computes the utilisation, copying every value into Combinations under a text key.
 * For a bulkhead strake, CalculateBucklingForLCBStructure picks a web, bracket or flange thickness
 * and then a shear utilisation. The helper methods read and overwrite the same shared properties,
 * so they must run in the order the two entry methods use.
 */
using System;
using System.Collections.Generic;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities;
using Csrs.DataModelModule;
using Csrs.NonRuleCalculationsModule;
using System.Linq;
using Csrs.DataModel.Entities;
using Enumeration = Csrs.Common.CommonEntities.Enumeration;
using Calc = Csrs.RuleEngine.BucklingPlatePanelFormula_Feb2013;

namespace Csrs.RuleEngine
{
    public partial class Buckling
    {
        /// <summary>
        /// Both enums are iterated with Enum.GetValues, and their names build the keys of
        /// Combinations, so renaming or adding a member changes those keys and the number of
        /// passes.
        /// </summary>
        [Flags]
        public enum EnumStressCombination
        {
            /// <summary>
            /// Taken as stress combination 'A' in CalculateEtaActual, which tests for the integer
            /// value 1.
            /// </summary>
            StressCombination1 = 1,
            /// <summary>
            /// Any value other than 1 falls into the stress combination 'B' branches of
            /// CalculateEtaActual.
            /// </summary>
            StressCombination2 = 2,
        }
        [Flags]
        public enum EnumHGDesignParameter
        {
            /// <summary>
            /// Hogging selects the hogging still-water and wave bending moments in
            /// CalculateHGStresses.
            /// </summary>
            Hogging = 1,
            /// <summary>
            /// Sagging selects the sagging still-water and wave bending moments in
            /// CalculateHGStresses.
            /// </summary>
            Sagging = 2,
        }

        #region ModelVariable

        /// <summary>
        /// Panel under check, set by CalculateBucklingForNonLCBStructure and read by nearly every
        /// helper for its strake type, flange type, geometry and section number.
        /// </summary>
        private EPPModel m_CurrentEpp = null;
        /// <summary>
        /// Strake under check on the bulkhead path; CalculateThickness reads its material when a
        /// bracket is used.
        /// </summary>
        private StrakeModel m_CurrentStrake = null;
        /// <summary>
        /// Shared working record; every Data property of this class reads and writes a field of
        /// this object, so the helpers pass results to one another through it.
        /// </summary>
        private IntermediateBuckling m_outModelBuckling = null;
        /// <summary>
        /// Query service resolved in the constructor and used to look up stiffeners, strakes and
        /// radii attached to the current panel or strake.
        /// </summary>
        private IDataQueryAPI m_queryAPI = null;
        /// <summary>
        /// Material of the current panel, or of the web, flange or strake chosen by
        /// CalculateThickness; CalculateAspectRatio takes Young's modulus and Poisson's ratio from
        /// it.
        /// </summary>
        MaterialModel m_material = null;
        /// <summary>
        /// Section holding the current panel or strake, used to search its strakes, panels and
        /// stiffeners.
        /// </summary>
        SectionModel m_currSection = null;

        #endregion ModelVariable

        /// <summary>
        /// Snapshots of m_outModelBuckling, one per hog/sag case and stress combination, keyed as
        /// in "Hogging StressCombination1".
        /// </summary>
        private Dictionary<string, IntermediateBuckling> m_combinations = null;
        /// <summary>
        /// Three load points for the current panel: the two ends at indices 0 and 1 and a middle
        /// point at index 2.
        /// </summary>
        List<Point3D> LCP = null;

        #region Constructor

        /// <summary>
        /// Creates the working record first, because every property assigned below writes into a
        /// field of m_outModelBuckling and would fail on a null record.
        /// </summary>
        public Buckling()
        {
            this.m_outModelBuckling = new IntermediateBuckling();
            this.LCP = new List<Point3D>();

            // Each value starts as its own DataAttribute holding 0.0, so a value that a path never
            // sets still reads as zero.
            this.EtaActual = new DataAttribute<double>(0.0);
            this.EtaAll = new DataAttribute<double>(0.0);
            this.EtaShear = new DataAttribute<double>(0.0);
            this.SigmaHG = new DataAttribute<double>(0.0);
            this.SigmaX = new DataAttribute<double>(0.0);
            this.SigmaAx = new DataAttribute<double>(0.0);
            this.SigmaY = new DataAttribute<double>(0.0);
            this.SigmaCx = new DataAttribute<double>(0.0);
            this.SigmaCy = new DataAttribute<double>(0.0);
            this.Cx = new DataAttribute<double>(0.0);
            this.Cax = new DataAttribute<double>(0.0);
            this.Cy = new DataAttribute<double>(0.0);
            this.Ctau = new DataAttribute<double>(0.0);
            this.CaTau = new DataAttribute<double>(0.0);
            this.Kx = new DataAttribute<double>(0.0);
            this.Kax = new DataAttribute<double>(0.0);
            this.Ky = new DataAttribute<double>(0.0);
            this.Ktau = new DataAttribute<double>(0.0);
            this.KaTau = new DataAttribute<double>(0.0);
            this.Tau = new DataAttribute<double>(0.0);
            this.TauC = new DataAttribute<double>(0.0);
            this.Si = new DataAttribute<double>(0.0);
            this.PartialSafetyFactor = new DataAttribute<double>(0.0);
            this.SigmaE = new DataAttribute<double>(0.0);
            this.Flong = new DataAttribute<double>(0.0);
            this.Ftran = new DataAttribute<double>(0.0);
            this.TauHG = new DataAttribute<double>(0.0);
            this.Alpha = new DataAttribute<double>(0.0);
            this.Lambda = new DataAttribute<double>(0.0);
            this.Tau_bhd = new DataAttribute<double>(0.0);
            this.BuckFact_k = new DataAttribute<double>(0.0);
            this.ReH_p = new DataAttribute<double>(0.0);
            this.Hcrgtd = new DataAttribute<double>(0.0);
            this.YoungsModulus = new DataAttribute<double>(0.0);
            this.PoissonRatio = new DataAttribute<double>(0.0);
            this.Qvi = new DataAttribute<double>(0.0);
            this.Tin50 = new DataAttribute<double>(0.0);
            this.Qsw = new DataAttribute<double>(0.0);
            this.QwvLc = new DataAttribute<double>(0.0);
            this.QTotatX3 = new DataAttribute<double>(0.0);
            // Resolves the query service from the framework container under the key
            // "ModelManager".
            m_queryAPI = CsrsFrameworkHelper.ResolveContainerObject<ModelManager>("ModelManager");


            // Created here so that CalculateBucklingForNonLCBStructure finds a non-null dictionary
            // and fills it.
            this.Combinations = new Dictionary<string, IntermediateBuckling>();
        }

        #endregion Constructor

        #region Properties

        /// <summary>
        /// Gives callers the shared working record that all the Data properties below write into.
        /// </summary>
        public IntermediateBuckling BucklingIntermediate
        {
            set { value = m_outModelBuckling; }
            get { return m_outModelBuckling; }
        }

        /// <summary>
        /// Current panel; CalculateBucklingForNonLCBStructure sets it before any helper reads it.
        /// </summary>
        public EPPModel CurrentEpp
        {
            set { m_CurrentEpp = value; }
            get { return m_CurrentEpp; }
        }

        /// <summary>
        /// Current strake; CalculateBucklingForLCBStructure sets it before CalculateThickness reads
        /// it.
        /// </summary>
        public StrakeModel CurrentStrake
        {
            set { m_CurrentStrake = value; }
            get { return m_CurrentStrake; }
        }


        /// <summary>
        /// Each property from here on passes straight through to one field of m_outModelBuckling.
        /// Assigning a property swaps in a new DataAttribute, while writing .Data changes the value
        /// held in the shared record.
        /// </summary>
        private DataAttribute<double> EtaActual
        {
            set { this.m_outModelBuckling.m_etaAct = value; }
            get { return this.m_outModelBuckling.m_etaAct; }
        }

        private DataAttribute<double> EtaAll
        {
            set { this.m_outModelBuckling.m_etaAll = value; }
            get { return this.m_outModelBuckling.m_etaAll; }
        }

        private DataAttribute<double> EtaShear
        {
            set { this.m_outModelBuckling.m_etaShear = value; }
            get { return this.m_outModelBuckling.m_etaShear; }
        }

        public DataAttribute<double> SigmaHG
        {
            set { this.m_outModelBuckling.m_sigmaHG = value; }
            get { return this.m_outModelBuckling.m_sigmaHG; }
        }

        public DataAttribute<double> SigmaX
        {
            set { this.m_outModelBuckling.m_sigmaX = value; }
            get { return this.m_outModelBuckling.m_sigmaX; }
        }

        public DataAttribute<double> SigmaAx
        {
            set { this.m_outModelBuckling.m_sigmaAx = value; }
            get { return this.m_outModelBuckling.m_sigmaAx; }
        }

        public DataAttribute<double> SigmaY
        {
            set { this.m_outModelBuckling.m_sigmaY = value; }
            get { return this.m_outModelBuckling.m_sigmaY; }
        }

        public DataAttribute<double> SigmaCx
        {
            set { this.m_outModelBuckling.m_sigmaCx = value; }
            get { return this.m_outModelBuckling.m_sigmaCx; }
        }

        public DataAttribute<double> SigmaCy
        {
            set { this.m_outModelBuckling.m_sigmaCy = value; }
            get { return this.m_outModelBuckling.m_sigmaCy; }
        }

        public DataAttribute<double> Cx
        {
            set { this.m_outModelBuckling.m_cx = value; }
            get { return this.m_outModelBuckling.m_cx; }
        }

        public DataAttribute<double> Cax
        {
            set { this.m_outModelBuckling.m_cax = value; }
            get { return this.m_outModelBuckling.m_cax; }
        }

        public DataAttribute<double> Cy
        {
            set { this.m_outModelBuckling.m_cy = value; }
            get { return this.m_outModelBuckling.m_cy; }
        }

        public DataAttribute<double> Ctau
        {
            set { this.m_outModelBuckling.m_ctau = value; }
            get { return this.m_outModelBuckling.m_ctau; }
        }

        public DataAttribute<double> CaTau
        {
            set { this.m_outModelBuckling.m_catau = value; }
            get { return this.m_outModelBuckling.m_catau; }
        }

        public DataAttribute<double> Kx
        {
            set { this.m_outModelBuckling.m_kx = value; }
            get { return this.m_outModelBuckling.m_kx; }
        }

        public DataAttribute<double> Kax
        {
            set { this.m_outModelBuckling.m_kax = value; }
            get { return this.m_outModelBuckling.m_kax; }
        }

        public DataAttribute<double> Ky
        {
            set { this.m_outModelBuckling.m_ky = value; }
            get { return this.m_outModelBuckling.m_ky; }
        }

        public DataAttribute<double> Ktau
        {
            set { this.m_outModelBuckling.m_ktau = value; }
            get { return this.m_outModelBuckling.m_ktau; }
        }

        public DataAttribute<double> KaTau
        {
            set { this.m_outModelBuckling.m_katau = value; }
            get { return this.m_outModelBuckling.m_katau; }
        }

        public DataAttribute<double> Tau
        {
            set { this.m_outModelBuckling.m_tau = value; }
            get { return this.m_outModelBuckling.m_tau; }
        }

        public DataAttribute<double> TauC
        {
            set { this.m_outModelBuckling.m_tauC = value; }
            get { return this.m_outModelBuckling.m_tauC; }
        }

        public DataAttribute<double> Si
        {
            set { this.m_outModelBuckling.m_si = value; }
            get { return this.m_outModelBuckling.m_si; }
        }

        public DataAttribute<double> PartialSafetyFactor
        {
            set { this.m_outModelBuckling.m_partialSafetyFactor = value; }
            get { return this.m_outModelBuckling.m_partialSafetyFactor; }
        }

        public DataAttribute<double> SigmaE
        {
            set { this.m_outModelBuckling.m_sigmaE = value; }
            get { return this.m_outModelBuckling.m_sigmaE; }
        }

        public DataAttribute<double> Flong
        {
            set { this.m_outModelBuckling.m_flong = value; }
            get { return this.m_outModelBuckling.m_flong; }
        }

        public DataAttribute<double> Ftran
        {
            set { this.m_outModelBuckling.m_ftran = value; }
            get { return this.m_outModelBuckling.m_ftran; }
        }

        public DataAttribute<double> TauHG
        {
            set { this.m_outModelBuckling.m_tauHG = value; }
            get { return this.m_outModelBuckling.m_tauHG; }
        }

        public DataAttribute<double> Alpha
        {
            set { this.m_outModelBuckling.m_alpha = value; }
            get { return this.m_outModelBuckling.m_alpha; }
        }

        public DataAttribute<double> Lambda
        {
            set { this.m_outModelBuckling.m_lambda = value; }
            get { return this.m_outModelBuckling.m_lambda; }
        }

        public DataAttribute<double> Tau_bhd
        {
            set { this.m_outModelBuckling.m_tau_bhd = value; }
            get { return this.m_outModelBuckling.m_tau_bhd; }
        }

        public DataAttribute<double> BuckFact_k
        {
            set { this.m_outModelBuckling.m_buckfact_k = value; }
            get { return this.m_outModelBuckling.m_buckfact_k; }
        }

        public DataAttribute<double> ReH_p
        {
            set { this.m_outModelBuckling.m_reH_p = value; }
            get { return this.m_outModelBuckling.m_reH_p; }
        }

        public DataAttribute<double> Hcrgtd
        {
            set { this.m_outModelBuckling.m_hcrgtd = value; }
            get { return this.m_outModelBuckling.m_hcrgtd; }
        }

        public DataAttribute<double> YoungsModulus
        {
            set { this.m_outModelBuckling.m_youngsModulus = value; }
            get { return this.m_outModelBuckling.m_youngsModulus; }
        }

        public DataAttribute<double> PoissonRatio
        {
            set { this.m_outModelBuckling.m_poissonRatio = value; }
            get { return this.m_outModelBuckling.m_poissonRatio; }
        }

        public DataAttribute<double> Qvi
        {
            set { this.m_outModelBuckling.m_qvi = value; }
            get { return this.m_outModelBuckling.m_qvi; }
        }

        public DataAttribute<double> Tin50
        {
            set { this.m_outModelBuckling.m_tin50 = value; }
            get { return this.m_outModelBuckling.m_tin50; }
        }

        public DataAttribute<double> Qsw
        {
            set { this.m_outModelBuckling.m_qsw = value; }
            get { return this.m_outModelBuckling.m_qsw; }
        }

        public DataAttribute<double> QwvLc
        {
            set { this.m_outModelBuckling.m_qwvlc = value; }
            get { return this.m_outModelBuckling.m_qwvlc; }
        }

        public DataAttribute<double> QTotatX3
        {
            set { this.m_outModelBuckling.m_qtot = value; }
            get { return this.m_outModelBuckling.m_qtot; }
        }

        /// <summary>
        /// Private view of m_combinations; the dictionary is filled only inside
        /// CalculateBucklingForNonLCBStructure.
        /// </summary>
        private Dictionary<string, IntermediateBuckling> Combinations
        {
            set { this.m_combinations = value; }
            get { return m_combinations; }
        }

        #endregion Properties

        #region bools

        /// <summary>
        /// Returns true only for a single-skin ship whose current panel is side shell and whose
        /// section has no side-shell strake with attached stiffeners. m_currSection must already be
        /// set, which CalculateBucklingForNonLCBStructure does.
        /// </summary>
        public bool StiffenersCheckForBCSideShell()
        {
            // Starts true, so a side-shell panel in a section with no side-shell strakes at all
            // passes the check.
            bool booleanFlag = true;
            List<int> bucklingCheck = new List<int>();
            List<StrakeModel> lsSideShellStrake = new List<StrakeModel>();
            // Any other ship type, or any panel type other than side shell, gives false at once
            // without querying stiffeners.
            if (CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").ProjectModel.GetShipType() != Enumeration.ShipType.SingleSkin
                || this.m_CurrentEpp.StrakeType.Data != Enumeration.StrakeTypes.SideShell
            )
            {
                booleanFlag = false;
            }
            else
            {
                // Collects every side-shell strake of the current section, not only the strake
                // that holds this panel.
                lsSideShellStrake = m_currSection.StrakeList.Where(p => p.MemberType.Data == Enumeration.StrakeTypes.SideShell).ToList();
                foreach (StrakeModel strake in lsSideShellStrake)
                {
                    // Asks for the stiffener ids attached to each side-shell strake in turn.
                    bucklingCheck = m_queryAPI.GetAttachedStiffnerIdsByStrakeId(m_currSection.SectionID.Data, strake.StrakeID.Data);
                    //Stiffener is Present
                    if (bucklingCheck.Count > 0)
                    {
                        // The first strake that has a stiffener settles the answer, so the loop
                        // stops there.
                        booleanFlag = false;
                        break;
                    }
                }
            }
            return booleanFlag;
        }

        #endregion

        /// <summary>
        /// Calculate Buckling For NonLCB Structure using current Epp Object
        /// </summary>
        /// <param name="Epp"></param>
        /// <param name="currentLoadSet"></param>
        /// <param name="HGLoads"></param>
        /// <param name="currentLocalScantling"></param>
        public void CalculateBucklingForNonLCBStructure(EPPModel Epp, LoadSet currentLoadSet, HullGirderLoads HGLoads, LocalScantling currentLocalScantling)
        {
            // The steps depend on one another. Material and section must be loaded before the load
            // points are built, the load points must exist before stresses are computed, and the
            // stresses must exist before each utilisation is computed.
            try
            {
                this.CurrentEpp = Epp;
                m_material = ModelManager.GetMaterial(this.m_CurrentEpp.MaterialId.Data);
                // Yield stress and Young's modulus come from the panel's own material;
                // CalculateAspectRatio may later replace the yield stress for a panel split into
                // two parts.
                this.ReH_p.Data = m_material.Reh.Data;
                this.YoungsModulus.Data = m_material.YoungsModulus.Data;
                // The section is looked up by the panel's section number and then used to search
                // strakes, panels and stiffeners.
                m_currSection = LongModelinglModel.Instance.GetSection(this.m_CurrentEpp.SecNr.Data);

                // Builds LCP, which CalculateHGStresses reads at indices 0 and 1.
                this.CalculateLCPForNonLCBStructure();

                if (this.Combinations != null)
                {
                    // Old snapshots are removed first, because Dictionary.Add throws on a key that
                    // already exists and the same four keys are used each time.
                    this.Combinations.Clear();
                    // Two hog/sag cases times two stress combinations give four snapshots. For
                    // example, sagging with combination 2 is stored under "Sagging
                    // StressCombination2".
                    foreach (EnumHGDesignParameter _hgDesignParameter in Enum.GetValues(typeof(EnumHGDesignParameter)))
                    {
                        // Stresses are computed once per hog/sag case, and both stress
                        // combinations of that case reuse SigmaHG and Si.
                        this.CalculateHGStresses(HGLoads, _hgDesignParameter);
                        foreach (EnumStressCombination _stressCombination in Enum.GetValues(typeof(EnumStressCombination)))
                        {
                            this.CalculateEtaActual(_stressCombination, currentLocalScantling);
                            // Each key gets its own copy of this pass's values, since the next
                            // pass goes on working in m_outModelBuckling.
                            IntermediateBuckling _combination = new IntermediateBuckling();
                            // The copy casts every public field of IntermediateBuckling to
                            // DataAttribute<double>. A public field of any other type would throw
                            // here, and the catch below would report the failure.
                            foreach (System.Reflection.FieldInfo _field in typeof(IntermediateBuckling).GetFields())
                                _field.SetValue(_combination, new DataAttribute<double>(((DataAttribute<double>)_field.GetValue(this.m_outModelBuckling)).Data));
                            this.Combinations.Add(_hgDesignParameter.ToString() + " " + _stressCombination.ToString(), _combination);
                        }
                    }
                }
            }
            catch (Exception error)
            {
                // Any exception ends the whole calculation for this panel and becomes a
                // high-priority internal message; snapshots stored before the failure stay in
                // Combinations.
                LreHelper.CreateLreMessage("Buckling Calculation for EPP failed. Exception:" + error.Message, Enumeration.EnumCategory.Internal, Enumeration.EnumPriority.High);
            }
        }

        /// <summary>
        /// Calculate LCP For Non LCBB Structure
        /// </summary>
        public void CalculateLCPForNonLCBStructure()
        {
            // Builds the load points from the panel's start x, span, spacing and its y and z
            // ranges. Each range is sorted so that the first point takes the lower value and the
            // second the higher.
            double x0, yMin, yMax, zMin, zMax, s, s2;
            double x1, y1, z1, x2, y2, z2, x3, y3, z3;
            Csrs.DataModel.Entities.Point3D p = null;

            x0 = yMin = yMax = zMin = zMax = 0.0D;
            x1 = y1 = z1 = x2 = y2 = z2 = 0.0D;
            x3 = y3 = z3 = 0.0D;

            // Reads .Value on span and spacing directly, so a panel with either value missing
            // throws here.
            s = this.m_CurrentEpp.Span.Data.Value;
            s2 = this.m_CurrentEpp.StiffenerSpacing.Data.Value;
            x0 = this.m_CurrentEpp.StartPoint.x.Data;

            // FromY and ToY may be given in either order; after sorting, yMin is never greater
            // than yMax.
            if (this.m_CurrentEpp.FromY.Data > this.m_CurrentEpp.ToY.Data)
            {
                yMin = this.m_CurrentEpp.ToY.Data;
                yMax = this.m_CurrentEpp.FromY.Data;
            }
            else
            {
                yMin = this.m_CurrentEpp.FromY.Data;
                yMax = this.m_CurrentEpp.ToY.Data;
            }

            // The same sorting for z; for example FromZ 8 and ToZ 3 give zMin 3 and zMax 8.
            if (this.m_CurrentEpp.FromZ.Data > this.m_CurrentEpp.ToZ.Data)
            {
                zMin = this.m_CurrentEpp.ToZ.Data;
                zMax = this.m_CurrentEpp.FromZ.Data;
            }
            else
            {
                zMin = this.m_CurrentEpp.FromZ.Data;
                zMax = this.m_CurrentEpp.ToZ.Data;
            }

            // For bulkhead panels both end points sit half a spacing forward of the start and span
            // the full y and z ranges, while the middle point keeps its starting zeros.
            if (this.m_CurrentEpp.StrakeType.Data == Enumeration.StrakeTypes.LongitudinalBulkhead ||
                this.m_CurrentEpp.StrakeType.Data == Enumeration.StrakeTypes.VerticalCorrugatedBhd)
            {
                x1 = x2 = x0 + s2 / 2;
                y1 = yMin;
                y2 = yMax;
                z1 = zMin;
                z2 = zMax;
            }
            else
            {
                // Flat-flanged panels are offset by half the span, and all others by half the
                // stiffener spacing.
                if (this.m_CurrentEpp.FlangeType.Data == Enumeration.StiffenerPlatingTypes.Flat)
                {
                    x1 = x2 = x0 + s / 2;
                }
                else
                {
                    x1 = x2 = x0 + s2 / 2;
                }

                // Vertical panel with one y and differing z values. The middle point sits at the
                // mid z on that y; for example z from 2 to 6 gives z3 4.
                if (this.m_CurrentEpp.FromY.Data == this.m_CurrentEpp.ToY.Data && this.m_CurrentEpp.FromZ.Data != this.m_CurrentEpp.ToZ.Data)
                {
                    z1 = zMin;
                    z2 = zMax;
                    y1 = yMin;
                    y2 = yMax;
                    z3 = (z1 + z2) / 2;
                    y3 = y1;
                }
                else if (this.m_CurrentEpp.FromZ.Data == this.m_CurrentEpp.ToZ.Data && this.m_CurrentEpp.FromY.Data != this.m_CurrentEpp.ToY.Data)
                {
                    // Horizontal panel with one z and differing y values. For example FromY 5, ToY
                    // 2, z 3, x0 10 and a flat flange with span 4 give end points (12,2,3) and
                    // (12,5,3) and a middle point (12,3.5,3).
                    y1 = yMin;
                    y2 = yMax;
                    z1 = zMin;
                    z2 = zMax;
                    y3 = (y1 + y2) / 2;
                    z3 = z1;
                }
                else
                {
                    // A sloped panel, or one that is a single point, takes the midpoint of both
                    // ranges.
                    y1 = yMin;
                    y2 = yMax;
                    z1 = zMin;
                    z2 = zMax;
                    y3 = (y1 + y2) / 2;
                    z3 = (z1 + z2) / 2;
                }

                // x1 and x2 are equal on this path, so x3 takes the same x.
                x3 = (x1 + x2) / 2d;
            }

            // Every point is a new Point3D, so the list never holds two references to one object.
            p = new Point3D();
            p.x.Data = x1; p.y.Data = y1; p.z.Data = z1;
            // The points of an earlier EPP are dropped, so indices 0 and 1 are this EPP's ends.
            this.LCP.Clear();
            this.LCP.Add(p);
            p = new Point3D();
            p.x.Data = x2; p.y.Data = y2; p.z.Data = z2;
            this.LCP.Add(p);
            p = new Point3D();
            p.x.Data = x3; p.y.Data = y3; p.z.Data = z3;
            this.LCP.Add(p);
            // The middle point is written to the message log for tracing.
            LreHelper.CreateLreMessage(string.Format("Buckling LCP Calculation-> x3:{0}, y3:{1}, z3:{2}",
                x3, y3, z3), Enumeration.EnumCategory.Internal, Enumeration.EnumPriority.High);
        }

        /// <summary>
        /// Sets Alpha to span over breadth and SigmaE from elastic constants, thickness and
        /// breadth. Bulkhead panels and flat panels split into two parts first replace the breadth,
        /// span, thickness or yield stress used. The parameters are value copies, so their new
        /// values go only into Alpha and SigmaE, not back to the caller.
        /// </summary>
        public void CalculateAspectRatio(double _tp, double _b)
        {
            List<EPPModel> lsEpp = new List<EPPModel>();
            // By default the aspect ratio uses the panel span over the breadth passed in, which
            // CalculateEtaActual supplies as the stiffener spacing.
            double Se = this.m_CurrentEpp.Span.Data.Value;
            if (this.m_CurrentEpp.StrakeType.Data == Enumeration.StrakeTypes.LongitudinalBulkhead ||
                this.m_CurrentEpp.StrakeType.Data == Enumeration.StrakeTypes.VerticalCorrugatedBhd)
            {
                // For bulkheads, _bs is the bottom y of the upper or lower deck bulkhead strake
                // with the greatest top y, and _bf is the larger y of the bulkhead-frame strake
                // with the lowest top z.
                double _bs = 0.0;
                double _bf = 0.0;
                // Last() throws InvalidOperationException when the section has no matching
                // deck-bulkhead strake, and First() below does the same for bulkhead-frame
                // strakes.
                var el = this.m_currSection.StrakeList.Where(p => p.MemberType.Data == Enumeration.StrakeTypes.LongitudinalBhdUpperDeck ||
                                          p.MemberType.Data == Enumeration.StrakeTypes.LongitudinalBhdLowerDeck
                                          || p.MemberType.Data == Enumeration.StrakeTypes.VerticalCorrugatedBhdUpperDeck).
                                          OrderBy(p => p.TopY.Data).Last();
                _bs = el.BottomY.Data;
                var al = this.m_currSection.StrakeList.Where(p => p.MemberType.Data == Enumeration.StrakeTypes.LongitudinalBhdBulkheadFrame ||
                                            p.MemberType.Data == Enumeration.StrakeTypes.VerticalCorrugatedBhdBulkheadFrame).
                                            OrderBy(p => p.TopZ.Data).First();
                _bf = Math.Max(al.TopY.Data, al.BottomY.Data);
                // The smaller length becomes the breadth and the larger the span. For example _bs
                // 3.2 and _bf 4.5 give _b 3.2, Se 4.5 and Alpha about 1.41.
                if (_bs < _bf)
                {
                    _b = _bs; Se = _bf;
                }
                else
                {
                    _b = _bf; Se = _bs;
                }
            }
            else if (this.m_CurrentEpp.FlangeType.Data == Enumeration.StiffenerPlatingTypes.Flat && this.m_CurrentEpp.EPPType.Data.Contains("-"))
            {
                // A flat panel whose type contains a hyphen is treated as one part of a split
                // panel; the text before the first hyphen names the group.
                var splitEpp = new { _subEpp = this.m_CurrentEpp.EPPType.Data.Split('-') };
                // Sibling panels are those whose type starts with the same prefix followed by a
                // hyphen, so a type of "A-1" matches "A-1" and "A-2" but not "AB-1".
                lsEpp = this.m_currSection.EppList.Where(p => p.EPPType.Data.StartsWith(splitEpp._subEpp[0] + "-")).ToList();
                // Only exactly two siblings with unequal thickness are combined; any other count
                // or equal thicknesses keep the single-panel values.
                if (lsEpp.Count == 2 && lsEpp[0].Thickness.Data != lsEpp[1].Thickness.Data)
                {
                    double _span1 = lsEpp[0].Span.Data.Value;
                    double _span2 = lsEpp[1].Span.Data.Value;
                    double _thickness1 = lsEpp[0].Thickness.Data;
                    double _thickness2 = lsEpp[1].Thickness.Data;
                    MaterialModel subMaterial = ModelManager.GetMaterial(lsEpp[0].MaterialId.Data);
                    MaterialModel subMaterial1 = ModelManager.GetMaterial(lsEpp[1].MaterialId.Data);
                    double _reh = subMaterial.Reh.Data;
                    double _reh1 = subMaterial1.Reh.Data;
                    // Breadth, thickness and yield stress are each weighted from the two spans and
                    // thicknesses through Calc.
                    double _weightedBreadth = Calc.CalcBeq(_span1, _span2, _thickness1, _thickness2);

                    _b = _weightedBreadth;
                    _tp = Calc.CalcTp(_span1, _span2, _thickness1, _thickness2);
                    // Writes the combined yield stress into the shared ReH_p, which every later
                    // reduction-factor step in this pass reads.
                    this.ReH_p.Data = Calc.CalcReH_p(_reh, _reh1, _span1, _span2, _thickness1, _thickness2);
                }
            }
            // A zero breadth yields an infinite or NaN Alpha under double arithmetic.
            this.Alpha.Data = Se / _b;

            // Young's modulus is reloaded from m_material, so it follows whichever material was
            // loaded last.
            this.YoungsModulus.Data = m_material.YoungsModulus.Data;
            this.PoissonRatio.Data = m_material.PoisonRatio.Data;
            // SigmaE depends on thickness and breadth, so it must be set before any Lambda is
            // computed from it.
            this.SigmaE.Data = Calc.SigmaE(this.YoungsModulus.Data, this.PoissonRatio.Data, _tp, _b);
            LreHelper.CreateLreMessage(string.Format("Buckling Aspect-Ratio Calculation-> Alpha:{0}, SigmaE:{1}",
                this.Alpha.Data, SigmaE.Data), Enumeration.EnumCategory.Internal, Enumeration.EnumPriority.High);
        }

        /// <summary>
        /// Calcaulte HGs Stresses depending upon Hogging/Sagging
        /// </summary>
        /// <param name="HGLoads"></param>
        /// <param name="isHogSag"></param>
        public void CalculateHGStresses(HullGirderLoads HGLoads, EnumHGDesignParameter isHogSag)
        {

            // Bending stresses at the two end points, LCP[0] and LCP[1], come from the hog or sag
            // moments together with the shared neutral axis and inertias. From these the method
            // sets SigmaHG and the ratio Si. Inner-bottom panels are skipped, so SigmaHG and Si
            // keep whatever values they already held.
            double _sigmaDeckTop = 0.0;
            double _sigmaBottom = 0.0;
            double _sigmaDeck = 0.0;
            double _sigmaBottomTop = 0.0;
            if (this.m_CurrentEpp.StrakeType.Data != Enumeration.StrakeTypes.InnerBottom)
            {
                // Only the vertical still-water and wave moments change between hogging and
                // sagging; the horizontal wave moment is the same in both.
                if (isHogSag == EnumHGDesignParameter.Hogging)
                {
                    _sigmaDeckTop = HullGirderLoadsFormula_July2012.SigmaHg(HGLoads.HullGirderIntermediate.MswHog.Data, HGLoads.HullGirderIntermediate.MwvHog.Data, HGLoads.HullGirderIntermediate.Mwh.Data, LCP[0].z.Data, LCP[0].y.Data, HGLoads.HullGirderIntermediate.NAz.Data, HGLoads.HullGirderIntermediate.Iyy.Data, HGLoads.HullGirderIntermediate.Izz.Data);

                    _sigmaBottom = HullGirderLoadsFormula_July2012.SigmaHg(HGLoads.HullGirderIntermediate.MswHog.Data, HGLoads.HullGirderIntermediate.MwvHog.Data, HGLoads.HullGirderIntermediate.Mwh.Data, LCP[1].z.Data, LCP[1].y.Data, HGLoads.HullGirderIntermediate.NAz.Data, HGLoads.HullGirderIntermediate.Iyy.Data, HGLoads.HullGirderIntermediate.Izz.Data);
                }
                else if (isHogSag == EnumHGDesignParameter.Sagging)
                {
                    _sigmaDeckTop = HullGirderLoadsFormula_July2012.SigmaHg(HGLoads.HullGirderIntermediate.MswSag.Data, HGLoads.HullGirderIntermediate.MwvSag.Data, HGLoads.HullGirderIntermediate.Mwh.Data, LCP[0].z.Data, LCP[0].y.Data, HGLoads.HullGirderIntermediate.NAz.Data, HGLoads.HullGirderIntermediate.Iyy.Data, HGLoads.HullGirderIntermediate.Izz.Data);

                    _sigmaBottom = HullGirderLoadsFormula_July2012.SigmaHg(HGLoads.HullGirderIntermediate.MswSag.Data, HGLoads.HullGirderIntermediate.MwvSag.Data, HGLoads.HullGirderIntermediate.Mwh.Data, LCP[1].z.Data, LCP[1].y.Data, HGLoads.HullGirderIntermediate.NAz.Data, HGLoads.HullGirderIntermediate.Iyy.Data, HGLoads.HullGirderIntermediate.Izz.Data);
                }

                // On the bulkhead path the stress is the negated mean of the two ends, and Si is
                // fixed at 1.
                if (this.IsLCB)
                {
                    // For example end stresses of -100 and -60 give a mean of 80.
                    _sigmaDeck = _sigmaBottomTop = -(_sigmaDeckTop + _sigmaBottom) / 2;
                    SigmaHG.Data = _sigmaDeck;
                    Si.Data = 1.0;
                }
                else
                {
                    // The negated stresses are ordered so that SigmaHG takes the larger. For
                    // example end stresses of -100 and -60 give SigmaHG 100 and _sigmaBottomTop
                    // 60.
                    _sigmaDeck = Math.Max(-_sigmaDeckTop, -_sigmaBottom);
                    _sigmaBottomTop = Math.Min(-_sigmaDeckTop, -_sigmaBottom);
                    SigmaHG.Data = _sigmaDeck;
                    // With that example Si is 60/100 = 0.6; if both end stresses are zero, Si
                    // becomes NaN from 0/0.
                    Si.Data = _sigmaBottomTop / _sigmaDeck;
                }

                LreHelper.CreateLreMessage(string.Format("Buckling Stress Calculation-> SigmaHG:{0}, Si:{1}",
                    this.SigmaHG.Data, this.Si.Data),
                    Enumeration.EnumCategory.Internal, Enumeration.EnumPriority.High);
            }
        }

        /// <summary>
        /// CalculateEtaActual
        /// </summary>
        /// <param name="_stressCombination"></param>
        public void CalculateEtaActual(EnumStressCombination _stressCombination, LocalScantling currentLocalScantling)
        {
            // Computes the utilisation EtaActual for one stress combination. It splits SigmaHG and
            // TauHG into SigmaX, SigmaY and Tau, takes the reduction factors for the panel type,
            // and passes everything to Calc.CalcGammmac.
            double _tp = 0.0;
            double _b = 0.0;
            double _sigmaEx = 0.0;
            // Thickness comes from the local scantling and breadth from the stiffener spacing;
            // CalculateAspectRatio may use other values internally but does not change these two.
            _tp = currentLocalScantling.NetThickness.Data;
            _b = this.CurrentEpp.StiffenerSpacing.Data.Value;
            // The partial safety factor is reset to 1 on every pass before it reaches the
            // utilisation formula.
            PartialSafetyFactor.Data = (double)1.0;
            // Must run before the reduction factors, because they read the Alpha and SigmaE it
            // sets.
            CalculateAspectRatio(_tp, _b);
            // Uses the unadjusted spacing and thickness for the value passed to the utilisation
            // formula.
            _sigmaEx = Calc.CalcB(_b, _tp);

            // Bulkhead panels take the larger of the flat and curved-plate reduction factors for
            // both axial and shear buckling.
            if (this.m_CurrentEpp.StrakeType.Data == Enumeration.StrakeTypes.LongitudinalBulkhead ||
                this.m_CurrentEpp.StrakeType.Data == Enumeration.StrakeTypes.VerticalCorrugatedBhd)
            {
                // Converting the enum to text and parsing it back yields its integer, so 1 means
                // combination 'A'.
                if ((int)Enum.Parse(typeof(EnumStressCombination), _stressCombination.ToString()) == 1) //SC 'A'
                {
                    // SigmaHG is moved into SigmaAx and then zeroed, so the stored snapshot and
                    // the next combination of the same hog/sag case see zero until
                    // CalculateHGStresses runs again.
                    this.SigmaAx.Data = this.SigmaHG.Data;
                    this.SigmaHG.Data = (double)0;
                    this.Tau.Data = 0.7 * this.TauHG.Data;
                }
                else //SC 'B'
                {
                    this.SigmaAx.Data = 0.7 * this.TauHG.Data;
                    this.SigmaHG.Data = (double)0;
                    this.Tau.Data = this.TauHG.Data;
                }

                // SigmaX is set first because CalculateReductionFactorCx reads it; after the
                // factors are found, the stress is moved to SigmaY for the utilisation formula.
                this.SigmaX.Data = this.SigmaAx.Data;
                this.SigmaY.Data = 0.0;
                // Flong must exist before CalculateReductionFactorCx, which reads it to derive Kx.
                this.CalculateFlong(_tp);
                this.CalculateReductionFactorCx();
                this.CalculateReductionFactorCtau();
                this.CalculateReductionFactorCatauForCurvedPlate(_tp, _b);
                this.CalculateReductionFactorCaxForCurvedPlate(_tp, _b);
                // For example Cax 0.6 and Cx 0.8 give Cy 0.8.
                this.Cy.Data = Math.Max(this.Cax.Data, this.Cx.Data);
                // The shear factor keeps the larger of the curved-plate and flat values.
                this.Ctau.Data = Math.Max(this.CaTau.Data, this.Ctau.Data);
                this.SigmaCy.Data = Calc.Sigmacy(this.Cy.Data, this.ReH_p.Data);
                this.TauC.Data = Calc.Tauc(this.Ctau.Data, this.ReH_p.Data);
                this.SigmaY.Data = this.SigmaAx.Data;
                this.SigmaX.Data = 0.0;
            }
            else if (this.m_CurrentEpp.FlangeType.Data == Enumeration.StiffenerPlatingTypes.Flat)
            {
                // Flat-flanged panels are loaded along x; the longitudinal factor Flong feeds Kx.
                this.CalculateFlong(_tp);
                // In combination 'A' the full normal stress goes with 70 percent of the shear, and
                // in 'B' 70 percent of the normal stress goes with the full shear.
                if ((int)Enum.Parse(typeof(EnumStressCombination), _stressCombination.ToString()) == 1) //SC 'A'
                {
                    this.SigmaX.Data = this.SigmaHG.Data;
                    this.SigmaY.Data = 0;
                    this.Tau.Data = 0.7 * this.TauHG.Data;
                }
                else //SC 'B'
                {
                    // For example SigmaHG 100 gives SigmaX 70 in combination 'B'.
                    this.SigmaX.Data = 0.7 * this.SigmaHG.Data;
                    this.SigmaY.Data = 0;
                    this.Tau.Data = this.TauHG.Data;
                }
                // Cx must come before Sigmacx, and Ctau before Tauc, because each critical stress
                // is built from its factor.
                this.CalculateReductionFactorCx();
                this.CalculateReductionFactorCtau();
                this.SigmaCx.Data = Calc.Sigmacx(this.Cx.Data, this.ReH_p.Data);
                this.TauC.Data = Calc.Tauc(this.Ctau.Data, this.ReH_p.Data);
            }
            else
            {
                // All other panels are loaded along y; Ftran must be set before
                // CalculateReductionFactorCy reads it.
                this.CalculateFtran();
                if ((int)Enum.Parse(typeof(EnumStressCombination), _stressCombination.ToString()) == 1) //SC 'A'
                {
                    this.SigmaX.Data = 0;
                    this.SigmaY.Data = this.SigmaHG.Data;
                    this.Tau.Data = 0.7 * this.TauHG.Data;
                }
                else //SC 'B'
                {
                    this.SigmaX.Data = 0;
                    this.SigmaY.Data = 0.7 * this.SigmaHG.Data;
                    this.Tau.Data = this.TauHG.Data;
                }
                // Cy reads Alpha, Si and Ftran, all set by the steps above.
                this.CalculateReductionFactorCy();
                this.CalculateReductionFactorCtau();
                this.SigmaCy.Data = Calc.Sigmacy(this.Cy.Data, this.ReH_p.Data);
                this.TauC.Data = Calc.Tauc(this.Ctau.Data, this.ReH_p.Data);
            }

            // SigmaCx or SigmaCy is read even on a path that did not set it in this pass; such a
            // value is the one left from an earlier pass or the constructor's zero.
            this.EtaActual.Data = Calc.CalcGammmac(this.PartialSafetyFactor.Data, this.SigmaX.Data, this.SigmaCx.Data,
                this.SigmaY.Data, this.SigmaCy.Data, _sigmaEx, this.Tau.Data, this.TauC.Data);
            LreHelper.CreateLreMessage(string.Format("EtaActual Calculation-> EtaActual:{0}",
                     this.EtaActual.Data), Enumeration.EnumCategory.Internal, Enumeration.EnumPriority.High);
        }

        /// <summary>
        /// Calculate Flong
        /// </summary>

        public void CalculateFlong(double tp)
        {
            // Sums one contribution per stiffener attached to the current panel and halves the
            // total to give Flong.
            StiffenerProperty _currentStiffnr = null;
            double _etaS = 0.0;
            double _sigmaCo = 0.0;
            double _sum = 0.0D;
            // Starts true and selects which per-stiffener contribution is added in the loop.
            bool useDefaultFlong = true;
            StiffenersModel _selStiffener = null;
            _currentStiffnr = null;

            // The project library is resolved so that each stiffener's profile can be found by its
            // profile id.
            ProjectLibrary lib = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").ProjectLibrary;
            // The stiffener query runs twice, once here to count and again for the loop. stiffenerCount is
            // the count used for the single-stiffener case.
            int stiffenerCount = this.m_queryAPI.GetAttachedStiffnerIdsByEppId(this.m_CurrentEpp.SecNr.Data, this.m_CurrentEpp.Id.Data).Count;
            foreach (int stiffenerId in this.m_queryAPI.GetAttachedStiffnerIdsByEppId(this.m_CurrentEpp.SecNr.Data, this.m_CurrentEpp.Id.Data))
            {
                // FirstOrDefault returns null for an id that is not in the section's stiffener
                // list, and the next line then throws.
                _currentStiffnr =
                    m_currSection.StiffenersList.FirstOrDefault(p => p.StiffenerID.Data == stiffenerId);
                // _sigmaCo takes the stiffener's web thickness, which is passed to Calc.Flong.
                _sigmaCo = _currentStiffnr.WebThickness.Data;

                if (lib != null)
                {
                    // The profile match is looked up only when a project library is available;
                    // otherwise _selStiffener stays null.
                    _selStiffener = lib.StiffenersList.FirstOrDefault(id => id.StiffProfID.Data == _currentStiffnr.StiffProfile.Data);
                }
                if (useDefaultFlong == false)
                {
                    if ((int)this.CurrentEpp.PlatingType == 100)
                    {
                        _etaS = Calc.CalcCoefficientC(_selStiffener.ProfileType.Data);
                        _sum = _sum + Calc.Flong(_etaS, tp, _sigmaCo);
                        if (stiffenerCount == 1)
                        {
                            _sum = _sum + 1.40;
                        }
                    }
                    else
                    {
                        _sum = _sum + 1;
                    }
                }
                else
                {
                    _sum = _sum + 1;
                }
            }

            // With useDefaultFlong left true, each stiffener adds 1, so three attached stiffeners
            // give Flong 1.5 and none give 0.
            Flong.Data = _sum / 2;
            LreHelper.CreateLreMessage(string.Format("Buckling Flong Calculation-> Flong:{0}",
                this.Flong.Data), Enumeration.EnumCategory.Internal, Enumeration.EnumPriority.High);
        }

        /// <summary>
        /// Calculate Ftran
        /// </summary>
        public void CalculateFtran()
        {
            // Sets the transverse factor used by CalculateReductionFactorCy: 1.15 when IsLCB is
            // set and 1 otherwise.
            if (this.IsLCB)
            {
                this.Ftran.Data = (double)1.15;
            }
            else
            {
                this.Ftran.Data = (double)1;
            }
            LreHelper.CreateLreMessage(string.Format("Buckling Ftran Calculation-> Ftran:{0}",
                this.Ftran.Data), Enumeration.EnumCategory.Internal, Enumeration.EnumPriority.High);
        }

        /// <summary>
        /// Calculate Cx
        /// </summary>
        public void CalculateReductionFactorCx()
        {
            // Derives Cx from Flong, Si, ReH_p, SigmaE and SigmaX, so all of these must be set
            // first. The method also overwrites the shared Lambda.
            this.Kx.Data = Calc.CalcKx(this.Flong.Data, this.Si.Data);
            this.Lambda.Data = Calc.Lambda(this.ReH_p.Data, this.Kx.Data, this.SigmaE.Data);
            // c depends only on the stress ratio Si, and lambdaC only on c.
            double c = Calc.CalcC(this.Si.Data);
            double lambdaC = Calc.CalcLambdaC(c);
            // Cx uses the current SigmaX, so callers set SigmaX before calling this method.
            this.Cx.Data = Calc.CalcCx(c, this.SigmaX.Data, this.Lambda.Data, lambdaC);

            LreHelper.CreateLreMessage(string.Format("CalculateReductionFactorCx-> Cx:{0}",
                this.Cx.Data), Enumeration.EnumCategory.Internal, Enumeration.EnumPriority.High);
        }

        /// <summary>
        /// Calculate Cy
        /// </summary>
        public void CalculateReductionFactorCy()
        {
            // Derives Cy through a chain of Calc terms built from Si, Alpha, Ftran, ReH_p and
            // SigmaE. It overwrites the shared Lambda and reads SigmaY and IsLCB.
            double f1 = Calc.CalcBeta(this.Si.Data, this.Alpha.Data);
            double f2 = Calc.CalcOmega(this.Alpha.Data);
            // Ky combines stress ratio, aspect ratio, the two aspect terms and the transverse
            // factor.
            this.Ky.Data = Calc.CalcKy(this.Si.Data, this.Alpha.Data, f1, f2, this.Ftran.Data);
            this.Lambda.Data = Calc.Lambda(this.ReH_p.Data, this.Ky.Data, this.SigmaE.Data);
            double c = Calc.CalcC(this.Si.Data);
            double lambdaC = Calc.CalcLambdaC(c);
            double lambdaP2 = Calc.CalcLambdap2(this.Lambda.Data);
            double c1 = Calc.CalcC1(this.Alpha.Data);
            double t = Calc.CalcT(this.Lambda.Data);
            // The helper takes the square root of the value from CalcLambdap2.
            double f = Calc.CalcF(this.Ky.Data, Math.Sqrt(lambdaP2), c1);
            double h = Calc.CalcH(this.Lambda.Data, t, c);
            double r = Calc.CalcR(this.Lambda.Data, c, lambdaC);

            // The final Cy also depends on IsLCB and on the current SigmaY.
            this.Cy.Data = Calc.CalcCy(this.Alpha.Data, this.SigmaY.Data, c, this.Lambda.Data, r, f, h, this.IsLCB);

            LreHelper.CreateLreMessage(string.Format("CalculateReductionFactorCy-> Cy:{0}",
                this.Cy.Data), Enumeration.EnumCategory.Internal, Enumeration.EnumPriority.High);
        }

        /// <summary>
        /// Calculate Ctau
        /// </summary>
        public void CalculateReductionFactorCtau()
        {
            // Derives Ctau from Alpha and IsLCB via Ktau and Lambda, overwriting the shared Lambda
            // with the shear value.
            this.Ktau.Data = Calc.CalcKtau(this.Alpha.Data, this.IsLCB);
            this.Lambda.Data = Calc.Lambda(this.ReH_p.Data, this.Ktau.Data, this.SigmaE.Data);
            // Ctau depends only on this Lambda, so it changes only with Alpha, ReH_p, SigmaE or
            // IsLCB.
            this.Ctau.Data = Calc.CalcCtau(this.Lambda.Data);
            LreHelper.CreateLreMessage(string.Format("CalculateReductionFactorCtau-> Ctau:{0}",
                this.Ctau.Data), Enumeration.EnumCategory.Internal, Enumeration.EnumPriority.High);
        }

        /// <summary>
        /// Calculate Cax For Curved Plate
        /// </summary>
        public void CalculateReductionFactorCaxForCurvedPlate(double _tp, double _d)
        {
            // Finds the first strake attached to the panel and reads its radius. The curved-plate
            // coefficient is applied only when that strake carries no stiffeners.
            bool _whetherToApplyCurvedPlateCoefficient = true;
            // FirstOrDefault on an int list gives 0 when no strake is attached, and 0 is then used
            // as the strake id.
            int strakeNr = m_queryAPI.GetAttachedStrakeIdsByEppId(this.m_CurrentEpp.SecNr.Data, this.m_CurrentEpp.Id.Data).ToList().FirstOrDefault();
            double radius = m_queryAPI.GetRadiusByStrakeId(this.m_CurrentEpp.SecNr.Data, strakeNr);
            // Kax comes from the breadth passed as _d, the strake radius and the thickness.
            this.Kax.Data = Calc.CalcKaX(_d, radius, _tp);
            // Lambda is left holding the curved-plate value after this method, since it runs last
            // on the bulkhead path.
            this.Lambda.Data = Calc.Lambda(this.ReH_p.Data, this.Kax.Data, this.SigmaE.Data);
            if (m_queryAPI.GetAttachedStiffnerIdsByStrakeId(this.m_CurrentEpp.SecNr.Data, strakeNr).Count > 0)
            {
                _whetherToApplyCurvedPlateCoefficient = false;
            }
            // The strake type is passed along so Calc.RedFact_Cx can choose its formula.
            this.Cax.Data = Calc.RedFact_Cx(this.m_CurrentEpp.StrakeType.Data, this.Lambda.Data, _whetherToApplyCurvedPlateCoefficient);
            LreHelper.CreateLreMessage(string.Format("CalculateReductionFactorCaxForCurvedPlate-> Cax:{0}",
                this.Cax.Data), Enumeration.EnumCategory.Internal, Enumeration.EnumPriority.High);
        }

        /// <summary>
        /// Calculate CaTau For Curved Plate 
        /// </summary>
        public void CalculateReductionFactorCatauForCurvedPlate(double _tp, double _d)
        {
            // Same strake and radius lookup as for Cax, but the slenderness stays local, so the
            // shared Lambda is not changed.
            int strakeNr = m_queryAPI.GetAttachedStrakeIdsByEppId(this.m_CurrentEpp.SecNr.Data, this.m_CurrentEpp.Id.Data).ToList().FirstOrDefault();
            double radius = m_queryAPI.GetRadiusByStrakeId(this.m_CurrentEpp.SecNr.Data, strakeNr);
            this.KaTau.Data = Calc.CalcKaTau(_d, radius, _tp);
            double lambda = Calc.Lambda(this.ReH_p.Data, this.KaTau.Data, this.SigmaE.Data);
            // CaTau depends only on this local slenderness.
            this.CaTau.Data = Calc.CalcCaTau(lambda);
            LreHelper.CreateLreMessage(string.Format("CalculateReductionFactorCatauForCurvedPlate-> CaTau:{0}",
                this.CaTau.Data), Enumeration.EnumCategory.Internal, Enumeration.EnumPriority.High);

        }

        /// <summary>
        /// Calculate EtaAll
        /// </summary>
        public double CalculateEtaAll(LoadSet currentLoadSet, EPPModel _currentEpp)
        {
            // Picks a fixed allowed utilisation from the load scenario and panel type and stores
            // it in EtaAll. For example a maximum-load scenario on an inner-bottom panel gives
            // 0.72 next to a transverse bulkhead and 0.65 otherwise. Any other scenario leaves
            // EtaAll as it was and returns that value.
            if (currentLoadSet.LoadScenario.Data == Enumeration.EnumDesignLoadScenario.CustomLoadCondition
                || currentLoadSet.LoadScenario.Data == Enumeration.EnumDesignLoadScenario.ReducedLoadCondition
                || currentLoadSet.LoadScenario.Data == Enumeration.EnumDesignLoadScenario.InspectionLoadCondition)
            {
                // Inner-bottom panels depend on whether either neighbouring bulkhead is
                // transverse; all other panels in these scenarios get 1.
                if (this.m_CurrentEpp.StrakeType.Data == Enumeration.StrakeTypes.InnerBottom)
                {
                    // The section, and with it the frame number, is taken from the EPP passed in,
                    // while the panel type is read from m_CurrentEpp.
                    SectionModel _section = LongModelinglModel.Instance.GetSection(_currentEpp.SecNr.Data);
                    //Get Aft and Fwd Bulkhead Frame Number
                    NDataAttribute<int> _aftBHDFrameNumber;
                    NDataAttribute<int> _fwdBHDFrameNumber;
                    Csrs.DataModel.Entities.BulkheadInformation _bhdInfoAft, _bhdInfoFwd;
                    List<Bulkhead> lsBhd = new List<Bulkhead>();
                    BulkheadInformationModel objBulkheadInformationModel = BulkheadInformationModel.Instance;
                    BulkheadFrameTableModel objTableInformation = BulkheadFrameTableModel.Instance;

                    lsBhd.AddRange(CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").Bulkeads);
                    // The aft bulkhead is the one with the largest frame number strictly below the
                    // section's frame. With bulkheads at 10, 20 and 30 and the section at 25, aft
                    // is 20 and forward is 30.
                    _aftBHDFrameNumber = lsBhd.OrderByDescending(item => item.FrameNumber.Value).FirstOrDefault(a => a.FrameNumber.Value < _section.FrameNo.Value).FrameNumber;
                    // If no bulkhead lies on one side, FirstOrDefault returns null and reading
                    // FrameNumber throws NullReferenceException.
                    _fwdBHDFrameNumber = lsBhd.OrderBy(item => item.FrameNumber.Value).FirstOrDefault(a => a.FrameNumber.Value > _section.FrameNo.Value).FrameNumber;

                    // Bulkhead details are matched by frame number; a missing match leaves null,
                    // and reading IsTransverse then throws.
                    _bhdInfoAft = objBulkheadInformationModel.BHDInfoColl.FirstOrDefault(bh => bh.FrameNumber.Value == _aftBHDFrameNumber.Data);
                    _bhdInfoFwd = objBulkheadInformationModel.BHDInfoColl.FirstOrDefault(bh => bh.FrameNumber.Value == _fwdBHDFrameNumber.Data);
                    // One transverse neighbour on either side is enough for the higher value.
                    if (_bhdInfoFwd.IsTransverse.Data ||
                        _bhdInfoAft.IsTransverse.Data)
                    {
                        // 0.9 next to a transverse bulkhead, 0.81 otherwise.
                        this.EtaAll.Data = (double)0.9;
                    }
                    else
                    {
                        this.EtaAll.Data = (double)0.81;
                    }
                }
                else
                {
                    // Panels other than inner bottom get 1 in the custom, reduced and inspection
                    // scenarios.
                    this.EtaAll.Data = (double)1;
                }
            }
            else if (currentLoadSet.LoadScenario.Data == Enumeration.EnumDesignLoadScenario.MaximumLoadCondition)
            {
                // Same bulkhead search as above, but with the maximum-load values.
                if (this.m_CurrentEpp.StrakeType.Data == Enumeration.StrakeTypes.InnerBottom)
                {
                    SectionModel _section = LongModelinglModel.Instance.GetSection(_currentEpp.SecNr.Data);
                    //Get Aft and Fwd Bulkhead Frame Number
                    NDataAttribute<int> _aftBHDFrameNumber;
                    NDataAttribute<int> _fwdBHDFrameNumber;
                    Csrs.DataModel.Entities.BulkheadInformation _bhdInfoAft, _bhdInfoFwd;
                    List<Bulkhead> lsBhd = new List<Bulkhead>();
                    BulkheadInformationModel objBulkheadInformationModel = BulkheadInformationModel.Instance;
                    BulkheadFrameTableModel objTableInformation = BulkheadFrameTableModel.Instance;

                    lsBhd.AddRange(CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").Bulkeads);
                    // As above, the aft search takes the nearest bulkhead frame below the section
                    // frame and the forward search the nearest above.
                    _aftBHDFrameNumber = lsBhd.OrderByDescending(item => item.FrameNumber.Value).FirstOrDefault(a => a.FrameNumber.Value < _section.FrameNo.Value).FrameNumber;
                    _fwdBHDFrameNumber = lsBhd.OrderBy(item => item.FrameNumber.Value).FirstOrDefault(a => a.FrameNumber.Value > _section.FrameNo.Value).FrameNumber;

                    _bhdInfoAft = objBulkheadInformationModel.BHDInfoColl.FirstOrDefault(bh => bh.FrameNumber.Value == _aftBHDFrameNumber.Data);
                    _bhdInfoFwd = objBulkheadInformationModel.BHDInfoColl.FirstOrDefault(bh => bh.FrameNumber.Value == _fwdBHDFrameNumber.Data);
                    if (_bhdInfoFwd.IsTransverse.Data ||
                        _bhdInfoAft.IsTransverse.Data)
                    {
                        // 0.72 next to a transverse bulkhead, 0.65 otherwise.
                        this.EtaAll.Data = (double)0.72;
                    }
                    else
                    {
                        this.EtaAll.Data = (double)0.65;
                    }
                }
                else
                {
                    // Panels other than inner bottom get 0.80 under maximum load.
                    this.EtaAll.Data = (double)0.80;
                }
            }
            // Returns the value that was stored, so callers can use either the return value or
            // EtaAll.
            return this.EtaAll.Data;
        }

        /// <summary>
        /// Calculate Buckling For LCB Structure using Current Strake Object
        /// </summary>
        /// <param name="Strake"></param>
        /// <param name="currentLoadSet"></param>
        /// <param name="HGLoads"></param>
        /// <param name="currentLocalScantling"></param>
        public void CalculateBucklingForLCBStructure(StrakeModel Strake, LoadSet currentLoadSet, HullGirderLoads HGLoads, LocalScantling currentLocalScantling)
        {
            // Sets the strake and its section, then works only on the first bulkhead member type
            // whose parent is this strake. If there is none, nothing is computed.
            try
            {
                this.CurrentStrake = Strake;
                // The section comes from the strake's own section id, not from an EPP.
                m_currSection = LongModelinglModel.Instance.GetSection(Strake.SectionID.Data);

                // Selects the member type belonging to this strake by matching ParentStrakeID to
                // the strake's id.
                StrakeMemberTypeModel objCurrentLCBType = Strake.LongCorrBulkHeadModel.Where(p => p.ParentStrakeID.Data == Strake.StrakeID.Data).FirstOrDefault();
                if (objCurrentLCBType != null)
                {
                    // This path uses a fixed aspect ratio of 2 and a stress ratio of 1 instead of
                    // calling CalculateAspectRatio or CalculateHGStresses.
                    this.Alpha.Data = (double)2.0;
                    this.Si.Data = (double)1.0;
                    // Thickness runs first because it sets ReH_p, which CalculateEtaShear reads.
                    this.CalculateThickness(objCurrentLCBType, currentLocalScantling);
                    this.CalculateEtaShear(objCurrentLCBType, currentLoadSet, HGLoads, currentLocalScantling);
                }
            }
            catch (Exception error)
            {
                // Any exception stops the strake's calculation and is turned into a high-priority
                // internal message.
                LreHelper.CreateLreMessage("Buckling Calculation for LCB failed." + "Exception:" + error.Message, Enumeration.EnumCategory.Internal, Enumeration.EnumPriority.High);
            }
        }

        /// <summary>
        /// Calculate EtaShear
        /// </summary>
        /// <param name="currentLCBType"></param>
        /// <param name="currentLoadSet"></param>
        /// <param name="HGLoads"></param>
        /// <param name="currentLocalScantling"></param>
        public void CalculateEtaShear(StrakeMemberTypeModel currentLCBType,
            LoadSet currentLoadSet, HullGirderLoads HGLoads, LocalScantling currentLocalScantling)
        {
            // Builds the shear utilisation from TauHG and SigmaE as they already stand in the
            // shared record; this method sets neither of them. The chain goes from the buckling
            // factor to Lambda to Ctau to TauC and ends at EtaShear.
            this.Tau_bhd.Data = this.TauHG.Data;
            // The buckling factor depends only on Alpha, which CalculateBucklingForLCBStructure
            // sets to 2.
            this.BuckFact_k.Data = Calc.CalcK(this.Alpha.Data);
            this.Lambda.Data = Calc.Lambda(this.ReH_p.Data, this.BuckFact_k.Data, this.SigmaE.Data);
            this.Ctau.Data = Calc.CalcCtau(this.Lambda.Data);
            this.TauC.Data = Calc.Tauc(this.Ctau.Data, this.ReH_p.Data);
            // EtaShear compares the applied bulkhead shear with the critical shear TauC.
            this.EtaShear.Data = Calc.CalcEtaShear(this.Tau_bhd.Data, this.TauC.Data);
            LreHelper.CreateLreMessage(string.Format("Eta Shear Value-> EtaShear:{0}", this.EtaShear.Data), Enumeration.EnumCategory.Internal, Enumeration.EnumPriority.High);
        }

        /// <summary>
        ///Calculate Thickness
        /// </summary>
        /// <param name="currentLCBType"></param>
        public void CalculateThickness(StrakeMemberTypeModel currentLCBType, LocalScantling currentLocalScantling)
        {
            // Chooses the first source that is present, in the order web, then bracket, then
            // flange, and loads the yield stress of its material into ReH_p. With no source
            // present, b and tp stay 0 and ReH_p is unchanged.
            double _b = 0.0; double _tp = 0.0;

            if (currentLCBType.WebThickness != null)
            {
                // Breadth is the web height plus the web face projection; .Value throws if their
                // sum is null.
                _b = (currentLCBType.WebHeight.Data + currentLCBType.WebFaceProjection.Data).Value;
                _tp = currentLCBType.WebThickness.Data.Value;
                m_material = ModelManager.GetMaterial(currentLCBType.WebMaterial.Data);
                this.ReH_p.Data = m_material.Reh.Data;

            }
            else if (currentLCBType.Bracket != null)
            {
                // The bracket breadth is the diagonal from depth and offset, so a depth of 300 and
                // an offset of 400 give 500.
                double _bracketDepth = Math.Pow(currentLCBType.BracketDepth.Data.Value, 2.0);
                _b = Math.Sqrt(_bracketDepth + Math.Pow(currentLCBType.BracketOffset.Data.Value, 2.0));
                // A bracket has no thickness of its own here, so the local net thickness is used.
                _tp = currentLocalScantling.NetThickness.Data;
                // The bracket uses the strake's material, which needs CurrentStrake to be set
                // first.
                m_material = ModelManager.GetMaterial(this.CurrentStrake.MaterialID.Data);
                this.ReH_p.Data = m_material.Reh.Data;

            }
            else if (currentLCBType.FlgSThickness != null)
            {
                // A flange uses its width plus face projection as the breadth and its own
                // thickness and material.
                _b = (currentLCBType.FlangeWidth.Data + currentLCBType.FlangeFaceProjection.Data).Value;
                _tp = currentLCBType.FlgSThickness.Data.Value;
                m_material = ModelManager.GetMaterial(currentLCBType.FlgSMaterial.Data);
                this.ReH_p.Data = m_material.Reh.Data;
            }
            // Breadth, thickness and yield stress are written to the message log.
            LreHelper.CreateLreMessage(string.Format("Buckling LCB Thickness Calculation-> b:{0}, tp:{1}, Rehp:{2}",
                _b, _tp, this.ReH_p.Data), Enumeration.EnumCategory.Internal, Enumeration.EnumPriority.High);
        }
    }
}
