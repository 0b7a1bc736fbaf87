/*
 * Straight edge that adds nothing to Edge beyond its own type.
 */
namespace Csrs.DataModel.Entities
{
    public class Line : Edge
    {
        #region Constructor
        public Line() : base()
        {

        }
        #endregion
    }
}
