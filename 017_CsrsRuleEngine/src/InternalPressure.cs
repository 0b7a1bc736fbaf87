using System;
using Csrs.Common.Base;
using Csrs.DataModelModule;
using Csrs.NonRuleCalculationsModule;
using Csrs.Common.StructuralObjects;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common;
using Csrs.DataModel.Entities;

namespace Csrs.RuleEngine
{
    public partial class InternalPressure
    {

        private DataAttribute<double> m_fcd;
        private DataAttribute<double> m_zfd;
        protected static IDataQueryAPI m_dataQueryAPI;
        private DataAttribute<double> m_vj;
        protected INonRuleManager m_nonRuleMgr;
        private static ConcurrentDecisionTable<InternalPressureType, IntPressureDelegate> sm_InternalPressureDecTable;
        private static ConcurrentDecisionTable<CorrDirectionTypes, xDistanceBHD> xBhdByDirection;
        private static ConcurrentDecisionTable<EnumLoadingCondition, cargoTypedelegate> sm_cargoTypedelegate;
        private static ConcurrentDecisionTable<CargoType, double> sm_angleOfReposeDecTable;
        /// <summary>
        /// Maps a pair of filling levels to a loading condition; static, so shared by every
        /// instance.
        /// </summary>
        private static ConcurrentDecisionTable<Tuple<EnumFillingLevel, EnumFillingLevel>, EnumLoadingCondition> sm_loadingConditionDecTable;

        #region Attribute

        public InternalPressure()
        {
            // m_dataQueryAPI is static, so every new instance re-resolves it and replaces the
            // value seen by all instances.
            m_dataQueryAPI = CsrsFrameworkHelper.ResolveContainerObject<ModelManager>("ModelManager");
            m_nonRuleMgr = new NonRuleManager();
            // Density factor and filling height start at zero until a formula sets them.
            m_fcd = new DataAttribute<double>(0, "Factor for of liquid cargo density", "-");
            m_zfd = new DataAttribute<double>(0, "Z_FD", "m");
            m_vj = new DataAttribute<double>();

            //Assign the decision methods
            InitDecTable();

        }
        public DataAttribute<double> Fcd
        {
            get { return m_fcd; }
            set { m_fcd = value; }
        }
        public DataAttribute<double> Zfd
        {
            get { return m_zfd; }
            set { m_zfd = value; }
        }
        public DataAttribute<double> Vj
        {
            get { return m_vj; }
            set { m_vj = value; }
        }

        #endregion

        #region Method
        #region Public_Method
        /// <summary>
        /// Picks the pressure formula by CargoCarried and runs it on this instance; the decision
        /// tables must already be set up by InitDecTable.
        /// </summary>
        public void Calculate()
        {
            sm_InternalPressureDecTable.Execute(this.CargoCarried, this);
        }

        public virtual void InitDecTable()
        {
            SetupDecisionTables();
        }

        /// <summary>
        /// Prepares the internal pressure for a load point of a compartment: the load point the
        /// rules read and the liquid density factor fcd.
        /// </summary>
        public void SetupInternalPressure(Point3D loadPoint, CompartmentInformation compartment)
        {
            this.LoadPoint = loadPoint;
            this.Compartment = compartment;
            this.m_fcd.Value = InternalLoadsFormula_July2012.FcdInternalPressure();
        }

        public Point3D LoadPoint { get; private set; }

        public CompartmentInformation Compartment { get; private set; }

        /// <summary>
        /// The pressure type that Calculate runs the rule of.
        /// </summary>
        public InternalPressureType CargoCarried { get; set; }

        /// <summary>
        /// Builds the shared decision tables: the pressure rules by pressure type (InternalPressure.PressureTable),
        /// the bulkhead position by corrugation, the loading condition by filling levels, the cargo
        /// type by loading condition and the angle of repose by cargo type.
        /// </summary>
        private void SetupDecisionTables()
        {
            InitInternalPressueDecTable();
            InitXDistanceBHDDecTable();
            InitLoadingCondtionDecTable();
            InitCargoTypeDecTable();
            InitangleOfReposeDecTable();
        }

        #endregion
        #endregion
    }
}
