using Csrs.Common.Base;
using System.Collections.Generic;

namespace Csrs.DataModelEntities.Model
{
    /// <summary>
    /// One load case: the condition, the still-water bending moment and shear force settings, and
    /// stability values. Per-tank and per-LCF values live in public dictionaries that do not
    /// notify.
    /// </summary>
    public class LoadCaseData : BaseItem
    {
        private int analysis_type;
        private int load_case_id;
        private string pattern_name;
        /// <summary>
        /// condition and otCondition are public fields, so writing them directly skips the
        /// LoadCondition and OTLoadCondition notifications.
        /// </summary>
        public int condition;
        public int otCondition;
        private string edw_name;
        private float draught;
        private float gm;
        private float kr;
        private float fps;
        /// <summary>
        /// Keyed by tank id; nothing here keeps the key equal to the stored LdcsTankData.TankId.
        /// Adding or removing entries raises no property change.
        /// </summary>
        public Dictionary<int, LdcsTankData> ldcsTankDataMap = new Dictionary<int, LdcsTankData>();
        /// <summary>
        /// The SWBM and SWSF properties store their values in these fields.
        /// </summary>
        private float swbmCbmlc;
        private float swsfCsflc;
        private string swbm_adj;
        private string swsf_adj;
        private string swsf_targetLoc;
        private string swbm_type;
        private bool isHarbor;
       
        /**
         * Cargo Density, lcg, tcg, vcg, dvcg of LCFs.
         */
        public Dictionary<string, float> lcfValueMap = new Dictionary<string, float>();

        /*
         * get and sets the anlysis type of load Case
         */

        public int AnalysisType
        {
            get
            {
                return analysis_type;
            }
            set
            {
                analysis_type = value;
                NotifyPropertyChanged("AnalysisType");
            }
        }

        /*
         * get and sets the load case id.
         */
        public int LoadCaseID
        {
            get
            {
                return load_case_id;
            }
            set
            {
                load_case_id = value;
                NotifyPropertyChanged("LoadCaseID");
            }
        }
        public int LoadCondition
        {
            get
            {
                return condition;
            }
            set
            {
                condition = value;
                NotifyPropertyChanged("LoadCondition");
            }
        }

        public int OTLoadCondition
        {
            get
            {
                return otCondition;
            }
            set
            {
                otCondition = value;
                NotifyPropertyChanged("OTLoadCondition");
            }
        }

        /*
        * get and sets the pattern name.
        */
        public string PatternName
        {
            get
            {
                return pattern_name;
            }
            set
            {
                pattern_name = value;
                NotifyPropertyChanged("PatternName");
            }
        }

        /*
         * gets and sets the EDW name ("SAGOUT","SAGIN" or EDITED)
         */
        public string EDW
        {
            get
            {
                return edw_name;
            }
            set
            {
                edw_name = value;
                NotifyPropertyChanged("EDW");
            }
        }

        /*
         * gets and sets the Swbm adj value
         */
        public string SwbmAdj
        {
            get
            {
                return swbm_adj;
            }
            set
            {
                swbm_adj = value;
                NotifyPropertyChanged("SwbmAdj");
            }
        }

        /*
        * gets and sets the Swsf adj value
        */
        public string SwsfAdj
        {
            get
            {
                return swsf_adj;
            }
            set
            {
                swsf_adj = value;
                NotifyPropertyChanged("SwsfAdj");
            }
        }

        /*
        * gets and sets the Swbm Type(Rec,Max,Zero,Other)
        */
        public string SwbmType
        {
            get
            {
                return swbm_type;
            }
            set
            {
                swbm_type = value;
                NotifyPropertyChanged("SwbmType");
            }
        }

        /*
        * gets and sets the Swsf targeet location (SAgout,SagIn,Default)
        */
        public string SwsfTargetLoc
        {
            get
            {
                return swsf_targetLoc;
            }
            set
            {
                swsf_targetLoc = value;
                NotifyPropertyChanged("SwsfTargetLoc");
            }
        }

        /*
         * gets and sets draught.
         */
        public float Draught
        {
            get
            {
                return draught;
            }
            set
            {
                draught = value;
                NotifyPropertyChanged("Draught");
            }
        }

        /*
        * gets and sets GM.
        */
        public float GM
        {
            get
            {
                return gm;
            }
            set
            {
                gm = value;
                NotifyPropertyChanged("GM");
            }
        }

        /*
        * gets and sets KR.
        */
        public float KR
        {
            get
            {
                return kr;
            }
            set
            {
                kr = value;
                NotifyPropertyChanged("KR");
            }
        }


        /**
         * gets and sets SWBM.
         */
        public float SWBM
        {
            get
            {
                return swbmCbmlc;
            }

            set
            {
                swbmCbmlc = value;
                NotifyPropertyChanged("SWBM");
            }
        }

        /*
        * gets and sets SWSF.
        */
        public float SWSF
        {
            get
            {
                return swsfCsflc;
            }

            set
            {
                swsfCsflc = value;
                NotifyPropertyChanged("SWSF");
            }
        }

        /**
        * gets and sets FPS.
        */
        public float Fps
        {
            get
            {
                return fps;
            }

            set
            {
                fps = value;
                NotifyPropertyChanged("Fps");
            }
        }

        /**
        * gets and sets Harbor Condition.
        */
        public bool IsHarbour
        {
            get
            {
                return isHarbor;
            }

            set
            {
                isHarbor = value;
                NotifyPropertyChanged("IsHarbour");
            }
        }

        // What ModelManager.GetPressureLoadCasesbyAnalysisType copies of a load case besides the fields above.
        public string LSType { get; set; }
        public string CondType { get; set; }
        public string LCName { get; set; }
        public string Remark { get; set; }
        public int AbsCondition { get; set; }
        public string IGLVariable { get; set; }
        public double BMDataItem { get; set; }
        public double LSperC { get; set; }
        public double ULSperC { get; set; }
        public double FLSperC { get; set; }
        public int ActualCondition { get; set; }

        /// <summary>1 for a load case of the regular members, 2 for one of the long-span members.</summary>
        public int MemberType { get; set; }

        /// <summary>The stage of the case's analysis: 1 fatigue, 2 strength (its ModelEnum.AnalysisType code).</summary>
        public int Stage
        {
            get { return AnalysisType; }
        }

        /// <summary>The stage under the OT local load case view's name.</summary>
        public int LoadType
        {
            get { return Stage; }
        }

        /// <summary>The plates the case's data applies to: net for a fatigue case (stage 1), gross for a strength case.</summary>
        public Csrs.Common.CommonEntities.Enumeration.ApplicationType ApplicationType
        {
            get { return Stage == (int)ModelEnum.AnalysisType.FATIGUE ? Csrs.Common.CommonEntities.Enumeration.ApplicationType.PLATE_NET : Csrs.Common.CommonEntities.Enumeration.ApplicationType.PLATE_GROSS; }
        }
    }
}
