/*
 * Holds the state of one Nastran solution run. It records which steps are done (input generated,
 * solver run, output read) and the option checkboxes bound to a view. It also keeps solver and
 * result-folder paths and the id of the FE model being solved. Setting IsRunNastranSolverChecked
 * also changes the read-output checkbox and its enabled state. DataModel is not stored: each get
 * resolves Root from the container and searches its FE model tree for ModelID. ModelName depends
 * on that lookup, and FilePath and VectorBinaryFilePath both return the result folder.
 */
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using System;
using System.Xml.Serialization;
using System.Linq;
using Csrs.Common.HelperUtil;


namespace Csrs.DataModelEntities.Model.Stage2Model.SolutionModel
{
    public partial class SolutionDataModel : BaseItem
    {
        /// <summary>
        /// Backing field for LastUpdateTS. Only the overridden setter writes it.
        /// </summary>
        private DateTime m_LastUpdateTS;
       
        public SolutionDataModel ()
        {
            // A new solution starts with the XDB marked as not written.
            IsXDBWritten = false;
        }

        /// <summary>
        /// The setter ignores the assigned value. It stamps DateTime.Now only when the stored time
        /// is earlier than now and the stored-stamp check (CsrsFrameworkHelper.DisableTSDateCheck) is off.
        /// </summary>
        public override DateTime LastUpdateTS
        {
            get { return m_LastUpdateTS; }
            set
            {
                if ((DateTime.Compare(m_LastUpdateTS, DateTime.Now) < 0) && (!CsrsFrameworkHelper.DisableTSDateCheck()))
                {
                    m_LastUpdateTS = DateTime.Now;
                }
            }
        }

        /// <summary>The folder of the solution's results (NastranSolutionFolderPath).</summary>
        public string FilePath
        {
            get { return NastranSolutionFolderPath; }
        }

        /// <summary>
        /// Matched against each FE model's ModelId.Value when DataModel is looked up.
        /// </summary>
        public int ModelID { get; set; }

        private Boolean m_IsNastranInputGenerated;
        /// <summary>
        /// The three step flags below do not raise change notification, unlike the checkbox
        /// properties.
        /// </summary>
        public Boolean IsNastranInputGenerated
        {
            get { return m_IsNastranInputGenerated; }
            set { m_IsNastranInputGenerated = value; }
        }

         private Boolean m_IsNastranSolverRun;
        public Boolean IsNastranSolverRun
           {
               get { return m_IsNastranSolverRun; }
               set { m_IsNastranSolverRun = value; }
           }

           private Boolean m_IsNastranOutputRead;
           public Boolean IsNastranOutputRead
           {
               get { return m_IsNastranOutputRead; }
               set { m_IsNastranOutputRead = value; }
           }
        private Boolean m_IsGenerateNastranInputChecked;
        public Boolean IsGenerateNastranInputChecked
        {
            get
            {
                return m_IsGenerateNastranInputChecked;
            }

            set
            {
                m_IsGenerateNastranInputChecked = value;
                // Notifies bound views so the checkbox shows the new value.
                OnPropertyChanged("IsGenerateNastranInputChecked");
            }
        }
        private Boolean m_IsRunNastranSolverChecked;
        public Boolean IsRunNastranSolverChecked
        {
            get
            {
                return m_IsRunNastranSolverChecked;
            }

            set
            {
                // The flag is stored and announced before the read-output properties change, so
                // the dependent updates see the new value.
                m_IsRunNastranSolverChecked = value;
                OnPropertyChanged("IsRunNastranSolverChecked");
                // Checking run solver enables the read-output option and clears it (Enabled true,
                // Checked false). Unchecking run solver checks read output but leaves its enabled
                // state as it was. Each of these setters raises its own notification.
                if (m_IsRunNastranSolverChecked == true)
                {
                    IsReadNastranOutputEnabled = true;
                    IsReadNastranOutputChecked = false;
                }
                else
                {
                    IsReadNastranOutputChecked = true;
                }
            }
        }
        private Boolean m_IsReadNastranOutputChecked;
        public Boolean IsReadNastranOutputChecked
        {
            get
            {
                return m_IsReadNastranOutputChecked;
            }

            set
            {
                m_IsReadNastranOutputChecked = value;
                OnPropertyChanged("IsReadNastranOutputChecked");
            }
        }

        private Boolean m_IsReadNastranOutputEnabled;
        public Boolean IsReadNastranOutputEnabled
        {
            get
            {
                return m_IsReadNastranOutputEnabled;
            }

            set
            {
                m_IsReadNastranOutputEnabled = value;
                OnPropertyChanged("IsReadNastranOutputEnabled");
            }
        }
        private string m_NastranSolverPathForCurrentModel;
       /// <summary>
       /// Set without change notification, so views do not update by themselves when it changes.
       /// </summary>
       public string NastranSolverPathForCurrentModel
        {
            get
            {
                return m_NastranSolverPathForCurrentModel;
            }

            set
            {
                m_NastranSolverPathForCurrentModel = value;
            }
        }

        private bool m_IsNastranSolverInstalled;
        public bool IsNastranSolverInstalled
        {
            get { return m_IsNastranSolverInstalled; }
            // Raises notification so views depending on solver availability refresh.
            set
            {
                m_IsNastranSolverInstalled = value;
                OnPropertyChanged("IsNastranSolverInstalled");
            }
        }

        private bool m_IsNastranSolverExistForCurrentModel;
        public bool IsNastranSolverExistForCurrentModel
        {
            get { return m_IsNastranSolverExistForCurrentModel; }
            set
            {
                m_IsNastranSolverExistForCurrentModel = value;
                OnPropertyChanged("IsNastranSolverExistForCurrentModel");
            }
        }
        /// <summary>
        /// Set without change notification, like NastranSolverPathForCurrentModel.
        /// </summary>
        private string m_NastranSolverPathWithName;
        public string NastranSolverPathWithName
        {
            get
            {
                return m_NastranSolverPathWithName;
            }

            set
            {
                m_NastranSolverPathWithName = value;
            }
        }

        private string m_NastranSolutionFolderPath;
        /// <summary>
        /// Returned by both FilePath and VectorBinaryFilePath, so setting it changes both.
        /// </summary>
        public string NastranSolutionFolderPath
        {
            get
            {
                return m_NastranSolutionFolderPath;
            }

            set
            {
                m_NastranSolutionFolderPath = value;
            }
        }
        private bool  m_IsXDBWritten; 
        public bool IsXDBWritten
        {
            get
            {
                return m_IsXDBWritten;
            }

            set
            {
                // No notification is raised, so views are not told when the XDB state changes.
                m_IsXDBWritten = value;
               
            }
        }

        /// <summary>The FE model of the solution (by its id), its name, and the folder the solver's results (.xdb) lie in.</summary>
        [XmlIgnore]
        public FEDataModel DataModel
        {
            get
            {
                Root root = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
                // If the Root has no FE model collection, the null-conditional makes the result
                // null. Otherwise the result is the first flattened model whose id equals ModelID,
                // or null when none matches.
                return root.FEModel.FEDataModels?.Flatten(m => m.Children).FirstOrDefault(m => m.ModelId.Value == ModelID);
            }
        }

        [XmlIgnore]
        public string ModelName => DataModel?.ModelName.Value;

        [XmlIgnore]
        public string VectorBinaryFilePath => NastranSolutionFolderPath;
    }
}
