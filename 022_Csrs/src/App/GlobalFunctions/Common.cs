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
        /// The ship type a case file names; a name ShipType does not hold gives ShipType.None.
        /// </summary>
        public static ShipType GetShipType(string shipType)
        {
            return Enum.TryParse(shipType, true, out ShipType result) ? result : ShipType.None;
        }
    }
}
