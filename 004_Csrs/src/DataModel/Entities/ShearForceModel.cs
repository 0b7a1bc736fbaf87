using System;
using System.Collections.Generic;
using System.Text;
using Csrs.Common.Validation;
using Csrs.Interfaces;
using Csrs.Common.StructuralObjects;
using Csrs.Common.Base;
using Csrs.Common;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.ValidationRules;


namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// Represents ShearForceModel class
    /// </summary>
    public class ShearForceModel : BaseItem
    {
        #region Private Variables
        /// <summary>
        /// PSWSF is backed by this field, which starts null; m_permSWSF is created in the
        /// constructor but no property here exposes it.
        /// </summary>
        private ObservableCollectionExtention<PermissibleSF> m_permissibleSWSF;
        private ObservableCollectionExtention<PermissibleSF> m_permSWSF;
        private ObservableCollectionExtention<TotalSFOutput> m_totalSF;
        private DateTime _lastUpdateTS;
        private bool m_checknavigation;
        #endregion Private Variables
        #region Constructor
        /// <summary>
        /// Constructor class.
        /// </summary>
        public ShearForceModel()
        {
            m_permissibleSWSF = null;
            m_totalSF = null;
            // In a constructor the field is still null, so this always makes a new empty
            // collection.
            m_permSWSF = m_permSWSF ?? new ObservableCollectionExtention<PermissibleSF>();
            m_checknavigation = false;
        }
        #endregion Constructor

        #region Properties

        /// <summary>
        /// Permissible SF Collection
        /// </summary>
        public ObservableCollectionExtention<PermissibleSF> PSWSF
        {
            get { return m_permissibleSWSF; }
            set
            {
                m_permissibleSWSF = value;
                OnPropertyChanged("PSWSF");
                // Reparents the new rows to this model after listeners have been told of the
                // change.
                SetParent(value);
            }
        }
        /// <summary>
        /// Total SF Collection
        /// </summary>
        [CompareIgnore]
        public ObservableCollectionExtention<TotalSFOutput> TotalSF
        {
            get { return m_totalSF; }
            set { m_totalSF = value; }
        }

        /// <summary>The view models' names for the permissible rows and the total outputs.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public ObservableCollectionExtention<PermissibleSF> Permissible { get => PSWSF; set => PSWSF = value; }
        [Newtonsoft.Json.JsonIgnore]
        public ObservableCollectionExtention<TotalSFOutput> TotalSFOutputs { get => TotalSF; set => TotalSF = value; }
        /// <summary>The still water and wave shear force stations, as the hull girder shear assessment reads them.</summary>
        [Newtonsoft.Json.JsonIgnore] public ObservableCollectionExtention<TotalSFOutput> StillWaterAndWaveShearForce => TotalSF;
        /// <summary>While set, the permissible rows raise no collection change.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public bool SuppressCollectionChanged { get => PSWSF != null && PSWSF.SuppressCollectionChanged; set { if (PSWSF != null) PSWSF.SuppressCollectionChanged = value; } }
        /// <summary>The shear force view model's name (BasicData): set while it loads or prunes the rows itself.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public bool IsNavigated { get => SuppressCollectionChanged; set => SuppressCollectionChanged = value; }
        /// <summary>The totals stand computed from the rows: a screen drawing them anew drops its old series.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public bool IsModified => TotalSF != null && TotalSF.Count > 0;
        /// <summary>The rows are taken on again as the model's (their parent set, the model's change raised).</summary>
        public void Refresh() => OnCollectionChanged(this, PSWSF);

        public override DateTime LastUpdateTS
        {
            get { return _lastUpdateTS; }
            // A time earlier than now is raised to now unless data is being generated, so ordinary
            // edits cannot set a past timestamp.
            set
            {
                _lastUpdateTS = value;
                if(DateTime.Compare(_lastUpdateTS,DateTime.Now)<0 && !CsrsFrameworkHelper.DisableTSDateCheck() )
                _lastUpdateTS = DateTime.Now;
            }
        }

        public bool CheckNavigation
        {
            get { return m_checknavigation; }
            set { m_checknavigation = value; }
        }
        #endregion Properties

        /// <summary>
        /// The validator of the permissible shear force rows of this model.
        /// </summary>
        public Csrs.DataModelEntities.ShearForceValidator GetShrforcevalidatorInstance()
        {
            return new Csrs.DataModelEntities.ShearForceValidator(this);
        }

        #region Private Methods
        protected override void AddDependentValidations()
        {
            // Frame numbers on this model depend on the frame table's start, end and spacing, so
            // edits there revalidate them.
            AddDependentValidation($"{GetType().Name}-FrameNo",
            typeof(FrameTableModel).Name + "-"+ "StartFrame",
            typeof(FrameTableModel).Name + "-"+ "EndFrame",
            typeof(FrameTableModel).Name + "-"+ "Spacing"
            );
        }
        /// <summary>
        /// Always reports valid, so the model's validity rests on per-row and dependency checks,
        /// not this method.
        /// </summary>
        public override bool IsValid()
        {
            return true;
        }
        /// <summary>
        /// Creates error, If dataAttribute Value is null for all rows.
        /// </summary>
        /// <param name="_obj"> IDataAttribute</param>
        /// <param name="_row"> Row Id </param>
        /// <returns>New error as boolean</returns>
        private bool CheckNullForDataAttribute(INDataAttribute _obj, int? _row)
        {
            // A null value sets PropertyCheckError with the attribute name and row, and drops the
            // attribute from validated data; the return is false.
            if (_obj.Value == null)
            {
                String aObjName = _obj.Name + " " + ResourceProvider.Instance.ResourceManager.GetString("G00093") + " at row " + _row;
                ValidateData(_obj.Name, new CsrsValidationError(_obj.Name, null, aObjName, "ShearForceModel", false));
                return false;
            }
            return true;
        }
        #endregion Private Methods
    
        /// <summary>The total shear forces, as the report charts read them.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public ObservableCollectionExtention<TotalSFOutput> ShearForceOutputList => TotalSF;

        /// <summary>
        /// The permissible shear forces as chart points labelled legend: one at each row's frame, with the
        /// value selected (else the fallback one); points on the wrong side (wrongSide) are left out.
        /// </summary>
        public List<CsrsChartModel> WhereSingle(string legend, Func<PermissibleSF, NDataAttribute<double>> value, Func<PermissibleSF, NDataAttribute<double>> fallback,
            Func<CsrsChartModel, bool> wrongSide, EnumDesignLoadScenario scenario)
        {
            return BendingMomentModel.PermissibleChartPoints(PSWSF, row => row.FrameNo, legend, value, fallback, wrongSide, scenario);
        }
}
}
