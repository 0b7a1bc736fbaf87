/*
 * Drives a percentage progress value split into equal segments and reports it through the Prism
 * event aggregator. StartProgressBar sets the target for the current segment and starts a
 * BackgroundWorker that animates m_progressBarVal toward NextProgress while CanRunProgressBar
 * stays true; SetProgressCompleted advances the segment and raises the target. The worker thread
 * and the calling thread read and write the same fields, and CanRunProgressBar must be true before
 * StartProgressBar or the loop ends at once.
 */
using Csrs.Common.EventAggregator;
using Csrs.Common.CommonEntities.Enumeration;
using Microsoft.Practices.Prism.Events;
using System;

namespace Csrs.Common.HelperUtil
{
    public partial class StatusProgressBar
    {
        private double m_nextProgress;
        private double m_completedProgress;
        private bool m_setMoveProgress;
        private bool m_canProgressVisible;
        private int m_assessingSectionCount;
        private int m_totalProgressSegmnt;
        private int m_progressSegmntCompleted;
        private IEventAggregator m_eventAggregator;
        private bool m_canRunProgressBar;
        private double m_progressBarVal;

        /// <summary>
        /// Counters start at one, so unless TotalProgressSegmnt is set first the initial target is
        /// 1 × 100 / 1 = 100.
        /// </summary>
        public StatusProgressBar()
        {  
            m_nextProgress = 0;
            m_completedProgress = 0;
            m_setMoveProgress = false;
            m_canProgressVisible = false;
            m_assessingSectionCount = 1;
            m_totalProgressSegmnt = 1;
            m_progressSegmntCompleted = 1;
        }

        public IEventAggregator ProgressEventAggregator { get => m_eventAggregator; set => m_eventAggregator = value; }

        public double NextProgress { get => m_nextProgress; set => m_nextProgress = value; }

        public double ProgressBarValue { get => m_progressBarVal; set => m_progressBarVal = value; }

        public double CompletedProgress { get => m_completedProgress; set => m_completedProgress = value; }

        public bool SetMoveProgress { get => m_setMoveProgress; set => m_setMoveProgress = value; }

        public bool CanProgressVisible { get => m_canProgressVisible; set => m_canProgressVisible = value; }

        public int AssessingSectionCount { get => m_assessingSectionCount; set => m_assessingSectionCount = value; }

        public int ProgressSegmntCompleted { get => m_progressSegmntCompleted;  set => m_progressSegmntCompleted = value; }

        public int TotalProgressSegmnt { get => m_totalProgressSegmnt; set => m_totalProgressSegmnt = value; }

        public bool CanRunProgressBar { get => m_canRunProgressBar; set => m_canRunProgressBar = value;  }

        public void StartProgressBar()
        {
            // TotalProgressSegmnt 4 with ProgressSegmntCompleted 1 gives NextProgress 25; a total
            // of zero gives positive infinity under double division, not an exception.
            try
            {
                //segement % of 100
                NextProgress = ProgressSegmntCompleted *( 100d / TotalProgressSegmnt);           
                
                // DoWork runs on a pool thread and polls CanRunProgressBar every 50 ms; exceptions
                // thrown there go to RunWorkerCompleted, not to the catch below.
                var worker = new System.ComponentModel.BackgroundWorker();
                worker.DoWork += (o, ea) =>
                {
                    while (CanRunProgressBar)
                    {
                        System.Threading.Thread.Sleep(50);
                        StepProgress();
                    }

                };
                worker.RunWorkerCompleted += (o, ea) =>
                {
                    // Cleared however the loop ends, so a restart needs the flag set true again.
                    CanRunProgressBar = false;
                };
                worker.RunWorkerAsync();
            }
            catch (Exception ex)
            {
                Logger.LogMessage("Exception Below:",  EnumCategory.Exception, EnumPriority.High);
                Logger.LogMessage(ex.Message, EnumCategory.Exception, EnumPriority.High);
                Logger.LogMessage("Stack Trace Below:", EnumCategory.Exception, EnumPriority.High);
                Logger.LogMessage(ex.StackTrace, EnumCategory.Exception, EnumPriority.High);

            }
        }
        
        /// <summary>
        /// Pins the value at 100 once reached; below that, a value already at the target makes
        /// MoveProgress do nothing until the target rises.
        /// </summary>
        private void StepProgress()
        {
            if (m_progressBarVal >= 100)
            {
                m_progressBarVal = 100;
                return;
            }
            else
            {
                MoveProgress(m_progressBarVal, m_nextProgress);
            }
        }

        /// <summary>
        /// Each 50 ms step adds a tenth of the gap, so a move takes about 500 ms: 0 to 25 steps by
        /// 2.5, ten times. The last step can land slightly past _toProg.
        /// </summary>
        private void MoveProgress(double _fromProg, double _toProg)
        {
            int moveInterval = 50;
            double moveDiff = _toProg - _fromProg;
            double progIncrement = moveDiff * (moveInterval / 500d);
            while (m_progressBarVal < _toProg)
            {
                m_progressBarVal = m_progressBarVal + progIncrement;
                System.Threading.Thread.Sleep(moveInterval);
                this.ProgressBarValue = m_progressBarVal;
            }
            
        }
        /// <summary>
        /// Creeps toward NextProgress in steps of 1% of the first gap, doubling the sleep each time
        /// half the remaining gap is covered: 0 to 40 steps by 0.4, taking 50 steps at 100 ms to
        /// reach 20, then 25 steps at 200 ms to reach 30.
        /// </summary>
        private void MoveSlowingProgress(double _fromProg, double _toProg)
        {
            if(_fromProg < _toProg)
            {
                int moveInterval = 100;

                int slowTime = moveInterval;
                double midPoint = this.m_progressBarVal;
                double slowingDis = this.NextProgress - this.m_progressBarVal;
                double flowingDis = slowingDis / 100.0f;
                while (m_progressBarVal < NextProgress)
                {
                    m_progressBarVal = m_progressBarVal + flowingDis;
                    if (false == SetMoveProgress)
                    {
                        if (m_progressBarVal - midPoint >= slowingDis / 2.0f)
                        {
                            midPoint = m_progressBarVal;
                            slowingDis = NextProgress - m_progressBarVal;
                            slowTime *= 2;
                        }
                        System.Threading.Thread.Sleep(slowTime);     
                    }
                    else
                    {
                        // A set SetMoveProgress ends the creep: the rest runs at MoveProgress
                        // speed toward _toProg, and the flag is cleared for the next slow move.
                        if (m_progressBarVal < 100)
                        {
                            MoveProgress(m_progressBarVal, _toProg);
                        }
                        m_setMoveProgress = false;
                        return;
                    }
                    this.ProgressBarValue = m_progressBarVal;
                }
            }
        }

        /// <summary>
        /// Advances one segment: with 4 segments and 2 now completed, NextProgress becomes 50; past
        /// the last segment the target stays where it was.
        /// </summary>
        public void SetProgressCompleted()
        {
            this.m_completedProgress = this.NextProgress;
            var seg = ProgressSegmntCompleted;
            ProgressSegmntCompleted = seg + 1;
            if (this.ProgressSegmntCompleted <= this.TotalProgressSegmnt)
            {
                NextProgress = this.ProgressSegmntCompleted * (100d / (TotalProgressSegmnt));
            }

            // At 100 the bar is hidden after 250 ms; below that, only m_setMoveProgress is raised
            // for MoveSlowingProgress to read.
            if (m_progressBarVal >= 100)
            {
                MoveProgress(m_progressBarVal, m_progressBarVal);
                System.Threading.Thread.Sleep(250);
                this.CanProgressVisible = false;
            }
            else
            {
                this.m_setMoveProgress = true;
            }
        }
        public void UpdateProgress(double _progress)
        {

            // Values at or above 100 go out as exactly 100, while lower ones, negatives included,
            // pass through unchanged; ProgressEventAggregator must already be set.
            if (_progress >= 100)
            {
                var sendMessage = ProgressEventAggregator.GetEvent<CsrsProgressEvent>();
                CsrsProgressEventArgs args = new CsrsProgressEventArgs();
                args.Message = ProgressSource;
                args.ProgressValue = 100;
                sendMessage.Publish(args);
            }
            else
            {
                var sendMessage = ProgressEventAggregator.GetEvent<CsrsProgressEvent>();
                CsrsProgressEventArgs args = new CsrsProgressEventArgs();
                args.Message = ProgressSource;
                args.ProgressValue = _progress;
                sendMessage.Publish(args);
            }
        }
    }
}
