/*
 * Declares a modeler that draws a stiffener profile shape at a root point and rotation angle,
 * optionally with dimension points, shows end connection and bracket data, and clears its
 * entities.
 */
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.StructuralObjects;
using Csrs.DataModel.Entities;
namespace Csrs.Modeler
{
    public interface IResourceModeler
    {
        void SetProfileShape(object resource2DModel, StiffenerProfileType stiffProType, double zCoord, double yCoord, bool CGFlag, double[] _rootpoint, double _rotationangle, System.Collections.Generic.Dictionary<string, object> DimensionPoints = null);

        void ClearEntities();

        void SetEndConnectionData(EndConnectionModel Endconnection, bool flag, bool flip);

        void SetBracketData(BracketModel Bracket);
    }
}
