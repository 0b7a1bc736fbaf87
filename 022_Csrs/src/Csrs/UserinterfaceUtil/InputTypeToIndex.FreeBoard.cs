/*
 * Converts a FreeboardType to a combo-box index and back. Which list applies depends on the ship
 * type of the current draft, read from the shared case detail and draft data that CommonService
 * exposes statically. Tanker cases use WNA, WNIA and T at indices 0 to 2. Every other parsed ship
 * type, ShipType.None included, uses SDC, SDCW, SDCML and SDCsR at indices 0 to 3.
 */
using App.GlobalFunctions;
using Csrs.AutoLoadingWD.AutoLoadingJsonModels;
using Csrs.Common.CommonEntities.Enumeration;
using static Csrs.Common.Services.CommonService;
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Csrs.UserinterfaceUtil
{
    public class FreeBoardTypeToIndex : IValueConverter
    {
        object IValueConverter.Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value != null)
            {
                var freeboardType = (FreeboardType)value;
                // SDC has no place in the tanker list, so on a tanker it gives -1, an index
                // outside that list.
                if (App.GlobalFunctions.Common.GetShipType(_caseDetailJsonModel.drafts[_draftData.CurrentDraft].shipStructure.shipType) == ShipType.Tanker && (freeboardType == FreeboardType.SDC) )
                {
                    return -1;
                }

                // GetShipType parses the draft's name case-sensitively. "Tanker" selects this
                // branch, while a name ShipType does not hold gives None and falls to the
                // four-entry list.
                if (App.GlobalFunctions.Common.GetShipType(_caseDetailJsonModel.drafts[_draftData.CurrentDraft].shipStructure.shipType) == ShipType.Tanker)
                {
                    // A tanker value outside WNA, WNIA and T, such as SDCW, leaves the switch and
                    // reaches the final return 0.
                    switch (freeboardType)
                    {
                        case FreeboardType.WNA:
                            return 0;
                        case FreeboardType.WNIA:
                            return 1;
                        case FreeboardType.T:
                            return 2;
                    }
                }
                else
                {
                    switch (freeboardType)
                    {
                        case FreeboardType.SDC:
                            return 0;
                        case FreeboardType.SDCW:
                            return 1;
                        case FreeboardType.SDCML:
                            return 2;
                        case FreeboardType.SDCsR:
                            return 3;
                    }
                }
                
            }
            // A null value, and any type not matched above, shows as the first entry.
            return 0;
        }

        object IValueConverter.ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The value is unboxed as an int. A tanker index outside 0 to 2, including the -1 that
            // Convert gives for SDC, comes back as SDC, so that case round-trips.
            var index = (int)value;
            if (App.GlobalFunctions.Common.GetShipType(_caseDetailJsonModel.drafts[_draftData.CurrentDraft].shipStructure.shipType) == ShipType.Tanker)
            {
                switch (index)
                {
                    case 0:
                        return FreeboardType.WNA;
                    case 1:
                        return FreeboardType.WNIA;
                    case 2:
                        return FreeboardType.T;
                    default:
                        return FreeboardType.SDC;
                }
            }
            else
            {
                switch (index)
                {
                    case 0:
                        return FreeboardType.SDC;
                    case 1:
                        return FreeboardType.SDCW;
                    case 2:
                        return FreeboardType.SDCML;
                    case 3:
                        return FreeboardType.SDCsR;
                    default:
                        return FreeboardType.SDC;
                }
            }
        }
    }
}
