using Csrs.Common.Base;



namespace Csrs.DataModel.Entities
{
    /// <summary> Dry bulk cargo pressure calculation data </summary> 
    public class DryBulkCargoPressureIntermediate
    {
        /// <summary>
        /// The field name suffixes (rhoc, kc, psi, zc, hc) follow the symbols in each label, so
        /// reports and code use the same names.
        /// </summary>
        private DataAttribute<double> m_cargoDensity_rhoc;
        private DataAttribute<double> m_coefficient_kc;
        private DataAttribute<double> m_angleOfRepose_psi;
        private DataAttribute<double> m_cargoHeightAboveBaseLine_zc;
        private DataAttribute<double> m_bulkCargoHeight_hc;
        private DataAttribute<double> m_cargoHeightAtCenterLine_hccl;
        private DataAttribute<double> m_height_h1;
        private DataAttribute<double> m_lengthCH_lh;
        private DataAttribute<double> m_hHPU;
        private DataAttribute<double> m_height_h2;
        private DataAttribute<double> m_height_h11;
        private DataAttribute<double> m_height_h22;
        private DataAttribute<double> m_maxCargoBreadth_b2;
        private DataAttribute<double> m_shadedArea_So;
        private DataAttribute<double> m_area_SA;
        private DataAttribute<double> m_ho;
        private DataAttribute<double> m_intersectPt1Y;
        private DataAttribute<double> m_intersectPt1Z;
        private DataAttribute<double> m_intersectPt2Y;
        private DataAttribute<double> m_intersectPt2Z;
        private DataAttribute<double> m_intersectPt3Z;

        /// <summary> Constructor </summary> 
        public DryBulkCargoPressureIntermediate()
        {
            // Every value starts at zero with a report label and unit; any result left unset shows
            // as 0 in reports.
            m_cargoDensity_rhoc = new DataAttribute<double>(0.0, "Density of dry bulk cargo, rho_c", "t/m3");
            m_coefficient_kc = new DataAttribute<double>(0.0, "Coefficient, Kc", "-");
            // Angle of repose is stored in degrees, so convert to radians before using it in
            // trigonometric calls.
            m_angleOfRepose_psi = new DataAttribute<double>(0.0, "Angle of repose, Psi", "deg");
            m_cargoHeightAboveBaseLine_zc = new DataAttribute<double>(0.0, "Height of the upper surface of the cargo, Z_c", "m");
            m_bulkCargoHeight_hc = new DataAttribute<double>(0.0, "Height of bulk cargo from inner bottom, hc", "m");
            // The label begins with a space, and that space appears in reports as written.
            m_cargoHeightAtCenterLine_hccl = new DataAttribute<double>(0.0, " hc-CL", "m");
            m_height_h1 = new DataAttribute<double>(0.0, "Height, h1", "m");
            m_lengthCH_lh = new DataAttribute<double>(0.0, "Length of considered cargo hold, L_H", "m");
            m_hHPU = new DataAttribute<double>(0.0, "Distance from inner bottom lower intersection of topside and side shell/ inner side, h_HPU", "m");
            m_height_h2 = new DataAttribute<double>(0.0, "Height, h2", "m");
            m_height_h11 = new DataAttribute<double>(0.0, "Height, h11", "m");
            m_height_h22 = new DataAttribute<double>(0.0, "Height, h22", "m");
            m_maxCargoBreadth_b2 = new DataAttribute<double>(0.0, "Maximum breadth of cargo, B_2", "m");
            // Area values use m2 and heights use m; keep units consistent when deriving one from
            // the others.
            m_shadedArea_So = new DataAttribute<double>(0.0, "Shaded area, S0", "m2");
            m_area_SA = new DataAttribute<double>(0.0, "S_A", "m2");
            m_ho = new DataAttribute<double>(0.0, "h0", "m");
            // Intersection points 1 and 2 store both Y and Z; point 3 stores only Z.
            m_intersectPt1Y = new DataAttribute<double>(0.0, "Intersection point 1, Y-coordinate", "m");
            m_intersectPt1Z = new DataAttribute<double>(0.0, "Intersection point 1, Z-coordinate", "m");
            m_intersectPt2Y = new DataAttribute<double>(0.0, "Intersection point 2, Y-coordinate", "m");
            m_intersectPt2Z = new DataAttribute<double>(0.0, "Intersection point 2, Z-coordinate", "m");
            m_intersectPt3Z = new DataAttribute<double>(0.0, "Intersection point 3, Z-coordinate", "m");
        }

        //Properties

        /// <summary> Density of dry bulk cargo, rho_c  </summary> 
        public DataAttribute<double> CargoDensity_rhoc
        {
            get { return m_cargoDensity_rhoc; }
            set { m_cargoDensity_rhoc = value; }
        }
        /// <summary> Coefficient, Kc </summary> 
        public DataAttribute<double> Coefficient_kc
        {
            get { return m_coefficient_kc; }
            set { m_coefficient_kc = value; }
        }
        /// <summary> Angle of repose, Psi  </summary> 
        public DataAttribute<double> AngleOfRepose_psi
        {
            get { return m_angleOfRepose_psi; }
            set { m_angleOfRepose_psi = value; }
        }
        /// <summary> Height of the upper surface of the cargo, Z_c  </summary> 
        public DataAttribute<double> CargoHeightAboveBaseLine_zc
        {
            get { return m_cargoHeightAboveBaseLine_zc; }
            set { m_cargoHeightAboveBaseLine_zc = value; }
        }
        /// <summary> Height of bulk cargo from inner bottom, hc  </summary> 
        public DataAttribute<double> BulkCargoHeight_hc
        {
            get { return m_bulkCargoHeight_hc; }
            set { m_bulkCargoHeight_hc = value; }
        }
        /// <summary> hc-CL </summary> 
        public DataAttribute<double> CargoHeightAtCenterLine_hccl
        {
            get { return m_cargoHeightAtCenterLine_hccl; }
            set { m_cargoHeightAtCenterLine_hccl = value; }
        }
        /// <summary> Height, h1  </summary> 
        public DataAttribute<double> Height_h1
        {
            get { return m_height_h1; }
            set { m_height_h1 = value; }
        }
        /// <summary> Length of considered cargo hold, L_H  </summary> 
        public DataAttribute<double> LengthCH_lh
        {
            get { return m_lengthCH_lh; }
            set { m_lengthCH_lh = value; }
        }
        /// <summary> Distance from inner bottom lower intersection of topside and side shell/ inner side, h_HPU  </summary> 
        public DataAttribute<double> HHPU
        {
            get { return m_hHPU; }
            set { m_hHPU = value; }
        }
        /// <summary> Height, h2  </summary> 
        public DataAttribute<double> Height_h2
        {
            get { return m_height_h2; }
            set { m_height_h2 = value; }
        }
        /// <summary> Height, h11  </summary> 
        public DataAttribute<double> Height_h11
        {
            get { return m_height_h11; }
            set { m_height_h11 = value; }
        }
        /// <summary> Height, h22  </summary> 
        public DataAttribute<double> Height_h22
        {
            get { return m_height_h22; }
            set { m_height_h22 = value; }
        }
        /// <summary> Maximum breadth of cargo, B_2  </summary> 
        public DataAttribute<double> MaxCargoBreadth_b2
        {
            get { return m_maxCargoBreadth_b2; }
            set { m_maxCargoBreadth_b2 = value; }
        }
        /// <summary> Shaded area, S0  </summary> 
        public DataAttribute<double> ShadedArea_So
        {
            get { return m_shadedArea_So; }
            set { m_shadedArea_So = value; }
        }
        /// <summary> S_A </summary> 
        public DataAttribute<double> Area_SA
        {
            get { return m_area_SA; }
            set { m_area_SA = value; }
        }
        /// <summary> h0 </summary> 
        public DataAttribute<double> Ho
        {
            get { return m_ho; }
            set { m_ho = value; }
        }
        /// <summary> Intersection point 1, Y-coordinate  </summary> 
        public DataAttribute<double> IntersectPt1Y
        {
            get { return m_intersectPt1Y; }
            set { m_intersectPt1Y = value; }
        }
        /// <summary> Intersection point 1, Z-coordinate  </summary> 
        public DataAttribute<double> IntersectPt1Z
        {
            get { return m_intersectPt1Z; }
            set { m_intersectPt1Z = value; }
        }
        /// <summary> Intersection point 2, Y-coordinate  </summary> 
        public DataAttribute<double> IntersectPt2Y
        {
            get { return m_intersectPt2Y; }
            set { m_intersectPt2Y = value; }
        }
        /// <summary> Intersection point 2, Z-coordinate  </summary> 
        public DataAttribute<double> IntersectPt2Z
        {
            get { return m_intersectPt2Z; }
            set { m_intersectPt2Z = value; }
        }
        /// <summary> Intersection point 3, Z-coordinate  </summary> 
        public DataAttribute<double> IntersectPt3Z
        {
            get { return m_intersectPt3Z; }
            set { m_intersectPt3Z = value; }
        }
       

        // The points and area of the shaded cross-section S0 (1-4-6/2.3) under the names the
        // area step (017 InternalPressure.HatchwayArea) gives them: the arguments of
        // InternalLoadsFormula_July2012.CalcAreaBasedOnMidShipCargoHold_s0 in order.
        [Newtonsoft.Json.JsonIgnore] public DataAttribute<double> AreaBhdFwd => IntersectPt1Y;
        [Newtonsoft.Json.JsonIgnore] public DataAttribute<double> AreaTwdFwd => IntersectPt2Y;
        [Newtonsoft.Json.JsonIgnore] public DataAttribute<double> AreaUpperAft => IntersectPt1Z;
        [Newtonsoft.Json.JsonIgnore] public DataAttribute<double> AreaRdwAft => IntersectPt2Z;
        [Newtonsoft.Json.JsonIgnore] public DataAttribute<double> AreaWtdAft => IntersectPt3Z;
        [Newtonsoft.Json.JsonIgnore] public DataAttribute<double> AreaTwdWbtFwd => ShadedArea_So;

        /// <summary>
        /// The values of the fully filled hold (1-4-6/2.3.1: hc = h_HPU + h0, h0 = S_A / B_H, S_A = S0 + V_HC / l_H)
        /// under the keys 017 InternalPressure.FullyFilledHeight gives them; S0's five points in the order its area step takes them.
        /// </summary>
        public DataAttribute<double> this[ResultKeys key]
        {
            get
            {
                switch (key)
                {
                    case ResultKeys.BhRmm: return ShadedArea_So;
                    case ResultKeys.LghtHatchwayRmm: return IntersectPt1Y;
                    case ResultKeys.WdthHatchwayRmm: return IntersectPt2Y;
                    case ResultKeys.CargoHoldLengthRmm: return IntersectPt1Z;
                    case ResultKeys.HghtOfHopperRmm: return IntersectPt2Z;
                    case ResultKeys.HghtOfLowerStoolRmm: return IntersectPt3Z;
                    case ResultKeys.NetBHRmm: return LengthCH_lh;
                    case ResultKeys.AftFwdBHxRmm: return HHPU;
                    case ResultKeys.HghtOfCargoHldRmm: return Area_SA;
                    case ResultKeys.HghtOfTopLowerStoolRmm: return Ho;
                    default: return BulkCargoHeight_hc;
                }
            }
        }
    }

    /// <summary>The keys of the fully filled hold's values on the load set (see DryBulkCargoPressureIntermediate's indexer).</summary>
    public enum ResultKeys
    {
        BhRmm,
        LghtHatchwayRmm,
        WdthHatchwayRmm,
        CargoHoldLengthRmm,
        HghtOfHopperRmm,
        HghtOfLowerStoolRmm,
        NetBHRmm,
        AftFwdBHxRmm,
        HghtOfCargoHldRmm,
        HghtOfTopLowerStoolRmm,
        D1RmmN
    }
    /// <summary> Steel coil Pressure Intermediate data. </summary> 
    public class SteelCoilIntermediate
    {
        /// <summary>
        /// Suffixes mirror the symbols in the labels, such as Msc-ib and Msc-hs.
        /// </summary>
        private DataAttribute<double> m_mass_IB_SC_mscib;
        private DataAttribute<double> m_coefficient_ks;
        private DataAttribute<double> m_coefficient_ck;
        private DataAttribute<double> m_mass_HS_SC_mschs;
        private DataAttribute<double> m_xgsc;
        private DataAttribute<double> m_ygsc;
        private DataAttribute<double> m_zgsc;
        private DataAttribute<double> m_thetah;
        private DataAttribute<double> m_aR;
        private DataAttribute<double> m_epcelon;
        private DataAttribute<double> m_vertAccelerationAtSC_az;

        /// <summary> Constructor </summary> 
        public SteelCoilIntermediate()
        {
            // Masses are in tonnes and accelerations in m/s2; mixing these with kN inputs requires
            // converting units.
            m_mass_IB_SC_mscib = new DataAttribute<double>(0.0, "Equivalent mass of steel coils acting on the inner bottom, Msc-ib", "t");
            m_coefficient_ks = new DataAttribute<double>(0.0, "Coefficient, Ks", "-");
            m_coefficient_ck = new DataAttribute<double>(0.0, "Coefficient, Ck", "-");
            m_mass_HS_SC_mschs = new DataAttribute<double>(0.0, "Equivalent mass of steel coils acting on the hopper side, Msc-hs", "t");
            m_xgsc = new DataAttribute<double>(0.0, "Longitudinal position of center of gravity of steel coil, x_GSC", "m");
            m_ygsc = new DataAttribute<double>(0.0, "Transverse position of center of gravity of steel coil, y_GSC", "m");
            m_zgsc = new DataAttribute<double>(0.0, "Vertical position of center of gravity of steel coil, z_GSC", "m");
            // Thetah is held in degrees, like the angle of repose.
            m_thetah = new DataAttribute<double>(0.0, "Angle inbetween inner bottom plate and hopper sloping plate , thetah", "deg");
            m_aR = new DataAttribute<double>(0.0, "Tangential acceleration,ar", "m/s2");
            // The field and property are spelled "epcelon" while the label reads epsilon; keep the
            // spelling so existing references still match.
            m_epcelon = new DataAttribute<double>(0.0, "Coefficient, epsilon", "-");
            m_vertAccelerationAtSC_az = new DataAttribute<double>(0.0, "Vertical acceleration calculated at center of gravity of steel coil cargo, az", "m/s2");
        }

        //Properties

        /// <summary> Equivalent mass of steel coils acting on the inner bottom, Msc-ib </summary> 
        public DataAttribute<double> Mass_IB_SC_mscib
        {
            get { return m_mass_IB_SC_mscib; }
            set { m_mass_IB_SC_mscib = value; }
        }
        /// <summary> Coefficient, Ks </summary> 
        public DataAttribute<double> Coefficient_ks
        {
            get { return m_coefficient_ks; }
            set { m_coefficient_ks = value; }
        }

        /// <summary> Coefficient, Ck </summary> 
        public DataAttribute<double> Coefficient_ck
        {
            get { return m_coefficient_ck; }
            set { m_coefficient_ck = value; }
        }

        /// <summary> Equivalent mass of steel coils acting on the hopper side, Msc-hs </summary> 
        public DataAttribute<double> Mass_HS_SC_mschs
        {
            get { return m_mass_HS_SC_mschs; }
            set { m_mass_HS_SC_mschs = value; }
        }

        /// <summary> Longitudinal position of center of gravity of steel coil, x_GSC </summary> 
        public DataAttribute<double> Xgsc
        {
            get { return m_xgsc; }
            set { m_xgsc = value; }
        }
        /// <summary> Transverse position of center of gravity of steel coil, y_GSC </summary> 
        public DataAttribute<double> Ygsc
        {
            get { return m_ygsc; }
            set { m_ygsc = value; }
        }
        /// <summary> Vertical position of center of gravity of steel coil, z_GSC </summary> 
        public DataAttribute<double> Zgsc
        {
            get { return m_zgsc; }
            set { m_zgsc = value; }
        }
        /// <summary> Angle inbetween inner bottom plate and hopper sloping plate , thetah </summary> 
        public DataAttribute<double> Thetah
        {
            get { return m_thetah; }
            set { m_thetah = value; }
        }
        /// <summary> Tangential acceleration,ar </summary> 
        public DataAttribute<double> AR
        {
            get { return m_aR; }
            set { m_aR = value; }
        }
        /// <summary> Coefficient, epsilon </summary> 
        public DataAttribute<double> Epcelon
        {
            get { return m_epcelon; }
            set { m_epcelon = value; }
        }
        /// <summary> Vertical acceleration calculated at center of gravity of steel coil cargo, az </summary> 
        public DataAttribute<double> VertAccelerationAtSC_az
        {
            get { return m_vertAccelerationAtSC_az; }
            set { m_vertAccelerationAtSC_az = value; }
        }
    }
}
