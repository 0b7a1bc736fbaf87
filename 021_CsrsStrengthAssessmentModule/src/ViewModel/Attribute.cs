namespace Csrs.StrengthAssessmentModule.ViewModel
{
    public class Attribute
    {
        private string m_Id;

        public Attribute(string Name)
        {
            this.Name = Name;
        }
        public string NotationName { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// Reads as "0" when never set or set to null, so callers never get null.
        /// </summary>
        public string Id
        {
            get
            {
                if (m_Id == null)
                    return "0";
                return m_Id;
            }
            set { m_Id = value; }
        }

        public string Value { get; set; }
        public string Value2 { get; set; }
        public string ReName { get; set; }
        public string Tooltip { get; set; }

        /// <summary>
        /// Displays as Name, which is null if constructed with null.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }
    }
}
