/*
 * Reacts to an edit in one row of the compartment grid by checking which property changed and
 * updating that row's dependent fields before calling the per-row change handlers. Every branch
 * reads and writes m_compartmentInformationModel at e.RowIndex, except the CompartmentName branch,
 * which uses SelectedCompartmentIndex. Bulkhead and frame edits look up the entry in iDList whose
 * ID equals e.NewValue to fill in a name or frame value. Frame edits also read X positions from
 * ModelCache.FrameLocationCollections. Property names are compared exactly, at most one branch
 * acts per event, and an unlisted name changes nothing.
 */
using System;
using System.ComponentModel;
using System.Linq;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.StructuralObjects;
using Csrs.DataModel.Entities;

namespace Csrs.BasicDataModule.ViewModels
{
    /// <summary>
    /// Compartment information view model
    /// </summary>
    public partial class CompartmentInformationViewModel : BaseViewModel, INotifyPropertyChanged
    {
        #region Collection Events

        /// <summary>
        /// Value has been changed, since it is bound, it will give the new value
        /// </summary>
        /// <param name="sender">sender of the event</param>
        /// <param name="e">event args</param>
        private void CompInfoColl_ItemChanged(object sender, NotifyCollectionChangeEventArgs e)
        {
            if (e.PropertyName == "BulkHeadId")
            {
                // If no iDList entry matches the new ID, BulkHeadName keeps its old text and
                // BulkHeadCellChanged is not called; the later checks cannot match "BulkHeadId",
                // so the method simply ends.
                var iDCargo = iDList.FirstOrDefault(x => x.ID == e.NewValue);
                if (iDCargo != null)
                {
                    m_compartmentInformationModel[e.RowIndex].BulkHeadName = iDCargo.CargoName;
                    BulkHeadCellChanged(this, e.RowIndex);
                    return;
                }
            }

            if (e.PropertyName == "ContentType")
            {
                // A cleared content type falls back to Other and drops the density, so the row
                // never has an empty type. Both handlers below run whether or not the default was
                // applied.
                if (!m_compartmentInformationModel[e.RowIndex].ContentType.Nvalue.HasValue)
                {
                    m_compartmentInformationModel[e.RowIndex].ContentType.Value = ContentType.Other;
                    m_compartmentInformationModel[e.RowIndex].Density.Nvalue = null;
                }

                CompartmentInfoColl_CellChanged(this, e.RowIndex);
                CellChanged(this, e.RowIndex);
                return;
            }

            if (e.PropertyName == "CompartmentType")
            {
                var oCompInfo = m_compartmentInformationModel[e.RowIndex];

                // A cleared compartment type falls back to Ballast. The density is emptied and
                // four input-data flags are reset to Predefined before CompartmentTypeChange runs,
                // so that handler sees the row with its defaults already applied.
                if (!oCompInfo.CompartmentType.Nvalue.HasValue)
                {
                    m_compartmentInformationModel[e.RowIndex].CompartmentType.Value = CompartmentType.Ballast;
                    m_compartmentInformationModel[e.RowIndex].Density.Nvalue = null;
                    m_compartmentInformationModel[e.RowIndex].DensityInputData.InputDataType = EnumInputType.Predefined;
                    m_compartmentInformationModel[e.RowIndex].ContentTypeInputData.InputDataType = EnumInputType.Predefined;
                    m_compartmentInformationModel[e.RowIndex].CompartmentTypeInputData.InputDataType = EnumInputType.Predefined;
                    m_compartmentInformationModel[e.RowIndex].OnBoundaryInputData.InputDataType = EnumInputType.Predefined;
                }

                CompartmentTypeChange(this, e.RowIndex, null);

                // Picks the default content type and its list of choices from the compartment
                // type. CargoHold gives Cargo with CHContentTypeList, CargoTank gives Cargo with
                // CTContentTypeList, any other non-Ballast type gives None with
                // OtherContentTypeList, and Ballast gives Other with no list. For example, a
                // change to CargoTank sets Cargo, so the frame handlers below are skipped.
                if (m_compartmentInformationModel[e.RowIndex].CompartmentType.SelectedValue == CompartmentType.CargoHold)
                {
                    m_compartmentInformationModel[e.RowIndex].ContentType.SelectedValue = ContentType.Cargo;
                    m_compartmentInformationModel[e.RowIndex].ContentTypeItemsSource = CHContentTypeList;
                }
                else if (m_compartmentInformationModel[e.RowIndex].CompartmentType.SelectedValue == CompartmentType.CargoTank)
                {
                    m_compartmentInformationModel[e.RowIndex].ContentType.SelectedValue = ContentType.Cargo;
                    m_compartmentInformationModel[e.RowIndex].ContentTypeItemsSource = CTContentTypeList;
                }
                else if (m_compartmentInformationModel[e.RowIndex].CompartmentType.SelectedValue != CompartmentType.Ballast)
                {
                    m_compartmentInformationModel[e.RowIndex].ContentType.SelectedValue = ContentType.None;
                    m_compartmentInformationModel[e.RowIndex].ContentTypeItemsSource = OtherContentTypeList;
                }
                else if (m_compartmentInformationModel[e.RowIndex].CompartmentType.SelectedValue == CompartmentType.Ballast)
                {
                    m_compartmentInformationModel[e.RowIndex].ContentType.SelectedValue = ContentType.Other;
                    m_compartmentInformationModel[e.RowIndex].ContentTypeItemsSource = null;
                }

                // Frame handlers rerun only when the content type is neither Cargo nor
                // Ballast after the defaults above.
                if (m_compartmentInformationModel[e.RowIndex].ContentType.SelectedValue != ContentType.Cargo
                    && m_compartmentInformationModel[e.RowIndex].ContentType.SelectedValue != ContentType.Ballast)
                {
                    StartFrameCellChanged(this, e.RowIndex);
                    EndFrameCellChanged(this, e.RowIndex);
                }

                return;
            }

            if (e.PropertyName == "Density")
            {
                // A density edit only triggers CellChanged; the handler used for content type
                // edits is not called.
                CellChanged(this, e.RowIndex);

                return;
            }

            if (e.PropertyName == "StartFrame")
            {
                var iDCargo = iDList.FirstOrDefault(x => x.ID == e.NewValue);
                // The frame value from iDList is copied only when FrameType is 0, and it is then
                // flagged Predefined. StartFrameCellChanged runs in every case.
                if (iDCargo != null && m_compartmentInformationModel[e.RowIndex].StartFrame.FrameType == 0)
                {
                    m_compartmentInformationModel[e.RowIndex].StartFrame.Value = iDCargo.StartFrame;
                    m_compartmentInformationModel[e.RowIndex].StartFrame.InputDataType = EnumInputType.Predefined;
                }

                StartFrameCellChanged(this, e.RowIndex);
                // When FrameType is non-zero and the cache holds the frame ID, its X position is
                // rounded to three decimals through decimal, so 12.34567 becomes 12.346.
                // SingleOrDefault throws InvalidOperationException if two cache entries share the
                // ID.
                if (m_compartmentInformationModel[e.RowIndex].StartFrame.FrameType != 0 && ModelCache.FrameLocationCollections.SingleOrDefault(x => x.FrameID == e.NewValue) != null)
                {
                    double? startFrameAxisCoordinates = Convert.ToDouble(Math.Round(Convert.ToDecimal(ModelCache.FrameLocationCollections.SingleOrDefault(x => x.FrameID == e.NewValue).X.Value), 3));
                    // The start frame sets the X of the first two coordinate points, so
                    // Coordinates must already hold at least two entries here.
                    m_compartmentInformationModel[e.RowIndex].Coordinates[0].X.Value = Convert.ToDouble(startFrameAxisCoordinates);
                    m_compartmentInformationModel[e.RowIndex].Coordinates[1].X.Value = Convert.ToDouble(startFrameAxisCoordinates);
                }

                return;
            }

            if (e.PropertyName == "EndFrame")
            {
                var iDCargo = iDList.FirstOrDefault(x => x.ID == e.NewValue);
                // Same rule as the start frame: the iDList end frame is copied only for FrameType
                // 0.
                if (iDCargo != null && m_compartmentInformationModel[e.RowIndex].EndFrame.FrameType == 0)
                {
                    m_compartmentInformationModel[e.RowIndex].EndFrame.Value = iDCargo.EndFrame;
                    m_compartmentInformationModel[e.RowIndex].EndFrame.InputDataType = EnumInputType.Predefined;
                }

                EndFrameCellChanged(this, e.RowIndex);
                if (m_compartmentInformationModel[e.RowIndex].EndFrame.FrameType != 0 && ModelCache.FrameLocationCollections.SingleOrDefault(x => x.FrameID == e.NewValue) != null)
                {
                    double? endFrameAxisCoordinates = Convert.ToDouble(Math.Round(Convert.ToDecimal(ModelCache.FrameLocationCollections.SingleOrDefault(x => x.FrameID == e.NewValue).X.Value), 3));
                    // The end frame sets points 2 and 3, and the start frame sets points 0 and 1.
                    // This branch therefore needs at least four coordinate points.
                    m_compartmentInformationModel[e.RowIndex].Coordinates[2].X.Value = Convert.ToDouble(endFrameAxisCoordinates);
                    m_compartmentInformationModel[e.RowIndex].Coordinates[3].X.Value = Convert.ToDouble(endFrameAxisCoordinates);
                }

                return;
            }

            if (e.PropertyName == "CompartmentName")
            {
                // The headers follow the selected row, not the edited row. With no selection
                // (index below 0) or an index past the last row they stay as they are.
                if (SelectedCompartmentIndex >= 0 && SelectedCompartmentIndex <= m_compartmentInformationModel.Count - 1)
                {
                    // An empty or null name puts both headers back to their plain text without a
                    // suffix.
                    if (m_compartmentInformationModel[SelectedCompartmentIndex].CompartmentName.Value == string.Empty || m_compartmentInformationModel[SelectedCompartmentIndex].CompartmentName.Value == null)
                    {
                        TankTopTableHeader = "Tank top table";
                        SloshingDataHeader = "Sloshing Data";
                        return;
                    }

                    // A non-empty name is appended to both headers.
                    TankTopTableHeader = "Tank top table for " + m_compartmentInformationModel[SelectedCompartmentIndex].CompartmentName.Value;
                    SloshingDataHeader = "Sloshing Data for " + m_compartmentInformationModel[SelectedCompartmentIndex].CompartmentName.Value;
                }

                return;
            }
        }

        #endregion
    }
}
