/*
 * Provides the common base for the program's WPF views. Each instance wires its own Loaded,
 * Unloaded and GotFocus handlers, records the last focused element per view type, and passes
 * binding validation errors to a BaseViewModel in its DataContext as error sources keyed by
 * property path. The percentage defaults are static, so all views share them. Region lookups go
 * through the service locator. Derived views override GetGrid, GetViewer, CalledFromViewModel and
 * GetChildRegionFromMain, and may call InitializeArguments to run their own parameterless
 * Initialize.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using Csrs.Common.Interfaces;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.ServiceLocation;
using Microsoft.Practices.Unity;

namespace Csrs.Common.Base
{
	public class BaseView : UserControl, IView
    {
		#region Fields

		/// <summary>
		/// Holds the attached Validation.Error handler. A non-null value means one is registered,
		/// which is how ViewBase_Loaded and DataGridExceptionHandler avoid adding it twice.
		/// </summary>
		private RoutedEventHandler _errorEventRoutedEventHandler;

        private string m_viewName;
        private bool m_IsLoaded;

        /// <summary>
        /// These six are static and so shared by all views. The instance constructor rewrites all
        /// of them, so a value set through the static properties lasts only until the next BaseView
        /// is constructed.
        /// </summary>
        private static double m_maxHeightPercent;
        private static double m_minHeightPercent;
        private static double m_defaultHeightPercent;
        private static double m_defaultGraphicsHeightPercent;
        private static double m_defaultGridHeightPercent;
        private static double m_defaultWidthPercent;
        #endregion Fields

        #region Contructors

        public BaseView()
		{
            // IsLoaded is true from construction on, before WPF raises Loaded, and nothing in this
            // class changes it afterwards.
            m_IsLoaded = true;

            m_defaultHeightPercent = 0.5;
            m_minHeightPercent = 0.2;
            m_maxHeightPercent = 0.8;
            m_defaultGraphicsHeightPercent = 0.7;
            m_defaultGridHeightPercent = 0.3;
            m_defaultWidthPercent = 0.5;

            // Loaded and Unloaded work as a pair: the validation handler is attached each time the
            // view enters the tree and removed each time it leaves, even across repeated
            // navigation.
            this.Loaded += ViewBase_Loaded;
            this.Unloaded += ViewBase_UnLoaded;
            this.GotFocus += BaseView_GotFocus;
        }

        /// <summary>The form the views given their container, navigation mediator and event aggregator call (none of the three is kept).</summary>
        public BaseView(IUnityContainer container, INavigationMediator navMediator, Microsoft.Practices.Prism.Events.IEventAggregator eventAggregator)
            : this()
        {
        }
        #endregion Contructors

        public static double DefaultWidthPercent
        {
            get
            {
                return m_defaultWidthPercent;
            }
            set
            {
                m_defaultWidthPercent = value;
            }
        }
        public static double DefaultGridHeightPercent
        {
            get
            {
                return m_defaultGridHeightPercent;
            }
            set
            {
                m_defaultGridHeightPercent = value;
            }
        }
        public static double DefaultGraphicsHeightPercent
        {
            get
            {
                return m_defaultGraphicsHeightPercent;
            }
            set
            {
                m_defaultGraphicsHeightPercent = value;
            }
        }
        public static double DefaultHeightPercent
        {
            get
            {
                return m_defaultHeightPercent;
            }
            set
            {
                m_defaultHeightPercent = value;
            }
        }
        public static double MinHeightPercent
        {
            get
            {
                return m_minHeightPercent;
            }
            set
            {
                m_minHeightPercent = value;
            }
        }
        public static double MaxHeightPercent
        {
            get
            {
                return m_maxHeightPercent;
            }
            set
            {
                m_maxHeightPercent = value;
            }
        }

        public bool IsLoaded
        {
            get { return m_IsLoaded; }
            set { m_IsLoaded = value; }
        }  
        private void BaseView_GotFocus(object sender, RoutedEventArgs e)
        {
            // GotFocus bubbles, so this runs when any descendant takes focus. OriginalSource is
            // the element that actually took focus, and the entry is keyed by the concrete type
            // name rather than by instance.
            FrameworkElement oElement = e.OriginalSource as FrameworkElement;
            if(oElement!= null)
            {
                m_viewName = this.GetType().Name;
                CsrsFocusManager.SetLastFocusedElement(m_viewName, oElement);
            }
        }

        /// <summary>
        /// Gets / Sets ViewModel.
        /// </summary>
        /// <value>The view model.</value>
        public virtual IViewModel ViewModel { get; set; }

		private void ExceptionValidationErrorHandler(object sender, RoutedEventArgs e)
		{
			// The cast holds because this handler is registered only for Validation.ErrorEvent.
			ValidationErrorEventArgs ve = (ValidationErrorEventArgs)e;

			// Errors without a validation rule are ignored, and nothing reaches the view model
			// unless the DataContext is a BaseViewModel.
			if (ve.Error.RuleInError != null)
			{
				BaseViewModel viewModel = DataContext as BaseViewModel;
				if (viewModel != null)
				{
					BindingExpression exprError = (BindingExpression)ve.Error.BindingInError;
					// The binding path text is the error key, so a binding to Address.City is
					// added and later removed under "Address.City".
					string propertyName = exprError.ParentBinding.Path.Path;

					// Collect all the error messages in one string.
					StringBuilder errors = new StringBuilder(1024);
					// Gathers every current error on the source element, not just the one in this
					// event, one line each, for example "Age has error Value must be positive".
					// The message comes from the inner exception when there is one, else from
					// ErrorContent.
					foreach (ValidationError valError in System.Windows.Controls.Validation.GetErrors((DependencyObject)ve.OriginalSource))
					{
						if (valError.RuleInError != null)
						{
							errors.AppendFormat("{0} has error ", propertyName);
							if (valError.Exception == null || valError.Exception.InnerException == null)
							{
								errors.AppendLine(valError.ErrorContent.ToString());
							}
							else
							{
								errors.AppendLine(valError.Exception.InnerException.Message);
							}
						}
					}


					if (ve.Action == ValidationErrorEventAction.Added)
					{
						// Set the display name in the error message.  Because the display resource is not known at validation time
						Csrs.Common.Validation.CsrsValidationError err = new Csrs.Common.Validation.CsrsValidationError(propertyName, "Display Name", errors.ToString());
						viewModel.AddErrorSource(err);
					}
					else if (ve.Action == ValidationErrorEventAction.Removed)
					{
						viewModel.RemoveErrorSource(propertyName);
					}
					else
					{
						// ValidationErrorEventAction has only Added and Removed, so this branch is
						// not reached with the current enum.
						throw new ArgumentOutOfRangeException("Action", ve.Action, "Action value was not programmed.");
					}
				}
			}
		}

        /// <summary>
        /// Registers the view's validation error handler once: the errors of its data grids'
        /// cells then reach the view model (ExceptionValidationErrorHandler); unloading removes it.
        /// </summary>
        protected static void DataGridExceptionHandler(BaseView view)
        {
            if (view._errorEventRoutedEventHandler != null)
                return;
            // Unlike the Loaded registration, this one omits handledEventsToo, so errors already
            // marked handled are not seen. Whichever of the two registrations runs first decides
            // which form is attached.
            view._errorEventRoutedEventHandler = view.ExceptionValidationErrorHandler;
            view.AddHandler(System.Windows.Controls.Validation.ErrorEvent, view._errorEventRoutedEventHandler);
        }

        private void ViewBase_Loaded (object sender, RoutedEventArgs e)
        {
            if (_errorEventRoutedEventHandler == null)
            {
                _errorEventRoutedEventHandler = new RoutedEventHandler(ExceptionValidationErrorHandler);
                // handledEventsToo is true, so errors already marked handled by inner controls
                // still reach the view model.
                AddHandler(System.Windows.Controls.Validation.ErrorEvent, _errorEventRoutedEventHandler, true);
            }
        }

        private void ViewBase_UnLoaded (object sender, RoutedEventArgs e)
		{
			if (_errorEventRoutedEventHandler != null)
			{
				RemoveHandler(System.Windows.Controls.Validation.ErrorEvent, _errorEventRoutedEventHandler);
			}
			// Nulling the field lets the next Loaded register the handler again.
			_errorEventRoutedEventHandler = null; // We're done with it, so null the handler.
		}

        public virtual System.Windows.Controls.ContentControl GetGrid()
        {
            // Both this method and GetViewer fetch the MainContentRegion entry through the service
            // locator's region manager on every call. The as cast yields null when that object is
            // not a ContentControl. Derived views override both methods.
            return ServiceLocator.Current.GetInstance<IRegionManager>().Regions["MainContentRegion"] as System.Windows.Controls.ContentControl;
        }

        public virtual System.Windows.Controls.ContentControl GetViewer()
        {
            return ServiceLocator.Current.GetInstance<IRegionManager>().Regions["MainContentRegion"] as System.Windows.Controls.ContentControl;
        }
        /// <summary>The title of the module detail area, taken from the view model's text for the screen.</summary>
        public string ModuleDetailLabel { get; private set; }

        protected void GetModuleDetailLabels(string label)
        {
            // Despite the method's name, this sets the label rather than reading it.
            ModuleDetailLabel = label;
        }

        /// <summary>
        /// Run when a view loads: the view's own Initialize (the form its views write) takes its
        /// arguments from the view model.
        /// </summary>
        protected void InitializeArguments()
        {
            // Reflection looks for a public parameterless Initialize on the runtime type, and the
            // null-conditional skips the call when there is none. An exception thrown inside
            // Initialize arrives wrapped in a TargetInvocationException.
            GetType().GetMethod("Initialize", Type.EmptyTypes)?.Invoke(this, null);
        }

        /// <summary>
        /// An empty hook that derived views override to receive calls from their view model.
        /// </summary>
        public virtual void CalledFromViewModel(Object args)
        {

        }


        /// <summary>
        /// GetChildRegionFromMain method is used to get te child region from main view if multiple views are nestes.
        /// </summary>
        /// <param name="sChildRegionName">Child Region Name</param>
        public virtual IView GetChildRegionFromMain(string sChildRegionName)
        {
        // The default for views without nested regions is no child view.
        return null;

        }
    }
}
