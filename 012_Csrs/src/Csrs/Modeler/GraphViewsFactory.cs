/*
 * Factory whose Create2DView returns null for every EViews value, so callers receive no view from
 * it.
 */
using Csrs.Modeler.Grid;
using devDept.Eyeshot;

namespace Csrs.Modeler
{
    public class GraphViewsFactory : AbsractModelerFactory   
    {
        public GraphViewsFactory()
        {
        }

        internal override TwoDimView Create2DView(EViews type)
        {
            return null;
        }
    
    }
}
