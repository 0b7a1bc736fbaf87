using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.ValidationRules;

namespace Csrs.DataModelEntities.Model.Resources
{
    /// <summary>
    /// A model for the stiffener PMA
    /// </summary>
    public class StiffenerModelPMA : BaseItem, IStiffenerRow
    {
        #region Private Fields
        private NDataAttribute<double> m_distance;
        private DataAttribute<bool> m_reverse;
        private DataAttribute<bool> m_effective;
        private DataAttribute<EnumOrientation> m_orientation;
        private DataAttribute<string> m_description;
        private DataAttribute<int> m_StiffID;

        #endregion

        #region Constructor(s)

        /// <summary>
        /// Creates a new instance of the StiffenerModelPMA class.
        /// </summary>
        public StiffenerModelPMA() : base()
        {
            // Distance is nullable and is registered with no unit, unlike X and Y in the
            // multi-stiffener record.
            m_distance = RegisterNewNullProperty<double>("Distance", (a) => ValidateData(a), "Distance", true, null, EnumInputType.Text);
            m_description = RegisterNewProperty<string>("Description", (a) => ValidateData(a), "Description", true, null, EnumInputType.Text);
            // StiffID is a registered attribute and goes through the same validation as the other
            // fields, unlike the plain ID field in the multi-stiffener record.
            m_StiffID = RegisterNewProperty<int>("StiffID", (a) => ValidateData(a), "StiffID", true, null, EnumInputType.Text);
            m_reverse = RegisterNewProperty<bool>("Reverse", (a) => ValidateData(a), "Reverse", true, null, EnumInputType.Text);
            m_effective = RegisterNewProperty<bool>("Effective", (a) => ValidateData(a), "Effective", true, null, EnumInputType.Text);
            // Orientation holds an EnumOrientation value but is registered with the Text input
            // type, just like the other fields.
            m_orientation = RegisterNewProperty<EnumOrientation>("Orientation", (a) => ValidateData(a), "Orientation", true, null, EnumInputType.Text);

        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the data attribute for Distance.
        /// </summary>
        public NDataAttribute<double> Distance
        {
            get { return m_distance; }
            set { m_distance = value; }
        }

        /// <summary>
        /// Gets or sets the data attribute for Reverse.
        /// </summary>
        public DataAttribute<bool> Reverse
        {
            get { return m_reverse; }
            set { m_reverse = value; }
        }

        /// <summary>
        /// Gets or sets the data attribute for Effective.
        /// </summary>
        public DataAttribute<bool> Effective
        {
            get { return m_effective; }
            set { m_effective = value; }
        }

        /// <summary>
        /// Gets or sets the data attribute for Orientation.
        /// </summary>
        public DataAttribute<EnumOrientation> Orientation
        {
            get { return m_orientation; }
            set { m_orientation = value; }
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
        /// Gets or sets the data attribute for StiffID.
        /// </summary>
        public DataAttribute<int> StiffID
        {
            get { return m_StiffID; }
            set { m_StiffID = value; }
        }


        #endregion

        // The row as the stiffener library screen reads it: its designation is the description.
        public StiffenerModelPMA Stiffener => this;
        /// <summary>Set on a row that stands for a whole row of stiffeners; it never asks for a new blank row.</summary>
        public bool IsARow { get; set; }
        public string Designation => Description.Value;
        public void GetDesignation(string designation) => Description.Value = designation;
        public string StiffenerType => Description.Value;
        public string PMADescription => Description.Value;
        public DataAttribute<string> Type => Description;
        // A row as the PMA save-as checks it: the stiffener chosen, its distance from the attachment point, and none chosen.
        public DataAttribute<string> SelectedPma => Description;
        public NDataAttribute<double> DistanceAttchmentPt => Distance;
        public bool IsNullOrEmpty() => string.IsNullOrEmpty(Description.Value);
        // A PMA added from the bitmap (AddStiffenerFromBitmap): its number, country, profile on the plate and resource,
        // its sizes, welds and coating, its place name, its web stiffener rows, and its row's stiffener and web height.
        public DataAttribute<int> ID => StiffID;
        public DataAttribute<EnumCountry> Country { get; } = new DataAttribute<EnumCountry>();
        public DataAttribute<StiffenerProfileType> PlateAttachment { get; } = new DataAttribute<StiffenerProfileType>();
        public DataAttribute<ResourceType> ResourceTypeID { get; } = new DataAttribute<ResourceType>();
        public NDataAttribute<double> Length { get; } = new NDataAttribute<double>();
        public NDataAttribute<double> StiffenerPosition { get; } = new NDataAttribute<double>();
        public NDataAttribute<double> Web_Th { get; } = new NDataAttribute<double>();
        public NDataAttribute<double> FlangeWidth { get; } = new NDataAttribute<double>();
        public NDataAttribute<double> FlangeThickness { get; } = new NDataAttribute<double>();
        public DataAttribute<double> WeldSpacing { get; } = new DataAttribute<double>();
        public DataAttribute<double> WeldGaugePortion { get; } = new DataAttribute<double>();
        public DataAttribute<double> Coating_Breakdown { get; } = new DataAttribute<double>();
        public DataAttribute<string> Location { get; } = new DataAttribute<string>();
        public System.Collections.ObjectModel.ObservableCollection<StiffenerModelPMA> PMAStiffeners { get; set; }
        public DataAttribute<string> Position => Description;
        public DataAttribute<string> Label => Description;
        public NDataAttribute<double> Hw => Distance;
        public DataAttribute<string> StiffenerName => Description;
        public bool HaveAddStiffener { get; set; }
        // The row as the grid's delete checks the last one: its web thickness and the stiffener it names.
        public NDataAttribute<double> WebThickness => Web_Th;
        public string StiffenerDesignData => Description.Value;
        // The row as the PMA's drawing places it: its distance along the web, the stiffener it names, and turned where reversed.
        public NDataAttribute<double> Web => Distance;
        public DataAttribute<string> StiffDesignation => Description;
        public DataAttribute<bool> IsStiffenerRotated => Reverse;
        public NDataAttribute<double> Web_Ht { get; } = new NDataAttribute<double>();
        public string _id => PlateAttachment.Value + ":" + Length.Value + "x" + Web_Th.Value + "+" + FlangeWidth.Value + "x" + FlangeThickness.Value;
        public int SerialNumber => StiffID.Value;
    }
}
