/*
 * Picks a font color setting for a tree node type, and lets the converter parameter switch Y and Z
 * nodes to black. Root gives black and X nodes give blue whatever the parameter is. A Y node is
 * black only when the parameter is "Y", and a Z node only when it is "Z"; otherwise both are blue.
 * Null or unlisted node types get DefaultWhiteFont.
 */
using Csrs.Common.CommonEntities.Enumeration;
using System;
using System.Configuration;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Csrs.UserinterfaceUtil
{
    public class InputTypeToFontColorGeometry : IValueConverter
    {
        object IValueConverter.Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return GetConverterParameterData(value, parameter);
        }

        private string GetConverterParameterData(object value, object parameter)
        {
            if (value != null)
            {
                var nodeType = (NodeType)value;
                // The cast runs before the switch, so a non-string parameter throws even for Root
                // or X nodes; a null parameter is allowed, compares unequal and so gives blue.
                var converterParameter = (string)parameter;
                switch (nodeType)
                {
                    case NodeType.Root:
                        return ConfigurationManager.AppSettings["BlackFont"].ToString();
                    case NodeType.XLcgNode:
                        return ConfigurationManager.AppSettings["BlueFont"].ToString();
                    case NodeType.YLcgNode:
                        return converterParameter == "Y" ? ConfigurationManager.AppSettings["BlackFont"].ToString() : ConfigurationManager.AppSettings["BlueFont"].ToString();
                    case NodeType.ZLcbNode:
                        return converterParameter == "Z" ? ConfigurationManager.AppSettings["BlackFont"].ToString() : ConfigurationManager.AppSettings["BlueFont"].ToString();
                    default:
                        break;
                }
            }

            return ConfigurationManager.AppSettings["DefaultWhiteFont"].ToString();
        }

        object IValueConverter.ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
