/*
 * Turns a Compartmenttype name into singular display text for labels. The value's ToString is
 * compared with each member's name, so either the enum value itself or a string with the same name
 * matches. The first equal name returns its fixed text.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using Csrs.Common.CommonEntities.Enumeration;

namespace Csrs.FEModelModule.Converters
{
    // Converter used to display singular name on view model.
    public class PluralToSingularConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Plural member names lose their trailing s and gain spaces, so CargoTanks gives
            // "Cargo Tank" and DoubleBottomTanks gives "Double Bottom Tank".
            if (value.ToString() == Compartmenttype.CargoTanks.ToString())
            {
                return "Cargo Tank";
            }

            if (value.ToString() == Compartmenttype.ChainLocker.ToString())
            {
                return "Chain Locker";
            }

            if (value.ToString() == Compartmenttype.Cofferdams.ToString())
            {
                return "Cofferdam";
            }

            if (value.ToString() == Compartmenttype.ConnectedTanks.ToString())
            {
                return "Connected Tank";
            }

            if (value.ToString() == Compartmenttype.DoubleBottomTanks.ToString())
            {
                return "Double Bottom Tank";
            }

            if (value.ToString() == Compartmenttype.DoubleSideTanks.ToString())
            {
                return "Double Side Tank";
            }

            if (value.ToString() == Compartmenttype.DuctKeel.ToString())
            {
                return "Duct Keel";
            }

            if (value.ToString() == Compartmenttype.ExternalTank.ToString())
            {
                return "External Tank";
            }

            if (value.ToString() == Compartmenttype.ForeAftPeakTank.ToString())
            {
                // ForeAftPeakTank is spelled out as "Fore and Aft Peak Tank" rather than only
                // gaining spaces.
                return "Fore and Aft Peak Tank";
            }

            // Names that are already singular only gain spaces, so HeavyandBallast gives "Heavy
            // and Ballast". Single-word names such as Heavy, Light, None, Others and Slop come
            // back as they are.
            if (value.ToString() == Compartmenttype.Heavy.ToString())
            {
                return "Heavy";
            }
            if (value.ToString() == Compartmenttype.HeavyandBallast.ToString())
            {
                return "Heavy and Ballast";
            }
            if (value.ToString() == Compartmenttype.HopperSideTanks.ToString())
            {
                return "Hopper Side Tank";
            }
            if (value.ToString() == Compartmenttype.IndependentTanks.ToString())
            {
                return "Independent Tank";
            }
            if (value.ToString() == Compartmenttype.JShapeTanks.ToString())
            {
                // JShapeTanks and UShapeTanks take a hyphen after the letter, giving "J-Shape
                // Tank" and "U-Shape Tank".
                return "J-Shape Tank";
            }
            if (value.ToString() == Compartmenttype.Light.ToString())
            {
                return "Light";
            }
            if (value.ToString() == Compartmenttype.LightandBallast.ToString())
            {
                return "Light and Ballast";
            }
            if (value.ToString() == Compartmenttype.None.ToString())
            {
                return "None";
            }
            if (value.ToString() == Compartmenttype.Others.ToString())
            {
                return "Others";
            }
            if (value.ToString() == Compartmenttype.PipeTunnel.ToString())
            {
                return "Pipe Tunnel";
            }
            if (value.ToString() == Compartmenttype.Slop.ToString())
            {
                return "Slop";
            }
            if (value.ToString() == Compartmenttype.TopSideTanks.ToString())
            {
                return "Top Side Tank";
            }
            if (value.ToString() == Compartmenttype.UShapeTanks.ToString())
            {
                return "U-Shape Tank";
            }
            else
            {
                // Every earlier test returns, so any value that matches no name, including a
                // member later added to the enum, is shown as its own ToString text.
                return (value.ToString());
            }


        }
        /// <summary>
        /// Display text is not mapped back, so bindings must be one-way.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
