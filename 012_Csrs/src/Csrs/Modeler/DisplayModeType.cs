/*
 * Lists fourteen display modes, from geometry and strake editing to result and assessment views;
 * GeometryMode is 0, so it is the default value.
 */
namespace Csrs.Modeler
{
    public enum DisplayModeType
    {
        GeometryMode,
        StrakeMode,
        StiffenerMode,
        EppMode,
        SpaceMode,
        EdgeMode,
        InputValidationMode,
        StiffenerSpanMode,
        UltimateResultMode,
        HullgirderResultMode,
        ShearFlowMode,
        AssementStrakeMode,
        AssementStiffenerMode,
        // The mode of the stiffener section view.
        StiffenerSectionMode
    }
}
