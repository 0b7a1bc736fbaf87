using System.Linq;
using System.ComponentModel;
using System.Windows.Controls;
using System.Collections.Generic;
using System.Windows.Forms.Integration;

using Microsoft.Practices.Unity;

using Csrs.Stage2.Common.Enumerations;

namespace Csrs.Stage2.Common.ViewInterfaces
{
    #region Shared service interface

    /// <summary>
    /// For Add/Modify FEM  screen shared services
    /// DataModel.Entities.FEDataModel  = FEDataModel class defined in CSRS.DataModel.Entities
    /// This interface will get used in 'model tree & Navigation pane context commands & modify model service'.
    /// The above mentioned modules will be implementing this interface
    /// </summary>
    public interface IAddModelSharedService
    {
        //INPUT property
        DataModel.Entities.FEDataModel ParentModel { get; set; }
        /// <summary>
        /// Tells implementers whether the model tree or the navigation pane started the operation,
        /// since the two paths can behave differently.
        /// </summary>
        SharedServicesEnumeration_FEModel NavigatedFrom { get; set; }
    }
    #endregion

    /// <summary>
    /// IGroupTreeService are implemented Frame Designer,Tank/Hold Details,Fatigue Assessment.
    /// </summary>

    public interface IGroupTreeService
    {
        /// <summary>
        /// Crate a new FrameSecion 
        /// </summary>
        /// <param name="sectionName">Name of the section</param>
        /// <returns>Returns True if successfulls</returns>
        bool CreateNewSection(string sectionName);

        /// <summary>
        /// Gets Selected Sections from Patran
        /// </summary>
        /// <returns>Selected Sections</returns>
        List<string> GetSelectedGroups();

        /// <summary>
        /// Posts Selected Groups
        /// </summary>
        void PostSelectedGroups();

        /// <summary>
        /// Gets the selected Compartements from Patran
        /// </summary>
        /// <returns></returns>
        System.Collections.ObjectModel.ObservableCollection<Csrs.DataModelEntities.Model.Stage2Model.FEModel.GroupNodeModel> GetSelectedCompartments();

        /// <summary>
        /// Higlight Groups if any Elements are crossing AP and FP
        /// </summary>
        /// <param name="xMin">X-axix Minimum</param>
        /// <param name="xMax">X-axis Maximum</param>
        /// <param name="iModelID">Model ID</param>
        /// <param name="isCalledForDirty"></param>
        /// <returns></returns>
        bool ResolveFramesandCompartments(double xMin, double xMax, int iModelID,bool isCalledForDirty=false);

    }
}
