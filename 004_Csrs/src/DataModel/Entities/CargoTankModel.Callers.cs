using System;
using Csrs.Common.Base;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// Root's CargoTankModel, as a model of Root. (CargoTankModel.cs belongs to another version of the program: it rests
    /// on CargoTankMasterInformationManager, TankInformation.BallastWeight, TankInformation.CargoWeight, known nowhere in this program, and is not built.)
    /// </summary>
    [Serializable]
    public class CargoTankModel : BaseItem
    {
        /// <summary>
        /// The CargoTankModel of the open project's Root.
        /// </summary>
        public static CargoTankModel Instance => Csrs.Common.CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").CargoTankModel;

        /// <summary>
        /// The cargo hold rule definitions of the model.
        /// </summary>
        public CargoHoldBC CTBCColl { get; set; }

        /// <summary>
        /// The validator the cargo hold rows (CHRuleDefine, CHAdditional) check their input with.
        /// </summary>
        public CargoTankValidator CreateCargoTankValidator()
        {
            return new CargoTankValidator(this);
        }
    }
}
