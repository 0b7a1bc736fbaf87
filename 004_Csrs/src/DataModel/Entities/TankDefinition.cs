using System;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// A tank found by the tank detection: the compartment it stands for and the state of its end
    /// coordinates.
    /// </summary>
    [Serializable]
    public class TankDefinition : BaseItem
    {
        public int TankID { get; set; }

        public int CompId { get; set; }

        /// <summary>
        /// Set once both end coordinates of the tank have been entered.
        /// </summary>
        public bool IsEndCoordsEntered { get; set; }

        /// <summary>
        /// Key of the errors raised for the bogie quantity of this tank.
        /// </summary>
        public string BogieQtyUniqueId { get; set; }

        /// <summary>
        /// Id of the compartment, frame or group the definition stands for in the group tree.
        /// </summary>
        public int BusinessObjectID { get; set; }

        /// <summary>
        /// The FE model the tank is defined in, and whether it is in use.
        /// </summary>
        public int ProjectID { get; set; }

        public bool IsTankActive { get; set; }

        /// <summary>
        /// The tank's name, and whether the tank was found in the FE model (the element attributes
        /// check asks for the selected tanks not detected yet).
        /// </summary>
        public string TankName { get; set; }

        public bool IsDetected { get; set; }

        /// <summary>
        /// The stage the definition was made in.
        /// </summary>
        public StageModelType Item { get; set; }

        public Compartmenttype CompartmentType { get; set; }

        public CompartmentTankType CompartmentTankType { get; set; }

        /// <summary>
        /// Clears the errors raised under the given key.
        /// </summary>
        public void RemoveTankDefinitionErrors(string uniqueId)
        {
            RemoveByTriggeringField(uniqueId);
        }
    }
}
