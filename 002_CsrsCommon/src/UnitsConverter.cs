using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using System.Xml;

namespace Csrs.Common
{
    ///***********************************************************
    /// Singleton class which converts engineering units between
    /// metric (International System of Units or SI) to english units (USCS).
    /// Contains decision tables to lookup value to be converted,
    /// destination unit and source unit conversion factor.
    /// Hence no if-then statements are needed to lookup conversion factor.
    /// Separate decision tables are used for miscellaneous units
    /// like Temperature.
    /// ***********************************************
    public class UnitsConverter
    {
        #region GLOBAL VARIABLES

        // bool variable indicates if xml file is loaded
        private bool m_isXmlLoaded;

        // Singleton control variables
        private static bool sm_isInitialized;
        /// <summary>
        /// Lock used only to guard the first creation of the singleton instance.
        /// </summary>
        private static object sm_lockObj;

        /// <summary>
        /// Contains ConvertFactor decision table for every metric to english conversation options
        /// </summary>
        static private ConcurrentDecisionTable<Tuple<string, string>, ConverterDelegate> sm_decisionTable;
        /// <summary>
        /// Contains other and miscellaneous conversions (non uniform scales like temperature) to complete unit conversions
        /// </summary>
        static private ConcurrentDecisionTable<Tuple<string, string>, ConverterDelegate> sm_miscDecisionTable;

        /// <summary>
        /// Contains all possible units (keys) and its conversion factor (value)
        ///Provides lookup for all conversion values
        /// </summary>
        static private ConcurrentDecisionTable<string, double> sm_conversionTable;

        /// <summary>
        /// Contains all units and its types. This table is generated dynamically after
        /// Conversion factors XML data is loaded
        /// </summary>
        static private ConcurrentDecisionTable<string, string> sm_typesTable;

        /// <summary>
        /// Contains all miscellaneous units and its types. This table is generated dynamically after
        /// Conversion factors XML data is loaded
        /// </summary>
        static private ConcurrentDecisionTable<string, string> sm_miscTypeTable;

        /// <summary>
        /// Static instance of one and only instance thus true SINGLETON
        /// </summary>
        static private UnitsConverter sm_singletonInstance;
        #endregion 

        #region SINGLETON PATTERN

        /// <summary>
        /// Private constructor because it is singleton
        /// </summary>
        private UnitsConverter()
        {
            // Clears all static tables and re-adds the temperature delegates before the XML
            // repopulates the factor tables.
            InitializeDecisionTables();
            m_isXmlLoaded = false;
            // false means the XML is read from the embedded resource instead of from a file on
            // disk.
            LoadConversion(false);
        }

        /// <summary>
        /// Initialize static variables in static constructor.
        /// This ensure proper thread-safe mechanism where locks are need and its just one line of code
        /// rather than several lines of locks and iffy code.
        /// 
        /// </summary>
        static UnitsConverter()
        {
            sm_isInitialized = false;
            sm_lockObj = new object();
            sm_decisionTable = new ConcurrentDecisionTable<Tuple<string, string>, ConverterDelegate>();
            sm_miscDecisionTable = new ConcurrentDecisionTable<Tuple<string, string>, ConverterDelegate>();
            sm_conversionTable = new ConcurrentDecisionTable<string, double>();
            sm_typesTable = new ConcurrentDecisionTable<string, string>();
            sm_miscTypeTable = new ConcurrentDecisionTable<string, string>();
        }

        #endregion

        #region PUBLIC PROPERTIES

        /// <summary>
        /// One and Only Instance
        /// </summary>
        public static UnitsConverter Instance
        {
            get
            {
                // The flag check avoids taking the lock once the instance exists; the null test
                // inside the lock stops two threads from both constructing.
                if (!sm_isInitialized)
                {
                    lock (sm_lockObj)
                    {
                        if (sm_singletonInstance == null)
                        {
                            sm_singletonInstance = new UnitsConverter();
                            sm_isInitialized = true;
                        }
                    }
                }
                return sm_singletonInstance;
            }
        }
        #endregion

        #region PUBLIC METHODS

        /// <summary>
        /// Unit conversion function which uses decision tables.
        /// Replacement for Convert() method
        /// </summary>
        /// <param name="value"></param>
        /// <param name="destUnit"></param>
        /// <param name="baseUnit"></param>
        /// <returns></returns>
        static public bool TryConvert(double value, string destUnit, string baseUnit, out double result)
        {
            result = 0.0;
            // Reading Instance here also forces the first load, so the tables are filled before
            // they are queried below.
            if (Instance == null)
            {
                return false;
            }

            // Null units are not caught here; they reach the table lookups, which reject null
            // keys.
            if (baseUnit == "" || destUnit == "")
            {
                return false;
            }

            // Units must both be known and share a type; mixing, say, a length with a temperature
            // fails here before any arithmetic.
            if (!(sm_typesTable.Compare(destUnit, baseUnit)
                || sm_miscTypeTable.Compare(destUnit, baseUnit)))
            {
                return false;
            }

            // Identical units return the input unchanged without consulting any factor.
            if (destUnit == baseUnit)
            {
                result = value;
                return true;
            }

            return Instance.Convert_UseXmlTables(value, destUnit, baseUnit, out result);
        }
        #endregion


        #region PRIVATE METHODS/OPERATIONS

        /// <summary>
        /// Initializes the decision tables removing all previous contents and setting up decision tables.
        /// </summary>
        private void InitializeDecisionTables()
        {
            //Remove all Conversion Factor XML data
            sm_conversionTable.Clear();

            //Remove all decision table data. We need to clear this because XML could be reloaded
            //without closing and reopening components
            sm_decisionTable.Clear();

            //Remove all miscellaneous decision table data
            //Again we need to clear it because XML could be reloaded
            //without closing and reopening components
            sm_miscDecisionTable.Clear();

            sm_miscTypeTable.Clear();
            sm_typesTable.Clear();

            #region MISCELLANEOUS UNIT CONVERSIONS
            /***********************************************
             * Misc Decision Table
             ***********************************************/

            //Add identify units to misc decision table (i.e., GROUP 1: MISC UNITS - IDENTITY)
            sm_miscDecisionTable.TryAdd(Tuple.Create("C", "C"), delegate (double value) { return value; });
            sm_miscDecisionTable.TryAdd(Tuple.Create("F", "F"), delegate (double value) { return value; });
            sm_miscDecisionTable.TryAdd(Tuple.Create("K", "K"), delegate (double value) { return value; });

            //Add conversions to misc decision table (i.e., GROUP 2: MISC UNITS - CONVERSIONS)
            sm_miscDecisionTable.TryAdd(Tuple.Create("C", "F"), delegate (double value)
            {
                // Celsius to Fahrenheit: 100 C gives 100 * 9 / 5 + 32 = 212 F.
                return value * 9.0 / 5.0 + 32.0;
            });

            // Uses 273.0 rather than 273.15 as the Kelvin offset, and every Kelvin delegate here
            // uses the same value; 25 C gives 298 K.
            sm_miscDecisionTable.TryAdd(Tuple.Create("C", "K"), delegate (double value) { return value + 273.0; });
            sm_miscDecisionTable.TryAdd(Tuple.Create("F", "C"), delegate (double value)
            {
                return (value - 32.0) * 5.0 / 9.0;
            });

            sm_miscDecisionTable.TryAdd(Tuple.Create("F", "K"), delegate (double value)
            {
                // 212 F gives 273 + (212 - 32) * 5 / 9 = 373 K.
                return 273.0 + (value - 32.0) * 5.0 / 9.0;
            });

            sm_miscDecisionTable.TryAdd(Tuple.Create("K", "C"), delegate (double value) { return value - 273.0; });
            sm_miscDecisionTable.TryAdd(Tuple.Create("K", "F"), delegate (double value)
            {
                // 373 K gives (373 - 273) * 9 / 5 + 32 = 212 F.
                return (value - 273.0) * 9.0 / 5.0 + 32.0;
            });
            #endregion
        }

        /// <summary>
        /// Reads XML conversion data from an embedded resource. The default resource name is UnitsConverter.xml.
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        public string LoadXml(string filename = "UnitsConverter.xml")
        {
            // Read resource
            string result = string.Empty;
            // The resource is looked up under the namespace of this type, so the file must be
            // embedded in that same namespace.
            using (var stream = GetType().Assembly.GetManifestResourceStream(GetType(), filename))
            {
                // A missing resource returns an empty string, which makes the later LoadXml call
                // throw and the error box appear.
                if (stream != null)
                {
                    using (var reader = new System.IO.StreamReader(stream))
                    {
                        result = reader.ReadToEnd();
                    }
                }
            }

            return result;
        }


        /// <summary>
        /// This method iterates through child XMLNodes
        /// If node has child nodes, a recursive call is made
        /// If node does not have child nodes, then it is inserted into Dictionary object
        /// where Node.Name is Key and Node.Value is the value(factor).
        /// </summary>
        /// <param name="xmlNode"></param>
        /// <returns></returns>
        private bool ResolveChildNodes(XmlNode xmlNode, bool isMisc = false)
        {
            if (!xmlNode.HasChildNodes)
            {
                return false;
            }

            int childNodeCount = xmlNode.ChildNodes.Count;
            // Once a Misc node is reached, every node beneath it is recorded as a misc type, since
            // the flag is passed down the recursion.
            if (xmlNode.Name == "Misc")
            {
                isMisc = true;
            }

            for (int index = 0; index < childNodeCount; index++)
            {
                XmlNode childNode = xmlNode.ChildNodes[index];
                if (childNode.HasChildNodes)
                {
                    // Recursive call, node has child nodes
                    ResolveChildNodes(childNode, isMisc);
                }
                else
                {
                    // Store Misc Types
                    if (isMisc)
                    {
                        // A misc leaf registers its parent element name as the unit, whose type is
                        // the element that holds it; no factor is stored, so such units convert
                        // only through the delegate table.
                        sm_miscTypeTable.TryAdd(childNode.Name, xmlNode.Name);
                    }
                    else
                    {
                        // All other types
                        if (childNode != null && childNode.Value != null)
                        {
                            // Parses with the invariant culture, so a factor like "0.3048" is read
                            // the same whatever the system's decimal separator is.
                            bool result = double.TryParse(childNode.Value,
                                NumberStyles.Float | NumberStyles.AllowThousands,
                                CultureInfo.InvariantCulture, out double valueAsDouble);
                            if (result)
                            {
                                // Add unit with value to constants table
                                sm_conversionTable.TryAdd(xmlNode.Name, valueAsDouble);

                                // Add unit with UnitType to types table
                                sm_typesTable.TryAdd(xmlNode.Name, xmlNode.ParentNode.Name);
                            }
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// This method parses XML file into memory so that data can be used by Conversion Methods.
        /// </summary>
        /// <returns></returns>
        private bool LoadConversion(bool isFile = true, string xmlFile = "UnitsConverter.xml")
        {
            // Loading happens at most once per instance; later calls return false even though the
            // data is present.
            if (m_isXmlLoaded == true)
            {
                return false;
            }

            try
            {
                XmlDocument doc = new XmlDocument();
                int childNodeCount;
                XmlElement rootElement;

                if (isFile)
                {
                    doc.Load(xmlFile);
                }
                else
                {
                    string xmlTxt = LoadXml(xmlFile);
                    doc.LoadXml(xmlTxt);
                }

                childNodeCount = doc.ChildNodes.Count;

                // Get Root Element
                rootElement = doc.DocumentElement;
                if (rootElement == null)
                {
                    return false;
                }

                childNodeCount = rootElement.ChildNodes.Count;
                for (int index = 0; index < childNodeCount; index++)
                {
                    XmlNode childNode = rootElement.ChildNodes[index];
                    if (childNode.HasChildNodes)
                    {
                        // Recursive call, node has child nodes
                        ResolveChildNodes(childNode, false);
                    }
                }

                // The load counts as successful only when at least one numeric factor was read; a
                // file with only misc units leaves m_isXmlLoaded false.
                if (sm_conversionTable.Count > 0)
                {
                    m_isXmlLoaded = true;
                }

                return m_isXmlLoaded;
            }
            catch (Exception e)
            {
                // Any load or parse error is shown to the user and swallowed, leaving the
                // converter with empty factor tables.
                MessageBox.Show(e.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            return false;
        }

        /// <summary>
        /// Private lookup method using UnitType (imperial or metric) to look up conversion
        /// factor.  Faster to use lookup than if-then statements.
        /// 
        /// Units like Temperature and Pressure are not uniform and therefore other methods
        /// are used
        /// </summary>
        /// <param name="unit"></param>
        /// <returns></returns>
        private double GetUnitValue(string unit)
        {
            double constant;
            if (sm_conversionTable.TryGetValue(unit, out constant))
            {
                return constant;
            }
            // Zero signals an unknown unit; callers treat it as "not in the factor table" rather
            // than as a real factor.
            return 0;
        }


        /// <summary>
        /// Converts value to new value by moving stated unit value to new unit value
        /// This method uses Decimal Table to lookup conversion factor
        /// </summary>
        /// <param name="value"></param>
        /// <param name="destUnit"></param>
        /// <param name="baseUnit"></param>
        /// <returns></returns>
        private bool Convert_UseXmlTables(double value, string destUnit, string baseUnit,
            out double result)
        {
            result = 0.0;

            if (!(sm_typesTable.Compare(destUnit, baseUnit)
                || sm_miscTypeTable.Compare(destUnit, baseUnit)))
            {
                return false;
            }

            double constFrom = GetUnitValue(baseUnit);
            double constTo = GetUnitValue(destUnit);

            // A zero factor on either side sends the pair to the temperature delegates, which
            // handle offset scales that a single factor cannot.
            if (constFrom == 0 || constTo == 0)
            {
                return Convert_UseMiscDecisionTables(value, destUnit, baseUnit, out result);
            }

            // Both factors convert to a common base unit; for example, with a base factor of 1000
            // and a destination factor of 1, 2 becomes 2 * 1000 / 1 = 2000.
            result = value * constFrom / constTo;
            return true;
        }

        /// <summary>
        /// Converts value to new value by moving stated unit value to new unit value
        /// This method uses Misc Decision Table to lookup conversion factor
        /// </summary>
        /// <param name="value"></param>
        /// <param name="destUnit"></param>
        /// <param name="baseUnit"></param>
        /// <returns></returns>
        private bool Convert_UseMiscDecisionTables(double value, string destUnit, string baseUnit,
            out double result)
        {
            ConverterDelegate convertfnc;
            // The key is ordered as (from, to), so each direction needs its own entry.
            if (sm_miscDecisionTable.TryGetValue(Tuple.Create(baseUnit, destUnit), out convertfnc))
            {
                result = convertfnc(value);
                return true;
            }

            result = 0.0;
            return false;
        }

        /// <summary>
        /// Converts value to new value by moving stated unit value to new unit value
        /// Uses decision tables to find appropriate delegate function to call.
        /// 
        /// </summary>
        /// <param name="value"></param>
        /// <param name="destUnit"></param>
        /// <param name="baseUnit"></param>
        /// <returns></returns>
        private bool Convert_UseDecisionTables(double value, string destUnit, string baseUnit,
            out double result)
        {
            ConverterDelegate convertfnc;
            // Looks up sm_decisionTable, which InitializeDecisionTables clears and the code shown
            // never fills, so here this returns false.
            if (sm_decisionTable.TryGetValue(Tuple.Create(baseUnit, destUnit), out convertfnc))
            {
                result = convertfnc(value);
                return true;
            }

            result = 0.0;
            return false;
        }

        #endregion
        /// <summary>
        /// Converter delegate/special method that does not have a static
        /// method/function in this class. ConverterDelegate binds function to
        /// method to call.
        /// 
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private delegate double ConverterDelegate(double value);
    }
}
