/*
 * Keeps a static map from a view type to the names of the regions it hosts. RegisterRegionControls
 * fills the map, and GetRegions looks up a type.
 */
using System.Collections.Generic;

namespace Torneno.UserInterfaceUtil.Regions 
{
    public class RegionControlHelper 
    {
	    private static Dictionary<System.Type, List<string>> _regionControls = new Dictionary<System.Type, List<string>>(10);

        public static void RegisterRegionControls()
        {
            // Dictionary.Add throws on a duplicate key, so a second call to this method fails.
            _regionControls.Add(typeof(MiddleContentRegionView), new List<string> { "OutlookContentRegion", "MainContentRegion" });
        }

        public static List<string> GetRegions(System.Type type)
        {
            if (_regionControls.ContainsKey(type))
            {
                // The stored list itself is returned, so changes made by a caller alter the map.
                return _regionControls[type];
            }
            // Types that were never registered give null, not an empty list.
            return null;
        }
    }
}
