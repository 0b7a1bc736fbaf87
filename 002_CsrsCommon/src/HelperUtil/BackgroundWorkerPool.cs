/*
 * Runs a list of actions on one BackgroundWorker thread, either one after another or through
 * Parallel.For with a capped degree of parallelism, and reports progress as it goes. After each
 * action it recomputes the percent done and an estimated time left. The percent goes into a
 * ValueMonitor whose change event calls ReportProgress, so handlers added through
 * ProgressChangedEvent hear of each change in the whole-number percent. Callers set the actions
 * (and, for parallel runs, IsParallel and ParallelTaskCount), attach handlers and call Start; Stop
 * asks for cancellation and WaitToComplete blocks until the worker is idle.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Csrs.Common.HelperUtil
{
    public class BackgroundWorkerPool
    {
        private int m_backgroundWorkerCount;
        List<BackgroundWorker> m_backgroundWorkerList;
        private IEnumerable<Action> m_todoActions;

        /// <summary>
        /// Percent done, 0 to 100; setting the same integer again raises no event, so
        /// ReportProgress fires at most once per distinct percent.
        /// </summary>
        ValueMonitor<int> percentageProgress = new ValueMonitor<int>(0);
        /// <summary>
        /// Starts at TimeSpan.MaxValue and keeps that value until the first action finishes.
        /// </summary>
        ValueMonitor<TimeSpan> timeLeft = new ValueMonitor<TimeSpan>(TimeSpan.MaxValue);

        private bool m_isParallel;
        private BackgroundWorker m_worker;
        private int m_parallelTaskCount;
        
        public BackgroundWorkerPool()
        {
            m_worker = new BackgroundWorker();
            // Both flags must be on, otherwise ReportProgress and CancelAsync throw
            // InvalidOperationException.
            m_worker.WorkerReportsProgress = true;
            m_worker.WorkerSupportsCancellation = true;
            m_worker.DoWork += worker_DoWork;

            percentageProgress.ValueChanged += percentageProgress_ValueChanged;
        }

        public int BackgroundWorkerCount
        {
            get { return m_backgroundWorkerCount; }
            set { m_backgroundWorkerCount = value; }
        }

        public List<BackgroundWorker> BackgroundWorkerList
        {
            get { return m_backgroundWorkerList; }
            set { m_backgroundWorkerList = value; }
        }

        public IEnumerable<Action> ToDoActions
        {
            get { return m_todoActions; }
            set { m_todoActions = value; }
        }

        public bool IsParallel
        {
            get { return m_isParallel; }
            set { m_isParallel = value; }
        }

        public int ParallelTaskCount
        {
            get { return m_parallelTaskCount; }
            set { m_parallelTaskCount = value; }
        }

        public IValueMonitor<TimeSpan> TimeLeft { get { return timeLeft; } }

        private void percentageProgress_ValueChanged(int oldValue, int newValue)
        {
            m_worker.ReportProgress(newValue);
        }

        public void ProgressChangedEvent(ProgressChangedEventHandler ProgressChanged)
        {
            m_worker.ProgressChanged += ProgressChanged;
        }

        public void RunWorkerCompletedEvent(RunWorkerCompletedEventHandler RunWorkerCompleted)
        {
            m_worker.RunWorkerCompleted += RunWorkerCompleted;
        }

        public void SetActionsTodo(IEnumerable<Action> toDoActions)
        {
            m_todoActions = toDoActions;
        }

        public void Start()
        {
            // RunWorkerAsync throws if the worker is still busy, so a run must finish before Start
            // is called again.
            m_worker.RunWorkerAsync();
        }

        public void Stop()
        {
            m_worker.CancelAsync();
        }

        public void WaitToComplete()
        {
            // Polls IsBusy every 100 ms, blocking the calling thread until the run ends.
            while (true)
            {
                if (!m_worker.IsBusy)
                {
                    break;
                }
                Thread.Sleep(100);
            }
        }

        private void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            // An exception thrown here is caught by BackgroundWorker and handed to
            // RunWorkerCompleted handlers in the Error property.
            if (m_todoActions == null)
            {
                throw new InvalidOperationException("You must provide actions to execute");
            }
            int _totalTask = m_todoActions.Count();
            DateTime startTime = DateTime.Now;
            int current = 0;
            if (!m_isParallel)
            {
                foreach (var action in m_todoActions)
                {
                    action.Invoke();
                    ++current;
                    // Cancellation is checked only after an action completes, so the running
                    // action always finishes; on cancel, progress for that action is not reported.
                    if (m_worker.CancellationPending)
                    {
                        e.Cancel = true;
                        return;
                    }
                    // Example: after 3 of 12 actions in 600 ms, progress is 25, one action
                    // averages 200 ms, and the 9 left give 1800 ms remaining.
                    percentageProgress.Value = (int)(((double)current / (double)_totalTask) * 100);
                    double elapsedMilliseconds = (DateTime.Now - startTime).TotalMilliseconds;
                    double oneUnitTime = elapsedMilliseconds / current;
                    double timeRemainingMilliseconds = ((_totalTask - current) * oneUnitTime);
                    timeLeft.Value = TimeSpan.FromMilliseconds(timeRemainingMilliseconds);
                }
            }
            else
            {
                // Clamps the requested parallelism to at least 1 and at most the number of
                // actions, writing the result back to the property; for example, 8 with 3 actions
                // becomes 3.
                if (ParallelTaskCount < 1)
                {
                    ParallelTaskCount = 1;
                }
                else if (ParallelTaskCount > _totalTask && _totalTask > 0)
                {
                    ParallelTaskCount = _totalTask;
                }
                ParallelOptions poptions = new ParallelOptions();
                poptions.MaxDegreeOfParallelism = ParallelTaskCount;
                Parallel.For(0, _totalTask, poptions, (index, loopstate) =>
                {
                    m_todoActions.ElementAt(index).Invoke();
                    if (m_worker.CancellationPending)
                    {
                        // Stop keeps new iterations from starting; those already running finish
                        // and still update progress.
                        loopstate.Stop();
                    }
                    // Interlocked keeps the shared counter exact across threads; the percent and
                    // estimate then use whatever value current holds at that moment.
                    Interlocked.Increment(ref current);
                    percentageProgress.Value = (int)(((double)current / (double)_totalTask) * 100);
                    double elapsedMilliseconds = (DateTime.Now - startTime).TotalMilliseconds;
                    double oneUnitTime = elapsedMilliseconds / current;
                    double timeRemainingMilliseconds = ((_totalTask - current) * oneUnitTime);
                    timeLeft.Value = TimeSpan.FromMilliseconds(timeRemainingMilliseconds);
                });
            }
        }
    }
}
