/*
 * Checks one property of one deck load row against presence, sign, range and uniqueness rules, and
 * returns a message when a rule fails. Validate first reads the moulded breadth from the ship's
 * Root data and halves and scales it to get an upper bound for the Y locations. It then finds the
 * row inside its parent model's grouped collection to get a 1-based row number for MsgFormat.
 * Finally it runs the rule chain for the named property. YLoc2, XCOG, YCOG and ZCOG are checked
 * only for FOUR_WEIGHTS rows.
 */
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.Validation;
using Csrs.DataModel.Entities;
using System;
using System.Linq;

namespace Csrs.DataModel.Entities
{
    public class DeckLoadingValidator : IValidator
    {
        private DeckLoadingModel m_model;
        /// <summary>
        /// Composite format with one {0} placeholder; it keeps the previous call's value when the
        /// item is null.
        /// </summary>
        private string m_msgformat;

        public DeckLoadingValidator(DeckLoadingModel _model)
        {
            m_model = _model;
        }

        public string MsgFormat
        {
            get
            {
                return m_msgformat;
            }
        }
        /// <summary>
        /// Expects element 0 of the array to be the property name and element 1 the deck load; a
        /// null item returns string.Empty without setting the format.
        /// </summary>
        public string Validate(object value)
        {
            var shipData = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
            double d1 = 0;
            // Upper bound for YLoc1 and YLoc2: a moulded breadth of 32 gives 32 / 2 * 1000 =
            // 16000.
            d1 = (shipData.PrincipleParticularsModel.MouldedBreadth) / 2 * 1000;

            object[] valProperties;
            valProperties = value as object[];
            string propertyName = valProperties[0] as string;
            var item = valProperties[1] as BaseItem;

            if (item != null)
            {
                DeckLoad _localModel;
                // Both casts throw InvalidCastException unless the item is a DeckLoad whose parent
                // is a DeckLoadingModel.
                DeckLoadingModel model = (DeckLoadingModel)item.Parent;
                _localModel = (DeckLoad)item;
                string msg = null;
                // Single finds the one group whose list holds this row, and throws if no group or
                // more than one group holds it.
                var kvp = (model.DeckLoadColl).Single(f => f.Value.Contains(_localModel));
                int key = kvp.Key;
                var deckload = ((model.DeckLoadColl)[key]);
                // IndexOf is zero-based, so the first row of its group is reported as row 1; the
                // numbering restarts in each group.
                int deckIndex = (deckload.IndexOf(_localModel)) + 1;

                this.m_msgformat = "{0} at row " + deckIndex;

                // A zero load fails with G00203; a non-zero load matches no later branch and ends
                // at string.Empty.
                if (string.CompareOrdinal(propertyName, "LoadValue") == 0 && (_localModel).LoadValue == 0)
                {
                    msg = CsrsFrameworkHelper.GetErrorMessage("G00203");
                    return (_localModel).LoadValue + " " + msg;
                }

                else if (string.CompareOrdinal(propertyName, "YLoc1") == 0)
                {
                    // Both missing-value branches give G00074 whatever the load is. After that a
                    // negative location gives G00225 and one beyond d1 gives G000741, so with d1 =
                    // 16000 the value 16001 fails and 16000 passes. A location that passes all
                    // four tests ends at string.Empty.
                    if (!(_localModel).YLoc1.HasValue && (_localModel).LoadValue != 0)
                    {
                        msg = CsrsFrameworkHelper.GetErrorMessage("G00074");
                        return (_localModel).YLoc1 + " " + msg;
                    }
                    else if (!(_localModel).YLoc1.HasValue)
                    {
                        msg = CsrsFrameworkHelper.GetErrorMessage("G00074");
                        return (_localModel).YLoc1 + " " + msg;
                    }
                    else if ((_localModel).YLoc1 < 0)
                    {
                        msg = CsrsFrameworkHelper.GetErrorMessage("G00225");
                        return (_localModel).YLoc1 + " " + msg;
                    }
                    else if ((_localModel).YLoc1 > d1)
                    {
                        msg = CsrsFrameworkHelper.GetErrorMessage("G000741");
                        return (_localModel).YLoc1 + " " + msg;
                    }

                }

                else if (string.CompareOrdinal(propertyName, "YLoc2") == 0 && (_localModel).LoadType == Csrs.Common.CommonEntities.Enumeration.DeckLoadType.FOUR_WEIGHTS)
                {
                    // Same rules as YLoc1, applied only to FOUR_WEIGHTS rows; for other load types
                    // the test fails and the chain ends at string.Empty.
                    if (!(_localModel).YLoc2.HasValue && (_localModel).LoadValue != 0)
                    {
                        msg = CsrsFrameworkHelper.GetErrorMessage("G00074");
                        return (_localModel).YLoc2 + " " + msg;
                    }
                    else if (!(_localModel).YLoc2.HasValue)
                    {
                        msg = CsrsFrameworkHelper.GetErrorMessage("G00074");
                        return (_localModel).YLoc2 + " " + msg;
                    }
                    else if ((_localModel).YLoc2 < 0)
                    {
                        msg = CsrsFrameworkHelper.GetErrorMessage("G00225");
                        return (_localModel).YLoc2 + " " + msg;
                    }
                    else if ((_localModel).YLoc2 > d1)
                    {
                        msg = CsrsFrameworkHelper.GetErrorMessage("G000741");
                        return (_localModel).YLoc2 + " " + msg;
                    }

                }

                else if (string.CompareOrdinal(propertyName, "XCOG") == 0 && (_localModel).LoadType == Csrs.Common.CommonEntities.Enumeration.DeckLoadType.FOUR_WEIGHTS)
                {
                    // XCOG, like YCOG below, only has to have a value; any present value passes
                    // and ends at string.Empty.
                    if (!(_localModel).XCOG.HasValue)
                    {
                        msg = CsrsFrameworkHelper.GetErrorMessage("G00074");
                        return (_localModel).XCOG + " " + msg;
                    }
                }
                else if (string.CompareOrdinal(propertyName, "YCOG") == 0 && (_localModel).LoadType == Csrs.Common.CommonEntities.Enumeration.DeckLoadType.FOUR_WEIGHTS)
                {

                    if (!(_localModel).YCOG.HasValue)
                    {
                        msg = CsrsFrameworkHelper.GetErrorMessage("G00074");
                        return (_localModel).YCOG + " " + msg;
                    }

                }

                else if (string.CompareOrdinal(propertyName, "ZCOG") == 0 && (_localModel).LoadType == Csrs.Common.CommonEntities.Enumeration.DeckLoadType.FOUR_WEIGHTS)
                {

                    if (!(_localModel).ZCOG.HasValue)
                    {
                        msg = CsrsFrameworkHelper.GetErrorMessage("G00074");
                        return (_localModel).ZCOG + " " + msg;
                    }
                    else if ((_localModel).ZCOG < 0)
                    {
                        msg = CsrsFrameworkHelper.GetErrorMessage("G00225");
                        return (_localModel).ZCOG + " " + msg;
                    }

                    else if (deckload.Count(o => o.ZCOG.Nvalue == (_localModel).ZCOG.Nvalue && o.ZCOG.HasValue && o.LoadType == Csrs.Common.CommonEntities.Enumeration.DeckLoadType.FOUR_WEIGHTS) > 1)
                    {
                        msg = CsrsFrameworkHelper.GetErrorMessage("G00031");
                        return (_localModel).ZCOG + " " + msg;
                    }
                    // Only a ZCOG that passes every rule returns "N0000"; every other passing path
                    // returns string.Empty.
                    return "N0000";
                }
            }
            // Returned for a null item and for every passing check outside the ZCOG branch.
            return string.Empty;
        }
    }
}
