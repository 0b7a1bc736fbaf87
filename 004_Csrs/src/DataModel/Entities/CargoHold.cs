using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Newtonsoft.Json;
using System;
using System.Linq;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// One cargo hold with its identifiers and the frame range it spans; both ends of the range may
    /// be null.
    /// </summary>
    public class CargoHold : BaseItem
    {
        private DataAttribute<int> m_cargoID;

        private bool m_isSelected;

        private DataAttribute<string> m_cargoName;

        private DataAttribute<string> m_tankid;

        private DataAttribute<Nullable<int>> m_startFrameNumber;

        private DataAttribute<Nullable<int>> m_endFrameNumber;

        public CargoHold()
        {
            m_cargoID = RegisterNewProperty<int>("CargoID", ValidateData, "Cargo ID", false, null, EnumInputType.ComboBox);
            m_cargoName = RegisterNewProperty<string>("CargoName", ValidateData, "Cargo Name", false, null, EnumInputType.ComboBox);
            m_tankid = RegisterNewProperty<string>("TankID", ValidateData, "Tank ID", false, null, EnumInputType.ComboBox);
            // Start and end frames are nullable so a hold can exist before its range is chosen;
            // nothing here checks that start comes before end.
            m_startFrameNumber = RegisterNewProperty<Nullable<int>>("StartFrameNumber", ValidateData, "Start Frame Number", false, null, EnumInputType.ComboBox);
            m_endFrameNumber = RegisterNewProperty<Nullable<int>>("EndFrameNumber", ValidateData, "End Frame Number", false, null, EnumInputType.ComboBox);
        }

        public DataAttribute<int> CargoID { get { return m_cargoID; } set { m_cargoID = value; } }

        /// <summary>
        /// The first frame of the hold (StartFrameNumber).
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public DataAttribute<Nullable<int>> StartFrame
        {
            get { return m_startFrameNumber; }
        }

        /// <summary>
        /// The last frame of the hold (EndFrameNumber).
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public DataAttribute<Nullable<int>> EndFrame
        {
            get { return m_endFrameNumber; }
        }

        /// <summary>
        /// The hold's ID (TankID).
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public DataAttribute<string> HoldId
        {
            get { return m_tankid; }
        }

        /// <summary>
        /// Selection is view state only and is left out of the serialized data.
        /// </summary>
        [JsonIgnore]
        public bool IsSelected
        {
            get { return m_isSelected; }
            set
            {
                m_isSelected = value;
                // Raised by hand because this flag is a plain field, not a registered property.
                OnPropertyChanged(this, "IsSelected");
            }

        }

        public DataAttribute<string> CargoName { get { return m_cargoName; } set { m_cargoName = value; } }

        public DataAttribute<string> TankID { get { return m_tankid; } set { m_tankid = value; } }

        public DataAttribute<Nullable<int>> StartFrameNumber { get { return m_startFrameNumber; } set { m_startFrameNumber = value; } }

        public DataAttribute<Nullable<int>> EndFrameNumber { get { return m_endFrameNumber; } set { m_endFrameNumber = value; } }

        /// <summary>The bulkhead configuration of the hold; 0 when the hold has none (ModelManager.AddNewDHOTCompartment).</summary>
        public DataAttribute<int> BulkheadConfiguration { get; set; } = new DataAttribute<int>(0);

        /// <summary>
        /// The hold under the names the cargo tank screen reads: its id (else its name), its aft and forward
        /// bulkhead frames, and the shear force and bending moment limits handed on with a
        /// selection (unset in this program's holds).
        /// </summary>
        [JsonIgnore] public string Name => HoldId.Value ?? CargoName.Value ?? string.Empty;
        [JsonIgnore] public int? FrameNumber => StartFrame.Value;
        [JsonIgnore] public int? LongitudinalBHDFrame => EndFrame.Value;
        [JsonIgnore] public NDataAttribute<double> VMax { get; } = new NDataAttribute<double>();
        [JsonIgnore] public NDataAttribute<double> MMax { get; } = new NDataAttribute<double>();

        /// <summary>The first and last frame and the id of a hold (as the frame viewport reads them).</summary>
        public static int? GetIdFrameNoStart(CargoHold hold) => hold.StartFrameNumber.Value;
        public static int? GetIdFrameNoEnd(CargoHold hold) => hold.EndFrameNumber.Value;
        public static int? GetIdCargoHold(CargoHold hold) => hold.CargoID.Value;

        /// <summary>The bulkheads that bound the hold aft and fore, and the number of cargo layers it holds above the first.</summary>
        public Bulkhead AftBulkhead { get; set; }
        public Bulkhead ForeBulkhead { get; set; }
        public NDataAttribute<int> LayerCount { get; } = new NDataAttribute<int>();

        [Newtonsoft.Json.JsonIgnore]
        public DataAttribute<int> ContainerId => CargoID;
        /// <summary>The hold the tank records name (HoldId), under the name the stiffener local scantling reads.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public DataAttribute<string> TankInformationId => HoldId;
        // The forms the internal pressure rules (017 InternalPressure.PressureTable) read: the hold's id and
        // the cargo tank of the hold (CargoTank.HoldId), if any.
        [JsonIgnore] public string _Id => HoldId.Value;
        [JsonIgnore] public CargoTank KeyProtectedCargoTank => CargoTankModel.Instance?.CTDHOTColl?.CargoTankColl?.FirstOrDefault(t => t.HoldId.Value != null && t.HoldId.Value == HoldId.Value);
        [JsonIgnore] public DataAttribute<int> HoldNumber => CargoID;
        /// <summary>The bulkhead frame table's names of the hold's number (its id) and name, and of its frames.</summary>
        [JsonIgnore] public DataAttribute<int> Order => new DataAttribute<int>(CargoHoldId);
        [JsonIgnore] public int CargoHoldId { get => int.TryParse(HoldId.Value, out int number) ? number : 0; set => HoldId.Value = value.ToString(); }
        [JsonIgnore] public string CargoHoldName { get => CargoName.Value; set => CargoName.Value = value; }
        [JsonIgnore] public string FormattedCargoHoldName { get => CargoName.Value; set => CargoName.Value = value; }

        /// <summary>A hold row of the given name and number (the bulkhead frame table's hold lists).</summary>
        public CargoHold(string name, int number)
            : this()
        {
            HoldId.Value = number.ToString();
            CargoID.Value = number;
            CargoName.Value = name;
        }
        [JsonIgnore] public int? StartSbFr => StartFrame.Value;
        [JsonIgnore] public int? EndSbFr => EndFrame.Value;
        /// <summary>The hold-list piece's names: the hold as its frame row, and the row's name.</summary>
        [JsonIgnore] public CargoHold Frame => this;
        [JsonIgnore] public string BHDFrameNumber { get => CargoName.Value; set => CargoName.Value = value; }
        [JsonIgnore] public DataAttribute<int?> AftFrameNumber => StartFrame;
        [JsonIgnore] public DataAttribute<int?> FwdFrameNumber => EndFrame;

        /// <summary>The hold as the compartment screen's hold list reads it: its description (name), its place (the
        /// aft frame, which orders the holds), the density of its cargo (t/m3) and its length (m, between its frames).</summary>
        private DataAttribute<double> m_density;
        [JsonIgnore] public CargoHold Hold => this;
        [JsonIgnore] public string CargoHoldDescription => CargoName.Value;
        [JsonIgnore] public CargoHold Location => this;
        [JsonIgnore] public int Respective => StartFrame.Value ?? 0;
        [JsonIgnore] public DataAttribute<double> Density => m_density ?? (m_density = RegisterNewProperty<double>("Density", null, null, false));
        [JsonIgnore] public DataAttribute<double> Length => new DataAttribute<double>(FramePosition(EndFrame.Value) - FramePosition(StartFrame.Value));

        private static double FramePosition(int? frameNumber) =>
            FrameTableModel.Instance?.FLCollection?.FirstOrDefault(f => f.FrameNumber.Value == frameNumber)?.DistanceFromAE.Value ?? 0;

        /// <summary>The hold as a bulkhead frame table row of the compartment information screen: its order (aft frame), its
        /// name (bay type), its main cargo's number and its additional cargo's number.</summary>
        private DataAttribute<int> m_s3;
        [JsonIgnore] public DataAttribute<int?> BayOrder => StartFrame;
        [JsonIgnore] public DataAttribute<string> BAYTYPE => CargoName;
        [JsonIgnore] public DataAttribute<int> P0 => CargoID;
        [JsonIgnore] public DataAttribute<int> S3 => m_s3 ?? (m_s3 = RegisterNewProperty<int>("S3", null, null, false));
        /// <summary>The number of the bulkhead at the hold's aft end (a bulkhead's number being its frame): the hold a bulkhead's
        /// minimum still water shear force takes is the one forward of it.</summary>
        [JsonIgnore] public int HoldIndex => StartFrame.Value ?? 0;
    }
}
