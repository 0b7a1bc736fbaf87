using Csrs.Common.Base;
using System;


namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// Serializable so external pressure results can be stored with the model; Clone below copies
    /// it shallowly.
    /// </summary>
    [Serializable]
    public class IntermediateExternalPressure
    {
        // Constructor
        public IntermediateExternalPressure()
        {
            Fnl = new DataAttribute<double>(0.0, "Coefficient, Fnl", "-");
            Fh = new DataAttribute<double>(0.0, "Coefficient, Fh", "-");
            Ka = new DataAttribute<double>(0.0, "Amplitude coefficient, Ka", "-");
            Kp = new DataAttribute<double>(0.0, "Phase coefficient, Kp", "-");
            // This first Lamda value has "m" as its label, and is replaced later in the
            // constructor.
            Lamda = new DataAttribute<double>(0.0, "m");
            Y = new DataAttribute<double>(0.0, "y-coordinate of deck edge point,Y", "-"); ;
            // Fyb is a plain double, so it carries no label or unit for reports.
            Fyb = 0.0;
            Fyz = new DataAttribute<double>(0.0, "Girth distribution coefficient, Fyz", "-");
            // Replaces the earlier Lamda so the label and unit are both set.
            Lamda = new DataAttribute<double> (0.0, "Wave length, Lamda", "m");
        }

        // Properties
        /// <summary> coefficient </summary> 
        public DataAttribute<double> Fnl { get; set; }

        /// <summary> coefficient </summary> 
        public DataAttribute<double> Fh { get; set; }

        /// <summary> coefficient </summary> 
        public DataAttribute<double> Ka { get; set; }

        /// <summary> coefficient </summary> 
        public DataAttribute<double> Kp { get; set; }

        /// <summary> wave length </summary> 
        public DataAttribute<double> Lamda { get; set; }

        /// <summary> coefficient </summary> 
        public double Fyb { get; set; }

        /// <summary> coefficient </summary> 
        public DataAttribute<double> Fyz { get; set; }

        /// <summary> y-coordinate of deck edge point </summary> 
        public DataAttribute<double> Y { get; set; }

        /// <summary> coefficient </summary> 
        public DataAttribute<double> Bx { get; set; }

        /// <summary>
        /// To create a copy of a class object.
        /// </summary>
        /// <returns>IntermediateExternalPressure Copy of a class object.</returns>

        public IntermediateExternalPressure Clone()
        {
            // MemberwiseClone copies references only, so the clone shares the same DataAttribute
            // objects; changing a value through one copy changes it for both. Bx is never set by
            // the constructor and stays null.
            return (IntermediateExternalPressure)MemberwiseClone();
        }
    }
}
