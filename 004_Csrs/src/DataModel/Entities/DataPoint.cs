using Csrs.Common.CommonEntities;
using Csrs.Common.CommonEntities.Enumeration;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// This class defines "DataPoint"
    /// </summary>
    public class DataPoint
    {
        /// <summary>
        /// Declares the private field indentifier
        /// </summary>
        private int id;

        /// <summary>
        /// Declares the private field for x-axis values
        /// </summary>
        private int xvalue;

        /// <summary>
        /// Declares the private field for x-axis values of the longitudinal plot
        /// </summary>
        private double xlvalue;

        /// <summary>
        /// Declares the private field for y-axis values
        /// </summary>
        private double val1;

        /// <summary>
        /// Specifies the name of the component
        /// </summary>
        private ComponentNames name;

        /// <summary>
        /// Specifies the Component Value Type (SWBM, Aftbound/Forebound)
        /// </summary>
        private ComponentValueType type;

        /// <summary>
        /// Specifies the Units (kNm, mm, kN)
        /// </summary>
        private UnitTypes units;

        /// <summary>
        /// Specifies if data point is first or last point in the diagram
        /// </summary>
        private bool isFirstOrLast;

        /// <summary>
        /// Specifies the EDW value.
        /// </summary>
        private string m_EDW;

        /// <summary>
        /// Specifies the load pattern of datapoint
        /// </summary>
        private string m_loadPatternID;

        /// <summary>
        /// Creates new DataPoint
        /// </summary>
        public DataPoint()
        {
        }

        /// <summary>
        /// Gets the set ID value
        /// </summary>
        public int ID
        {
            // ID is not assigned automatically; callers must set it, so two points may share the
            // default zero.
            get { return id; }
            set { id = value; }
        }

        /// <summary>
        /// Gets the set x-axis value
        /// </summary>
        public int XValue
        {
            // XValue is an integer, so a frame-based axis position is stored without fractions;
            // XLValue keeps the fractional longitudinal position.
            get { return xvalue; }
            set { xvalue = value; }
        }

        /// <summary>
        /// Gets the set x-axis value for longitudinal plot
        /// </summary>
        public double XLValue
        {
            get { return xlvalue; }
            set { xlvalue = value; }
        }

        /// <summary>
        /// Gets the set y-axis value
        /// </summary>
        public double YValue
        {
            // YValue is read together with Units, so the number only means something alongside its
            // unit.
            get { return val1; }
            set { val1 = value; }
        }

        /// <summary>
        /// Gets the set Component Value Type (SWBM, Aftbound/Forebound)
        /// </summary>
        public ComponentValueType Type
        {
            get { return type; }
            set { type = value; }
        }

        /// <summary>
        /// Gets the set Units (kNm, mm, kN)
        /// </summary>
        public UnitTypes Units
        {
            get { return units; }
            set { units = value; }
        }

        /// <summary>
        /// Gets the set Name of the component
        /// </summary>
        public ComponentNames Name
        {
            get { return name; }
            set { name = value; }
        }

        /// <summary>
        /// Gets the set IsFirstOrLast value
        /// </summary>
        public bool IsFirstOrLast
        {
            // Marks diagram end points so the first and last points can be handled apart from
            // interior ones.
            get { return isFirstOrLast; }
            set { isFirstOrLast = value; }
        }

        /// <summary>The series converter's name of IsFirstOrLast.</summary>
        public bool IsSingularPoint { get => IsFirstOrLast; set => IsFirstOrLast = value; }

        /// <summary>
        /// Gets or sets the Selected (used in regular diagrams).
        /// </summary>
        public bool Selected { get; set; }

        /// <summary>
        /// Gets or sets the load pattern of datapoint
        /// </summary>
        public string LoadPatternID
        {
            // LoadPatternID and EDW are strings that start as null when never assigned.
            get { return m_loadPatternID; }
            set { m_loadPatternID = value; }
        }

        /// <summary>
        /// Gets or sets the EDW value.
        /// </summary>
        public string EDW
        {
            get { return m_EDW; }
            set { m_EDW = value; }
        }
    
        // The forms the hull girder loads screen writes (written from its calls): the same point
        // under the names of the load series it reads, and what a balancing or target point adds.
        public int LoadCaseID { get; set; }
        [Newtonsoft.Json.JsonIgnore]
        public int LoadCaseId { get => LoadCaseID; set => LoadCaseID = value; }
        [Newtonsoft.Json.JsonIgnore]
        public double X_Position { get => XLValue; set => XLValue = value; }
        [Newtonsoft.Json.JsonIgnore]
        public double Y_Position { get => YValue; set => YValue = value; }
        [Newtonsoft.Json.JsonIgnore]
        public double TargetValue { get => YValue; set => YValue = value; }
        [Newtonsoft.Json.JsonIgnore]
        public ComponentValueType ComponentValueTypeID { get => Type; set => Type = value; }
        [Newtonsoft.Json.JsonIgnore]
        public ComponentValueType ValueType { get => Type; set => Type = value; }
        [Newtonsoft.Json.JsonIgnore]
        public ComponentValueType VLoadType { get => Type; set => Type = value; }
        [Newtonsoft.Json.JsonIgnore]
        public ComponentNames ComponentID { get => Name; set => Name = value; }
        [Newtonsoft.Json.JsonIgnore]
        public ComponentNames Component { get => Name; set => Name = value; }
        [Newtonsoft.Json.JsonIgnore]
        public ComponentNames CurveName { get => Name; set => Name = value; }
        [Newtonsoft.Json.JsonIgnore]
        public UnitTypes UnitTypeID { get => Units; set => Units = value; }
        [Newtonsoft.Json.JsonIgnore]
        public UnitTypes UnitType { get => Units; set => Units = value; }
        [Newtonsoft.Json.JsonIgnore]
        public UnitTypes Unit { get => Units; set => Units = value; }
        [Newtonsoft.Json.JsonIgnore]
        public bool IsSelected { get => Selected; set => Selected = value; }
        [Newtonsoft.Json.JsonIgnore]
        public bool FirstPoint { get => IsFirstOrLast; set => IsFirstOrLast = value; }
        /// <summary>The load case's name and description, its result file and its IH code.</summary>
        public string LoadCaseName { get; set; }
        public string Description { get; set; }
        public string FileName { get; set; }
        public string IHCode { get; set; }
        /// <summary>The frame of the point, the frame of the area (bulkhead) a target stands for.</summary>
        public int Frame { get; set; }
        public int AreaIndex { get; set; }
        public int BhdNo { get; set; }
        /// <summary>A point of a balancing target; a point accepted for plotting.</summary>
        public bool IsBalancing { get; set; }
        public bool IsAccepted { get; set; } = true;
}

    /// <summary>The points of one load curve component, as the series converter groups them.</summary>
    public class DataPointCollection : System.Collections.ObjectModel.ObservableCollection<DataPoint>
    {
        public DataPointCollection(ComponentNames name, System.Collections.ObjectModel.ObservableCollection<DataPoint> points) : base(points)
        {
            Name = name;
        }

        public ComponentNames Name { get; }
    }
}
