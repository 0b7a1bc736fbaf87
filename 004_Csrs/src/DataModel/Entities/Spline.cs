/*
 * Spline edge that adds nothing to Edge beyond its own type.
 */
namespace Csrs.DataModel.Entities
{
    public class Spline : Edge
    {
        #region Constructor
        public Spline() : base()
        {
            
        }
        #endregion
    }
}
