/*
 * Holds progress-bar state for binding: a progress value starting at 0.0 and a show flag starting
 * false. Each setter stores its value and raises NotifyPropertyChanged with that property's name.
 */
using Csrs.Common.Base;

namespace Csrs.UserInterface.ViewModels
{
   public class ProgressBarModel : BaseItem
    {
        private double m_progressValue;
        private bool m_canshowprogressbar;

        public ProgressBarModel()
        {
            m_progressValue = 0.0;
            m_canshowprogressbar = false;
        }
        public double ProgressValue
        {
            get { return m_progressValue; }
            set
            {
                m_progressValue = value;
                // The name string must match the property name, or bound views will not refresh.
                NotifyPropertyChanged("ProgressValue");

            }
        }
        public bool CanShowProgressBar
        {
            get { return m_canshowprogressbar; }

            set { m_canshowprogressbar = value;
            NotifyPropertyChanged("CanShowProgressBar");
            }
        }

    }
}
