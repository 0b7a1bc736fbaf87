using System.ComponentModel;

namespace Csrs.BasicDataModule.ViewModels
{
    /// <summary>
    /// A hold (cargo tank) as the compartment screens list it (the ID list of their grids): its
    /// number, its Patran group ID and its name.
    /// </summary>
    public class Cargos : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public int Id { get; set; }

        public string PatranID { get; set; }

        public string CargoTank { get; set; }

        /// <summary>The hold's number and name, as the compartment information screen names them.</summary>
        public int COID => Id;

        public string CAName => CargoTank;
        public string CargoName => CargoTank;

        /// <summary>The hold's number and name, and its first and last frames, as the frame checks name them.</summary>
        public int ID => Id;

        public string Name => CargoTank;

        public int StartFrame { get; set; }

        public int EndFrame { get; set; }

        /// <summary>The hold's number and frames, and the frames of its aft and fore bulkheads, as the compartment frame steps name them.</summary>
        public int Cargo_id => Id;
        public int BulkHeadId => Id;
        public string BulkHeadName => CargoTank;
        public int Frame_From => StartFrame;
        public int Frame_To => EndFrame;
        public int Header_id => StartFrame;
        public int Footer_id => EndFrame;

        /// <summary>The deck's height at the hold's bulkheads (the moulded depth, m), and the hold's number as a new compartment row matches it with a bulkhead.</summary>
        public double DeckHead { get; set; }
        public int ShipTypeId => Id;

        /// <summary>The hold's running number, its cargo's specific gravity and its deck length (m), as the hold list fills them.</summary>
        public int Condition { get => Id; set => Id = value; }
        public int SpecificGravity { get; set; }
        public int DeckLength { get; set; }

        /// <summary>The hold's name, its order (aft frame), its main cargo's number and its additional cargo's number, as the compartment information screen fills them.</summary>
        public string Number { get => CargoTank; set => CargoTank = value; }
        public int? Bay { get => StartFrame; set => StartFrame = value ?? 0; }
        public int MainCargo { get => Id; set => Id = value; }
        public int AdditionalCargo { get; set; }
    }
}
