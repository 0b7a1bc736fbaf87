/*
 * Unlocks an Eyeshot viewport layout with a fixed key; the TwoDimView and Frame2DViews
 * constructors call it.
 */
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Geometry;

namespace Csrs.Modeler
{
    internal static  class  ModelerUtil
    {
        internal static void UnlockEyeshot ( ViewportLayout viewport )
        {
            viewport.Unlock ( "YOUR-EYESHOT-LICENSE-KEY" ) ;
        }
    }
}
