/*
 * Picks one of three image objects from a four-value multi-binding, using the ModelType in the
 * first slot and the converter parameter as a position name; any combination without a match falls
 * back to the base image.
 */
using Csrs.Common.CommonEntities;
using System;
using System.Windows.Data;

namespace Csrs.LoadsModule.Converters
{
    public class BLKImageSourceConverter : IMultiValueConverter
    {
        public BLKImageSourceConverter() { }
        public object Convert(object[] values, System.Type targetType,
            object parameter, System.Globalization.CultureInfo culture)
        {
            // Slot order is fixed: 0 model type, 1 aft image, 2 forward image, 3 base image; fewer
            // than four values throws IndexOutOfRangeException.
            ModelType modelType = (ModelType)values[0];
            object forwardImage = values[2];
            object aftImage = values[1];
            object baseImage = values[3];
            string name = parameter as string;

            switch (modelType)
            {
                case ModelType.LCFAM:
                    // A null parameter throws NullReferenceException here, but only for LCFAM and
                    // LCFMF; LCFAM with "Mid-Fwd", for example, falls through to the base image.
                    if (name.Equals("Aft-Mid"))
                    {
                        return aftImage;
                    }
                    break;

                case ModelType.LCFMF:
                    if (name.Equals("Mid-Fwd"))
                    {
                        return forwardImage;
                    }
                    break;
            }
            return baseImage;
        }

        public object[] ConvertBack(object value, System.Type[] targetType,
            object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
