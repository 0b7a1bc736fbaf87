using System.Linq;
using Csrs.Common.Validation;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;

namespace Csrs.Common.Base
{
    /// <summary>
    /// Members of the base view model that the view models and views call.
    /// </summary>
    public partial class BaseViewModel
    {
        public BaseViewModel(IRegionManager regionManager, IEventAggregator eventAggregator, IUnityContainer unityContainer)
            : this(regionManager, eventAggregator)
        {
            Container = unityContainer;
        }

        /// <summary>
        /// The container given to the view model, or the application's container.
        /// </summary>
        public IUnityContainer Container
        {
            get { return m_container ?? UnityInitializer.GetContainer(); }
            private set { m_container = value; }
        }

        private IUnityContainer m_container;

        /// <summary>
        /// The regions of the region manager (RegionManager.Regions).
        /// </summary>
        public IRegionCollection Regions
        {
            get { return RegionManager.Regions; }
        }

        /// <summary>
        /// Name of the entity field whose errors block leaving the view (compared with
        /// CsrsValidationError.FieldName); null by default.
        /// </summary>
        protected virtual string EnityColumnName
        {
            get { return null; }
        }

        /// <summary>
        /// Adds the record being entered (TransactionMode.Add); enabled when there are no errors.
        /// </summary>
        public DelegateCommand<object> AddCommand
        {
            get { return m_addCommand ?? (m_addCommand = new DelegateCommand<object>(Add, arg => !HasError)); }
        }

        private DelegateCommand<object> m_addCommand;

        /// <summary>
        /// Bound to a view's Loaded event: marks the view model loaded.
        /// </summary>
        public System.Windows.Input.ICommand LoadCommand
        {
            get { return m_loadCommand ?? (m_loadCommand = new Command.BaseCommand(arg => IsLoaded = true)); }
        }

        private System.Windows.Input.ICommand m_loadCommand;

        /// <summary>
        /// Loads the view's data on its first visit; the base marks the view model loaded, as
        /// LoadCommand does.
        /// </summary>
        public virtual void LoadView()
        {
            IsLoaded = true;
        }

        /// <summary>
        /// The weight and buoyancy the shear force and bending moment screens work out rest on the basic
        /// data tables. A table screen (no load screen: false) whose data was changed, in the view model or
        /// in the table's model (modelName), marks those screens to be worked out again.
        /// </summary>
        protected void CheckIfWeightBuoyancySaveIsRequired(bool isLoadScreen, string modelName)
        {
            BaseItem table = CsrsManageDependency.GetModel(modelName);
            if (!isLoadScreen && (IsDirty || (table != null && table.IsDirty)))
            {
                CsrsManageDependency.TriggerViews(new[] { "BendingMomentModel", "ShearForceModel" });
            }
        }

        /// <summary>
        /// The base only ends editing, as Update does.
        /// </summary>
        public virtual void Add(object arg)
        {
            CloseModel(false);
        }

        /// <summary>
        /// Ends editing of the view's model; saveChanges tells whether edits are kept. The base
        /// clears the dirty flag of the view model.
        /// </summary>
        public virtual void CloseModel(bool saveChanges)
        {
            IsDirty = false;
        }

        /// <summary>
        /// Records a binding validation error of the view: it goes to the application's error
        /// store and to this view model's column errors.
        /// </summary>
        public void AddErrorSource(CsrsValidationError error)
        {
            this[error.Key] = error.ErrorMessage;
            ValidationManager.AddError(error);
        }

        public void RemoveErrorSource(string key)
        {
            ClearError(key);
            ValidationManager.RemoveError(key);
        }

        /// <summary>The view's title, as the load case control screens name the header.</summary>
        public string Title
        {
            get { return Header; }
            set { Header = value; }
        }

        public void OnPropertyChanged(string propertyName)
        {
            RaisePropertyChanged(propertyName);
        }

        /// <summary>Writes the value into a cell of an exported worksheet.</summary>
        public void PopulateExcelCell(Infragistics.Documents.Excel.WorksheetCell cell, object value)
        {
            cell.Value = value;
        }

        /// <summary>Widens the worksheet's columns to its longest text (in 1/256 of a character).</summary>
        public void AutoFitColumns(Infragistics.Documents.Excel.Worksheet worksheet)
        {
            int longest = worksheet.Rows.SelectMany(r => r.Cells).Select(c => System.Convert.ToString(c.Value) ?? string.Empty)
                .SelectMany(text => text.Split('\n')).Select(line => line.Length).DefaultIfEmpty(0).Max();
            worksheet.DefaultColumnWidth = System.Math.Max(worksheet.DefaultColumnWidth, (longest + 2) * 256);
        }

        /// <summary>Set while the view model works (a busy indicator binds it).</summary>
        public bool IsBusy
        {
            get { return m_isBusy; }
            set { m_isBusy = value; RaisePropertyChanged("IsBusy"); }
        }

        private bool m_isBusy;

        /// <summary>
        /// The messages of the view model's values that are wrong each on its own (none here); a
        /// view model with entries overrides it.
        /// </summary>
        protected virtual System.Collections.Generic.IEnumerable<string> PropertyValidationErrors()
        {
            yield break;
        }

        /// <summary>The messages of values wrong together (none here); overridden like PropertyValidationErrors.</summary>
        protected virtual System.Collections.Generic.IEnumerable<string> ObjectValidationErrors()
        {
            yield break;
        }

        public void NotifyPropertyChanged(string propertyName)
        {
            RaisePropertyChanged(propertyName);
        }

        public void FirePropertyChanged(string propertyName)
        {
            RaisePropertyChanged(propertyName);
        }

        public void SendPropertyChanged(string propertyName)
        {
            RaisePropertyChanged(propertyName);
        }

        public void OnPropertyChange(string propertyName)
        {
            RaisePropertyChanged(propertyName);
        }

        public void RaisepropertyChanged(string propertyName)
        {
            RaisePropertyChanged(propertyName);
        }

        public void Firepropertychanged(string propertyName)
        {
            RaisePropertyChanged(propertyName);
        }

        /// <summary>Raises the change of the property the expression names (() => Property).</summary>
        public void OnPropertyChanged<T>(System.Linq.Expressions.Expression<System.Func<T>> property)
        {
            RaisePropertyChanged(((System.Linq.Expressions.MemberExpression)property.Body).Member.Name);
        }
    }

    /// <summary>
    /// The container the modules register their services in.
    /// </summary>
    public static class ModuleContainer
    {
        public static IUnityContainer Container
        {
            get { return UnityInitializer.GetContainer(); }
        }
    }
}
