/*
 * Four locations, numbered 0 (StringerPlate) to 3 in declared order.
 */
namespace Csrs.Common.CommonEntities.Enumeration
{
    public enum Location
    {
        StringerPlate,

        CornerOfCargoHatchOpenning,

        OutBoardCornerOfCargoHatchOpenning,

        DeckStrakeInWayOfLBH
    }
}
