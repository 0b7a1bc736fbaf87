/*
 * Validates and converts pasted compartment-grid cell values, reacts to grid row selection, and
 * keeps a compartment's derived values in step when its centre-of-gravity point changes.
 * OnCellValuePaste first checks the paste against the target row's current state and may swap the
 * value for an invalid marker. It then maps accepted text for the content-type and
 * compartment-type columns onto the matching item of m_compartmentInformationModel.Compartments.
 * COG_PropertyChanged works on the same compartment list and reads the principal particulars
 * model. OnNavigatedTo hooks socket messages, adds port and starboard compartments, and then
 * reports that loading is complete.
 */
using Csrs.BasicDataModule.Views;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel;
using Csrs.DataModel.Entities;
using Csrs.Interfaces;
using Csrs.Stage2.Common;
using Csrs.Stage2.Common.ViewInterfaces;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.ServiceLocation;
using Microsoft.Practices.Unity;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;

namespace Csrs.BasicDataModule.ViewModels
{
    public partial class CompartmentViewModel : BaseViewModel
    {
        #region Public Properties

        /// <summary>
        /// Selected rows of the compartment grid; SelectedGridRows_CollectionChanged reads its
        /// Count.
        /// </summary>
        public ObservableCollection<object> SelectedGridRows
        {
            get
            {
                return m_selectedGridRows;
            }

            set
            {
                m_selectedGridRows = value;
                // The change is raised after the field is stored, so a binding that re-reads the
                // property sees the new collection.
                OnChanged("SelectedGridRows");
            }
        }

        #endregion Public Properties

        #region Public Methods

        public override void OnNavigatedTo(NavigationContext navigationContext)
        {
            // The handler is attached before the loading-complete message goes out, so any message
            // that arrives after that notice reaches m_socketServices_MessageReceived.
            m_socketServices.MessageReceived += m_socketServices_MessageReceived;
            AddPortAndStarboardCompartments();
            SendLoadingCompleteMessage(navigationContext);
        }

        #endregion Public Methods

        #region Private Methods
        /// <summary>
        /// Expects param to be a CsrsCellValuePastingArgs whose RowItem is a CompartmentInformation
        /// with a non-null Index. The method may replace e.CellValue with
        /// CellValuePastingEnum.IsInvalid, and it writes any accepted enum value to the model item
        /// at that Index.
        /// </summary>
        private void OnCellValuePaste(Object param)
        {
            var e = param as CsrsCellValuePastingArgs;
            var selectedRow = (CompartmentInformation)e.RowItem;
            // Index is used as a position in m_compartmentInformationModel.Compartments, so it
            // must match the row's place in that list.
            int selectedRowIndex = selectedRow.Index.Value;
            // Only one of these four checks runs. Tank category rejects a paste when its input
            // type is a text box.
            if (e.Column == selectedRow.TankCategory.Name && selectedRow.TankCategory.InputType == EnumInputType.TextBox)
                e.CellValue = CellValuePastingEnum.IsInvalid;
            else if (e.Column == selectedRow.CompartmentType.Name)
            {
                // Compartment type accepts a paste only while the row is already a cargo hold or
                // cargo tank.
                if (selectedRow.CompartmentType.Value != CompartmentType.CargoHold
                    && selectedRow.CompartmentType.Value != CompartmentType.CargoTank)
                    e.CellValue = CellValuePastingEnum.IsInvalid;
            }
            else if (e.Column == selectedRow.IsPort.Name)
            {
                // Port and starboard exclude each other: a row that is starboard rejects a port
                // paste, and the next branch does the same the other way round.
                if (selectedRow.IsStarboard.Value)
                    e.CellValue = CellValuePastingEnum.IsInvalid;
            }
            else if (e.Column == selectedRow.IsStarboard.Name && selectedRow.IsPort.Value)
                e.CellValue = CellValuePastingEnum.IsInvalid;
            // This check is separate from the checks above, so it still runs after a validation
            // branch. If CellValue has already become the invalid marker, `as string` gives null
            // and no branch below matches.
            if (e.Column == "ContentType")
            {

                // Both the display text and the enum name are accepted. For example, "Fresh water"
                // and "FreshWater" both set FreshWater. Text that matches nothing leaves the
                // content type unchanged.
                if (e.CellValue as string == "Cargo & ballast" || e.CellValue as string == "CargoAndBallast")
                    (m_compartmentInformationModel.Compartments[selectedRowIndex] as CompartmentInformation).ContentType.Value = ContentType.CargoAndBallast;
                else if (e.CellValue as string == "Fresh water" || e.CellValue as string == "FreshWater")
                    (m_compartmentInformationModel.Compartments[selectedRowIndex] as CompartmentInformation).ContentType.Value = ContentType.FreshWater;
                else if (e.CellValue as string == "Heated oil" || e.CellValue as string == "HeatedOil")
                    (m_compartmentInformationModel.Compartments[selectedRowIndex] as CompartmentInformation).ContentType.Value = ContentType.HeatedOil;
                else if (e.CellValue as string == "Fuel oil" || e.CellValue as string == "FuelOil")
                    (m_compartmentInformationModel.Compartments[selectedRowIndex] as CompartmentInformation).ContentType.Value = ContentType.FuelOil;
                else if (e.CellValue as string == "Heated cargo" || e.CellValue as string == "HeatedCargo")
                    (m_compartmentInformationModel.Compartments[selectedRowIndex] as CompartmentInformation).ContentType.Value = ContentType.HeatedCargo;
            }
            // Same mapping scheme for compartment type. If a pasted value matches no branch, the
            // current type is kept. "Others" and "None" match only that exact text.
            if (e.Column == "CompartmentType")
            {
                if (e.CellValue as string == "Cargo hold" || e.CellValue as string == "CargoHold")
                {
                    (m_compartmentInformationModel.Compartments[selectedRowIndex] as CompartmentInformation).CompartmentType.Value = CompartmentType.CargoHold;
                    return;
                }
                else if (e.CellValue as string == "Cargo tank" || e.CellValue as string == "CargoTank")
                {
                    (m_compartmentInformationModel.Compartments[selectedRowIndex] as CompartmentInformation).CompartmentType.Value = CompartmentType.CargoTank;
                    return;
                }
                else if (e.CellValue as string == "Cofferdams" || e.CellValue as string == "Cofferdams")
                {
                    (m_compartmentInformationModel.Compartments[selectedRowIndex] as CompartmentInformation).CompartmentType.Value = CompartmentType.Cofferdam;
                    return;
                }
                else if (e.CellValue as string == "Connected tank" || e.CellValue as string == "ConnectedTank")
                {
                    (m_compartmentInformationModel.Compartments[selectedRowIndex] as CompartmentInformation).CompartmentType.Value = CompartmentType.ConnectedTank;
                    return;
                }
                else if (e.CellValue as string == "Double bottom tanks" || e.CellValue as string == "DoubleBottomTanks")
                {
                    (m_compartmentInformationModel.Compartments[selectedRowIndex] as CompartmentInformation).CompartmentType.Value = CompartmentType.DoubleBottomTank;
                    return;
                }
                else if (e.CellValue as string == "Double side tanks" || e.CellValue as string == "DoubleSideTanks")
                {
                    (m_compartmentInformationModel.Compartments[selectedRowIndex] as CompartmentInformation).CompartmentType.Value = CompartmentType.DoubleSideTank;
                    return;
                }
                else if (e.CellValue as string == "Duct keel" || e.CellValue as string == "DuctKeel")
                {
                    (m_compartmentInformationModel.Compartments[selectedRowIndex] as CompartmentInformation).CompartmentType.Value = CompartmentType.DuctKeel;
                    return;
                }
                else if (e.CellValue as string == "Fore and aft peak" || e.CellValue as string == "ForeAftPeak")
                {
                    (m_compartmentInformationModel.Compartments[selectedRowIndex] as CompartmentInformation).CompartmentType.Value = CompartmentType.ForeAftPeak;
                    return;
                }
                else if (e.CellValue as string == "Hopper side tanks" || e.CellValue as string == "HopperSideTanks")
                {
                    (m_compartmentInformationModel.Compartments[selectedRowIndex] as CompartmentInformation).CompartmentType.Value = CompartmentType.HopperSideTank;
                    return;
                }
                else if (e.CellValue as string == "Independent tanks" || e.CellValue as string == "IndependentTanks")
                {
                    (m_compartmentInformationModel.Compartments[selectedRowIndex] as CompartmentInformation).CompartmentType.Value = CompartmentType.IndependentTank;
                    return;
                }
                else if (e.CellValue as string == "Topside tanks" || e.CellValue as string == "TopsideTanks")
                {
                    (m_compartmentInformationModel.Compartments[selectedRowIndex] as CompartmentInformation).CompartmentType.Value = CompartmentType.TopsideTank;
                    return;
                }
                else if (e.CellValue as string == "Others")
                {
                    (m_compartmentInformationModel.Compartments[selectedRowIndex] as CompartmentInformation).CompartmentType.Value = CompartmentType.Others;
                    return;
                }
                else if (e.CellValue as string == "None")
                {
                    (m_compartmentInformationModel.Compartments[selectedRowIndex] as CompartmentInformation).CompartmentType.Value = CompartmentType.None;
                    return;
                }
            }

        }
        /// <summary>
        /// Selection handler: it asks for the compartment model selection to change only when at
        /// least one row is selected. Clearing the selection does nothing here.
        /// </summary>
        private void SelectedGridRows_CollectionChanged(object sender,
          System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (SelectedGridRows.Count > 0)
            {
                OnSelChangingCompartmentModel();
            }
        }

        /// <summary>
        /// Sender must be a Point3D, namely a compartment's COG. Its BaseModel must be a
        /// CompartmentInformation that has a PairedCompartment.
        /// </summary>
        private void COG_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            Point3D pointCOG = sender as Point3D;
            // The COG is found by reference. SingleOrDefault throws if two compartments share the
            // same point object. If none holds it, the lookup yields null and IndexOf then usually
            // returns -1.
            int index = m_compartmentInformationModel.Compartments.IndexOf(m_compartmentInformationModel.Compartments.SingleOrDefault(x => x.COG == pointCOG));
            // A Z change clears the user-modified flag on both the compartment and its paired
            // compartment.
            if (e.PropertyName == "Z")
            {             
                (pointCOG.BaseModel as CompartmentInformation).IsModifiedByUser = false;
                (pointCOG.BaseModel as CompartmentInformation).PairedCompartment.IsModifiedByUser = false;
                // ExtendedPropertyChanged runs only when CompartmentModelsCount is zero and the
                // calculation is not yet done. It receives the compartment's list index and 0.
                if (CompartmentModelsCount == 0 && !m_compartmentInformationModel.IsCalculationDone)
                {
                    ExtendedPropertyChanged(index, 0);
                }
            }
            else if (e.PropertyName == "X")
            {
                var point = sender as Point3D;
                Csrs.Common.Base.NDataAttribute<double> dataAttribute = point.LCF;
                // LCF is stored as a raw value measured from LBP. For example, X = 120 and LBP =
                // 200 give LCF = -80.
                dataAttribute.AssignRawValue(point.X.Value - m_PrincipleParticularsModel.LBP.Value);
            }
        }
        #endregion Private Methods
    }
}
