using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.ValidationRules;

namespace Csrs.DataModelEntities.Model.Resources
{
    /// <summary>
    /// A model for the stiffener Ms
    /// </summary>
    public class StiffenerModelMS : BaseItem
    {
        #region Private Fields
        private NDataAttribute<double> m_x;
        private NDataAttribute<double> m_y;
        private NDataAttribute<double> m_theta;
        private DataAttribute<string> m_description;
        /// <summary>
        /// ID is a plain field that is not registered with the base item, so it gets none of the
        /// validation or unit handling the attributes receive.
        /// </summary>
        private int m_id;
        private DataAttribute<bool> m_reverse;

        #endregion

        #region Constructor(s)

        /// <summary>
        /// Creates a new instance of the StiffenerModelMS class.
        /// </summary>
        public StiffenerModelMS() : base()
        {
            // X and Y are in millimetres and Theta is in degrees. All three are registered as
            // nullable, so a row may hold an empty value until it is filled in.
            m_x = RegisterNewNullProperty<double>("X", (a) => ValidateData(a), "X", true, "mm", EnumInputType.Text);
            m_y = RegisterNewNullProperty<double>("Y", (a) => ValidateData(a), "Y", true, "mm", EnumInputType.Text);
            m_theta = RegisterNewNullProperty<double>("Theta", (a) => ValidateData(a), "Theta", true, "deg", EnumInputType.Text);
            // Description and Reverse are registered as non-nullable attributes. Each one runs the
            // same ValidateData callback when it changes.
            m_description = RegisterNewProperty<string>("Description", (a) => ValidateData(a), "Description", true, null, EnumInputType.Text);
            m_reverse = RegisterNewProperty<bool>("Reverse", (a) => ValidateData(a), "Reverse", true, null, EnumInputType.Text);
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the data attribute for X.
        /// </summary>
        public NDataAttribute<double> X
        {
            get { return m_x; }
            set { m_x = value; }
        }

        /// <summary>
        /// Gets or sets the data attribute for Y.
        /// </summary>
        public NDataAttribute<double> Y
        {
            get { return m_y; }
            set { m_y = value; }
        }

        /// <summary>
        /// Gets or sets the data attribute for Theta.
        /// </summary>
        public NDataAttribute<double> Theta
        {
            get { return m_theta; }
            set { m_theta = value; }
        }

        /// <summary>
        /// Gets or sets the data attribute for Description.
        /// </summary>
        public DataAttribute<string> Description
        {
            get { return m_description; }
            set { m_description = value; }
        }

        /// <summary>
        /// Gets or sets the ID
        /// </summary>
        public int ID
        {
            get { return m_id; }
            set { m_id = value; }
        }

        /// <summary>
        /// Gets or sets the data attribute for Reverse
        /// </summary>
        public DataAttribute<bool> Reverse
        {
            get { return m_reverse; }
            set { m_reverse = value; }
        }
        #endregion

        // The row as the stiffener library screen reads it: its designation is the description.
        public StiffenerModelMS Stiffener => this;
        /// <summary>A new empty web stiffener row of a multi-stiffener.</summary>
        public static StiffenerModelMS GetNewStiffenerWeb() => new StiffenerModelMS();
        public string Designation => Description.Value;
        public void GetDesignation(string designation) => Description.Value = designation;
        public string StiffenerType => Description.Value;
        public string StiffenerName => Description.Value;
        // A web row as the library's comparison reads it: the stiffener's name and the row's sizes.
        public string Pname => Description.Value;
        public DataAttribute<string> DefaultStiffener => Description;
        public DataAttribute<string> PanelBracket => Description;
        /// <summary>The number of the multi-stiffener the row belongs to.</summary>
        public int MultiStiffenerID { get; set; }
        public double WebHeight { get; set; }
        public double FlangeWidth { get; set; }
        public double Thickness { get; set; }
        public double BulbBase { get; set; }
        // The row as the multi-stiffener drawing reads it: the stiffener it names, its flange up unless
        // reversed, its flange thickness and its place on the plate (X along, Y across).
        public DataAttribute<string> Stiffeners => Description;
        public DataAttribute<string> Type => Description;
        public DataAttribute<string> Label => Description;
        public string StiffenerDesignData => Description.Value;
        public string StiffenerID => ID.ToString();
        public bool HasTop => !Reverse.Value;
        public double TflangeThickness => Thickness;
        public NDataAttribute<double> PitchLength => X;
        public NDataAttribute<double> LateralSpacing => Y;
    }
}
