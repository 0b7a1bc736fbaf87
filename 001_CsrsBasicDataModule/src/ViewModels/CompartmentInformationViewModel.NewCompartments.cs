/*
 * Builds and registers compartment rows on the view model's shared CompartmentInformationModel and
 * manages their validation and navigation state. AddNewBasicDataCompartment either reuses an
 * unfilled cargo-fluid row or appends a new one. It then fills in the row's defaults and frame
 * range, taken from the given compartment's tank-top position or from a section model, and
 * attaches a newly created point. The bulk-carrier and other-vessel paths differ only in input
 * type, ballast-water method and order of setting. ValidateCompartmentInformations turns
 * validation on across rows and points, and RemoveNavContextQuery drops the new-compartment flag
 * from the current navigation query.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.StructuralObjects;
using Csrs.DataModel.Entities;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Unity;
using System.Windows.Controls;
namespace Csrs.BasicDataModule.ViewModels
{
    /// <summary>
    ///  CompartmentInformationViewModel
    /// </summary>
    public partial class CompartmentInformationViewModel:   BaseViewModel,  INotifyPropertyChanged
    {
        #region Private functions
        /// <summary>
        /// This method is used to create new compartment.   
        /// </summary>
        public void AddNewBasicDataCompartment(CompartmentModel compModel, int _iSecID = 0)
        {
            // Created empty here, filled only when a tank-top position is supplied, and attached
            // to the row at the end of the method on both vessel paths.
            Point3D point = new Point3D();
            var compInformationModel = CompartmentInformationModel.Instance;
            CompartmentInformation compInformation;
            // Any ship type other than BulkCarrier takes this path and gets automatic input; bulk
            // carriers take the else branch with manual input and bulk formulas.
            if (m_PrincipleParticularsModel.VesselTypeEnum != ShipType.BulkCarrier)
            {
                if (compInformationModel.CompartmentInformations.Any(p => p.FrameLocationFwd.NullableValue == null && p.FrameLocationAft.NullableValue == null && p.ContentType.Value == ContentType.Cargo_Fluid))
                {
                    // Reuses the last unfilled tank-top row matched by the Any check above.
                    compInformation = compInformationModel.CompartmentInformations.Last(p => p.FrameLocationFwd.NullableValue == null && p.FrameLocationAft.NullableValue == null && p.ContentType.Value == ContentType.Cargo_Fluid);
                }
                else
                {
                    // add new table                    
                    compInformation = new CompartmentInformation(compInformationModel);
                    // A new row is marked not loaded until all its values and its point are set;
                    // IsLoaded is set back to true at the end of the method.
                    compInformation.IsLoaded = false;
                    compInformationModel.CompartmentInformations.Add(compInformation);
                }

                // The row has already been added or found at this point, so the collection holds
                // at least one row when this check runs.
                if (compInformationModel.CompartmentInformations.Count() == 0)
                {
                    compInformation.Sequence.SetValue(1);
                }
                else
                {
                    // The maximum includes this row, because it is already in the collection. With
                    // sequences 1 and 11 a new row gets 21, and a reused row whose sequence is
                    // already the highest moves 10 above it.
                    compInformation.Sequence.SetValue(compInformationModel.CompartmentInformations.Max(p => p.Sequence.Value) + 10);
                }

                compInformation.Names = new ObservableCollection<KeyValuePair<ContentType, string>>();
                compInformation.InputEnumType.SetValue(EnumInputType.INPUT_AUTO);
                compInformation.CompartmentType.SetValue(CompartmentType.SideTank);
                // With a tank-top position, its frame range and reference coordinates are copied.
                // The coordinates go into the new point, not into ReferencePoint itself, while
                // ReferencePoint.IsLoaded is held false.
                if (compModel != null && compModel.CompartmentTankTopPosition != null)
                {
                    compInformation.FrameLocationAft.SetValue(compModel.CompartmentTankTopPosition.FrameLocationAft.Value);
                    compInformation.FrameLocationFwd.SetValue(compModel.CompartmentTankTopPosition.FrameLocationFwd.Value);
                    compInformation.ReferencePoint.IsLoaded = false;
                    point.x.SetValue(compModel.CompartmentTankTopPosition.ReferencePoint.x.Value);
                    point.y.SetValue(compModel.CompartmentTankTopPosition.ReferencePoint.y.Value);
                    point.z.SetValue(compModel.CompartmentTankTopPosition.ReferencePoint.z.Value);

                    compInformation.ReferencePoint.IsLoaded = true;
                }
                else
                {
                    // On New Compartment  DrCOP
                    var secInfoModel = Csrs.DataModelModule.ModelManager.GetSectionModel(_iSecID);

                    // Without a tank-top position, the range starts at the section's frame and
                    // spans 10 frames. For example, frame 42 gives aft 42 and fwd 52, and a
                    // missing section or frame gives 0 for both.
                    compInformation.FrameLocationAft.SetValue(Convert.ToInt32(secInfoModel?.Frame.NullableValue ?? 0));
                    compInformation.FrameLocationFwd.SetValue(secInfoModel?.Frame.NullableValue != null ? Convert.ToInt32(secInfoModel.Frame.NullableValue) + 10 : 0);
                }
                compInformation.ContentType.SetValue(ContentType.Cargo_Fluid);
                // The reference point is active only when the row reports IsSuccessful after the
                // values above have been set.
                compInformation.ReferencePoint.IsActive = compInformation.IsSuccessful;

            }
            else // Bulk Carrier
            {
                // Same reuse of the unfilled row as the non-bulk path above.
                if (compInformationModel.CompartmentInformations.Any(p => p.FrameLocationFwd.NullableValue == null && p.FrameLocationAft.NullableValue == null && p.ContentType.Value == ContentType.Cargo_Fluid))
                {
                    // Same selection as the Any check just above, so a matching row exists and
                    // Last does not throw.
                    compInformation = compInformationModel.CompartmentInformations.Last(p => p.FrameLocationFwd.NullableValue == null && p.FrameLocationAft.NullableValue == null && p.ContentType.Value == ContentType.Cargo_Fluid);
                }
                else
                {
                    // add new table                    
                    compInformation = new CompartmentInformation(compInformationModel);
                    compInformation.IsLoaded = false;

                    compInformationModel.CompartmentInformations.Add(compInformation);
                }
                if (compInformationModel.CompartmentInformations.Count() == 0)
                {
                    compInformation.Sequence.SetValue(1);
                }
                else
                {
                    compInformation.Sequence.SetValue(compInformationModel.CompartmentInformations.Max(p => p.Sequence.Value) + 10);
                }

                compInformation.Names = new ObservableCollection<KeyValuePair<ContentType, string>>();
                // Bulk carriers are set to manual input, unlike the automatic input on the other
                // path.
                compInformation.InputEnumType.SetValue(EnumInputType.Manual);
                compInformation.CompartmentType.SetValue(CompartmentType.SideTank);
                compInformation.ContentType.SetValue(ContentType.Cargo_Fluid);
                // Only the bulk-carrier path sets a ballast-water exchange method.
                compInformation.BWEMethod.SetValue(BWEMethodType.USE_BULK_FORMULAS);

                if (compModel != null && compModel.CompartmentTankTopPosition != null)
                {
                    compInformation.FrameLocationAft.SetValue(compModel.CompartmentTankTopPosition.FrameLocationAft.Value);
                    compInformation.FrameLocationFwd.SetValue(compModel.CompartmentTankTopPosition.FrameLocationFwd.Value);
                    compInformation.ReferencePoint.IsLoaded = false;

                    point.x.SetValue(compModel.CompartmentTankTopPosition.ReferencePoint.x.Value);
                    point.y.SetValue(compModel.CompartmentTankTopPosition.ReferencePoint.y.Value);
                    point.z.SetValue(compModel.CompartmentTankTopPosition.ReferencePoint.z.Value);

                    compInformation.ReferencePoint.IsLoaded = true;
                }
                else
                {
                    // On New Compartment  DrCOP
                    var secInfoModel = Csrs.DataModelModule.ModelManager.GetSectionModel(_iSecID);


                    // The same section-frame fallback as the other path: aft is the frame, fwd is
                    // the frame plus 10, and both are 0 without a frame.
                    compInformation.FrameLocationAft.SetValue(Convert.ToInt32(secInfoModel?.Frame.NullableValue ?? 0));
                    compInformation.FrameLocationFwd.SetValue(secInfoModel?.Frame.NullableValue != null ? Convert.ToInt32(secInfoModel.Frame.NullableValue) + 10 : 0);
                }
                compInformation.ReferencePoint.IsActive = compInformation.IsSuccessful;
            }
            // The point and row are linked both ways: the point records its container and the row
            // records the point.
            point.AddContainer(compInformation);
            compInformation.AddPoint(point);
            // Also runs for a reused row, which was never set not-loaded in this method.
            compInformation.IsLoaded = true;
        }
        /// <summary>
        /// Used to reset the validation of entire Compartment fields.         
        /// </summary>        
        private void ValidateCompartmentInformations()
        {
            // Only rows with both a compartment type and a content type other than None have
            // validation turned on for their points.
            var tCSelectedTableColl = m_compartmentInformationModel.CompartmentInformations.Where(p => p.CompartmentType.Value != CompartmentType.None
                && p.ContentType.Value != ContentType.None).ToList();

            tCSelectedTableColl.ForEach(p => { p.Points.ToList().ForEach(p1 => { p1.EnableValidationState(); }); });

            // Every row and its reference point get validation enabled, including rows skipped by
            // the filter above.
            m_compartmentInformationModel.CompartmentInformations.ToList().ForEach(p => { p.EnableValidationState(); p.ReferencePoint.EnableValidationState(); });
        }

        /// <summary>
        ///  use to remove navigation navigate parameter
        /// </summary>
        private void RemoveNavContextQuery()
        {
            // Guards against a missing navigation context or query before the key lookup.
            var hasCsrsNavigationContext = m_currentNavContext != null && m_currentNavContext.Query != null;
            if (hasCsrsNavigationContext && m_currentNavContext.Query.ContainsKey("ModelingCompartmentNew"))
            {
                // Removing the flag means the same navigation context no longer carries the
                // new-compartment request.
                m_currentNavContext.Query.Remove("ModelingCompartmentNew");
            }


        }
        #endregion
    }
}
