/*
 * Maps a component name and value type to a WPF brush so that chart series for the same component
 * share a recognisable colour. The same mapping appears twice: the constructor stores the result
 * in ColorBrush, and GetColorBrush returns it without touching that property. The two differ only
 * for names that have no case of their own. The constructor's default gives them the user-defined
 * colours, while the method gives them white.
 */
using System.Windows.Media;
using Csrs.DataModel.Entities;

namespace Csrs.LoadsModule.ViewModels
{
    /// <summary>
    /// Holds one brush picked at construction and can also hand out brushes for any other name and
    /// type pair on demand.
    /// </summary>
    public class SeriesUtility
    {
        /// <summary>
        /// Set once by the constructor for the pair it was given. The public setter lets callers
        /// replace it afterwards.
        /// </summary>
        public Brush ColorBrush { get; set; }

        /// <summary>
        /// Every case assigns ColorBrush, so the property is never left null after construction.
        /// Some names ignore componentType, while others split on Area, on Load, or on anything
        /// else.
        /// </summary>
        public SeriesUtility(ComponentNames componentName, ComponentValueType componentType)
        {
            switch (componentName)
            {
                case ComponentNames.LandCover:
                    // BrushConverter.ConvertFrom returns object, so the cast relies on a colour
                    // string producing a SolidColorBrush. A malformed string would throw here
                    // instead of giving a fallback.
                    ColorBrush = (SolidColorBrush)new BrushConverter().ConvertFrom("#9AD3DE");
                    break;
                case ComponentNames.HillSlope:
                    ColorBrush = (SolidColorBrush)new BrushConverter().ConvertFrom("#b83f3f");
                    break;
                case ComponentNames.Channel:
                    // Channel has only two choices: Area gets one colour, and every other value
                    // type shares the second.
                    if (componentType == ComponentValueType.Area)
                    {
                        ColorBrush = (SolidColorBrush)new BrushConverter().ConvertFrom("#003333");
                    }
                    else
                    {
                        ColorBrush = new SolidColorBrush(Colors.DarkBlue);
                    }
                    break;
                case ComponentNames.Reservoir:
                    if (componentType == ComponentValueType.Area)
                    {
                        ColorBrush = new SolidColorBrush(Colors.LightGreen);
                    }
                    else
                    {
                        ColorBrush = new SolidColorBrush(Colors.DarkGreen);
                    }
                    break;
                // Sediment, Litter, Tss and the default branch use a three-way split. Area and
                // Load get their own colours, and every remaining value type falls to the last
                // else.
                case ComponentNames.Sediment:
                    if (componentType == ComponentValueType.Area)
                    {
                        // Built from explicit RGB components, so the colour is fully opaque.
                        ColorBrush = new SolidColorBrush(Color.FromRgb(160, 82, 45));
                    }
                    else if (componentType == ComponentValueType.Load)
                    {
                        ColorBrush = new SolidColorBrush(Colors.Brown);
                    }
                    else
                    {
                        ColorBrush = new SolidColorBrush(Colors.Chocolate);
                    }
                    break;
                case ComponentNames.Litter:
                    if (componentType == ComponentValueType.Area)
                    {
                        ColorBrush = new SolidColorBrush(Colors.MediumPurple);
                    }
                    else if (componentType == ComponentValueType.Load)
                    {
                        ColorBrush = new SolidColorBrush(Colors.Purple);
                    }
                    else
                    {
                        ColorBrush = new SolidColorBrush(Colors.Indigo);
                    }
                    break;
                case ComponentNames.Tss:
                    if (componentType == ComponentValueType.Area)
                    {
                        ColorBrush = new SolidColorBrush(Colors.Gold);
                    }
                    else if (componentType == ComponentValueType.Load)
                    {
                        ColorBrush = new SolidColorBrush(Colors.Goldenrod);
                    }
                    else
                    {
                        ColorBrush = new SolidColorBrush(Colors.Yellow);
                    }
                    break;
                // WinterShortFall and OtherRunoff ignore componentType, so Area and Load series
                // for them are drawn in the same colour.
                case ComponentNames.WinterShortFall:
                    ColorBrush = new SolidColorBrush(Colors.Orange);
                    break;
                case ComponentNames.OtherRunoff:
                    // The eight-digit form puts the alpha channel first, unlike the six-digit
                    // strings above, which imply full opacity.
                    ColorBrush = (SolidColorBrush)new BrushConverter().ConvertFrom("#FFBCBC49");
                    break;
                // Reached by UserDefined and by any enum value without its own case. For example,
                // a name added later would get the Area, Load or other-type colour of this branch,
                // never white as GetColorBrush would return.
                default:
                    //special case: use user defined color
                    if (componentType == ComponentValueType.Area)
                    {
                        ColorBrush = (SolidColorBrush)new BrushConverter().ConvertFrom("#e7c3c3");
                    }
                    else if (componentType == ComponentValueType.Load)
                    {
                        ColorBrush = (SolidColorBrush)new BrushConverter().ConvertFrom("#ce9c9c");
                    }
                    else
                    {
                        ColorBrush = (SolidColorBrush)new BrushConverter().ConvertFrom("#c17777");
                    }
                    break;
            }
        }

        /// <summary>
        /// Uses the same table as the constructor but returns the brush instead of storing it.
        /// ColorBrush is left unchanged, so the instance can serve lookups for other series.
        /// Unlisted names fall back to white instead of the user-defined colours.
        /// </summary>
        public Brush GetColorBrush(ComponentNames compName, ComponentValueType compType)
        {
            switch (compName)
            {
                case ComponentNames.LandCover:
                    // Each call builds a new brush, so two calls with the same arguments give
                    // equal colours but separate objects. Comparing the results by reference would
                    // fail.
                    return (SolidColorBrush)new BrushConverter().ConvertFrom("#9AD3DE");
                case ComponentNames.HillSlope:
                    return (SolidColorBrush)new BrushConverter().ConvertFrom("#b83f3f");
                // Because every branch inside returns, no break is needed before the next case
                // label.
                case ComponentNames.Channel:
                    if (compType == ComponentValueType.Area)
                    {
                        return (SolidColorBrush)new BrushConverter().ConvertFrom("#003333");
                    }
                    else
                    {
                        return new SolidColorBrush(Colors.DarkBlue);
                    }
                case ComponentNames.Reservoir:
                    if (compType == ComponentValueType.Area)
                    {
                        return new SolidColorBrush(Colors.LightGreen);
                    }
                    else
                    {
                        return new SolidColorBrush(Colors.DarkGreen);
                    }
                case ComponentNames.Sediment:
                    if (compType == ComponentValueType.Area)
                    {
                        return new SolidColorBrush(Color.FromRgb(160, 82, 45));
                    }
                    else if (compType == ComponentValueType.Load)
                    {
                        return new SolidColorBrush(Colors.Brown);
                    }
                    else
                    {
                        return new SolidColorBrush(Colors.Chocolate);
                    }
                case ComponentNames.Litter:
                    if (compType == ComponentValueType.Area)
                    {
                        return new SolidColorBrush(Colors.MediumPurple);
                    }
                    else if (compType == ComponentValueType.Load)
                    {
                        return new SolidColorBrush(Colors.Purple);
                    }
                    else
                    {
                        return new SolidColorBrush(Colors.Indigo);
                    }
                case ComponentNames.Tss:
                    if (compType == ComponentValueType.Area)
                    {
                        return new SolidColorBrush(Colors.Gold);
                    }
                    else if (compType == ComponentValueType.Load)
                    {
                        return new SolidColorBrush(Colors.Goldenrod);
                    }
                    else
                    {
                        return new SolidColorBrush(Colors.Yellow);
                    }
                case ComponentNames.WinterShortFall:
                    return new SolidColorBrush(Colors.Orange);
                case ComponentNames.OtherRunoff:
                    return (SolidColorBrush)new BrushConverter().ConvertFrom("#FFBCBC49");
                // Listed explicitly here, unlike in the constructor, so that the default below can
                // return white for any other name.
                case ComponentNames.UserDefined:
                    //special case: use user defined color
                    if (compType == ComponentValueType.Area)
                    {
                        return (SolidColorBrush)new BrushConverter().ConvertFrom("#e7c3c3");
                    }
                    else if (compType == ComponentValueType.Load)
                    {
                        return (SolidColorBrush)new BrushConverter().ConvertFrom("#ce9c9c");
                    }
                    else
                    {
                        return (SolidColorBrush)new BrushConverter().ConvertFrom("#c17777");
                    }
                // For example, a name not handled above with compType Load returns white here. The
                // constructor would have given that same pair the user-defined Load colour.
                default:
                    return new SolidColorBrush(Colors.White);
            }
        }
    }
}
