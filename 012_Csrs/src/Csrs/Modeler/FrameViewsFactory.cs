/*
 * Creates a fresh frame view for each frame view kind. Any other EViews value, including the
 * modeler kinds, falls back to a new LongFrame2DView, so Create2DView never returns null.
 */
using Csrs.Modeler.Grid;
using devDept.Eyeshot;

namespace Csrs.Modeler
{
    public class FrameViewsFactory : AbsractModelerFactory   
    {
        public FrameViewsFactory()
        {
        }

        internal override TwoDimView Create2DView(EViews type)
        {
            switch (type)
            {
                case EViews.LongFrame2DView:
                    return new LongFrame2DView();
                case EViews.WebFrame2DView:
                    return new WebFrame2DView();
                case EViews.BulkHead2DView:
                    return new BulkHead2DView();
                case EViews.Compartment2DView:
                    return new Compartment2DView();
                default:
                    return new LongFrame2DView();
            }
        }
        
    }
}
