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
        /// <summary>The short key of the attribute in the attribute files (e.g. "LTOR").</summary>
        public string Abbreviation { get; set; }
        /// <summary>The formatted label, &lt;S&gt; segments and &lt;U&gt; subscripts.</summary>
        public string Note1 { get; set; }
        public string Description { get; set; }
        public string DisplayName => Name;
        /// <summary>The group the attribute belongs to; edits follow the group's state.</summary>
        public Attribute AttributeGroup { get; set; }
        public bool IsEditable { get; set; } = true;
        public Csrs.Common.Base.DataAttribute<bool> IsEnabled { get; set; } = new Csrs.Common.Base.DataAttribute<bool>(true);

        // The forms the panel buckling screen uses: the id (repository entity name, property id),
        // the short key in the attribute files (attribute path), the formatted label (BOF format name).
        public string PropertyID { get => Id; set => Id = value; }
        public void SetRepositoryEntityName(string id) => Id = id;
        public string GetRepositoryEntityName() => Id;
        public void SetAttributePath(string path) => Abbreviation = path;
        public void SetBOFFormatName(string label) => Note1 = label;
        public void SetDescription(string description) => Description = description;

        public string GetName() => Name;
        public void SetName(string name) => Name = name;
        public string GetKey() => Id;
        public void SetKey(string key) => Id = key;
        public void SetValue(string value) => Value = value;
        public void SetLabel(string label) => Abbreviation = label;
        public void SetDisplayLabel(string label) => Note1 = label;
        public void SetTag(string tag) => Description = tag;

        /// <summary>
        /// Displays as Name, which is null if constructed with null.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }
    }
}
