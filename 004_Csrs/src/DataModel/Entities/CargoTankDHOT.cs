/*
 * Groups the tank information rows and the cargo tank rows of one location, and each collection
 * setter passes its rows to SetParent with this object. Validation resolves the Root, creates a
 * CargoTankValidator on first use and keeps reusing it. A non-empty message becomes an error that
 * names the parent's type. The JSON-ignored aliases and CargoTanks() return the same two
 * collections under other names.
 */
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.Services;
using Csrs.Common.Validation;
using Csrs.Common.ValidationRules;
using Csrs.Common.StructuralObjects;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Interfaces;

namespace Csrs.DataModel.Entities
{
    public class CargoTankDHOT : BaseItem
    {
        /// <summary>
        /// Both collections start null and stay so until they are assigned.
        /// </summary>
        private ObservableCollectionExtention<TankInformation> m_tankInfoColl;
        private ObservableCollectionExtention<CargoTank> m_cTPortSideColl;

        public CargoTankDHOT()
        {
            m_tankInfoColl = null;
            m_cTPortSideColl = null;
        }

        public ObservableCollectionExtention<TankInformation> TankInfoColl
        {
            get
            {
                return this.m_tankInfoColl;
            }
            set
            {
                this.m_tankInfoColl = value;
                this.SetParent<TankInformation>(value);
            }
        }

        /// <summary>
        /// The cargo tanks (CTPortSideColl), as the cargo tank checks name them.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public ObservableCollectionExtention<CargoTank> CargoTankColl
        {
            get { return CTPortSideColl; }
        }

        public ObservableCollectionExtention<CargoTank> CTPortSideColl
        {
            get
            {
                return this.m_cTPortSideColl;
            }
            set
            {
                this.m_cTPortSideColl = value;
                this.SetParent<CargoTank>(value);
            }
        }

        /// <summary>
        /// The location the validator names in the messages of these rows ("{0} at " + Location).
        /// </summary>
        public string Location { get; set; }

        protected override bool ValidateObject(string key, CsrsValidationError ErrorInfo)
        {
            Root objRoot = Csrs.Common.CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
            CargoTankModel objCargoTankModel = objRoot.CargoTankModel;

            // The validator is created once and reused on later calls, but the Root is still
            // resolved on every call.
            this.Validator = this.Validator ?? new CargoTankValidator(objCargoTankModel);

            object[] parameters = new object[2];
            parameters[0] = key;
            parameters[1] = this;
            string errormsg = this.Validator.Validate(parameters);
            // An empty message, or N0000 in any letter case, means no error.
            if (!string.IsNullOrEmpty(errormsg) && string.Compare(errormsg, "N0000", true) != 0)
            {
                // No message format is passed here. Parent must be set whenever a message comes
                // back, since its type name is read.
                ErrorInfo = new CsrsValidationError(key, "",
                                                    errormsg,
                                                    this.Parent.GetType().Name,
                                                    true,
                                                    EnumErrorType.Error,
                                                    EnumErrorCategory.Calculation);
            }

            // The base check always runs, with whichever error object results.
            return base.ValidateObject(key, ErrorInfo);
        }

        [Newtonsoft.Json.JsonIgnore]
        public ObservableCollectionExtention<TankInformation> TankInformations => TankInfoColl;
        [Newtonsoft.Json.JsonIgnore] public ObservableCollectionExtention<TankInformation> Tanks => TankInfoColl;
        /// <summary>
        /// A method rather than a property, returning CTPortSideColl through CargoTankColl.
        /// </summary>
        public ObservableCollectionExtention<CargoTank> CargoTanks() => CargoTankColl;
    }
}
