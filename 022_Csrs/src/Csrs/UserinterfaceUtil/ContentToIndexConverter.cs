/*
 * Shows a ContentType with NotApplicable replaced by null, so the target gets no value for it.
 * ConvertBack returns the control's value unchanged, so a null selection reaches the source as
 * null rather than as NotApplicable.
 */
using Csrs.Common.CommonEntities.Enumeration;
using System;
using System.Windows.Data;

namespace Csrs.UserinterfaceUtil
{
    public class ContentToIndexConverter : IValueConverter
    {
       
        public ContentToIndexConverter()
        {

        }

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            ContentType contentType = (ContentType)value;

            if (contentType == ContentType.NotApplicable)
            {
                return null;
            }

            return contentType;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return value;
        }
    }
}
