using Csrs.Common.CommonEntities.Enumeration;
using System;

namespace App.GlobalFunctions
{
    /// <summary>
    /// Written from its caller (FreeBoardTypeToIndex): shared helper functions of the application.
    /// </summary>
    public static class Common
    {
        /// <summary>
        /// The ship type a case file names, spelt as ShipType spells it (TANKER and Tanker are two
        /// members); a name ShipType does not hold gives ShipType.None.
        /// </summary>
        public static ShipType GetShipType(string shipType)
        {
            return Enum.TryParse(shipType, out ShipType result) ? result : ShipType.None;
        }
    }
}
