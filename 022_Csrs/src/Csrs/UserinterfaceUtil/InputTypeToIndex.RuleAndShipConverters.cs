/*
 * Holds WPF converters between enum values and list indices or displayed values. Rule IDs map to
 * the 1-based indices 1 to 32. Class notations and ship types map to 0-based indices. A
 * compartment type hides Mid, and a multi-value converter blanks a zero input whose input type is
 * LM. Each index converter pairs Convert with a ConvertBack that returns the enum an index came
 * from. Unknown input falls back to a fixed default.
 */
using Csrs.Common.CommonEntities.Enumeration;
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Csrs.UserinterfaceUtil
{
    /// <summary>
    /// Indices start at 1 with none rather than 0. For example, webDistance gives 4, and 4 converts
    /// back to webDistance.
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
            // A null value, or a rule ID not listed, gives 1, the same index as none.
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
                // Zero, negatives and anything above 32 become none, matching the index that
                // Convert gives to unknown values.
                default:
                    return EnumRuleID.none;
            }
        }
    }

    /// <summary>
    /// The notations None, B, BP and BT sit at indices 0 to 3.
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
            // A null or unlisted notation shows as index 0, which is None.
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
    /// Passes a CompartmentType through unchanged, except that Mid becomes null, so the target
    /// shows nothing for Mid.
    /// </summary>
    public class StringToIndexConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The value is unboxed directly, so a null value throws rather than being passed
            // through.
            var compartmentType = (CompartmentType)value;

            if (compartmentType == CompartmentType.Mid)
                return null;

            return compartmentType;
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The target value goes back to the source as it is, so a null set on the target
            // reaches the source as null.
            return value;
        }
    }

    /// <summary>
    /// Expects two values: the value to show first, then its input type. Only a zero whose input
    /// type is LM is blanked.
    /// </summary>
    public class ZeroToNullMultiConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            if (values != null)
            {
                // While either binding is still unresolved, Binding.DoNothing leaves the target
                // unchanged. Both entries are read by index, so the array needs at least two
                // values.
                if (values[0] != DependencyProperty.UnsetValue && values[1] != DependencyProperty.UnsetValue)
                {
                    // The comparison is textual, so only a value whose ToString is exactly "0"
                    // matches. For example, {0, LM} gives "", {0, another type} gives 0, and {5,
                    // LM} gives 5.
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

            // A null values array throws instead of returning a value.
            throw new InvalidOperationException("Converter can only convert to value of type Visibility.");
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            if (value != null)
            {
                // The edited text goes to the first source, and null goes to the input-type slot.
                // A null value throws.
                return new object[] { value.ToString(), null };
            }
            throw new InvalidOperationException("Converter can only convert to value of type Visibility.");
        }
    }

    /// <summary>
    /// Tanker, BulkCarrier and LPGCarrier sit at indices 0 to 2.
    /// </summary>
    public class ShipTypeToIndex : IValueConverter
    {
        object IValueConverter.Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value != null)
            {
                var shipType = (ShipType)value;
                switch (shipType)
                {
                    case ShipType.Tanker:
                        return 0;
                    case ShipType.BulkCarrier:
                        return 1;
                    case ShipType.LPGCarrier:
                        return 2;
                }
            }
            // Null, None or any other ship type gives -1, an index outside the list.
            return -1;
        }

        object IValueConverter.ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Any index outside 0 to 2, including the -1 from Convert, returns Tanker. An unlisted
            // ship type that is written back therefore becomes Tanker.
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
                    return ShipType.Tanker;
            } 
        }
    }
}
