using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using Csrs.DataModelEntities.Model;
using Csrs.LoadsModule.Converters;
using Csrs.LoadsModule.ViewModels;

namespace Csrs.LoadsModule.Views
{
    /// <summary>
    /// The activated FE model, the load case control models and the project's ship as the OT local
    /// load case view reaches them.
    /// </summary>
    public static class PathManager
    {
        public static ActiveProjectInfo ActiveProject
        {
            get { return new ActiveProjectInfo(); }
        }

        public static ObservableCollection<LoadCaseControlModel> LoadCaseControlModel
        {
            get { return Csrs.DataModel.DataModelService.LoadCaseControlModel; }
        }

        public static ActiveShipInfo ActiveShip
        {
            get { return new ActiveShipInfo(); }
        }

        /// <summary>The activated model: its parent is the global model it is cut from.</summary>
        public sealed class ActiveProjectInfo
        {
            public FEDataModel GlobalModel
            {
                get { return Csrs.DataModel.DataModelService.FEDataModel.GlobalModel; }
            }

            public object Parent
            {
                get { return GlobalModel; }
            }
        }

        /// <summary>The project's ship and hull type (CurrentModel's).</summary>
        public sealed class ActiveShipInfo
        {
            public ActiveShipInfo ShipInfo { get { return this; } }
            public ActiveShipInfo HullInfo { get { return this; } }
            public ShipType ShipType { get { return CurrentModel.CurrentProject.ShipType; } }
            public HullType HullType { get { return CurrentModel.CurrentProject.HullType; } }
            public string HullTypeName { get { return HullType.ToString(); } }
        }
    }

    public static class Utility
    {
        public static T GetEnumValue<T>(string name)
        {
            return (T)Enum.Parse(typeof(T), name);
        }
    }

    /// <summary>The load case data of an analysis (LoadCaseService's filter).</summary>
    public static class LoadCaseDataProvider
    {
        public static List<LoadCaseData> GetLoadCaseData(string analysisType, List<LoadCaseData> loadCaseData)
        {
            return LoadCaseService.FilterLoadCaseData(analysisType, loadCaseData);
        }
    }

    /// <summary>The cases kept selected across a rebinding of the case grid.</summary>
    public sealed class CaseSelection
    {
        public static CaseSelection Current { get; } = new CaseSelection();

        public List<LoadCase> Cases { get; } = new List<LoadCase>();

        public bool HasSelection
        {
            get { return Cases.Count > 0; }
        }

        public void ApplySelection()
        {
            foreach (LoadCase loadCase in Cases)
                loadCase.IsSelected = true;
        }
    }

    /// <summary>The tank cell's foreground from the pattern and the tank's filled-state input type (InputTypeConditionConverter).</summary>
    public class MultiValueConverter : InputTypeConditionConverter
    {
    }
}
