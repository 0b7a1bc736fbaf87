/*
 * Checks one property of one cargo tank or cargo hold item and returns either a message string or
 * "N0000" when the check passes. Validate receives a property name and an item, and branches first
 * on the type of the item's parent and then on the type of the item. For tank and
 * loading-condition items it also stores a composite format naming where the item sits, which
 * callers read afterwards through MsgFormat. Only the load case count and the loading-condition
 * mass and density are checked against their values.
 */
using Csrs.Common.Base;
using Csrs.Common.Validation;
using Csrs.DataModel.Entities;
using System;

namespace Csrs.DataModel.Entities
{
    public class CargoTankValidator : IValidator
    {
        private CargoTankModel m_cargoTankModel;
        /// <summary>
        /// Composite format with one {0} placeholder, set by the branches of Validate that locate
        /// the item; a call that reaches none of those branches leaves the format from the previous
        /// call in place.
        /// </summary>
        private string m_msgformat;

        public CargoTankValidator(CargoTankModel _cargoTankModel)
        {
            m_cargoTankModel = _cargoTankModel;
        }

        public string MsgFormat
        {
            get
            {
                return m_msgformat;
            }
        }

        /// <summary>
        /// Expects an object array whose element 0 is the property name and element 1 the item; the
        /// item's Parent decides which branch runs.
        /// </summary>
        public string Validate(object _value)
        {
            object[] valProperties;

            valProperties = _value as object[];

            string propertyName = valProperties[0] as string;

            BaseItem item = valProperties[1] as BaseItem;

            // These tank branches return nothing themselves; they only set the format to the
            // parent's location, then control goes on to the checks below.
            if (((BaseItem)item).Parent is CargoTankDHOT)
            {
                CargoTankDHOT cargoThk = (CargoTankDHOT)((BaseItem)item).Parent;

                // The format is set only while the parent's matching collection is non-empty.
                if(item is TankInformation && cargoThk.TankInfoColl.Count > 0 )
                {
                    TankInformation tank = item as TankInformation;

                    string loc = ((CargoTankDHOT)tank.Parent).Location;

                    this.m_msgformat = "{0} at  " + loc;
                }

                if (item is CargoTank && cargoThk.CTPortSideColl.Count > 0)
                {
                    CargoTank tank = item as CargoTank;

                    string loc = ((CargoTankDHOT)tank.Parent).Location;

                    this.m_msgformat = "{0} at " + loc;
                }

            }

            if (((BaseItem)item).Parent is CargoHoldBC)
            {
                CargoHoldBC cargoHold = (CargoHoldBC)((BaseItem)item).Parent;

                if (item is CHRuleDefine)
                {
                    CHRuleDefine chrdefine = item as CHRuleDefine;
                    string loc = ((CargoHoldBC)((CHRuleDefine)chrdefine).Parent).Location;

                    this.m_msgformat = "{0} at " + loc;

                    // Each listed property passes at once; any other property name goes on to the
                    // CHAdditional check and then to the closing "N0000".
                    switch (propertyName)
                    {
                        case "Vh":
                            return "N0000";
                        case "VHC":
                            return "N0000";
                        case "VTS":
                            return "N0000";
                        case "MHD":
                            return "N0000";
                        case "MH":
                            return "N0000";
                        case "BH":
                            return "N0000";
                        case "BIB":
                            return "N0000";
                        case "HHPL":
                            return "N0000";
                    }

                }

                if (item is CHAdditional)
                {
                    CHAdditional chrdefine = item as CHAdditional;

                    switch (propertyName)
                    {
                        case "LoadCaseCount":
                            // A count above 10 yields message G00029: 11 fails and 10 passes.
                            bool validEntry = Convert.ToInt16(chrdefine.LoadCaseCount) > 10;
                            if (validEntry)
                            {
                                return Csrs.Common.CsrsFrameworkHelper.GetErrorMessage("G00029");
                            }
                            else
                            {
                                return "N0000";
                            }
                    }
                }
                // Every hold item ends here unless a branch above has already returned.
                return "N0000";
            }
            else if (item is CHLoadCondition)
            {
                var chItem = (AdditionalHold)((BaseItem)item).Parent;
                var loadCondition = item as CHLoadCondition;
                string msg = null;

                int loadIndex = (int)loadCondition.Index;
                // Index is zero-based, so Index 0 reads "Loading Condition 1".
                this.m_msgformat = "{0} at Loading Condition " + (loadIndex + 1);

                // A missing mass gives G00075 and a zero mass gives G00012; the returned text is
                // the value followed by a space and the message.
                if (string.CompareOrdinal(propertyName, "CargoMass") == 0)
                {
                    if (!loadCondition.CargoMass.HasValue)
                    {
                        msg = Csrs.Common.CsrsFrameworkHelper.GetErrorMessage("G00075");
                        return loadCondition.CargoMass + " " + msg;
                    }
                    else if (loadCondition.CargoMass == 0)
                    {
                        msg = Csrs.Common.CsrsFrameworkHelper.GetErrorMessage("G00012");
                        return loadCondition.CargoMass + " " + msg;
                    }
                    else
                        return "N0000";
                }

                // Density follows the same two rules as mass.
                if (string.CompareOrdinal(propertyName, "CargoDensity") == 0)
                {
                    if (!loadCondition.CargoDensity.HasValue)
                    {
                        msg = Csrs.Common.CsrsFrameworkHelper.GetErrorMessage("G00075");
                        return loadCondition.CargoDensity + " " + msg;
                    }
                    else if (loadCondition.CargoDensity == 0)
                    {
                        msg = Csrs.Common.CsrsFrameworkHelper.GetErrorMessage("G00012");
                        return loadCondition.CargoDensity + " " + msg;
                    }
                    else
                        return "N0000";
                }
            }

            // Reached by tank items, by loading conditions with properties other than mass and
            // density, and by items that match no branch.
            return "N0000";
        }
    }
}
