/*
 * Each constant's text equals its own field name, so the value and identifier match one-for-one.
 */
namespace Csrs.Stage2.Common.Stage2Constants
{
    public class RegionNames
    {
        public const string ModelTreeRegion = "ModelTreeRegion";
        public const string HullGirderLoadsGraphicsRegion = "HullGirderLoadsGraphicsRegion";
        public const string HullGirderLoadsViewRegion = "HullGirderLoadsViewRegion";
        
    }
}
