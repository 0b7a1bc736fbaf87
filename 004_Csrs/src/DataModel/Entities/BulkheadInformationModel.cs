/*
 * Holds the open project's bulkhead data: a frame type property, a collection of bulkhead rows and
 * a collection of DHOT bulkhead rows. Each collection is handed to SetParent whenever it is
 * assigned. IsValid first runs the base data validation. Then, for ships other than cargo ships,
 * it rejects any bulkhead row that has a frame number but no start time. For cargo ships, or when
 * there are no rows, it clears the broken rules instead. Both Instance and GetDependentModel reach
 * the model through the container's Root.
 */
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.StructuralObjects;
using Csrs.Common.Validation;
using Csrs.Common.ValidationRules;
using System;

namespace Csrs.DataModel.Entities
{
    public class BulkheadInformationModel : BaseItem
    {
        /// <summary>
        /// The BulkheadInformationModel of the open project's Root.
        /// </summary>
        public static BulkheadInformationModel Instance => Csrs.Common.CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").BulkheadInformationModel;

        private DataAttribute<BHDFrameType> m_bhdFrametype;

        private ObservableCollectionExtention<BulkheadInformation> m_bulkHeadInformation;

        private ObservableCollectionExtention<BHDInformationDHOT> m_bhdDHOTInfo;


        private DateTime m_lastUpdateTS;

        public BulkheadInformationModel()
        {
            // Registers the frame type as a combo box property checked by ValidateData, so the
            // field is set before anyone can read it through BHDFrameType.
            m_bhdFrametype = RegisterNewProperty<BHDFrameType>("BHDFrameType", ValidateData, "BHD Frame Type", false, null, EnumInputType.ComboBox);
        }

        public DataAttribute<BHDFrameType> BHDFrameType { get { return m_bhdFrametype; } set { m_bhdFrametype = value; } }

        public ObservableCollectionExtention<BulkheadInformation> BHDInfoColl
        {
            get { return m_bulkHeadInformation; }
            set
            {
                m_bulkHeadInformation = value;
                // The newly assigned collection, even a null one, is passed to SetParent right
                // after being stored.
                SetParent(value);
            }
        }

        public ObservableCollectionExtention<BHDInformationDHOT> BhdDHOTInfoColl
        {
            get { return m_bhdDHOTInfo; }
            set
            {
                m_bhdDHOTInfo = value;
                SetParent(value);
            }
        }

        public override DateTime LastUpdateTS
        {
            get { return m_lastUpdateTS; }
            set
            {
                m_lastUpdateTS = value;
                // A value earlier than now is replaced by the current time unless the model is
                // loaded. For example, a timestamp from yesterday set while not loaded becomes
                // now. A value set while loading is kept, and a future value is always kept.
                if (System.DateTime.Compare(m_lastUpdateTS, DateTime.Now) < 0)
                {
                    if (!IsLoaded)
                        m_lastUpdateTS = DateTime.Now;
                }
            }
        }

        protected override void AddDependentValidations()
        {
            // Pairs this model's FrameNumber key with BulkheadFrameTableModel's FrameNumber key,
            // then adds a DependentPropertyValidator rule on this model's key.
            AddDependentValidation(this.GetType().Name + "-" + "FrameNumber", typeof(BulkheadFrameTableModel).Name + "-" + "FrameNumber");
            AddRule(this.GetType().Name + "-" + "FrameNumber", DependentPropertyValidator.Validate, true);
        }

        /// <summary>
        /// This method returns the dependent model.
        /// </summary>
        /// <returns></returns>
        public override BaseItem GetDependentModel()
        {
            Root rootModel = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
            return (rootModel.BulkheadInformationModel as BulkheadInformationModel);
        }

        public override bool IsValid()
        {
            if (ValidateData())
            {
                if (CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").ProjectModel.ShipType.Value != ShipType.CARGO_SHIP && this.BHDInfoColl != null)
                {
                    foreach (BulkheadInformation item in this.BHDInfoColl)
                    {
                        // Rows that are null or have a null frame number are skipped. The first
                        // row with a frame number but no start time logs one error and ends
                        // validation with false.
                        if (((item != null) && item.FrameNumber.Value != null) && (!item.StartTime.Value.HasValue))
                        {
                            string message = "Please provide all the mandatory fields in " +
                                             this.GetType().Name
                                             + " before proceeding further";
                            CsrsValidationError validationError = new CsrsValidationError(this.GetType().Name, null, message, this.GetDependentModel().GetType().Name);
                            LogError(validationError);
                            return false;
                        }
                    }
                }
                else
                {
                    // On this path, broken rules recorded earlier are dropped, so the HaveErrors
                    // check below only sees errors logged after this point.
                    ClearAllBrokenRules();
                }
                // On the non-cargo path no rules are cleared, so errors already recorded still
                // make validation fail.
                return (!HaveErrors());
            }
            else
                return false;
        }
        /// <summary>The transverse bulkheads with their stringers, as the hull girder shear assessment reads them.</summary>
        [Newtonsoft.Json.JsonIgnore] public ObservableCollectionExtention<BHDInformationDHOT> BHDList => BhdDHOTInfoColl;
    }
}
