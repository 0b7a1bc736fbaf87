/*
 * Represents one cargo tank row as registered attributes: a tank ID, a read-only tank name and
 * four optional measurements, plus three more optional inputs and a plain bulkhead text. Several
 * JSON-ignored aliases expose the tank ID attribute under other names, and the Name setter writes
 * back into that same attribute. Validation goes through a CargoTankValidator built on the Root's
 * cargo tank model. The vertical extent lookups match the tank name against the compartment list.
 */
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Services;
using Csrs.Common.Validation;
using Csrs.Common.ValidationRules;
using Csrs.Interfaces;
using System.Linq;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// Represents the cargo Tank
    /// </summary>
    public class CargoTank : BaseItem
    {
        private DataAttribute<string> m_tankID;
        private DataAttribute<string> m_tankName;
        private NDataAttribute<double> m_density;
        private NDataAttribute<double> m_lfs;
        private NDataAttribute<double> m_btop;
        private NDataAttribute<double> m_vst;

        public CargoTank()
        {
            // The tank ID is always displayed and the tank name is read-only. The four
            // measurements are nullable, with t/m3 for density and m for the rest, so an empty
            // input stays null.
            this.m_tankID = RegisterNewProperty<string>("TankID", this.ValidateData, "Tank ID",false, null, EnumInputType.AlwaysDisplay);
            this.m_tankName = RegisterNewProperty<string>("TankName", this.ValidateData, "Tank Name", null, EnumInputType.ReadOnly);
            this.m_density = RegisterNewNullProperty<double>("Density", this.ValidateData, "Density", "t/m3");
            this.m_lfs = RegisterNewNullProperty<double>("Lfs", this.ValidateData, "Lfs", "m");
            this.m_btop = RegisterNewNullProperty<double>("Btop", this.ValidateData, "Btop", "m");
            this.m_vst = RegisterNewNullProperty<double>("VST", this.ValidateData, "VST", "m");            
        }

        public DataAttribute<string> TankID
        {
            get
            {
                return this.m_tankID;
            }

            set
            {
                this.m_tankID = value;
            }
        }

        public DataAttribute<string> TankName
        {
            get
            {
                return this.m_tankName;
            }

            set
            {
                this.m_tankName = value;
            }
        }

        public NDataAttribute<double> Density
        {
            get
            {
                return this.m_density;
            }

            set 
            { 
                this.m_density = value; 
            }
        }

        public NDataAttribute<double> Lfs
        {
            get 
            { 
                return this.m_lfs; 
            }

            set 
            { 
                this.m_lfs = value; 
            }
        }

        public NDataAttribute<double> Btop
        {
            get 
            { 
                return this.m_btop; 
            }

            set 
            { 
                this.m_btop = value; 
            }
        }
        
        public NDataAttribute<double> VST
        {
            get 
            { 
                return this.m_vst; 
            }

            set 
            { 
                this.m_vst = value; 
            }
        }
        private bool m_isSelected;
        /// <summary>
        /// The hold the tank belongs to, by its ID (TankID).
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public DataAttribute<string> HoldId
        {
            get { return m_tankID; }
        }

        /// <summary>
        /// The tank under the names the cargo tank screen gives it: its hold (Name), the frame of
        /// its bulkhead (BHD), and the mid-hold inputs its completeness check reads.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore] public string Name { get => HoldId.Value; set => HoldId.Value = value; }
        /// <summary>
        /// Plain text rather than a registered attribute, and left out of JSON.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore] public string BHD { get; set; }
        /// <summary>
        /// BH, BIB and BIB2 start as new empty attributes instead of being registered in the
        /// constructor.
        /// </summary>
        public NDataAttribute<double> BH { get; set; } = new NDataAttribute<double>();
        public NDataAttribute<double> BIB { get; set; } = new NDataAttribute<double>();
        public NDataAttribute<double> BIB2 { get; set; } = new NDataAttribute<double>();

        /// <summary>
        /// The local abutting volume of the tank (VST).
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public NDataAttribute<double> LocalAbuting
        {
            get { return VST; }
        }

        public bool IsSelected
        {
            get
            {
                return this.m_isSelected;
            }
            set
            {
                this.m_isSelected = value;
                this.NotifyPropertyChanged("IsSelected");
            }
        }
        protected override bool ValidateObject(string key, CsrsValidationError ErrorInfo)
        {
            // The Root is resolved from the container on each call to reach the cargo tank model
            // the validator works on.
            Root objRoot = Csrs.Common.CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
            CargoTankModel objCargoTankModel = objRoot.CargoTankModel;
            CargoTankValidator validator = null;

            if (validator == null)
            {
                // A new validator is built on every call and stored in Validator, which the call
                // below then uses.
                validator = new CargoTankValidator(objCargoTankModel);
                this.Validator = validator;
            }

            // The validator receives the key and then this tank, as a two-element array.
            object[] parameters = new object[2];
            parameters[0] = key;
            parameters[1] = this;
            string errormsg = this.Validator.Validate(parameters);
            // An empty message, or the code N0000 in any letter case, counts as no error.
            if (!string.IsNullOrEmpty(errormsg) && string.Compare(errormsg, "N0000", true) != 0)
            {
                // The error carries the parent's type name, so Parent must be set whenever a
                // message comes back; the validator's message format is passed along with it.
                ErrorInfo = new CsrsValidationError(key, "",
                                                    errormsg,
                                                    this.Parent.GetType().Name,
                                                    true,
                                                    EnumErrorType.Error,
                                                    EnumErrorCategory.Calculation,
                                                    validator.MsgFormat);
            }

            // The base check always runs, using either the error built here or the one passed in.
            return base.ValidateObject(key, ErrorInfo);
        }

        [Newtonsoft.Json.JsonIgnore]
        public DataAttribute<string> TankInformationId => HoldId;
        // The forms the internal pressure rules (017 InternalPressure.PressureTable) read: the tank's hold and
        // the vertical extent (m) of the compartment of the same name.
        [Newtonsoft.Json.JsonIgnore] public string KeyCargoHold => HoldId.Value;
        /// <summary>
        /// Uses the first compartment whose name equals the tank name. For example, tank CT1 and
        /// compartment CT1 with ZMax 22.5 give 22.5, while no match or no compartment list gives 0.
        /// </summary>
        public double GetZBhpMax() => CompartmentInformationModel.Instance.CompInfoColl?.FirstOrDefault(c => c.CompName == TankName.Value)?.ZMax ?? 0;
        /// <summary>
        /// Same lookup as GetZBhpMax but returns ZMin, and it also gives 0 when nothing matches.
        /// </summary>
        public double GetZBhpMin() => CompartmentInformationModel.Instance.CompInfoColl?.FirstOrDefault(c => c.CompName == TankName.Value)?.ZMin ?? 0;
        [Newtonsoft.Json.JsonIgnore] public DataAttribute<string> CargoHoldName => HoldId;
    }
}
