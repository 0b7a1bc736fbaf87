#region Using directives

using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using System.ComponentModel;
using System.Linq;
#endregion Using directives

namespace Csrs.BasicDataModule.ViewModels
{
    public partial class CompartmentInformationViewModel : BaseViewModel, INotifyPropertyChanged
    {
        /// <summary>
        /// Fill the frames of the selected compartment from the matching cargo entry
        /// </summary>       
        /// <param name="p_Index">index of currently selected row</param>
        private void processFrames(int p_Index)
        {
            // On entry the start frame holds a cargo ID, not a frame; it is replaced below with
            // the cargo's real start frame, so the lookup must happen first.
            Cargos currentItem = iDList.FirstOrDefault(c => c.ID == m_compartmentInformationModel[p_Index].StartFrame.Value);
            // End frame is taken from the same cargo entry, so start and end always come as a pair
            // marked AutoUpdate.
            m_compartmentInformationModel[p_Index].EndFrame.Value = currentItem.EndFrame;
            m_compartmentInformationModel[p_Index].EndFrame.InputType = EnumInputType.Automatic;
            m_compartmentInformationModel[p_Index].StartFrame.Value = currentItem.StartFrame;
            m_compartmentInformationModel[p_Index].StartFrame.InputType = EnumInputType.Automatic;
            m_compartmentInformationModel[p_Index].Name.Value = currentItem.Name;

            // Unknown and Void compartments keep their current content-type options; only typed
            // compartments reload them.
            if(m_compartmentInformationModel[p_Index].Type.Value != ContentType.None
                && m_compartmentInformationModel[p_Index].Type.Value != ContentType.Void)
            {
                LoadForContentType(p_Index);
                ProcessCompartmentType(p_Index);

            }
        }
        
        /// <summary>
        /// set input type field of end frame when
        /// end frame not available for particular frame location
        /// </summary>
        /// <param name="p_Index">index of currently selected row</param>
        private void SetColourCodeForEndFrame(int p_Index)
        {
            // The end frame check is keyed by the start frame value, because that value is the
            // cargo ID.
            Cargos currentItem = iDList.FirstOrDefault(c => c.ID == m_compartmentInformationModel[p_Index].StartFrame.Value);
            if (currentItem != null
                && currentItem.EndFrame != m_compartmentInformationModel[p_Index].EndFrame.Value)
            {
                // An end frame that differs from the cargo entry was changed by hand.
                m_compartmentInformationModel[p_Index].EndFrame.InputType = EnumInputType.Manual;
            }

            // This runs after the manual check and overrides it: outside cargo tanks and holds,
            // any nonzero end frame shows as Default even if edited. A zero end frame keeps
            // whatever flag it had.
            if (m_compartmentInformationModel[p_Index].EndFrame.Value != 0
                && m_compartmentInformationModel[p_Index].CompartmentType.Value != CompartmentType.CargoTank
                && m_compartmentInformationModel[p_Index].CompartmentType.Value != CompartmentType.CargoHold)
            {
                m_compartmentInformationModel[p_Index].EndFrame.InputType = EnumInputType.Default;
            }
        }

        /// <summary>
        /// set input type field of start frame when
        /// start frame not available for particular frame location
        /// </summary>
        /// <param name="p_Index">index of currently selected row</param>
        private void SetColourCodeForStartFrame(int p_Index)
        {
            // This mirrors the end frame check, keyed by the end frame value instead.
            Cargos currentItem = iDList.FirstOrDefault(c => c.ID == m_compartmentInformationModel[p_Index].EndFrame.Value);
            if (currentItem != null
                && currentItem.StartFrame != m_compartmentInformationModel[p_Index].StartFrame.Value)
            {
                m_compartmentInformationModel[p_Index].StartFrame.InputType = EnumInputType.Manual;
            }

            // As with the end frame, this overrides ManualUpdate for compartments that are neither
            // tanks nor holds.
            if (m_compartmentInformationModel[p_Index].StartFrame.Value != 0
                && m_compartmentInformationModel[p_Index].CompartmentType.Value != CompartmentType.CargoTank
                && m_compartmentInformationModel[p_Index].CompartmentType.Value != CompartmentType.CargoHold)
            {
                m_compartmentInformationModel[p_Index].StartFrame.InputType = EnumInputType.Default;
            }
        }               

        /// <summary>
        /// Set the content type options of a compartment according to its compartment type
        /// </summary>       
        /// <param name="_index">index of currently selected row</param>
        /// <param name="objcom">compartment to update; the row at the index when null</param>
        private void ProcessCompartmentType(int _index = 0, CompartmentInformation objcom = null)
        {
            // When no compartment is passed, the row at the index is used, and the index defaults
            // to the first row.
            if (objcom == null) {
                objcom = m_compartmentInformationModel[_index];
            }

            if (objcom.CompartmentType.Value == CompartmentType.CargoHold)
            {                
                objcom.TypeOptionList = CHContentTypeList;
            }
            else if (objcom.CompartmentType.Value == CompartmentType.CargoTank)
            {
                objcom.TypeOptionList = CTContentTypeList;
            }
            else
            {
                // Every compartment type other than hold or tank, including unset, gets the
                // general list.
                objcom.TypeOptionList = OtherContentTypeList;
            }
        }        
    }
}
