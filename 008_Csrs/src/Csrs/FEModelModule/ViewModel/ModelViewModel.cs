using Csrs.Common;
using Infragistics.Windows.DataPresenter;
using Infragistics.Windows.Editors;
using Microsoft.Win32;
using Microsoft.Win32.SafeHandles;
using System.Windows;
using System.Windows.Media.TextFormatting;

namespace Csrs.FEModelModule.ViewModel
{
    public enum ImportContext
    {
        ImportGroups = 0,
        ImportElements = 1,
        ImportSections = 2
    }

    public enum PageMode
    {
        Plates = 0,
        Stiffeners = 1
    }

    public enum GroupType
    {
        General = 0,
        Root = 1,
        StructureSection = 2
    }

    /// <summary>
    /// None is 0, so a default Attributes value means no attribute is selected.
    /// </summary>
    public enum Attributes
    {
        None = 0,
        StructureSection = 1,
        GrossThickness = 2,
        NetThickness = 3,
        MaterialType = 4,
        YieldUtilizationFactorS = 5,
        YieldUtilizationFactorSD = 6,
        CorrosionAdditions = 7,
StiffenerProfile = 8,
        AttachmentAngle = 9,
        StiffenerSide = 10,
        Shearstresscorrectionfactor = 11,
        LongitudinalEffectivenessLE=12
    }

    /// <summary>
    /// The names match members of Attributes, but the numbers differ. For example, MaterialType is
    /// 3 here and 4 there. Convert between the two by name, never by casting the integer.
    /// </summary>
    public enum StiffenerAttributes

    {
        StiffenerProfile = 0,
        AttachmentAngle = 1,
        StiffenerSide = 2,
        MaterialType = 3,
        YieldUtilizationFactorS = 4,
        YieldUtilizationFactorSD = 5,
        CorrosionAdditions = 6,
        LongitudinalEffectivenessLE = 7,
    }

    /// <summary>
    /// Attributes.AttachmentAngle selects this attribute for editing. This enum holds its possible
    /// values, with Normal as the default of 0.
    /// </summary>
    public enum AttachmentAngle
    {
        Normal = 0,
        Horizontal = 1,
        Vertical = 2
    }

    /// <summary>
    /// The shared memory objects the group tree's Patran exchanges name by number: the solution
    /// data and the relative displacement calculation.
    /// </summary>
    public enum CalculationObject
    {
        SolutionObject,
        ReldisplCalc
    }

    /// <summary>
    /// The solution objects of a tank fatigue model (the selected fatigue case).
    /// </summary>
    public enum SolutionObject
    {
        FMSelectedFatigue
    }

    /// <summary>The captions of the group tree's dialogs.</summary>
    internal static class StringTable
    {
        public const string CSRSFEA = "CSR FEA";
    }

    /// <summary>The group tree's messages.</summary>
    internal static class DialogMessages
    {
        public const string FatigueScreenUpdated = "Fatigue screening updated.";
    }
}
