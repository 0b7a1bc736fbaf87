using System;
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
                SetParent(this, value);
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

        public override DateTime LastUpdateTS
        {
            get { return _lastUpdateTS; }
            // A time earlier than now is raised to now unless data is being generated, so ordinary
            // edits cannot set a past timestamp.
            set
            {
                _lastUpdateTS = value;
                if(DateTime.Compare(_lastUpdateTS,DateTime.Now)<0 && !MarkerHelper.IsGeneratingData() )
                _lastUpdateTS = DateTime.Now;
            }
        }

        public bool CheckNavigation
        {
            get { return m_checknavigation; }
            set { m_checknavigation = value; }
        }
        #endregion Properties

        #region Private Methods
        protected override void AddDependentValidations()
        {
            // Frame numbers on this model depend on the frame table's start, end and spacing, so
            // edits there revalidate them.
            AddDependentProperty($"{GetType().Name}-FrameNo",
            typeof(FrameTableModel).Name + "-"+ nameof(FrameTableModel.StartFrame),
            typeof(FrameTableModel).Name + "-"+ nameof(FrameTableModel.EndFrame),
            typeof(FrameTableModel).Name + "-"+ nameof(FrameTableModel.Spacing)
            );
            RegisterDependencyValidator($"{GetType().Name}-FrameNo", DependentPropertyValidator.Validate, true);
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
                String aObjName = _obj.Name + " " + ResourceInstance.Instance.ResourceManager1.GetString("G00093") + " at row " + _row;
                PropertyCheckError = new CsrsValidationError(_obj.Name, null, aObjName, "ShearForceModel", false);
                RemoveFromValidatedData(_obj);
                return false;
            }
            return true;
        }
        #endregion Private Methods
    }
}
