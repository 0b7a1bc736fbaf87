/*
 * Lets a user choose a start and end frame for the panel buckling item held by the
 * StrengthAssessmentModel singleton. The constructor builds the commands first, then Initialize
 * copies the item's current start and end frames and the frame list into this view model. Apply is
 * enabled only when both frames are set and the start is below the end. Running it writes the two
 * frames back to the singleton's item and publishes ApplyExecutedEvent with true.
 */
using Csrs.Common.Base;
using Csrs.DataModel.Entities;
using Csrs.DataModelEntities.Model.Stage2Model.StrengthAssessmentModel;
using Csrs.Stage2.Common.ViewInterfaces;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;
using System;
using System.Collections.Generic;

namespace Csrs.StrengthAssessmentModule.ViewModel
{
    public class EvaluationRangeDialogViewModel : BaseViewModel
    {
        private ISocketServices m_SocketService;
        IUnityContainer TornenoContainer;
        private List<int>    m_FramesCollection;
        private int?         m_StartFrame;
        private int?         m_EndFrame;
        private PanelBucklingDataItem m_ActivePanelBucklingItem;
        private IEventAggregator m_EventAggregator;

        public EvaluationRangeDialogViewModel( IRegionManager regionManager, IEventAggregator eventAggregator
            , ISocketServices socketServices, IUnityContainer container)
            :base(regionManager,eventAggregator)
        {
            m_SocketService = socketServices;
            TornenoContainer = container;
            // Commands must exist before Initialize, because the StartFrame and EndFrame setters
            // call ApplyCommand.RaiseCanExecuteChanged and would hit a null command otherwise.
            InitializeAllCommands();
            Initialize();
            m_EventAggregator = eventAggregator;
        }

        public DelegateCommand ApplyCommand { get; private set; }
        public DelegateCommand CancelCommand { get; private set; }

        public float Xmax { get; set; }
        public float Xmin { get; set; }

        public List<int> FramesCollection
        {
            get { return m_FramesCollection; }
            set { m_FramesCollection = value; }
        }

        public int? EndFrame
        {
            get { return m_EndFrame; }
            set
            {
                // Each change re-queries ApplyCommandCanExecute, so the Apply button's enabled
                // state follows the start/end pair as the user edits it.
                m_EndFrame = value;
                RaisePropertyChanged("EndFrame");
                ApplyCommand.RaiseCanExecuteChanged();
            }
        }
        public int? StartFrame
        {
            get { return m_StartFrame; }
            set
            {
                m_StartFrame = value;
                RaisePropertyChanged("StartFrame");
                ApplyCommand.RaiseCanExecuteChanged();
            }
        } 

        public PanelBucklingDataItem ActivePanelBucklingItem
        {
            get { return m_ActivePanelBucklingItem; }
            set { m_ActivePanelBucklingItem = value; }
        }

        private void Initialize()
        {
            LoadFramesData();
            // This holds a reference to the same item whose frames ApplyCommandExecute later
            // overwrites.
            ActivePanelBucklingItem = StrengthAssessmentModel.Instance.PanelBucklingItem;
        }

        /// <summary>
        /// Initializes all command.
        /// </summary>
        private void InitializeAllCommands()
        {
            ApplyCommand = new DelegateCommand(ApplyCommandExecute,
                ApplyCommandCanExecute);
            CancelCommand = new DelegateCommand(CancelCommandExecute);
        }

        /// <summary>
        /// Loads the frames data.
        /// </summary>
        private void LoadFramesData()
        {
            // Convert.ToInt32 returns a plain int, so after loading, both frames always have
            // values; only later edits from the view can set them to null.
            StartFrame = Convert.ToInt32(StrengthAssessmentModel.Instance.PanelBucklingItem.StartFrame);
            EndFrame = Convert.ToInt32(StrengthAssessmentModel.Instance.PanelBucklingItem.EndFrame);
            // The frame numbers are copied into a new list, so replacing or editing
            // FramesCollection does not change the model's own collection.
            m_FramesCollection = new List<int>(StrengthAssessmentModel.Instance.FramesDataCollection);
        }

        /// <summary>
        /// Applies the command execute.
        /// </summary>
        private void ApplyCommandExecute()
        {
            // This uses .Value on both frames, relying on ApplyCommandCanExecute having confirmed
            // that both are non-null.
            StrengthAssessmentModel.Instance.PanelBucklingItem.StartFrame = m_StartFrame.Value;
            StrengthAssessmentModel.Instance.PanelBucklingItem.EndFrame = m_EndFrame.Value;
            m_EventAggregator.GetEvent<ApplyExecutedEvent>().Publish(true);
        }

        /// <summary>
        /// Applies the command can execute.
        /// </summary>
        private bool ApplyCommandCanExecute()
        {
            // For example, start 10 and end 12 enable Apply; 12 and 12, 14 and 12, or any null
            // frame disable it.
            if (StartFrame.HasValue)
            {
                if (EndFrame.HasValue)
                {
                    if (StartFrame.Value < EndFrame.Value)
                    {
                        return true;
                    }
                    else
                        return false;
                }
            }
            return false;
        }

        /// <summary>
        /// Cancels the command execute.
        /// </summary>
        private void CancelCommandExecute()
        {
            
        }
    }
}
