using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Prism.Interactivity.InteractionRequest;

using Microsoft.Practices.Prism.Events;
using Csrs.Common.EventAggregator;
using Csrs.Common.Interfaces;
using Csrs.Common.Command;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Validation;
using Csrs.Common.StructuralObjects;
using System.Collections.ObjectModel;
using System.Diagnostics;
using log4net;

namespace Csrs.Common.Base
{
	public partial class BaseViewModel : IViewModel, IDisposable, INotifyPropertyChanged, IConfirmNavigationRequest, INavigationAware, IRegionMemberLifetime, IDataErrorInfo, IDockAware
    {
        #region Private Member Variables

        private IRegionManager _regionManager = null;
        private IEventAggregator _eventAggregator;
        private readonly InteractionRequest<Confirmation> confirmExitInteractionRequest;
        /// <summary>
        /// Represents whether we have unsaved changes
        /// </summary>
        bool _isDirty = false;

        /// <summary>
        /// Represents whether the view is a local model
        /// </summary>
        private Visibility _isModelLocal = Visibility.Collapsed;


        /// <summary>
        /// Represents whether the view has error
        /// </summary>
        private bool hasError = false;

        // Dictionary to hold any errors pertaining to properties on our class
        private readonly ObservableDictionary<string, string> errors = new ObservableDictionary<string, string>(new Dictionary<string, string>());


        /// <summary>
        /// Represents the data
        /// </summary>
        private string m_model;
        private bool m_isLoaded = false;
        private string _header = string.Empty;

        #endregion Private Member Variables
        #region Ctor
		  /// <summary>
		  /// Constructor
		  /// </summary>
		  public BaseViewModel(IRegionManager regionManager, IEventAggregator eventAggregator)
		  {
            _regionManager = regionManager;
            _eventAggregator = eventAggregator;
            confirmExitInteractionRequest = new InteractionRequest<Confirmation>();                
            NavigateToViewCommand = new DelegateCommand<CommandArguments>(OnNavigateToView, CanNavigateToView);
            SaveCommand = new DelegateCommand<object>(Save, CanSave);
			SaveAsCommand = new DelegateCommand<object>(SaveAs, CanSaveAs);
			UndoCommand = new DelegateCommand<object>(Undo, CanUndo);
			RedoCommand = new DelegateCommand<object>(Redo, CanRedo);
			// Commands must exist before IsDirty or HasError is set, because both setters call
			// UpdateCommand.RaiseCanExecuteChanged and would throw on a null command.
			UpdateCommand = new DelegateCommand<object>(Update, CanUpdate);

            UIValidationErrorMessages = new ObservableCollection<CsrsValidationError>();
            // The handler can run as soon as it is added, so UIValidationErrorMessages is set
            // first. Dispose removes only the ModelActivatedEvent subscription; this handler stays
            // registered.
            ValidationManager.AddErrorListChangeHandler(new ValidationManager.ErrorListChangeHandler(this.SetValidationErrorList));

            _eventAggregator.GetEvent<ModelActivatedEvent>().Subscribe(OnModelActivated);
		  }

        #endregion

        #region Public Properties
        public bool IsLoaded
        {
            get { return m_isLoaded; }
            set { m_isLoaded = value; }
        }
        /// <summary>
        /// Gets the RegionManager
        /// </summary>
        public IRegionManager RegionManager
        {
            get { return _regionManager; }
        }

        /// <summary>
        /// Gets the EventAggregator
        /// </summary>
        public IEventAggregator EventAggregator
        {
            get { return _eventAggregator; }
        }

        /// <summary>
        /// Gets the selected model
        /// </summary>
        protected virtual string Model
        {
            get { return m_model; }
        }
        #endregion

        #region Public Commands

        public DelegateCommand<CommandArguments> NavigateToViewCommand { get; private set; }
        public DelegateCommand<object> SaveCommand { get; private set; }
        public DelegateCommand<object> SaveAsCommand { get; private set; }
        public DelegateCommand<object> UndoCommand { get; private set; }
        public DelegateCommand<object> RedoCommand { get; private set; }
        public DelegateCommand<object> UpdateCommand { get; private set; }
        #endregion
        #region Public Event Leaders
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion


        #region Public Method
        public virtual void Update(object arg)
		  {
            // The base Update, Save and SaveAs only call CloseModel(false). Overrides that do real
            // work replace this call.
            CloseModel(false);
        }
		  public virtual bool CanUpdate(object arg)
		  {
            // Update is enabled only when there are unsaved changes and no errors. Both IsDirty
            // and HasError re-query this.
            return !HasError && IsDirty;
		  }

		 
		 public virtual void Save(object arg)
		 {
            CloseModel(false);
        }

		 /// <summary>
		 /// Determine if can save or not
		 /// </summary>
		 /// <param name="arg"></param>
		 /// <returns></returns>
		 public virtual bool CanSave(object arg)
		 {
            return true;
		 }

		 /// <summary>
		 /// Save as logic. Sub classes should override this method to
		 /// implement own save as logic
		 /// </summary>
		 /// <param name="arg"></param>
		 public virtual void SaveAs(object arg)
		 {
            CloseModel(false);
        }

		 /// <summary>
		 /// Determine if can save as or not
		 /// </summary>
		 /// <param name="arg"></param>
		 /// <returns></returns>
		 public virtual bool CanSaveAs(object arg)
		 {
            return true;
		 }
		
        /// <summary>
        /// Get or set view header
        /// </summary>
        public string Header
        {
            get
            {
                return _header;
            }
            set
            {
                _header = value;
                RaisePropertyChanged("Header");
                // The empty string goes first, as in OnNavigatedFrom, so the left navigation bar
                // is cleared before the new header arrives.
                EventAggregator.GetEvent<LeftNavigationEvent>().Publish(string.Empty);
                EventAggregator.GetEvent<LeftNavigationEvent>().Publish(_header);
            }
        }

		 /// <summary>
		 /// Undo logic. sub class should implement proper undo logic
		 /// </summary>
		 /// <param name="arg"></param>
		 public virtual void Undo(object arg)
		 {

		 }

		 /// <summary>
		 /// Determine whether can undo or not
		 /// </summary>
		 /// <param name="arg"></param>
		 /// <returns></returns>
		 public virtual bool CanUndo(object arg)
		 {
            return true;
		 }

		 /// <summary>
		 /// Redo logic
		 /// </summary>
		 /// <param name="arg"></param>
		 public virtual void Redo(object arg)
		 {

		 }

		 /// <summary>
		 /// Determine whether can redo or not
		 /// </summary>
		 /// <param name="arg"></param>
		 /// <returns></returns>
		 public virtual bool CanRedo(object arg)
		 {
            return true;
		 }

		 /// <summary>
		 /// Execute Command to navigate to view
		 /// </summary>
		 /// <param name="arg"></param>
		 public virtual void OnNavigateToView(CommandArguments arg)
		 {
			 RequestNavigate(arg.RegionName, arg.ViewUri);
		 }

		 /// <summary>
		 /// Determine if can navigate to view
		 /// </summary>
		 /// <param name="arg"></param>
		 /// <returns></returns>
		 public virtual bool CanNavigateToView(CommandArguments arg)
		 {
            return true;
		 }

		 /// <summary>
		 /// Navigation request
		 /// </summary>
		 /// <param name="regionName"></param>
		 /// <param name="viewUri"></param>
		 public void RequestNavigate(string regionName, Uri viewUri)
		 {
			 // The timing spans only the RequestNavigate call; NavigationCompleted may run after
			 // the time is logged.
			 Stopwatch mySW = new Stopwatch();
            mySW.Start();

            // Set before the request, so it names the requested view even when
            // ConfirmNavigationRequest later refuses the navigation.
            GlobalParameters.Instance.CurrentView = viewUri.OriginalString;

			RegionManager.RequestNavigate(regionName, viewUri, NavigationCompleted);
             mySW.Stop();
            Csrs.Common.CommonMethods.ActivityLog( string.Format("{0} loading time - {1}", viewUri.OriginalString, mySW.Elapsed), EnumCategory.Info, EnumPriority.High);
        }
		 /// <summary>
		 /// Navigation request
		 /// </summary>
		 /// <param name="regionName"></param>
		 /// <param name="viewUri"></param>
		 public void RequestNavigate(string regionName, Uri viewUri, Action<NavigationResult> navigationCallBack)
		 {
         			// No timing or CurrentView update here; the caller's callback replaces
         			// NavigationCompleted.
         			RegionManager.RequestNavigate(regionName, viewUri, navigationCallBack);
         		 }

		 #endregion

		 #region INavigationAware Members

		 /// <summary>
		 /// Invoked on a per-target basis when Region.RequestNavigate is called, 
		 /// to determine if the instance can handle the request.
		 /// </summary>
		 /// <param name="navigationContext">The context for the potential navigation operation.</param>
		 /// <returns>When implemented in a derived class, returns a boolean indicating 
		 /// whether the instance can accept the navigation request.</returns>
		 /// <remarks>This method can be used to pass data to the instance from the navigation source, 
		 /// rather than passing the data through the region. Only implement this method if the current 
		 /// instance should be reused, but should also accept a new set of data.</remarks>
		 public virtual bool IsNavigationTarget(NavigationContext navigationContext)
		 {
            string sView = navigationContext.Uri.OriginalString;
            return true;
        }

		 /// <summary>
		 /// Invoked by Regions before having navigated to another location. 
		 /// This method is only called if the instance implements 
		 /// INavigationAware.OnNavigatedFrom. Implement this method to 
		 /// allow a view to communicate to other views that the instance 
		 /// is about to be removed from its Region, optionally providing 
		 /// navigation parameters in return.
		 /// </summary>
		 /// <param name="navigationContext">The context for the potential navigation operation.</param>
		 /// <remarks>Also, this method will not be called when a new, unrelated navigation 
		 /// is requested. When that occurs, the instance will simply be removed from its Region; 
		 /// however, OnNavigatedFrom will not be called.</remarks>
		 public virtual void OnNavigatedFrom(NavigationContext navigationContext)
		 {
            string sView = navigationContext.Uri.OriginalString;
			if (!KeepAlive)
			{
				if ((navigationContext.NavigationService != null) && (navigationContext.NavigationService.Journal.CurrentEntry != null))
				{
					string currentView = navigationContext.NavigationService.Journal.CurrentEntry.Uri.OriginalString;
				}				
			}

         // Clear Headers in Nav. bar
            EventAggregator.GetEvent<LeftNavigationEvent>().Publish(string.Empty);
            // After clearing, the navigation bar falls back to the fixed "Data View" header
            // whenever this view is left.
            EventAggregator.GetEvent<LeftNavigationEvent>().Publish("Data View");
         }

		 /// <summary>
		 /// Invoked by Regions after having navigated to this instance.
		 /// </summary>
		 /// <param name="navigationContext">The context for the navigation operation.</param>
		 public virtual void OnNavigatedTo(NavigationContext navigationContext)
		 {
            string sView = navigationContext.Uri.OriginalString;
        }
		 #endregion

		 #region IConfirmNavigationRequest Members
		 /// <summary>
		 /// Gets the request that will be raised to a view in order to ask for confirmation before exiting.
		 /// </summary>
		 /// <value>The interaction request.</value>
		 public IInteractionRequest ConfirmExitInteractionRequest
		 {
			 get { return confirmExitInteractionRequest; }
		 }

		 /// <summary>
		 /// Template method that new view can override to alter the default behavior of this ViewModel
		 /// </summary>
		 /// <param name="navigationContext"></param>
		 /// <param name="continuationCallback"></param>
		 public virtual void ConfirmNavigationRequest(NavigationContext navigationContext, Action<bool> continuationCallback)
		 {
            // Called on the Current Active View
            if (UIValidationErrorCount > 0)
            {
                HasError = true;
                continuationCallback(false);
            }
            else
            {
                continuationCallback(true);
            }

            IRegionNavigationJournalEntry currEntry = navigationContext.NavigationService.Journal.CurrentEntry;

        }

        /// <summary>
        /// Callback method that is called after the navigation has completed
        /// </summary>
        /// <param name="result">Navigation result</param>
        public virtual void NavigationCompleted(NavigationResult result)
        {

        }

        /// <summary>
        /// Reverse navigate to view. This method helps navigate to view with argument
        /// </summary>
        /// <param name="_param"></param>
        public void ReverseNavigateToView(string _param)
        {
            // The argument must look like "region:uri", for example "MainContentRegion:Orders"
            // gives region "MainContentRegion" and relative URI "Orders". Without a colon the
            // index throws; text after a second colon is dropped.
            string viewToNavigate = _param.Split(':')[0];
            string viewUri = _param.Split(':')[1];
            this.RequestNavigate(viewToNavigate, new Uri(viewUri, UriKind.Relative));
        }

        /// <summary>
        /// With false, Prism removes the view from its region once it is deactivated, so a later
        /// navigation creates a fresh instance.
        /// </summary>
        public virtual bool KeepAlive 
		 {
			 get { return false; }
		 }
		 #endregion
		
		 #region INotifyPropertyChanged
		 public void RaisePropertyChanged(string propertyName)
		 {
			 if (PropertyChanged != null)
				 PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
		 }
		 #endregion

        #region Validation 

        /// <summary>
        /// Get - No validation error message count at UI.
        /// </summary>
        public int UIValidationErrorCount
        {
            get
            {
                if (validationErrorList != null)
                {
                    // Counts non-warning errors whose FieldName equals EnityColumnName, ignoring
                    // case. Warnings and errors on other fields never block navigation.
                    return validationErrorList.Where(err => !err.IsWarning && string.Compare(this.EnityColumnName, err.FieldName, true) == 0).Count();
                }
                else
                {
                    return 0;
                }
               
            }
        }

        private ObservableCollection<CsrsValidationError> validationErrorList = new ObservableCollection<CsrsValidationError>();

        /// <summary>
        /// This property is used to hold the validation error messages captured by the validation manager.
        /// This property is to be used by the collection view to display validation erros.
        /// The validation manager sets the property whenever the error list has changed.
        /// Note the error list will contain all errors, including data errors and UI errors.
        /// </summary>
        public ObservableCollection<CsrsValidationError> UIValidationErrorMessages
        {
            get
            {
                return validationErrorList;
            }
            set
            {
                validationErrorList = value;
                RaisePropertyChanged("UIValidationErrorMessages");
            }
        }

        /// <summary>
        /// ValidationErrorListChangeHandler
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="errorList"></param>
        public void SetValidationErrorList(object obj, ObservableCollection<CsrsValidationError> errorList)
        {

            if (GlobalParameters.Instance.EntityErrorCode != 0)
            {
                // A nonzero EntityErrorCode keeps only errors with that code or with code 0,
                // copied into a new collection. When it is 0, the handler's own collection is kept
                // as is, so later changes to it show here.
                ObservableCollection<CsrsValidationError> tempError = new ObservableCollection<CsrsValidationError>(errorList.Where(x => x.ErrorCode == GlobalParameters.Instance.EntityErrorCode || x.ErrorCode == 0 ));
                this.UIValidationErrorMessages = tempError;
            }
            else
            {
                this.UIValidationErrorMessages = errorList;
            }
            // HasError counts every kept entry, warnings included. UIValidationErrorCount counts
            // only non-warnings on one field, so the two can disagree.
            int errorCount = UIValidationErrorMessages.Count;
            if (errorCount > 0)
            {
                this.HasError = true;
            }
            else
            { 
                this.HasError = false; 
            }
        }


        #endregion

        #region IDataErrorInfo
        /// <summary>
        /// Error property
        /// </summary>
        public string Error
        {
            // No object-level error is ever reported; errors come only per column through the
            // indexer.
            get { return string.Empty; }
        }

        /// <summary>
        /// Indexer
        /// </summary>
        /// <param name="columnName"></param>
        /// <returns></returns>
        public virtual string this[string columnName]
        {
            get
            {
                    // A null result tells WPF binding the column has no error.
                    if (errors.ContainsKey(columnName))
                        return errors[columnName];
                return null;
            }

            set
            {
                // Any value is stored, null included. Use ClearError to remove an entry.
                errors[columnName] = value;
            }
        }

        /// <summary>
        /// Validate
        /// </summary>
        public virtual void Validate()
        {
            // Not implemented by default
        }

        public virtual void ClearError(string columnName)
        {
            if (errors.ContainsKey(columnName))
            {
                errors.Remove(columnName);
                
            }
        }

        #endregion

  

        #region Public Properties

        /// <summary>
        /// Dirty Flag
        /// </summary>
        public bool IsDirty
        {
            get { return _isDirty; }
            set
            {
                // Setting the same value again raises nothing. No PropertyChanged is raised, so
                // bindings to IsDirty do not refresh.
                if (_isDirty != value)
                {
                    _isDirty = value;
                    UpdateCommand.RaiseCanExecuteChanged();
                }
            }
        }
        public Visibility IsModelLocal
        {
            get { return _isModelLocal; }
            set
            {
                if (_isModelLocal != value)
                {
                   
                    // No change notification is raised, so the value must be set before the view
                    // binds to it.
                    _isModelLocal = value;
                }
            }
        }
        public bool HasError
        {
            get { return hasError; }
            set
            {
                // Raised on every set, even when the value is unchanged.
                hasError = value;
                RaisePropertyChanged("HasError");
                UpdateCommand.RaiseCanExecuteChanged();
            }
        }
        #endregion

        public virtual void OnModelActivated(int modelID)
        {
          }

        #region protected methods

        /// <summary>
        /// Objects to be disposed together with the view model.
        /// </summary>
        protected virtual List<object> Disposables
        {
            // A new empty list on every read. Dispose reads it once.
            get { return new List<object>(); }
        }

        /// <summary>
        /// UnSubscribe different Events used by the Class
        /// </summary>
        protected virtual void UnSubscribeEvents()
        {
        }
        #endregion

        #region private Methods

        /// <summary>
        /// UnSubscribe the events subscribed by the base class
        /// </summary>
        private void UnSubScribeInternal()
        {
            // Pairs with the Subscribe in the constructor; it is called only from Dispose.
            _eventAggregator.GetEvent<ModelActivatedEvent>().Unsubscribe(OnModelActivated);
        
        }

        #endregion

        #region IDisposable members

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private bool m_IsDisposed = false;
        protected virtual void Dispose(bool disposing)
        {
            if (!m_IsDisposed)
            {
                // Set first so a second Dispose call does nothing.
                m_IsDisposed = true;                
                if (disposing)
                {
                    // Only non-null entries whose type has an interface named IDisposable are
                    // disposed. The base list is always empty, so only overrides add anything.
                    IEnumerable<IDisposable> disposables = Disposables.Where(d => d != null && d.GetType().GetInterface(typeof(IDisposable).Name) != null).Cast<IDisposable>();
                    foreach (IDisposable d in disposables)
                    {
                        d.Dispose();
                    }

                    // Order: owned objects first, then the base subscription, then the derived
                    // class's own subscriptions.
                    UnSubScribeInternal();

                    UnSubscribeEvents();
                }
            }
        }
        #endregion
        #region  Extended 31-05-19 to know when page has been loaded.
        public IView GetCurrentViewInMainRegion(string sSubRegionName = "")
        {
            IView oIView = null;
            BaseView oCurrView = null;
            if (_regionManager != null)
            {
                IViewsCollection oViewCollection = _regionManager.Regions["MainContentRegion"].ActiveViews;
                if (oViewCollection != null && oViewCollection.Count<object>() > 0)
                {
                    // The first active view is used. With a sub-region name it must be a BaseView,
                    // or the call below throws.
                    oCurrView = oViewCollection.FirstOrDefault<object>() as BaseView;

                    if (!string.IsNullOrEmpty(sSubRegionName))
                    {
                        oIView = oCurrView.GetChildRegionFromMain(sSubRegionName);
                    }
                    else
                    {
                        oIView = oCurrView as BaseView;
                    }

                }

            }
            // Null when there is no region manager or the main region has no active views.
            return oIView;
        }
        #endregion

        #region added 29-07-19 - To show notification, error notification
        public void OnRaiseNotification(IDialogService dialogService, string _sTitle, string _sContent, Window oWindow = null)
        {
            dialogService.ShowDialog(_sTitle, _sContent, MessageBoxButton.OK, MessageBoxImage.Asterisk, oWindow);
        }
        public void OnRaiseErrorInformation(IDialogService dialogService, string _sTitle, string _sContent, Window oWindow = null)
        {
            dialogService.ShowDialog(_sTitle, _sContent, MessageBoxButton.OK, MessageBoxImage.Error, oWindow);
        }

        public bool OnConfirmationYesorNo(IDialogService dialogService, string _sTitle, string _sContent, Window oWindow = null)
        {
            bool blnReturnVal = false;
            MessageBoxResult result = dialogService.ShowDialog(_sTitle, _sContent, MessageBoxButton.YesNo, MessageBoxImage.Question, oWindow);

            // Only Yes gives true. No, or closing the dialog, gives false.
            if (result == MessageBoxResult.Yes)
            {
                blnReturnVal = true;
            }
            return blnReturnVal;
        }


		public virtual void CallFromView(object args)
        {
        }
        #endregion
    }
}
