/*
 * Hands out modeler views through GetInstance calls rather than constructors. The assessment kind
 * gets AssessmentCrossSectionView, and the 2D modeler kind or any other value gets
 * Modeler2DView.GetInstance(false).
 */
using devDept.Eyeshot;

namespace Csrs.Modeler
{
    public class ModelerViewFactory : AbsractModelerFactory   
    {
        public ModelerViewFactory()
        {
        }

        internal override TwoDimView Create2DView(EViews type)
        {
            switch (type)
            {
                case EViews.TwoDimensionalModelerView:
                    return Modeler2DView.GetInstance(false);
                case EViews.AssessmentModelerView:
                    return AssessmentCrossSectionView.GetInstance ();
            }
            return Modeler2DView.GetInstance(false);
        }
    }
}
