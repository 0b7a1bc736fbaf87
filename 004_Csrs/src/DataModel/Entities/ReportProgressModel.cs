/*
 * Tracks a report run for binding: whether it is running, percent complete and a status text, each
 * raising a change notification when set. The setters do not compare old and new values, so
 * setting the same value still raises the event, and PercentComplete is not held to any range.
 */
using Csrs.Common.Base;
using System.Collections;

namespace Csrs.DataModel.Entities
{
    public class ReportProgressModel : BaseItem
    {
        #region Private Memebers
        private bool m_ReportInProgress;
        private float m_PercentComplete;
        private string m_ProgressText;
        private Hashtable m_PropertyBag = new Hashtable();

        #endregion

        #region Public Members

        public bool ReportInProgress
        {
            get { return m_ReportInProgress; }
            set
            {
                m_ReportInProgress = value;
                OnPropertyChanged("ReportInProgress");
            }
        }
        public float PercentComplete
        {
            get { return m_PercentComplete; }
            set
            {
                m_PercentComplete = value;
                OnPropertyChanged("PercentComplete");
            }
        }
        public string ProgressText
        {
            get { return m_ProgressText; }
            set
            {
                m_ProgressText = value;
                OnPropertyChanged("ProgressText");
            }
        }

        /// <summary>
        /// Getter only, so callers add to this one Hashtable instead of replacing it; keys and
        /// values are untyped objects.
        /// </summary>
        public Hashtable PropertyBag
        {
            get { return m_PropertyBag; }
        }

        /// <summary>
        /// Unlike the three properties above, ReportFileName raises no change notification.
        /// </summary>
        public string ReportFileName { get; set; }
        #endregion
    }
}
