using System.ComponentModel;
using System.Linq;

namespace Csrs.Stage2.Common.Enumerations
{
    /// <summary>
    /// With no explicit values, None is zero and therefore the default of an uninitialised field.
    /// </summary>
    public enum LCDSelection
    {
        /// <summary>
        /// No selection
        /// </summary>
        None,
        /// <summary>
        /// Select the first row if exists
        /// </summary>
        SelectFirstRow,
        /// <summary>
        /// Select all rows
        /// </summary>
        SelectAll
    }

    /// <summary>
    /// Display the view mode of FEM management screen,based on value those many views will be displayed.
    /// It hides/displays the corresponding controls
    /// </summary>
    public enum EnumFEMViewMode
    {
        /// <summary>
        /// Only graphics
        /// </summary>
        OnlyGraphics,
        /// <summary>
        /// Only grids
        /// </summary>
        OnlyGrid,
        /// <summary>
        /// Displays both graphics and grid
        /// </summary>
        BothGridAndGraphics,
        /// <summary>
        /// The compartment spaces of the basic data (the compartments grid with the graphics)
        /// </summary>
        CompartmentSpaces
    }
    /// <summary>
    /// It has to display the patran status in FEM and also in status bar.
    /// </summary>
    public enum PatranState
    {
        /// <summary>
        /// To indicate patran is busy and not ready to accept any message.
        /// </summary>
        [Description("Patran is not ready to accept any message")]
        Busy,
        /// <summary>
        /// To indicate Patran is ready to accept any message.
        /// </summary>
        [Description("Patran is ready to accept any message")]
        Idle,
        /// <summary>
        /// To indicate there is an error that has occured. ERROR STATE will 
        /// come if there is any exception catched or patran file corrupted.
        /// </summary>
        [Description("There is an error on patran side")]
        Error
    }

    /// <summary>
    /// Patran ship types
    /// </summary>
    public enum PatranShipTypes
    {
        /// <summary>
        /// These values are set explicitly and start at 2, so a cast from zero or one yields an
        /// undefined member; keep the numbers fixed if they are exchanged with the processor.
        /// </summary>
        BulkCarrier = 2,
        OilTankerA = 3,
        OilTankerB = 4,
        // Members the ModelManager pieces use.
        WetwayOilStorageBarges, Dryways, ConventionalTanker,
        // Members the fatigue assessment uses.
        CONTAINER,
        ORDW,
        Ship,
        USV,
        // Members the hull girder targets screen compares with (double hull, double side and
        // single hull structures).
        DHST, DSH, SHST
    }

    /// <summary>
    /// Records which context menu opened the add/modify model screen, so the shared service can
    /// tell the two launch paths apart.
    /// </summary>
    public enum SharedServicesEnumeration_FEModel
    {
        /// <summary>
        /// Implies trigger is from Model Tree Context Menu
        /// </summary>
        LaunchedFromModelTree,
        /// <summary>
        /// Implies trigger is from Navigation Pane Context Menu
        /// </summary>
        LaunchedFromNavigationPane
    }

}
