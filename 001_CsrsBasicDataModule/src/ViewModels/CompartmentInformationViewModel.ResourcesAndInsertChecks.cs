/*
 * Keeps the compartment grid consistent with the cargo list and decides whether grid rows may be
 * inserted. SetLocalizeResource stores a resource provider in m_ResourceProvider, which
 * GetLocalizeDescription then uses for enum text lookups. RemoveDeletedCargo drops hold and tank
 * compartments whose cargo is gone and raises a deletion for each of their points. The insert
 * handlers receive CsrsRowInsertingEventArgs and set AllowInsert.
 */
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Constants;
using Csrs.Common.Interfaces;
using Csrs.DataModel;
using Csrs.DataModel.Entities;
using Csrs.DataModelModule;
using Csrs.Interfaces;
using Csrs.Stage2.Common;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.PubSubEvents;
using Microsoft.Practices.Unity;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Csrs.BasicDataModule.ViewModels
{
    public partial class CompartmentInformationViewModel :  BaseViewModel, INotifyPropertyChanged
    {
        #region Private Methods
        private void SetLocalizeResource(string _EnumFile)
        {
            // A provider is resolved from the shared container on every call and replaces the
            // stored one, so the enum file passed last decides what later lookups read.
            m_ResourceProvider = EnvironmentConstants.UnityContainer.Resolve<IResourceProvider>();
            m_ResourceProvider.SetEnumFile(_EnumFile);
        }

        /// <summary>
        /// GetLocalizeDescription method.
        /// </summary>
        /// <param name="_Key"></param>
        /// <returns></returns>
        private string GetLocalizeDescription(string _Key)
        {
            // Until SetLocalizeResource has run, the provider is null and every lookup returns an
            // empty string.
            return m_ResourceProvider != null ? m_ResourceProvider.GetLocalizeEnumDescription(_Key).ToString() : string.Empty;
        }

        /// <summary>
        /// Remove deleted cargo from the list.
        /// </summary>        
        private void RemoveDeletedCargo()
        {
            if (m_compartmentInformationModel.Count != 0)
            {
                // The loop walks a copy because compartments are removed from the model inside it,
                // and changing a collection while enumerating it throws.
                List<CompartmentInformation> compList = m_compartmentInformationModel.ToList();

                foreach (CompartmentInformation comp in compList)
                {
                    // Only Hold or Tank compartments are removed, and only when their CargoID is
                    // set and matches no cargo. For example, a tank with CargoID 5 is removed when
                    // Cargos holds IDs 1 and 2.
                    if ((comp.CompartmentType == CompartmentType.Hold || comp.CompartmentType == CompartmentType.Tank) &&
                        comp.CargoID != null && Cargos.FirstOrDefault(cargo => cargo.ID == comp.CargoID) == null)
                    {
                        // This runs while the compartment is still in the model.
                        UpdateGMVolumeInComponent(comp);
                        m_compartmentInformationModel.Remove(comp);

                        // One deletion notice is raised for each coordinate of the removed
                        // compartment.
                        foreach (Point3D p in comp.Coordinates)
                        {
                            OnMultipleValueDeleted(p);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Handle the pre-checking condition before inserting into the grid
        /// </summary>
        /// <param name="p_objParameter"></param>
        private void CanInsertCargo(object p_objParameter)
        {
            CsrsRowInsertingEventArgs args = p_objParameter as CsrsRowInsertingEventArgs;
            if (args != null)
            {
                // Any argument of this type is allowed. Any other argument leaves nothing to
                // change.
                args.AllowInsert = true;
            }
        }

        private void ExecuteInsertThreeDPoints(object p_objParameter)
        {
            CsrsRowInsertingEventArgs args = p_objParameter as CsrsRowInsertingEventArgs;
            var qcount = args.Row.CoordinatesWrapper.CoordinateValues.Count;
            // A row with 22 or more coordinate values is refused. Below that count, AllowInsert
            // keeps its current value. So 21 values may still grow to 22, but 22 values may not
            // grow further.
            if (args.Row.CoordinatesWrapper.CoordinateValues.Count >= 22)
                args.AllowInsert = false;
        }

        /// <summary>
        /// Handle the pre-checking condition before inserting into the grid
        /// </summary>
        /// <param name="p_objParameter"></param>
        private void CanInsertThreeDPoints(object p_objParameter)
        {
            CsrsRowInsertingEventArgs args = p_objParameter as CsrsRowInsertingEventArgs;
            var qcount = args.Row.CoordinatesWrapper.CoordinateValues.Count;
            // This repeats the 22-value cap of ExecuteInsertThreeDPoints.
            if (args.Row.CoordinatesWrapper.CoordinateValues.Count >= 22)
                args.AllowInsert = false;
        }        
        #endregion
    }
}
