using App.GlobalFunctions;
using Csrs.AutoLoadingWD.AutoLoadingJsonModels;
using Csrs.Common.CommonEntities.Enumeration;
using static Csrs.Common.CommonEntities.CommonService;
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Csrs.UserinterfaceUtil
{
    /// <summary>
    /// List indexes depend on the ship type of the current draft: tankers offer WNA, WNIA and T at
    /// 0 to 2, and other ships offer SDC, SDCW, SDCML and SDCsR at 0 to 3.
    /// </summary>
    public class FreeBoardTypeToIndex : IValueConverter
    {
        object IValueConverter.Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value != null)
            {
                var EnumFreeBoardType = (FreeboardType)value;
                // SDC has no tanker entry, so a tanker holding SDC gets -1, which clears the
                // selection.
                if (App.GlobalFunctions.Common.GetShipType(_caseDetailJsonModel.drafts[(int)_draftData.CurrentDraft].shipStructure.shipType) == ShipType.Tanker && (EnumFreeBoardType == FreeboardType.SDC) )
                {
                    return -1;
                }

                if (App.GlobalFunctions.Common.GetShipType(_caseDetailJsonModel.drafts[(int)_draftData.CurrentDraft].shipStructure.shipType) == ShipType.Tanker)
                {
                    switch (EnumFreeBoardType)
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
                    switch (EnumFreeBoardType)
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
            // Null input and unlisted types fall back to index 0, whose meaning again depends on
            // ship type.
            return 0;
        }

        object IValueConverter.ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // ConvertBack reads the ship type again, so switching ship type between Convert and
            // ConvertBack changes what each index means.
            var index = (int)value;
            if (App.GlobalFunctions.Common.GetShipType(_caseDetailJsonModel.drafts[(int)_draftData.CurrentDraft].shipStructure.shipType) == ShipType.Tanker)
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
                        // On a tanker, any index other than 0 to 2, including -1, becomes SDC, the
                        // one value Convert shows as no selection.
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

    /// <summary>
    /// Indexes run from 1 to 32 and Convert and ConvertBack must list the enum in the same order;
    /// index 0 is never produced.
    /// </summary>
    public class RuleIDtoIndexConverter : IValueConverter
    {
        object IValueConverter.Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value != null)
            {
                var enumRuleID = (EnumRuleID)value;
                switch (enumRuleID)
                {
                    case EnumRuleID.none:
                        return 1;
                    case EnumRuleID.deckFramesites:
                        return 2;
                    case EnumRuleID.websTwinSkin:
                        return 3;
                    case EnumRuleID.webDistance:
                        return 4;
                    case EnumRuleID.webHeightDepth:
                        return 5;
                    case EnumRuleID.cargoHoldWebs:
                        return 6;
                    case EnumRuleID.webFrames:
                        return 7;
                    case EnumRuleID.cparScantling:
                        return 8;
                    case EnumRuleID.cparStability:
                        return 9;
                    case EnumRuleID.cparFreeboard:
                        return 10;
                    case EnumRuleID.cparHullWebFrame:
                        return 11;
                    case EnumRuleID.cparMainDeckProductionRequirement:
                        return 12;
                    case EnumRuleID.cparWeldingProcess:
                        return 13;
                    case EnumRuleID.cparCertificateConfirmation:
                        return 14;
                    case EnumRuleID.cparMaterialInspection:
                        return 15;
                    case EnumRuleID.cparProductionFacility:
                        return 16;
                    case EnumRuleID.implementationComposition:
                        return 17;
                    case EnumRuleID.workingProgramme:
                        return 18;
                    case EnumRuleID.confirmationOfDocuments:
                        return 19;
                    case EnumRuleID.sampleInspection:
                        return 20;
                    case EnumRuleID.EntireSurface:
                        return 21;
                    case EnumRuleID.thicknessMeasurement:
                        return 22;
                    case EnumRuleID.trialHull:
                        return 23;
                    case EnumRuleID.ultrasonicFlawDetection:
                        return 24;
                    case EnumRuleID.majorCracksPositionFrequency:
                        return 25;
                    case EnumRuleID.welds:
                        return 26;
                    case EnumRuleID.fatigueOfTwinHull:
                        return 27;
                    case EnumRuleID.reconfirmationOfEntireHull:
                        return 28;
                    case EnumRuleID.additionalInspection:
                        return 29;
                    case EnumRuleID.repairedCpar:
                        return 30;
                    case EnumRuleID.summaryOfInspectionResults:
                        return 31;
                    case EnumRuleID.others:
                        return 32;
                }
            }
            // Null or unknown rule ids map to 1, which is none.
            return 1;
        }

        object IValueConverter.ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var index = (int)value;
            switch (index)
            {
                case 1:
                    return EnumRuleID.none;
                case 2:
                    return EnumRuleID.deckFramesites;
                case 3:
                    return EnumRuleID.websTwinSkin;
                case 4:
                    return EnumRuleID.webDistance;
                case 5:
                    return EnumRuleID.webHeightDepth;
                case 6:
                    return EnumRuleID.cargoHoldWebs;
                case 7:
                    return EnumRuleID.webFrames;
                case 8:
                    return EnumRuleID.cparScantling;
                case 9:
                    return EnumRuleID.cparStability;
                case 10:
                    return EnumRuleID.cparFreeboard;
                case 11:
                    return EnumRuleID.cparHullWebFrame;
                case 12:
                    return EnumRuleID.cparMainDeckProductionRequirement;
                case 13:
                    return EnumRuleID.cparWeldingProcess;
                case 14:
                    return EnumRuleID.cparCertificateConfirmation;
                case 15:
                    return EnumRuleID.cparMaterialInspection;
                case 16:
                    return EnumRuleID.cparProductionFacility;
                case 17:
                    return EnumRuleID.implementationComposition;
                case 18:
                    return EnumRuleID.workingProgramme;
                case 19:
                    return EnumRuleID.confirmationOfDocuments;
                case 20:
                    return EnumRuleID.sampleInspection;
                case 21:
                    return EnumRuleID.EntireSurface;
                case 22:
                    return EnumRuleID.thicknessMeasurement;
                case 23:
                    return EnumRuleID.trialHull;
                case 24:
                    return EnumRuleID.ultrasonicFlawDetection;
                case 25:
                    return EnumRuleID.majorCracksPositionFrequency;
                case 26:
                    return EnumRuleID.welds;
                case 27:
                    return EnumRuleID.fatigueOfTwinHull;
                case 28:
                    return EnumRuleID.reconfirmationOfEntireHull;
                case 29:
                    return EnumRuleID.additionalInspection;
                case 30:
                    return EnumRuleID.repairedCpar;
                case 31:
                    return EnumRuleID.summaryOfInspectionResults;
                case 32:
                    return EnumRuleID.others;
                default:
                    // Any out-of-range index, including 0 and -1, reads back as none.
                    return EnumRuleID.none;
            }
        }
    }

    /// <summary>
    /// Maps class notations None, B, BP and BT to list indexes 0 to 3; null or unknown values give
    /// 0.
    /// </summary>
    public class BCNotationToIndex : IValueConverter
    {
        object IValueConverter.Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value != null)
            {
                var enumBCNotation = (EnumClassNotation)value;
                switch (enumBCNotation)
                {
                    case EnumClassNotation.None:
                        return 0;
                    case EnumClassNotation.B:
                        return 1;
                    case EnumClassNotation.BP:
                        return 2;
                    case EnumClassNotation.BT:
                        return 3;
                }
            }
            return 0;
        }

        object IValueConverter.ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var index = (int)value;
            switch (index)
            {
                case 0:
                    return EnumClassNotation.None;
                case 1:
                    return EnumClassNotation.B;
                case 2:
                    return EnumClassNotation.BP;
                case 3:
                    return EnumClassNotation.BT;
                default:
                    return EnumClassNotation.None;
            }
        }
    }

    /// <summary>
    /// true maps to index 0 and false to index 1; "RudderStock" also allows null, which maps to no
    /// selection.
    /// </summary>
    public class BoolToIndexConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (parameter != null && parameter.Equals("RudderStock"))
            {
                if (value == null)
                {
                    return null;
                }
                else if (value.Equals(true))
                {
                    return 0;
                }
                else if (value.Equals(false))
                {
                    return 1;
                }
                else
                {
                    return null;
                }
            }
            // Without the RudderStock parameter a null value throws here, because unboxing null to
            // bool fails.
            return ((bool)value) == false ? 1 : 0;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (parameter != null && parameter.Equals("RudderStock"))
            {
                // Under RudderStock, index 1 gives false (1 == 0), -1 gives null, and every other
                // index, 0 included, gives true.
                if (value.Equals(1))
                {
                    return ((int)value) == 0;
                }
                else if (value.Equals(-1))
                {
                    return null;
                }
                else
                {
                    return true;
                }
            }
            // Without the parameter this reverses the mapping: index 0 is false and any other
            // index is true.
            return ((int)value) == 0 ? false : true;

          }
    }

    /// <summary>
    /// Passes the CompartmentType through unchanged, except Mid becomes null so nothing shows as
    /// selected.
    /// </summary>
    public class StringToIndexConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A null or non-CompartmentType value throws on this unboxing cast.
            var index = (CompartmentType)value;

            if (index == CompartmentType.Mid)
                return null;

            return index;
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value;
        }
    }

    public class PMAStringToIndexConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The cast only checks that the value is EnumOrientation; the value itself is returned
            // as it is.
            var index = (EnumOrientation)value;
            return index;
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value;
        }
    }
    /// <summary>
    /// Enables the control only when the value's text is exactly "Arc"; null gives false.
    /// </summary>
    public class ConnectionTypeToEnabledConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            bool val = false;

            if (value != null)
            {
                if (value.ToString() != "Arc")
                {
                    val = false;
                }
                else
                {
                    val = true;
                }
            }
            return val;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new InvalidOperationException("IsNullConverter can only be used OneWay.");
        }
    }
    /// <summary>
    /// A positive int count gives a red border and zero or a negative count gives black; the value
    /// must be a boxed int.
    /// </summary>
    public class BoolToBorderBrushConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            int val = (int)value;
            if (val > 0)
            {
                return "Red";
            }
            else
            {
                return "Black";
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new InvalidOperationException("IsNullConverter can only be used OneWay.");
        }
    }

    /// <summary>
    /// values[0] is the displayed value and values[1] is its input type; a zero of type LM shows as
    /// an empty string.
    /// </summary>
    public class ZeroToNullMultiConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            if (values != null)
            {
                // Until both bindings resolve, DoNothing keeps the current target value instead of
                // showing an unset one.
                if (values[0] != DependencyProperty.UnsetValue && values[1] != DependencyProperty.UnsetValue)
                {
                    // Matches by text, so "0" matches but "0.0" or "0,0" does not.
                    if (values[0].ToString().Equals("0"))
                    {
                        if (values[1].ToString() == EnumInputType.LM.ToString())
                        {
                            return "";
                        }
                    }
                    return values[0];
                }

                return Binding.DoNothing;
            }

            throw new InvalidOperationException("Converter can only convert to value of type Visibility.");
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            if (value != null)
            {
                // Only the first source gets the edited text; the input type source receives null.
                object[] returnValue = { value.ToString(), null };
                return returnValue;
            }
            throw new InvalidOperationException("Converter can only convert to value of type Visibility.");
        }
    }

    /// <summary>
    /// Maps Tanker, BulkCarrier and LPGCarrier to indexes 0 to 2; null or other types give -1,
    /// which means no selection.
    /// </summary>
    public class ShipTypeToIndex : IValueConverter
    {
        object IValueConverter.Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value != null)
            {
                var EnumShipType = (ShipType)value;
                switch (EnumShipType)
                {
                    case ShipType.Tanker:
                        return 0;
                    case ShipType.BulkCarrier:
                        return 1;
                    case ShipType.LPGCarrier:
                        return 2;
                }
            }
            return -1;
        }

        object IValueConverter.ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var index = (int)value;
            switch (index)
            {
                case 0:
                    return ShipType.Tanker;
                case 1:
                    return ShipType.BulkCarrier;
                case 2:
                    return ShipType.LPGCarrier;
                default:
                    // An unknown index, including -1, reads back as Tanker.
                    return ShipType.Tanker;
            } 
        }
    }

    /// <summary>
    /// Radio-button adapter: the ConverterParameter names the button ("rbPer", "rbHor" or "rbVer")
    /// and is true when the value matches it.
    /// </summary>
    public class WebDirectionToBooleanConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
                return Binding.DoNothing;

            // Parses the value's text, so both enum values and strings work; unknown text throws
            // ArgumentException from Enum.Parse.
            var enumWebDirection = (EnumWebDirection)Enum.Parse(typeof(EnumWebDirection), value.ToString());
            // A null parameter throws NullReferenceException; each button must set one.
            if (parameter.ToString() == "rbPer" && enumWebDirection == EnumWebDirection.Per)
                return true;
            else if (parameter.ToString() == "rbHor" && enumWebDirection == EnumWebDirection.Hor)
                return true;
            else if (parameter.ToString() == "rbVer" && enumWebDirection == EnumWebDirection.Ver)
                return true;
            else
                return false;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
                return Binding.DoNothing;

            // Unchecking a button returns false rather than a direction, and the binding treats a
            // bool as invalid for the enum source.
            var booleanValue = (bool)value;
            if (parameter.ToString() == "rbPer" && booleanValue)
                return EnumWebDirection.Per;
            else if (parameter.ToString() == "rbHor" && booleanValue)
                return EnumWebDirection.Hor;
            else if (parameter.ToString() == "rbVer" && booleanValue)
                return EnumWebDirection.Ver;
            else
                return false;
        }
    }

    /// <summary>
    /// Same radio-button pattern for OrientationType, with parameters "rbCaseA" and "rbCaseB".
    /// </summary>
    public class OrientationToBooleanConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
                return Binding.DoNothing;

            OrientationType enumOrientationType = (OrientationType)Enum.Parse(typeof(OrientationType), value.ToString());

            if (parameter.ToString() == "rbCaseA" && enumOrientationType == OrientationType.caseA)
                return true;
            else if (parameter.ToString() == "rbCaseB" && enumOrientationType == OrientationType.caseB)
                return true;

            else return false;

        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
                return Binding.DoNothing;

            var booleanValue = (bool)value;
            if (parameter.ToString() == "rbCaseA" && booleanValue)
                return OrientationType.caseA;
            else if (parameter.ToString() == "rbCaseB" && booleanValue)
                return OrientationType.caseB;

            else return false;
        }
    }

    /// <summary>
    /// Same radio-button pattern for EnumFlangeDirection, with parameters "rbStartPoint" and
    /// "rbEndPoint".
    /// </summary>
    public class FlangeToBooleanConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
                return Binding.DoNothing;

            EnumFlangeDirection enumFlangeType = (EnumFlangeDirection)Enum.Parse(typeof(EnumFlangeDirection), value.ToString());

            if (parameter.ToString() == "rbStartPoint" && enumFlangeType == EnumFlangeDirection.StartPoint)
                return true;
            else if (parameter.ToString() == "rbEndPoint" && enumFlangeType == EnumFlangeDirection.EndPoint)
                return true;

            else return false;

        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
                return Binding.DoNothing;

            var booleanValue = (bool)value;
            if (parameter.ToString() == "rbStartPoint" && booleanValue)
                return EnumFlangeDirection.StartPoint;
            else if (parameter.ToString() == "rbEndPoint" && booleanValue)
                return EnumFlangeDirection.EndPoint;

            else return false;
        }
    }

    /// <summary>
    /// Shows a number as text in the binding culture; null or blank input shows as "0".
    /// </summary>
    public class NullToDoubleConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            double doubleData = 0;

            if (value !=null && value.ToString().Trim() != "")
            {
                // Uses the current thread culture for string input, not the culture argument, so
                // decimal separators can differ from the one used when displaying.
                doubleData = System.Convert.ToDouble(value);
            }
            // double.ToString never returns an empty string, so this branch never runs and zero
            // shows as "0".
            if (doubleData == 0 && doubleData.ToString() == "")
            {
                return string.Empty;
            }

            return doubleData.ToString(culture);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var text = (string)value;
            // An empty box sets the source to null, so the source property has to accept null.
            if (string.IsNullOrEmpty(text))
                return null;
            // Text that does not parse throws FormatException in the binding culture; for example
            // "1,5" reads as 1.5 under a comma-decimal culture.
            return double.Parse(text, culture);
        }
    }
}
