/*
 * Builds the text shown for a rule node in a multi-binding, using only the first bound value.
 * Screening and column-buckling nodes supply their own description through their business object
 * mediator. The two fatigue types get "Fatigue Life: " followed by a three-decimal life or "Not
 * Evaluated". Any other or null first value yields an empty string.
 */
using Csrs.DataModel.Entities;
using Csrs.DataModelEntities.Model.Stage2Model.FEModel;
using System;
using System.Globalization;
using System.Windows.Data;

namespace Csrs.FEModelModule.Converters
{
    [ValueConversion(typeof(object), typeof(string))]
    public class StringFormatConverter : IMultiValueConverter
    {
        public StringFormatConverter()
        {

        }
        public object Convert(object[] value, Type targetType, object parameter, CultureInfo culture)
        {
           
            string strReturnValue = string.Empty;

            // A first value that is null or not a GroupNodeModel leaves this null, so every type
            // test below fails and the empty string is returned.
            GroupNodeModel oRuleNode = value[0] as GroupNodeModel;

            if (oRuleNode is ScreeningNodeModel || oRuleNode is ColumnBucklingNodeModel)
            {
                strReturnValue = oRuleNode.BusinessObjectMediator.GetEvalResultDescription();
            }
            else if (oRuleNode is FatigueFMSubStructure)
            {
                FatigueFMSubStructure owner = value[0] as FatigueFMSubStructure;
                string fatigueLife = null;
                if (owner != null)
                {
                    // Value is printed with F3 in the current culture only when Nvalue holds a
                    // value, e.g. 12.3456 gives "Fatigue Life: 12.346".
                    fatigueLife = owner.TF.Nvalue.HasValue ? owner.TF.Value.ToString("F3") : "Not Evaluated";
                }
                strReturnValue = string.Format("Fatigue Life: {0}", fatigueLife);
            }
            else if (oRuleNode is FatigueHotSpotDefinition)
            {
                FatigueHotSpotDefinition owner = value[0] as FatigueHotSpotDefinition;
                string life = null;
                if (owner != null)
                {
                    life = owner.FatigueLife.Nvalue.HasValue ? owner.FatigueLife.Value.ToString("F3") : "Not Evaluated";
                }
                strReturnValue = string.Format("Fatigue Life: {0}", life);
            }

            return strReturnValue;

        }

        /// <summary>
        /// Conversion back is not supported; null is returned.
        /// </summary>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
