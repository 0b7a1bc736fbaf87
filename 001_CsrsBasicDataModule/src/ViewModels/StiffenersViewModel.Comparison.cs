/*
 * Decides whether two stiffener models count as the same, with ComparePMA handling the PMA case.
 * CompareStiffeners runs a chain of checks. Differing ids reject at once, and two PMA profiles go
 * to ComparePMA. An equal PmaPNumber value decides by profile type, two MSTF profiles with
 * differing IsoFormK are matched by their profiles and rows, and any other pair must agree in type
 * and every plain dimension. The PmaPNumber branch can change the second stiffener's number, so a
 * call may have a side effect.
 */
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using Csrs.DataModelEntities.Model;
using Csrs.DataModelEntities.Model.BasicData;
using Csrs.DataModelEntities.Model.Resources;
using Csrs.DataModelModule;
using Csrs.StiffenerLibrary;
using Infragistics.Controls.Charts;
using Infragistics.Windows.Editors;
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Csrs.BasicDataModule.Views;
using Csrs.Common.Logging;
using Csrs.Common.Base;
using Csrs.Common;

namespace Csrs.BasicDataModule.ViewModels
{
    public partial class StiffenersViewModel : BaseViewModel, INotifyPropertyChanged
    {
        #region FUNCTIONS

        #region Helpers

        /// <summary>
        /// Compares two stiffeners for id
        /// </summary>
        /// <param name="_stiff1">Stiffner 1</param>
        /// <param name="_stiff2">Stiffner 2</param>
        private bool CompareStiffeners(StiffenersModel _stiff1, StiffenersModel _stiff2)
        {
            if (_stiff1.StiffenerId != _stiff2.StiffenerId)
                return false;

            if (_stiff1.StiffenerProfileType == StiffenerProfileType.PMA && _stiff2.StiffenerProfileType == StiffenerProfileType.PMA)
            {
                // ComparePMA's answer is final for two PMA profiles, so no later check runs for
                // them.
                if (ComparePMA(_stiff1 as PMA, _stiff2 as PMA))
                    return true;
                else
                    return false;
            }

            // Equal PmaPNumber values settle the result here, true only for the same profile type,
            // so no later branch ever sees a pair with equal numbers.
            if (_stiff1.PmaPNumber.Value == _stiff2.PmaPNumber.Value)
            {
                if (_stiff1.StiffenerProfileType == _stiff2.StiffenerProfileType)
                    return true;
                else
                {
                    // When the types differ and the second is HOLB or FLAT, the second's number
                    // gets an "A" suffix before the false result, e.g. "P12" becomes "P12A".
                    if (_stiff2.StiffenerProfileType == StiffenerProfileType.HOLB || _stiff2.StiffenerProfileType == StiffenerProfileType.FLAT)
                    {
                        var PN = _stiff2.PmaPNumber;
                        PN.Value = PN.Value + "A";
                    }
                    return false;
                }
            }

            if (_stiff2.StiffenerProfileType == StiffenerProfileType.MSTF && _stiff1.StiffenerProfileType == StiffenerProfileType.MSTF)
            {
                var ISO1 = _stiff1.IsoFormK;
                var ISO2 = _stiff2.IsoFormK;

                // With equal IsoFormK, two MSTF profiles fall through to the final check, which
                // excludes MSTF, so they end false.
                if (ISO1 != ISO2)
                {
                    // count is reassigned on each pass, not summed. It ends as the match count of
                    // the last item examined: the last row not named "No Stiffener" if there is
                    // one, otherwise the last profile with non-zero spacing and web height.
                    int count = 0;
                    var leftStiffener = (MultiStiffenerModel)_stiff1;
                    var rightStiffener = (MultiStiffenerModel)_stiff2;
                    //call this only if the total count of left and right stiffener count is equal
                    if (_stiff1.PmaPNumber.Value == _stiff2.PmaPNumber.Value)
                    {
                        return true;
                    }
                    else if (leftStiffener.StiffenerProfiles.Count == rightStiffener.StiffenerProfiles.Count && leftStiffener.MsRows.Count == rightStiffener.MsRows.Count)
                    {
                        foreach (var item in leftStiffener.StiffenerProfiles.Where(p => p.Spacing != 0 && p.WebHeight != 0))
                        {
                            count = rightStiffener.StiffenerProfiles.Count(p => p.SerialNumber == item.SerialNumber && p.FieldLength == item.FieldLength
                                        && p.Spacing == item.Spacing && p.WebHeight.Value == item.WebHeight.Value && p.FlangeWidth.Value == item.FlangeWidth.Value
                                        && p.Thickness == item.Thickness && p.BulbBase == item.BulbBase && p.DimensionProfileConfigurationId == item.DimensionProfileConfigurationId);
                        }

                        foreach (var item in leftStiffener.MsRows.Where(p => p.Pname != "No Stiffener"))
                        {
                            count = rightStiffener.MsRows.Count(p => p.WebHeight == item.WebHeight && p.FlangeWidth == item.FlangeWidth && p.Thickness == item.Thickness
                                        && p.BulbBase == item.BulbBase);
                        }
                    }

                    // For example, a last item matching two right entries gives count 2 and true.
                    // One match, or unequal profile or row counts that leave count at 0, gives
                    // false.
                    if (count < 2)
                        return false;
                    else
                        return true;
                }
            }

            // Every other pair must share a type that is neither PMA nor MSTF and have equal
            // thickness, spacing, web height, flange width, cutbacks and bulb data.
            if (_stiff2.StiffenerProfileType != StiffenerProfileType.PMA && _stiff2.StiffenerProfileType != StiffenerProfileType.MSTF && _stiff1.StiffenerProfileType == _stiff2.StiffenerProfileType
                && _stiff1.Thickness == _stiff2.Thickness && _stiff1.Spacing == _stiff2.Spacing && _stiff1.WebHeight.Value == _stiff2.WebHeight.Value
                && _stiff1.FlangeWidth.Value == _stiff2.FlangeWidth.Value && _stiff1.CutbackA == _stiff2.CutbackA && _stiff1.CutbackB == _stiff2.CutbackB
                && _stiff1.BulbBase == _stiff2.BulbBase && _stiff1.BulbRadius == _stiff2.BulbRadius)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Compares PMA stiffeners for similarity
        /// </summary>
        /// <param name="_PMA1">Left PMA stiffener</param>
        /// <param name="_PMA2">Right PMA stiffener</param>
        private bool ComparePMA(PMA _PMA1, PMA _PMA2)
        {
            int subSCount = 0, count = 0;
            // An equal PmaPNumber value is enough. Otherwise the template lists must be the same
            // size and the plain dimensions equal.
            if (_PMA1.PmaPNumber.Value == _PMA2.PmaPNumber.Value)
                return true;
            if (_PMA1.TemplateNameList.Count == _PMA2.TemplateNameList.Count && _PMA1.Thickness == _PMA2.Thickness && _PMA1.Spacing == _PMA2.Spacing
                && _PMA1.WebHeight.Value == _PMA2.WebHeight.Value && _PMA1.FlangeWidth.Value == _PMA2.FlangeWidth.Value && _PMA1.BulbRadius == _PMA2.BulbRadius)
            {
                foreach (var item in _PMA2.TemplateNameList)
                {
                    // Only templates whose serial number occurs exactly once in the first list are
                    // counted. Serials {1,2} against {2,1} give 2 and true, while {1,1} against
                    // {1,2} give 0 and false.
                    subSCount = _PMA1.TemplateNameList.Count(p => p.SerialNumber == item.SerialNumber);
                    if (subSCount == 1)
                        count++;
                }
                if (count == _PMA1.TemplateNameList.Count)
                    return true;
            }
            return false;
        }
        #endregion Helper

        #endregion FUNCTIONS
    }
}
