/*
 * Turns a design load scenario value into a readable lowercase phrase, with one fixed phrase for
 * each listed scenario. It also declares two private delegate signatures over doubles.
 */
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using Csrs.Modeler;
using Csrs.NonRuleCalculationsModule;

namespace Csrs.RuleEngine
{
    public partial class HullGirderShearAssessment
    {
        #region LoadScenarioNaming
        /// <summary>
        /// Reads no fields and changes no state, so calls can come in any order.
        /// </summary>
        public string LoadScenarioNaming (EnumDesignLoadScenario _loadScenario)
        {
            switch (_loadScenario)
            {
                case EnumDesignLoadScenario.SeaGoing:
                    return "seagoing";
                case EnumDesignLoadScenario.BallastWater:
                    return "ballast water exchange";
                case EnumDesignLoadScenario.HarbourSheltered:
                    return "harbour and sheltered water";
                case EnumDesignLoadScenario.FloodingAtSea:
                    return "flooding at sea";
                case EnumDesignLoadScenario.FloodingInHarbour:
                    return "flooding at harbour";
                default:
                    // Any value without a case, including an undefined numeric value cast to the
                    // enum, falls back to ToString: the member name, or the bare number for
                    // undefined values.
                    return _loadScenario.ToString();
            }
        }
        #endregion

        private delegate double LinearXDelegate(double arg1);

        private delegate double LinearYDelegate(double arg1, double arg2, double arg3);
    }
}
