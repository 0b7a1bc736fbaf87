/*
 * Holds one compartment's inputs and derived values for sloshing checks: its identity, type and
 * contents, counts of internal members, filling levels, density flags and sloshing pressures. Each
 * value sits in its own attribute object, which the constructor creates with a default and a
 * property exposes. Each property setter swaps the whole attribute rather than its value. The
 * class has no logic and no links between fields. OpenRatio is the one value a caller must assign
 * before reading it.
 */
using System;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.StructuralObjects;


namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// Binary serialization walks every field, including the compiler-made backing field of
    /// LoadLines, so each attribute and collection type held here must itself be serializable.
    /// </summary>
    [Serializable()]
    public class IntermediateCompartmentInformation
    {
        // Members
        DataAttribute<bool> m_cellularTank;
        DataAttribute<int> m_nTransWebFrms;          // Number of Transverse Web frames
        DataAttribute<int> m_nLongWashBhds;          // Number of Longitudinal Wash Bulkheads
        DataAttribute<int> m_nLongGirders;           // Number of Longitudinal Girders
        DataAttribute<int> m_nTransWashBhds;       // Number of transverse wash bulkheads
        NDataAttribute<CompartmentType> m_compType;     // Compartment Type
        NDataAttribute<int> m_bulkHeadId;             // Connected Bulkhead id
        DataAttribute<int> m_compID;
        DataAttribute<string> m_compName;
        NDataAttribute<ContentType> m_contentType;  // Content Type
        /// <summary>
        /// This is the only field the constructor leaves null, so OpenRatio returns null on a fresh
        /// instance until a collection is assigned.
        /// </summary>
        ObservableCollectionExtention<OpenRatio> m_openRatio;
        DataAttribute<double> m_pslhLngMax;           // Sloshing pessure due to longitudinal motion,pslh-lng-max 
        DataAttribute<double> m_pslhTMax;             // Sloshing pressure due to transverse motion,pslh-t-max
        DataAttribute<double> m_minimumSloshingPressure;       // Minimum sloshing pressure,pslh-min
        DataAttribute<double> m_hMax;                // Maximum permissible filling level,h-max
        DataAttribute<bool> m_isRhoPartL;
        DataAttribute<bool> m_isRhoPartT;
        DataAttribute<double> m_hpart;              // Partial filling level measured to top of tank or hold
        DataAttribute<double> m_rhoPart;            // Density used for evaluaing sloshing in both directions

        // Constructors
        public IntermediateCompartmentInformation()
        {
            // The enum values are written with their full namespace because the properties
            // CompartmentType and ContentType share the enum names and would otherwise be found
            // first inside this class. These defaults make a fresh compartment a floodable ballast
            // tank.
            m_compType = new NDataAttribute<CompartmentType>(Csrs.Common.CommonEntities.Enumeration.CompartmentType.FloodAble, "Tank type");
            m_bulkHeadId = new NDataAttribute<int>(0);
            m_compID = new DataAttribute<int>(0);
            m_compName = new DataAttribute<string>();
            m_contentType = new NDataAttribute<ContentType>(Csrs.Common.CommonEntities.Enumeration.ContentType.Ballast);
            // The four member counts start at zero with the dimensionless marker "-", so a
            // compartment reads as having no web frames, girders or wash bulkheads until they are
            // set.
            m_nTransWebFrms = new DataAttribute<int>(0, "-");
            m_nLongWashBhds = new DataAttribute<int>(0, "-");
            m_nLongGirders = new DataAttribute<int>(0, "-");
            m_nTransWashBhds = new DataAttribute<int>(0, "-");
            m_openRatio = null;
            // The three sloshing pressures start at 0.0 kN/m2 and h-max at 0.0 m with these
            // labels. A replacement attribute assigned through a property carries whatever label
            // and unit it was built with, not these.
            m_pslhLngMax = new DataAttribute<double>(0.0, "Sloshing pessure due to longitudinal motion, Pslh-lng", "kN/m2");
            m_pslhTMax = new DataAttribute<double>(0.0, "Sloshing pressure due to transverse motion ,Pslh-t", "kN/m2");
            m_minimumSloshingPressure = new DataAttribute<double>(0.0, "Minimum sloshing pressure, Pslh-min", "kN/m2");
            m_hMax = new DataAttribute<double>(0.0, "Maximum permissible filling level, h_max", "m");
            // CellularTank is the only flag that starts true, while both density flags start
            // false.
            m_cellularTank = new DataAttribute<bool>(true);
            m_isRhoPartL = new DataAttribute<bool>(false);
            m_isRhoPartT = new DataAttribute<bool>(false);
            // Unlike the pressures and h-max, rhoPart and hpart are built without a label or unit.
            m_rhoPart = new DataAttribute<double>(0.0);
            m_hpart = new DataAttribute<double>(0.0);

        }

        // Properties
        public DataAttribute<double> RhoPart
        {
            get { return m_rhoPart; }
            set { m_rhoPart = value; }
        }
        public DataAttribute<double> Hpart
        {
            get { return m_hpart; }
            set { m_hpart = value; }
        }
        public DataAttribute<bool> IsRhoPartLT
        {
            // IsRhoPartLT reads and writes m_isRhoPartT, and IsRhoPartL maps to m_isRhoPartL, so
            // the two properties never touch the same field.
            get { return m_isRhoPartT; }
            set { m_isRhoPartT = value; }
        }
        public DataAttribute<bool> IsRhoPartL
        {
            get { return m_isRhoPartL; }
            set { m_isRhoPartL = value; }
        }

        public DataAttribute<bool> CellularTank
        {
            get { return m_cellularTank; }
            set { m_cellularTank = value; }
        }
        public DataAttribute<int> NoOfTWebFrames
        {
            get { return m_nTransWebFrms; }
            set { m_nTransWebFrms = value; }
        }
        public DataAttribute<int> NoOfLongWashBHD
        {
            get { return m_nLongWashBhds; }
            set { m_nLongWashBhds = value; }
        }
        public DataAttribute<int> NoOfTransWashBHD
        {
            get { return m_nTransWashBhds; }
            set { m_nTransWashBhds = value; }
        }
        public DataAttribute<int> NoOfLongGirders
        {
            get { return m_nLongGirders; }
            set { m_nLongGirders = value; }
        }
        public NDataAttribute<CompartmentType> CompartmentType
        {
            get { return m_compType; }
            set { m_compType = value; }
        }
        public DataAttribute<int> CompartmentID
        {
            get { return m_compID; }
            set { m_compID = value; }
        }
        public DataAttribute<string> CompartmentName
        {
            get { return m_compName; }
            set { m_compName = value; }
        }

        public NDataAttribute<ContentType> ContentType
        {
            get { return m_contentType; }
            set { m_contentType = value; }
        }

        public ObservableCollectionExtention<OpenRatio> OpenRatio
        {
            get { return m_openRatio; }
            set { m_openRatio = value; }
        }

        /// <summary> Sloshing pessure due to longitudinal motion,pslh-lng-max  </summary> 
        public DataAttribute<double> PslhLngMax
        {
            get { return m_pslhLngMax; }
            set { m_pslhLngMax = value; }
        }
        /// <summary> Sloshing pressure due to transverse motion,pslh-t-max </summary> 
        public DataAttribute<double> PslhTMax
        {
            get { return m_pslhTMax; }
            set { m_pslhTMax = value; }
        }
        /// <summary> Minimum sloshing pressure,pslh-min </summary> 
        public DataAttribute<double> MinimumSloshingPressure
        {
            get { return m_minimumSloshingPressure; }
            set { m_minimumSloshingPressure = value; }
        }
        /// <summary>The compartment's sloshing load lines (output tree node).</summary>
        public DataAttribute<string> LoadLines { get; set; } = new DataAttribute<string>("", "Load lines", "");
        /// <summary> Maximum permissible filling level,h-max </summary> 
        public DataAttribute<double> HMax
        {
            get { return m_hMax; }
            set { m_hMax = value; }
        }

    }
}
