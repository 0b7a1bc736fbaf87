/*
 * Drives a shared status-bar progress display and busy window for background work. The
 * SetIndeterminateProgress overloads and SetProgress start a work delegate as a task with a fresh
 * cancellation source, set the bound progress properties and show the busy window through the
 * application dispatcher. ContinueOnUi then reports cancellation or failure, resets the display
 * and runs the caller's follow-up on the UI scheduler. Cancel, ResetTask and the continuations
 * share _cancelTokenSource, localCancel and busy, so each new run replaces the previous run's
 * cancellation source. The SetProgressForPatran methods only show or close the window and update
 * the bound properties, without starting any work.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using Csrs.Common.Base;
using Csrs.Common.Interfaces;
using Csrs.Common;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;
using System.Threading.Tasks;
using System.Threading;

namespace Csrs.UserInterface.ViewModels
{
    public class StatusBarViewModel : BaseViewModel, IProgressbar
    {
        #region Member

        /// <summary>
        /// Work delegate of the current run; InitiateTask starts it, so SetProgress assigns it
        /// before calling InitiateTask.
        /// </summary>
        private Action localDoWork;
        /// <summary>
        /// Caller's handler run by ResetTask on the UI thread; null means nothing extra runs.
        /// </summary>
        private Action localCancel;
        /// <summary>
        /// Busy window resolved from the container at each start; ResetTask and
        /// CloseProgressForPatran close whichever instance was resolved last.
        /// </summary>
        private IBusyIndicator busy;
        /// <summary>
        /// Cancellation source of the run in progress, or null when there is none; Cancel and the
        /// continuation swap it atomically so a finishing older run cannot clear a newer one.
        /// </summary>
        private CancellationTokenSource _cancelTokenSource = null;
        /// <summary>
        /// Captured when the view model is constructed, so construction needs a thread with a
        /// synchronization context, since TaskScheduler.FromCurrentSynchronizationContext throws
        /// otherwise; ContinueOnUi queues every continuation through it.
        /// </summary>
        readonly TaskScheduler scheduler = TaskScheduler.FromCurrentSynchronizationContext();

        #endregion

        #region Constructor

        public StatusBarViewModel(IRegionManager regionManager, IEventAggregator eventAggregator)
            : base(regionManager, eventAggregator)
        {
            CancelCommand = new DelegateCommand(Cancel);
        }

        #endregion

        #region Propoerty

        private bool enableProgressBar = false;
        public bool EnableProgressBar
        {
            get { return enableProgressBar; }
            set
            {
                enableProgressBar = value;

                OnPropertyChanged("EnableProgressBar");
            }
        }

        private int maxLoop = 0;
        public int MaxLoop
        {
            get { return maxLoop; }
            set
            {
                maxLoop = value;

                OnPropertyChanged("MaxLoop");
            }
        }

        private bool enablePercentage = false;
        public bool EnablePercentage
        {
            get { return enablePercentage; }
            set
            {
                enablePercentage = value;

                OnPropertyChanged("EnablePercentage");
            }
        }

        private double progressValue = 0.0;
        public double ProgressValue
        {
            get { return progressValue; }
            set
            {
                // Scales the raw step count to a whole percentage of MaxLoop, truncating: with
                // MaxLoop 200 a value of 50 gives (int)(5000.0 / 200) = 25, and with MaxLoop 7 a
                // value of 3 gives 42.
                progressValue = (int)((100.0 * value) / MaxLoop);
                
                OnPropertyChanged("ProgressValue");

                // A zero result leaves the previous Percentage text in place, so resetting to 0
                // does not overwrite it.
                if (progressValue > 0)
                {
                    Percentage = progressValue.ToString();
                }
            }
        }

        private string percentage = string.Empty;
        public string Percentage
        {
            get { return percentage; }
            set
            {
                percentage = value;

                OnPropertyChanged("Percentage");
            }
        }

        private string progressMessage = string.Empty;
        public string ProgressMessage
        {
            get { return progressMessage; }
            set
            {
                progressMessage = value;

                OnPropertyChanged("ProgressMessage");
            }
        }

        private bool isInDeterminate = false;
        public bool IsInDeterminate
        {
            get { return isInDeterminate; }
            set
            {
                isInDeterminate = value;

                OnPropertyChanged("IsInDeterminate");
            }
        }

        /// <summary>
        /// Cancels this instance.
        /// </summary>
        public ICommand CancelCommand { get; set; }

        #endregion

        #region Event

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string propName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propName));
            }
        }

        #endregion

        #region Private Method

        /// <summary>
        /// Cancels this instance.
        /// </summary>
        private void Cancel()
        {
            // Takes the current source and leaves null in one atomic step, so of two concurrent
            // callers only one cancels it.
            var source = Interlocked.Exchange(ref _cancelTokenSource, null);
            if (source != null)
            {
                source.Cancel();
            }
            else
            {
                // Reached when no run is current, which includes the callback registered on the
                // token: the first Cancel nulls the field and cancels the source, the registered
                // callback then calls Cancel again, finds null and resets the bar here.
                CancelNotification();
            }
        }

        #endregion

        #region Public Method

        public void SetIndeterminateProgress(Action doWork, Action doCancel = null, Action continueWith = null, string progressMsg = "")
        {
            busy = CsrsFrameworkHelper.ResolveContainerObject<IBusyIndicator>("BusyIndicator");

            localDoWork = doWork;
            localCancel = doCancel;

            var cancelSource = _cancelTokenSource = new CancellationTokenSource();
            CancellationToken token = _cancelTokenSource.Token;

            // The token reaches only the scheduler, not doWork, so cancelling marks the task
            // Canceled only if it has not started yet; a running doWork continues while the
            // registered callback resets the display.
            var task = Task.Factory.StartNew(localDoWork, token);

            // Registered after the task is created, so a cancellation reaches ResetTask through
            // Cancel whether or not the task itself ends as Canceled.
            token.Register(() => { Cancel(); });

            ContinueOnUi(task, cancelSource, continueWith);

            // Assigns the field directly, so no PropertyChanged is raised for ProgressMessage and
            // a bound view keeps its previous text until the property setter is used.
            progressMessage = progressMsg;

            EnableProgressBar = true;
            IsInDeterminate = true;

            // Invoke blocks until the dispatcher has run ShowWindow; any exception from ShowWindow
            // is discarded, so the started work is unaffected.
            Application.Current.Dispatcher.Invoke(() =>
                {
                    try
                    {
                        busy.ShowWindow();
                    }
                    catch (Exception)
                    {
                    }
                }
            );
        }

        public TResult SetIndeterminateProgress<TResult>(Func<TResult> doWork, Action doCancel = null, Action continueWith = null)
        {
            busy = CsrsFrameworkHelper.ResolveContainerObject<IBusyIndicator>("BusyIndicator");

            localCancel = doCancel;

            var cancelSource = _cancelTokenSource = new CancellationTokenSource();
            CancellationToken token = _cancelTokenSource.Token;

            // Created unstarted so the continuation, the token callback and the bar state are all
            // in place before the work can run or finish.
            var task = new Task<TResult>(doWork, token);

            token.Register(() => { Cancel(); });

            ContinueOnUi(task, cancelSource, continueWith);

            progressMessage = string.Empty;
            EnableProgressBar = true;
            IsInDeterminate = true;

            task.Start();

            Application.Current.Dispatcher.Invoke(() =>
            {
                try
                {
                    busy.ShowWindow();
                }
                catch (Exception)
                {
                }
            }
            );

            // Blocks the caller until doWork ends and returns its value; a fault, or a
            // cancellation before the start, surfaces here as an AggregateException.
            return task.Result;
        }

        public void SetMaxLoop(Int32 loop)
        {
            // Writes the field without notification; every later ProgressValue step divides by it,
            // so it is set before steps are reported.
            maxLoop = loop;
        }

        public void SetProgressPercentage(double value)
        {
            ProgressValue = value;
        }

        public void SetProgressMessage(string msg)
        {
            ProgressMessage = msg;
        }

        public void SetProgressForPatran(string message)
        {
            busy = CsrsFrameworkHelper.ResolveContainerObject<IBusyIndicator>("BusyIndicator");

            EnableProgressBar = true;
            IsInDeterminate = true;
            ProgressMessage = message;

            Application.Current.Dispatcher.Invoke(() =>
            {
                busy.ShowWindow();
            }
                );
        }

        public void SetProgressForPatran_Batchrerun(string message)
        {
            busy = CsrsFrameworkHelper.ResolveContainerObject<IBusyIndicator>("BusyIndicator");

            EnableProgressBar = true;
            IsInDeterminate = true;
            ProgressMessage = message;


                    // Calls ShowWindow directly rather than through the dispatcher, so it runs on
                    // whichever thread calls this method.
                    busy.ShowWindow();
               

        }
        public void SetProgressForPatranAtIdle(string message)
        {
            busy = CsrsFrameworkHelper.ResolveContainerObject<IBusyIndicator>("BusyIndicator");

            EnableProgressBar = true;
            IsInDeterminate = true;
            ProgressMessage = message;
            
            try
            {
                // ApplicationIdle makes the dispatcher run ShowWindow only after pending
                // higher-priority work such as input and rendering; Invoke still blocks until
                // then, and any exception is discarded.
                Application.Current.Dispatcher.Invoke(() =>
                {
                    busy.ShowWindow();
                }, DispatcherPriority.ApplicationIdle
                );
            }
            catch (Exception)
            {
            }
        }


        public void SetProgressForPatran(string message,bool NoProgress)
        {
            busy = CsrsFrameworkHelper.ResolveContainerObject<IBusyIndicator>("BusyIndicator");

            // The bar's visibility follows the NoProgress argument, while the message and
            // indeterminate mode are set as in the other overload.
            EnableProgressBar = NoProgress;
            IsInDeterminate = true;
            ProgressMessage = message;

            Application.Current.Dispatcher.Invoke(() =>
            {
                busy.ShowWindow();
            }
                );
        }

        public void CloseProgressForPatran()
        {
            // Runs on the dispatcher thread, and busy is checked because this can be called before
            // any Set method has resolved a window; unlike ResetTask it neither runs localCancel
            // nor touches the cancellation source.
            Application.Current.Dispatcher.Invoke(() =>
            {
                ProgressMessage = string.Empty;
                EnableProgressBar = false;

                if (busy != null)
                {
                    busy.CloseWindow();
                }
            }
                );
        }

        public void SetProgress(Action doWork, Action doCancel = null, Action continueWith = null)
        {
            busy = CsrsFrameworkHelper.ResolveContainerObject<IBusyIndicator>("BusyIndicator");

            localDoWork = doWork;
            localCancel = doCancel;

            InitiateTask(continueWith);

            progressMessage = string.Empty;
            // Cleared so no percentage from an earlier run shows until the first positive step
            // arrives through ProgressValue.
            Percentage = string.Empty;
            EnablePercentage = true;
            EnableProgressBar = true;
            // Determinate mode; ResetTask pushes ProgressValue to 100 before clearing only in this
            // mode.
            IsInDeterminate = false;

            Application.Current.Dispatcher.Invoke(() =>
                {
                    busy.ShowWindow();
                }
            );
        }

        /// <summary>
        /// Starts localDoWork with a fresh cancellation source. The continuation reports
        /// cancellation or failure, resets the bar, then runs continueWith.
        /// </summary>
        private void InitiateTask(Action continueWith)
        {
            var cancelSource = _cancelTokenSource = new CancellationTokenSource();
            CancellationToken token = _cancelTokenSource.Token;

            var task = Task.Factory.StartNew(localDoWork, token);

            token.Register(() => { Cancel(); });

            ContinueOnUi(task, cancelSource, continueWith);
        }

        /// <summary>
        /// Attaches the continuation shared by every run. It runs on the UI scheduler for every
        /// outcome, so continueWith also runs on the UI thread. It reports cancellation or
        /// failure, resets the bar while cancelSource is still the current source, then runs
        /// continueWith.
        /// </summary>
        private void ContinueOnUi(Task task, CancellationTokenSource cancelSource, Action continueWith)
        {
            task.ContinueWith((t) =>
            {
                // Only Canceled and Faulted produce a message box; RanToCompletion goes straight
                // to the reset.
                switch (task.Status)
                {
                    case TaskStatus.Canceled:
                        Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, (Action)delegate { MessageBox.Show("Task is cancelled.", "Operation Cancelled", MessageBoxButton.OK, MessageBoxImage.Warning); });
                        break;
                    case TaskStatus.Faulted:
                        Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, (Action)delegate { MessageBox.Show(string.Format("Process Executed using Progressbar Failed : \n{0}", t.Exception), "Operation Failed", MessageBoxButton.OK, MessageBoxImage.Error); });
                        break;
                    default:
                        break;
                }

                // After a Cancel the field is already null, so the reset done by the token
                // callback is not repeated here; if a newer run has replaced the source, this
                // older run leaves the newer bar alone.
                if (_cancelTokenSource == cancelSource)
                {
                    ResetTask();
                }

                // Runs after the reset and also after cancellation or failure, so the caller's
                // follow-up cannot assume the work succeeded.
                if (continueWith != null)
                {
                    continueWith();
                }

                // Clears the field only if it still holds this run's source, leaving a newer run's
                // source untouched.
                Interlocked.CompareExchange(ref _cancelTokenSource, null, cancelSource);
            }
            , scheduler);
        }

        private void CancelNotification()
        {
            ResetTask();
        }

        private void ResetTask()
        {
            Application.Current.Dispatcher.Invoke(() =>
                {
                    // Runs on every reset of a current run, whether the run was cancelled or
                    // finished normally.
                    if (localCancel != null)
                    {
                        localCancel();
                    }

                    // Goes through the ProgressValue setter, so 100 is scaled by MaxLoop like any
                    // step before being reset to 0 below.
                    if (!IsInDeterminate)
                        ProgressValue = 100;

                    ProgressMessage = string.Empty;

                    EnableProgressBar = false;
                    EnablePercentage = false;

                    // Zero scales to 0 and leaves Percentage unchanged, since only positive
                    // results update it.
                    ProgressValue = 0;

                    busy.CloseWindow();
                }
                );
           
        }
        #endregion
    }
}
