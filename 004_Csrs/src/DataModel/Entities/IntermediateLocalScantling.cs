/*
 * Holds the intermediate results of a stiffener's local scantling check as DataAttribute<double>
 * values: coefficients, thicknesses, section moduli and sloshing and impact figures. Most
 * attributes carry a description and a unit. The constructor builds the attributes at zero.
 * Calculators reach the object through Accept, which passes it to the calculator's
 * VisitStiffenerProperties, and then read or replace the attributes through the matching
 * properties. Two differently named properties share one impact-thickness field. Clone returns a
 * shallow copy, so a copy and its source start out pointing at the same attribute objects.
 */
using Csrs.Common.Base;
using System;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// Every field is written out when the object is serialized with the runtime serializers. Any
    /// field type added here must itself be serializable, or serialization fails at run time.
    /// </summary>
    [Serializable]
    public class IntermediateLocalScantling
    {
        /// <summary>
        /// Each field holds one DataAttribute&lt;double&gt; reference, which its property returns
        /// and replaces as a whole. The value inside is not copied.
        /// </summary>
        private DataAttribute<double> m_alpha;
        private DataAttribute<double> m_beta;
        private DataAttribute<double> m_alphaP;
        private DataAttribute<double> m_si;

        /// <summary>
        /// The ordinary permissible stress coefficients, exposed as PerShearStressCoeff and
        /// PerBendingStressCoeff.
        /// </summary>
        private DataAttribute<double> m_perShearStressCoeff;
        private DataAttribute<double> m_perBendingStressCoeff;

        /// <summary>
        /// The sloshing coefficients are kept in fields apart from Alpha, Beta and
        /// PerBendingStressCoeff, so a sloshing result and an ordinary result stored on the same
        /// object do not replace each other.
        /// </summary>
        private DataAttribute<double> m_sloshingAlpha;
        private DataAttribute<double> m_sloshingBeta;
        private DataAttribute<double> m_perBendingStressCoeffSloshing;

       

        /// <summary>
        /// Web and flange geometry values, held in millimetres where the constructor gives a unit.
        /// </summary>
        private DataAttribute<double> m_fw;
        private DataAttribute<double> m_hw;
        private DataAttribute<double> m_k3;
        private DataAttribute<double> m_hfctr;
        private DataAttribute<double> m_bfctr;
        private DataAttribute<double> m_perBendingStressCoeffMax;

      
        /// <summary>
        /// Created twice in the constructor. Only the second object, which carries a description
        /// and the unit mm2, remains.
        /// </summary>
        private DataAttribute<double> m_NetCrossSectionalAreaFlange;

        private DataAttribute<double> m_netFlangeBreadth;
        private DataAttribute<double> m_netThickness;
        /// <summary>
        /// The ordinary net shear thickness and its slamming variant are separate fields. They are
        /// exposed as NetShearThickness_Tshrn50 and NetShearThickness_Slamming.
        /// </summary>
        private DataAttribute<double> m_netShearThickness;
        private DataAttribute<double> m_netShearThicknessSlamming;
        private DataAttribute<double> m_netFlangeThickness;

        private DataAttribute<double> m_minWebThickness;
        private DataAttribute<double> m_slendernessWebThickness;
        /// <summary>
        /// Backs FlangeThicknessSlenderness, the flange counterpart of the web slenderness
        /// thickness above it.
        /// </summary>
        private DataAttribute<double> m_slendernessFlangeThicknes;

        private DataAttribute<double> m_sigmaHgSloshing;
        
        private DataAttribute<double> m_offeredPlasticSectionModulus;
        private DataAttribute<double> m_sectionModulus;
        private DataAttribute<double> m_sectionModulusHatchCoaming;
        /// <summary>
        /// The constructor never assigns this field, unlike the fields around it.
        /// </summary>
        private DataAttribute<double> m_momentInertiaReq;
        
        private DataAttribute<double> m_sloshingThickness;
        private DataAttribute<double> m_sloshingSectionModulus;

        private DataAttribute<double> m_impactPressure;
        /// <summary>
        /// One field behind two properties, WebThicknessImpact and ThicknessImpactPressure. A write
        /// through either property changes what the other returns.
        /// </summary>
        private DataAttribute<double> m_impactThickness;
        private DataAttribute<double> m_reqPlasticModulusImpact;
        private DataAttribute<double> m_k2;
        private DataAttribute<double> m_k1;

        private DataAttribute<double> m_perBendingStressCoeffMaxSloshing;
        /// <summary>
        /// Holds the right-hand side of the minimum yield stress criterion. Its unit is given as
        /// "-", not as a stress unit.
        /// </summary>
        private DataAttribute<double> m_minYieldStress;

        /// <summary>
        /// Builds the attributes at 0.0 so that readers find a zero value rather than null before a
        /// calculator writes a result. Some fields are assigned twice, and the later assignment is
        /// the one that stays.
        /// </summary>
        public IntermediateLocalScantling()
        {
            // The three-argument form supplies the value, a description and a unit. "-" is the
            // unit used for the coefficients.
            m_alpha = new DataAttribute<double>(0.0, "Coefficient, alpha", "-");
            m_alphaP = new DataAttribute<double>(0.0, "Correction factor for the panel aspect ratio, Alpha_p", "-");
            m_beta = new DataAttribute<double>(0.0, "Coefficient, beta", "-");
            m_si = new DataAttribute<double>(0.0, "Coefficient, Chi", "-");
            m_fw = new DataAttribute<double>(0.0, "Web shear stress factor, fw", "-");
            m_hw = new DataAttribute<double>(0.0, "Depth of stiffener web, hw", "mm");
            // Made with the value only, with no description or unit, unlike K1 and K2 further
            // down.
            m_k3 = new DataAttribute<double>(0);
            m_hfctr = new DataAttribute<double>(0.0, "Height of stiffener measured to the mid thickness of the flange, hf-ctr", "mm");
            m_bfctr = new DataAttribute<double>(0.0, "Distance from mid thickness of stiffener web to the centre of the flange area, bf-ctr", "mm");
            m_perBendingStressCoeff = new DataAttribute<double>(0.0, "Permisible bending stress coefficient, Ca", "-");
            m_perShearStressCoeff = new DataAttribute<double>(0.0, "Permissible shear stress coefficient, Ct", "-");
            m_netThickness = new DataAttribute<double>(0.0, "Required net thickness of the load case", "mm");
            m_netFlangeBreadth = new DataAttribute<double>(0.0, "Flange breadth, bf", "mm");
            m_netFlangeThickness = new DataAttribute<double>(0.0, "Flange thickness, tf", "mm");
            m_sectionModulus = new DataAttribute<double>(0.0, "Elastic net section modulus of the stiffener, Z", "cm3");
            m_sectionModulusHatchCoaming = new DataAttribute<double>(0.0, "Required net Section modulus of stiffeners fitted on hatch coamings, Z", "cm3");
            // Made with the value only. MinWebThickness therefore has no description or unit.
            m_minWebThickness = new DataAttribute<double>(0.0);
            m_netShearThickness = new DataAttribute<double>(0.0, string.Empty, "mm");
            m_impactThickness = new DataAttribute<double>(0.0, "Required net thickness due to bottom slamming, t-impact", "mm");
            // A second object for m_alphaP. It replaces the one made above, so AlphaP ends up
            // described as "Coefficient, Alpha_a".
            m_alphaP = new DataAttribute<double>(0.0, "Coefficient, Alpha_a", "-");
            // Replaces the earlier m_beta object, so Beta ends up described as "Coefficient,
            // Beta_a".
            m_beta = new DataAttribute<double>(0.0, "Coefficient, Beta_a", "-");

            m_sigmaHgSloshing = new DataAttribute<double>(0.0, "Hull girder bending stress,sigma_hg", "N/mm2");
            // Replaces the earlier m_perBendingStressCoeff object with the same value and unit.
            // Only this object's description text remains.
            m_perBendingStressCoeff = new DataAttribute<double>(0.0, "Permissible bending stress coefficient, Ca", "-");
            m_impactPressure = new DataAttribute<double>(0.0);
            // Repeats the m_impactThickness creation made above with identical arguments. This
            // second object is the one both impact-thickness properties return.
            m_impactThickness = new DataAttribute<double>(0.0, "Required net thickness due to bottom slamming, t-impact", "mm");
            m_netShearThicknessSlamming = new DataAttribute<double>(0.0);
           
            m_slendernessWebThickness = new DataAttribute<double>(0.0, "Required net web thickness due to slenderness, tw-slend", "mm");
            m_slendernessFlangeThicknes = new DataAttribute<double>(0.0, "Required net flange thickness due to slenderness, tf-slend", "mm");
            
            m_NetCrossSectionalAreaFlange = new DataAttribute<double>(0.0);
            // This value-only object is replaced further down by one that carries a description.
            m_perBendingStressCoeffMax = new DataAttribute<double>(0.0);
            m_sloshingThickness = new DataAttribute<double>(0.0, "Sloshing pressure, pslh", "kN/m2");
            m_sloshingSectionModulus = new DataAttribute<double>(0);

            // Replaces the value-only object made above for the flange area, adding its
            // description and the unit mm2.
            m_NetCrossSectionalAreaFlange = new DataAttribute<double>(0.0, "Net cross sectional area of the flange, Af", "mm2");
            m_reqPlasticModulusImpact = new DataAttribute<double>(0);
            m_perBendingStressCoeffMaxSloshing = new DataAttribute<double>(0.0, "Maximum permissible bending stress coefficient, Ca_max", "-");
            m_perBendingStressCoeffSloshing = new DataAttribute<double>(0.0, "Permissible bending stress coefficient, Ca", "-");
            // Replaces the value-only object made above for Ca_max, which is the same text used
            // for the sloshing maximum coefficient.
            m_perBendingStressCoeffMax = new DataAttribute<double>(0.0, "Maximum permissible bending stress coefficient, Ca_max", "-");
            m_minYieldStress = new DataAttribute<double>(0.0, "Right hand side of minimum specified yield stress criteria", "-");
            m_k2 = new DataAttribute<double>(0.0, "Coefficient, K2", "-");
            m_k1 = new DataAttribute<double>(0.0, "Coefficient, K1", "-");
            // LocalScantling's constructor resets these three through the intermediate.
            m_sloshingAlpha = new DataAttribute<double>(0.0);
            m_sloshingBeta = new DataAttribute<double>(0.0);
            // Made with the value only. OfferedPlasticSectionModulus therefore starts at 0.0 with
            // no description or unit.
            m_offeredPlasticSectionModulus = new DataAttribute<double>(0.0);
        }
        
        /// <summary>
        /// Each property setter swaps in the caller's object. A reference taken from the getter
        /// earlier no longer sees values written after the swap.
        /// </summary>
        public DataAttribute<double> Alpha
        {
            get
            {
                return m_alpha;
            }
            set
            {
                m_alpha = value;
            }
        }

        public DataAttribute<double> Beta
        {
            get
            {
                return m_beta;
            }
            set
            {
                m_beta = value;
            }
        }

        public DataAttribute<double> AlphaP
        {
            get
            {
                return m_alphaP;
            }
            set
            {
                m_alphaP = value;
            }
        }

        /// <summary>
        /// The property name Si stands for the field m_si, whose description is "Coefficient, Chi".
        /// </summary>
        public DataAttribute<double> Si
        {
            get
            {
                return m_si;
            }
            set
            {
                m_si = value;
            }
        }

        public DataAttribute<double> Fw
        {
            get
            {
                return m_fw;
            }
            set
            {
                m_fw = value;
            }
        }

        public DataAttribute<double> Hw
        {
            get
            {
                return m_hw;
            }
            set
            {
                m_hw = value;
            }
        }

        /// <summary>
        /// K1, K2 and K3 are plain pass-throughs. Only K1 and K2 were created with descriptions.
        /// </summary>
        public DataAttribute<double> K3
        {
            get
            {
                return m_k3;
            }
            set
            {
                m_k3 = value;
            }
        }

        public DataAttribute<double> K2
        {
            get
            {
                return m_k2;
            }
            set
            {
                m_k2 = value;
            }
        }

        public DataAttribute<double> K1
        {
            get
            {
                return m_k1;
            }
            set
            {
                m_k1 = value;
            }
        }

        public DataAttribute<double> Hfctr
        {
            get
            {
                return m_hfctr;
            }

            set
            {
                m_hfctr = value;
            }
        }

        public DataAttribute<double> Bfctr
        {
            get
            {
                return m_bfctr;
            }

            set
            {
                m_bfctr = value;
            }
        }

        public DataAttribute<double> PerShearStressCoeff
        {
            get
            {
                return m_perShearStressCoeff;
            }

            set
            {
                m_perShearStressCoeff = value;
            }
        }

        public DataAttribute<double> PerBendingStressCoeff
        {
            get
            {
                return m_perBendingStressCoeff;
            }

            set
            {
                m_perBendingStressCoeff = value;
            }
        }

        /// <summary>
        /// The maximum Ca for the ordinary check. The sloshing maximum lives in
        /// PerBendingStressCoeffMaxSloshing.
        /// </summary>
        public DataAttribute<double> PerBendingStressCoeffMax
        {
            get
            {
                return m_perBendingStressCoeffMax;
            }

            set
            {
                m_perBendingStressCoeffMax = value;
            }
        }

        /// <summary>
        /// MomentInertiaReq is not created by the constructor, so it reads null until a caller
        /// assigns it.
        /// </summary>
        public DataAttribute<double> SloshingAlpha
        {
            get
            {
                return m_sloshingAlpha;
            }

            set
            {
                m_sloshingAlpha = value;
            }
        }

        public DataAttribute<double> SloshingBeta
        {
            get
            {
                return m_sloshingBeta;
            }

            set
            {
                m_sloshingBeta = value;
            }
        }

        public DataAttribute<double> PerBendingStressCoeffSloshing
        {
            get
            {
                return m_perBendingStressCoeffSloshing;
            }

            set
            {
                m_perBendingStressCoeffSloshing = value;
            }
        }

        public DataAttribute<double> SigmaHgSloshing
        {
            get
            {
                return m_sigmaHgSloshing;
            }

            set
            {
                m_sigmaHgSloshing = value;
            }
        }

        public DataAttribute<double> ImpactPressure
        {
            get
            {
                return m_impactPressure;
            }

            set
            {
                m_impactPressure = value;
            }
        }

        /// <summary>
        /// Returns the slamming shear thickness attribute, which was created with the value only.
        /// </summary>
        public DataAttribute<double> NetShearThickness_Slamming
        {
            get
            {
                return m_netShearThicknessSlamming;
            }

            set
            {
                m_netShearThicknessSlamming = value;
            }
        }

        public DataAttribute<double> NetFlangeBreadth
        {
            get
            {
                return m_netFlangeBreadth;
            }

            set
            {
                m_netFlangeBreadth = value;
            }
        }

        public DataAttribute<double> NetThickness
        {
            get
            {
                return m_netThickness;
            }

            set
            {
                m_netThickness = value;
            }
        }

        public DataAttribute<double> NetFlangeThickness
        {
            get
            {
                return m_netFlangeThickness;
            }

            set
            {
                m_netFlangeThickness = value;
            }
        }

        /// <summary>
        /// Returns m_netShearThickness, the ordinary net shear thickness field. It was created with
        /// the unit mm.
        /// </summary>
        public DataAttribute<double> NetShearThickness_Tshrn50
        {
            get
            {
                return m_netShearThickness;
            }

            set
            {
                m_netShearThickness = value;
            }
        }

        public DataAttribute<double> MinWebThickness
        {
            get
            {
                return m_minWebThickness;
            }

            set
            {
                m_minWebThickness = value;
            }
        }

        public DataAttribute<double> WebThicknessSlenderness
        {
            get
            {
                return m_slendernessWebThickness;
            }

            set
            {
                m_slendernessWebThickness = value;
            }
        }

        public DataAttribute<double> FlangeThicknessSlenderness
        {
            get
            {
                return m_slendernessFlangeThicknes;
            }

            set
            {
                m_slendernessFlangeThicknes = value;
            }
        }

        /// <summary>
        /// The property name reverses the field name: SectionModulusSloshing returns
        /// m_sloshingSectionModulus.
        /// </summary>
        public DataAttribute<double> SectionModulusSloshing
        {
            get
            {
                return m_sloshingSectionModulus;
            }

            set
            {
                m_sloshingSectionModulus = value;
            }
        }

        public DataAttribute<double> NetCrossSectionalAreaFlange
        {
            get
            {
                return m_NetCrossSectionalAreaFlange;
            }

            set
            {
                m_NetCrossSectionalAreaFlange = value;
            }
        }

        public DataAttribute<double> ReqPlasticModulusImpact
        {
            get
            {
                return m_reqPlasticModulusImpact;
            }

            set
            {
                m_reqPlasticModulusImpact = value;
            }
        }

        /// <summary>
        /// Shares m_impactThickness with ThicknessImpactPressure. Setting either property replaces
        /// the object behind both.
        /// </summary>
        public DataAttribute<double> WebThicknessImpact
        {
            get
            {
                return m_impactThickness;
            }

            set
            {
                m_impactThickness = value;
            }
        }

        public DataAttribute<double> PerBendingStressCoeffMaxSloshing
        {
            get
            {
                return m_perBendingStressCoeffMaxSloshing;
            }

            set
            {
                m_perBendingStressCoeffMaxSloshing = value;
            }
        }

        public DataAttribute<double> OfferedPlasticSectionModulus
        {
            get
            {
                return m_offeredPlasticSectionModulus;
            }

            set
            {
                m_offeredPlasticSectionModulus = value;
            }
        }
        
        public DataAttribute<double> SectionModulus
        {
            get
            {
                return m_sectionModulus;
            }

            set
            {
                m_sectionModulus = value;
            }
        }
        
        public DataAttribute<double> SectionModulus_HatchCoaming
        {
            get
            {
                return m_sectionModulusHatchCoaming;
            }

            set
            {
                m_sectionModulusHatchCoaming = value;
            }
        }

        public DataAttribute<double> MomentInertiaReq
        {
            get
            {
                return m_momentInertiaReq;
            }

            set
            {
                m_momentInertiaReq = value;
            }
        }

        public DataAttribute<double> SloshingThickness
        {
            get
            {
                return m_sloshingThickness;
            }

            set
            {
                m_sloshingThickness = value;
            }
        }

        /// <summary>
        /// Same field as WebThicknessImpact, so a value written here also shows through that
        /// property.
        /// </summary>
        public DataAttribute<double> ThicknessImpactPressure
        {
            get
            {
                return m_impactThickness;
            }

            set
            {
                m_impactThickness = value;
            }
        }

        /// <summary>
        /// Exposes the yield stress criterion's right-hand side for the calculator to compare
        /// against.
        /// </summary>
        public DataAttribute<double> MinYieldStress
        {
            get
            {
                return m_minYieldStress;
            }

            set
            {
                m_minYieldStress = value;
            }
        }

        /// <summary>
        /// Material factor of the load set's scantling (IntermediateLoadSet copies it).
        /// </summary>
        public DataAttribute<double> MaterialFactor { get; set; } = new DataAttribute<double>(0.0);

        /// <summary>The corrosion addition t_c of the stiffener (mm) the plate panel calculator takes from the compartment's table.</summary>
        public DataAttribute<double> CorrosionAddition { get; set; } = new DataAttribute<double>(0.0, "Corrosion addition, tc", "mm");

        /// <summary>
        /// Double dispatch: the calculator decides what to do with a stiffener's properties by
        /// receiving this object in VisitStiffenerProperties.
        /// </summary>
        public void Accept(ADataModelRuleCalculator calculator)
        {
            // Passes this instance itself, so any results the visitor writes land on this object
            // and not on a copy.
            calculator.VisitStiffenerProperties(this);
        }

        /// <summary>
        /// Clones this object
        /// </summary>
        /// <returns>Returns the cloned object</returns>
        public IntermediateLocalScantling Clone()
        {
            // MemberwiseClone copies each field's content as it stands, including the backing
            // fields of MaterialFactor and CorrosionAddition. If DataAttribute is a reference
            // type, the clone and the original share the same attribute objects. In that case
            // changing a value inside one shows in the other, while replacing an attribute through
            // a setter affects only the object whose setter was called.
            return (IntermediateLocalScantling)this.MemberwiseClone();
        }
    }
}
