using Csrs.Common.Base;
using Csrs.DataModel.Entities;
using System.Windows;
using System.ComponentModel;
using Infragistics.Controls.Editors;
using System.Linq;
using Csrs.Common;
using System.Xml.Serialization;
using System.Xml.Schema;
using Csrs.Common.StructuralObjects;

namespace Csrs.BasicDataModule.ViewModels
{
    public partial class CompartmentInformationViewModel : BaseViewModel,INotifyPropertyChanged
    {
        // Handling cargo tank name fields based on the cargo's name
        private void SetCargoTankNames()
        {
            // Sets CargoName on each compartment from the cargo whose COID matches its CargoID.
            foreach (var _compInfo in m_compartmentInformationModel)
            {
                // FirstOrDefault takes the first match, so duplicate COIDs resolve to the earliest
                // cargo in iDList.
                Cargos _cargo = iDList.FirstOrDefault(p => p.COID == _compInfo.CargoID);
                // With no matching cargo, the existing CargoName stays as it was rather than being
                // cleared.
                if (_cargo != null)
                {
                    _compInfo.CargoName = _cargo.CAName;
                }
            }
        }
    }
}
