/*
 * Holds a cross-section's properties in metre-based units: area, neutral-axis position, second
 * moments and section moduli, along with labelled Vd, Zd, yt and zt inputs and a Vd flag. A
 * section can be built empty, from explicit values, or from a 12-entry array that is scaled to
 * those units and also yields area-centroid products and first moments. The + operator adds the
 * additive quantities of two sections into a new instance, so parts can be summed one after
 * another.
 */
using Csrs.Common.Base;
using System.Collections.Generic;

namespace Csrs.DataModel.Entities
{
    public class SectionalProperties
    {
        public double m_Area; // m2
        public double m_NAz; //m
        public double m_NAy; //m
        public double m_Iyy; //m4
        public double m_Izz; //m4
        public double m_Iyz; //m4
        public double m_SMtop; // m3
        public double m_SMbot; //m3
        public double m_SMyy;//m3
        /// <summary>
        /// Area times the squared NAz offset, the parallel-axis term for Iyy; e.g. area 0.01 m2 at
        /// NAz 2 m gives 0.01 × 2 × 2 = 0.04 m4. Only the array constructor and operator + set it
        /// to anything but zero.
        /// </summary>
        public double m_AreaCentroidProdcutIyy;
        public double m_AreaCentroidProdcutIzz;
        /// <summary>
        /// First moments of area (area × NAz and area × NAy), kept as attributes so operator + can
        /// add them; every constructor assigns them, starting at 0.0 where not derived.
        /// </summary>
        NDataAttribute<double> m_areaToCz;
        NDataAttribute<double> m_areaToCy;
        /// <summary>
        /// No constructor here assigns this list, so it stays null unless set from outside.
        /// </summary>
        public List<double> m_boxMinMax;
        /// <summary>
        /// Set only in the array constructor's non-strake branch, copied from entries 1 to 3
        /// without unit scaling.
        /// </summary>
        public double m_Web_Area;
        public double m_Stiffener_Depth;
        public double m_Stiffener_Area;

        DataAttribute<double> m_vd;
        DataAttribute<double> m_zd;
        DataAttribute<double> m_yt;
        DataAttribute<double> m_zt;
        bool m_isVdFlag;
        public SectionalProperties()
        {
            m_Area = 0.0;
            m_NAz = 0.0;
            m_NAy = 0.0;
            m_Iyy = 0.0;
            m_Izz = 0.0;
            m_Iyz = 0.0;
            m_SMtop = 0.0;
            m_SMbot = 0.0;
            m_SMyy = 0.0;
            m_AreaCentroidProdcutIyy = 0.0;
            m_AreaCentroidProdcutIzz = 0.0;
            m_areaToCy = new NDataAttribute<double>(0.0);
            m_areaToCz = new NDataAttribute<double>(0.0);
            m_Web_Area = 0.0; m_Stiffener_Depth = 0.0; m_Stiffener_Area = 0.0;
            m_vd = new DataAttribute<double>(0.0, "Vertical distance of the equivalent deck line, Vd", "m");
            m_zd = new DataAttribute<double>(0.0, "Z coordinate of the calculation point, Zd", "m");
            m_yt = new DataAttribute<double>(0.0, "Top Y coordinate of continuous longitudinal member, yt", "m");
            m_zt = new DataAttribute<double>(0.0, "Top Z coordinate of continuous longitudinal member, zt", "m");
            m_isVdFlag = false;
        }

        /// <summary>
        /// The Iyy and Izz area-centroid products and AreaToCy/AreaToCz are not derived here. They
        /// stay at zero, so a section built this way adds no such terms under operator
        /// +.
        /// </summary>
        public SectionalProperties(double area, double naz, double nay, double iyy, double izz, double iyz, double smtop, double smbot, double smyy)
        {
            m_Area = area;
            m_NAz = naz;
            m_NAy = nay;
            m_Iyy = iyy;
            m_Izz = izz;
            m_Iyz = iyz;
            m_SMtop = smtop;
            m_SMbot = smbot;
            m_SMyy = smyy;
            m_areaToCy = new NDataAttribute<double>(0.0);
            m_areaToCz = new NDataAttribute<double>(0.0);
            m_vd = new DataAttribute<double>(0.0, "Vertical distance of the equivalent deck line, Vd", "m");
            m_zd = new DataAttribute<double>(0.0, "Z coordinate of the calculation point, ZD", "m");
            m_yt = new DataAttribute<double>(0.0, "Top Y coordinate of continuous longitudinal member, yt", "m");
            m_zt = new DataAttribute<double>(0.0, "Top Z coordinate of continuous longitudinal member, zt", "m");
            m_isVdFlag = false;
        }

        /// <summary>
        /// Reads entries 0 and 4 to 11 in both branches, and 1 to 3 only when isFromStrake is
        /// false; an array shorter than 12 throws IndexOutOfRangeException. This constructor does
        /// not assign Vd, Zd, Yt or Zt, so those properties return null until set.
        /// </summary>
        public SectionalProperties(double[] sectionprop, bool isFromStrake)
        {
            if (isFromStrake)
            {
                // Strake factors take mm-based input to metre units: area × 1e-6, lengths × 1e-3,
                // second moments × 1e-12, moduli × 1e-9; e.g. 5000 becomes 0.005 m2. Here index 4
                // feeds NAy and 5 feeds NAz, the reverse of the other branch.
                m_Area = sectionprop[0] * 0.000001;
                m_NAy = sectionprop[4] * 0.001;
                m_NAz = sectionprop[5] * 0.001;
                m_Iyy = sectionprop[6] * 0.000000000001;
                m_Izz = sectionprop[7] * 0.000000000001;
                m_Iyz = sectionprop[8] * 0.000000000001;
                m_SMtop = sectionprop[9] * 0.000000001;
                m_SMbot = sectionprop[10] * 0.000000001;
                m_SMyy = sectionprop[11] * 0.000000001;
            }
            else
            {
                // Area, second moments and moduli use cm-based factors (1e-4, 1e-8, 1e-6) while
                // lengths still use 1e-3; e.g. area 50 becomes 0.005 m2 and Iyy 2000 becomes
                // 0.00002 m4.
                m_Area = sectionprop[0] * 0.0001;
                m_Web_Area = sectionprop[1];
                m_Stiffener_Depth = sectionprop[2];
                m_Stiffener_Area = sectionprop[3];
                m_NAz = sectionprop[4] * 0.001;
                m_NAy = sectionprop[5] * 0.001;
                m_Iyy = sectionprop[6] * 0.00000001;
                m_Izz = sectionprop[7] * 0.00000001;
                m_Iyz = sectionprop[8] * 0.00000001;
                m_SMtop = sectionprop[9] * 0.000001;
                m_SMbot = sectionprop[10] * 0.000001;
                m_SMyy = sectionprop[11] * 0.000001;
            }
            // Derived after either branch from the already converted values, so products come out
            // in m4 and first moments in m3.
            m_AreaCentroidProdcutIyy = m_Area * m_NAz * m_NAz;
            m_AreaCentroidProdcutIzz = m_Area * m_NAy * m_NAy;
            m_areaToCy = new NDataAttribute<double>(m_NAy*m_Area);
            m_areaToCz = new NDataAttribute<double>(m_NAz * m_Area);
        }




        /// <summary>
        /// Gets or sets the vetical distance of the equvalent deck line 
        /// </summary>
        public DataAttribute<double> Vd
        {
            get { return m_vd; }
            set { m_vd = value; }
        }

        /// <summary>
        /// Gets or sets the evaluation locaion co-ordinates.
        /// </summary>
        public DataAttribute<double> Zd
        {
            get { return m_zd; }
            set { m_zd = value; }
        }

        /// <summary>
        /// Gets or sets the vertical distance of top continuous longitudinal members
        /// </summary>
        public DataAttribute<double> Yt
        {
            get { return m_yt; }
            set { m_yt = value; }
        }

        /// <summary>
        /// Gets or sets the vertical distance of top continuous longitudinal members
        /// </summary>
        public DataAttribute<double> Zt
        {
            get { return m_zt; }
            set { m_zt = value; }
        }

        public bool IsVdFlag
        {
            get { return m_isVdFlag; }
            set { m_isVdFlag = value; }
        }

        public NDataAttribute<double> AreaToCz
        {
            get { return m_areaToCz; }
            set { m_areaToCz = value; }
        }


        public NDataAttribute<double> AreaToCy
        {
            get { return m_areaToCy; }
            set { m_areaToCy = value; }
        }


        /// <summary>
        /// Area, the three second moments, both area-centroid products and both first moments are
        /// summed into a section from the parameterless constructor. Section moduli, web and
        /// stiffener fields, Vd, Zd, Yt, Zt and the flag are not carried over and keep that
        /// constructor's defaults. Neither operand is changed.
        /// </summary>
        public static SectionalProperties operator +(SectionalProperties a, SectionalProperties b)
        {
            SectionalProperties c = new SectionalProperties();
            c.m_Area = a.m_Area + b.m_Area;
            c.m_Iyy = a.m_Iyy + b.m_Iyy;
            c.m_Izz = a.m_Izz + b.m_Izz;
            c.m_Iyz = a.m_Iyz + b.m_Iyz;
            c.m_AreaCentroidProdcutIyy = a.m_AreaCentroidProdcutIyy + b.m_AreaCentroidProdcutIyy;
            c.m_AreaCentroidProdcutIzz = a.m_AreaCentroidProdcutIzz + b.m_AreaCentroidProdcutIzz;
            c.m_areaToCy = new NDataAttribute<double>(a.m_areaToCy.Value + b.m_areaToCy.Value);
            c.m_areaToCz = new NDataAttribute<double>(a.m_areaToCz.Value + b.m_areaToCz.Value);
            c.m_NAy = (a.m_NAy + b.m_NAy * b.m_Area);
            c.m_NAz = (a.m_NAz + b.m_NAz * b.m_Area);
            return c;
        }

    }

}
