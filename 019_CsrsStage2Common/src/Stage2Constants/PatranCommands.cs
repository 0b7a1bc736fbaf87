/*
 * Collects the text of PCL calls for Patran, each a "module.function" name followed by
 * pipe-separated arguments. Many values end in the "|" delimiter so an argument concatenates
 * straight on; some carry {0}-style placeholders for string.Format, a few embed their arguments
 * and a few are bare keywords. Regions group the calls by the feature module they address, many
 * pairing a construct call with a destruct call. Every field is const, so the compiler copies each
 * value into calling assemblies, and a changed value reaches them only after they are rebuilt.
 */
using System;

namespace Csrs.Stage2.Common.Stage2Constants
{
    /// <summary>
    /// Only const fields, no state or methods; values are read straight off the type, so an
    /// instance would carry nothing.
    /// </summary>
    public class PatranCommands
    {
        /// <summary>
        /// Patran PCL command to import model.
        /// </summary>
        public const string CSRSImportModel = "csrs_import_model";

        /// <summary>
        /// From here down to CSRS_Elements_Picking the values end without the delimiter, so an
        /// argument needs PATRANCOMMANDDELIMITER first: CSRSActivateModel + "|" + "2" gives
        /// "csrs_model.activate|2".
        /// </summary>
        public const string CSRSActivateModel = "csrs_model.activate";

        public const string CSRSActivateLocalModel = "csrs_lm.activate";
        public const string CSRSGroupCountElements = "csrs_group.count_elems_in_groups";

        public const string CSRSGroupCreate = "csrs_group.create";

        public const string CSRSGroupHilight = "csrs_group.hilight";

        public const string CSRSGroupsCreate = "csrs_group.creategroups";

        public const string CSRSGroupDelete = "csrs_group.delete";

        public const string CSRSGroupPost = "csrs_group.post";

        public const string CSRSGroupRename = "csrs_group.rename";

        public const string CSRSGroupModify = "csrs_group.modify";

        public const string CSRSGroup_Write_ElemList = "csrs_group.write_elist";

        public const string CSRSGroup_Close_SHM = "csrs_group.close_shm";

        public const string CSRS_Elements_Picking = "csrs_select.picking";

        /// <summary>
        /// A bare keyword with no module.function part, like REM and REP below, so by itself it
        /// names no PCL function.
        /// </summary>
        public const string CSRSGroupModify_AddToCurrentGroup = "ADD";


        public const string CSRSGroup_AddToINR_OR_HSP_LSTP = "csrs_group.add_to_inb_or_hsp_lstp";

        /// <summary>
        /// Held as the strings "1" and "2" rather than numbers, so they join a command by plain
        /// concatenation with no conversion; the two values must stay distinct for the choice
        /// between them to survive.
        /// </summary>
        public const string CSRSGroup_INR_Constant = "1";
        public const string CSRSGroup_HSP_Constant = "2";

        public const string CSRgroup_INR_HSP_Create_Grp = "csrs_tankloads.create_inb_hpr_slnt_lsp|";

        /// <summary>
        /// The flag argument is already embedded as TRUE or FALSE, so each of these two strings is
        /// a complete call; choose between them by the flag value rather than appending one.
        /// </summary>
        public const string CSRGroup_Bc_Flag_True = "csrs_tankloads.set_bc_flag|TRUE|";

        public const string CSRGroup_Bc_Flag_False = "csrs_tankloads.set_bc_flag|FALSE|";

        public const string CSRgrpTankloadssendibhprslntlspelmstohdf = "csrs_tankloads.send_ib_hprslntlsp_elms_tohdf|";



        public const string CSRSGroupModify_RemoveFromINR_or_HSP_LSTP = "csrs_group.remove_from_INB_or_HSP_LSTP";


        public const string CSRSGroupModify_RemoveFromCurrentGroup = "REM";

        public const string CSRSGroupModify_ReplaceCurrentGroup = "REP";

        public const string CSRSGroupImport = "csrs_file.import_patran";

        public const string CSRSImportProcess = "csrs_file.import_process";

        public const string CSRSPatranExit = "csrs_patran.exit|";

        public const string CSRSWriteStiffenerProfiles = "csrs_stiffener_map.write_profiles";

        public const string CSRS_StiffenersMap = "csrs_stiffener_map.mapped_profiles";

        public const string CSRSGroupsCreate_Sections = "csrs_group.creategroups_sections";

        public const string CSRSIMPORTELEMENTS = "csrs_group.import_elements|";
        /// <summary>
        /// Calls the csrs_elem_attrib module that the EA constants further down use, although it
        /// sits among the import commands.
        /// </summary>
        public const string IMPORTHDF5INIT = "csrs_elem_attrib.initialize";
        /// <summary>
        /// The csrs_lc_control calls share one module; construct and destruct are separate
        /// functions, both ending in the delimiter.
        /// </summary>
        public const string CSRSLDCS_DestructPatran = "csrs_lc_control.destruct|";

        public const string CSRSLDCS_ConstructTanks = "csrs_lc_control.construct|";
        public const string CSRSLDCS_LoadingOptions = "csrs_lc_control.LoadingOptions|";

        /// <summary>
        /// show and show2 are two different PCL functions, not two names for one.
        /// </summary>
        public const string CSRSLDCS_PlotTanks = "csrs_lc_control.show|";
        public const string CSRSLDCS_PlotTanks2 = "csrs_lc_control.show2|";


        public const string CSRSLDCS_HighlightTank = "csrs_lc_control.hilight|";
        /// <summary>
        /// Calls the same function as CSRS_HGT_LoadingPattern in the hull girder region but keeps
        /// the trailing delimiter, so the two constants are not equal as strings.
        /// </summary>
        public const string CSRSHGT_ShowPattern = "csrs_hull_girder.show_pattern|";
        public const string CSRSLDCS_Title = "csrs_lc_control.set_title|";

        /// <summary>
        /// These three use the csrs_tankloads module that the create_inb_hpr_slnt_lsp and
        /// set_bc_flag calls above also address.
        /// </summary>
        public const string CSRSLocalLoads_PlotPressure = "csrs_tankloads.plot|";
        public const string CSRSLocalLoads_Construct = "csrs_tankloads.construct|";
        public const string CSRSLocalLoads_Destruct = "csrs_tankloads.destruct|";

        /// <summary>
        /// Separates a function name from its arguments and each argument from the next:
        /// CSRSLDCS_Title + "Deck" + PATRANCOMMANDDELIMITER gives
        /// "csrs_lc_control.set_title|Deck|", the same trailing form many constants here already
        /// have.
        /// </summary>
        public const string PATRANCOMMANDDELIMITER = "|";

        /// <summary>
        /// construct, load_frames, load_bulkheads and destruct all belong to csrs_comp_utils, and
        /// every one ends in the delimiter.
        /// </summary>
        public const string COMPARTMENTCONSTRUCT = "csrs_comp_utils.construct|";
        public const string COMPARTMENTLOADFRAMES = "csrs_comp_utils.load_frames|";
        public const string COMPARTMENTBULKHEADS = "csrs_comp_utils.load_bulkheads|";

        public const string COMPARTMENTDESTRUCT = "csrs_comp_utils.destruct|";

        /// <summary>
        /// Cargo, ballast and space each have their own module with matching hilight, construct and
        /// destruct calls; the three families are laid out in parallel.
        /// </summary>
        public const string CARGOHIGHLIGHT = "csrs_comp_cargo.hilight|";
        public const string BALLASTHIGHLIGHT = "csrs_comp_ballast.hilight|";
        public const string SPACESHIGHLIGHT = "csrs_comp_space.hilight|";
        public const string CARGODRAW = "csrs_comp_cargo.construct|";
        public const string BALLASTDRAW = "csrs_comp_ballast.construct|";
        public const string SPACESDRAW = "csrs_comp_space.construct|";

        public const string CARGODESTRUCT = "csrs_comp_cargo.destruct|";
        public const string BALLASTDESTRUCT = "csrs_comp_ballast.destruct|";
        public const string SPACESDESTRUCT = "csrs_comp_space.destruct|";

        /// <summary>
        /// Holds the same text as PatranCommandWindowTile, so both names issue the identical tile
        /// call and a change to one alone makes them diverge.
        /// </summary>
        public const string RESIZEPATRAN = "csrs_graphics_utils.tile|";

        public const string PatranCommandWindowTile = "csrs_graphics_utils.tile|";

        //ELEMENT ATTRIBUTES

        public const string EACONSTRUCT = "csrs_elem_attrib.construct|";

        /// <summary>
        /// All element-attribute calls share csrs_elem_attrib, the module IMPORTHDF5INIT also
        /// calls.
        /// </summary>
        public const string EADESTRUCT = "csrs_elem_attrib.destruct|";
        public const string EAREVERSE = "csrs_elem_attrib.reverse|";

        /// <summary>
        /// get_selection and set_selection are separate functions, each ending in the delimiter for
        /// appended arguments.
        /// </summary>
        public const string EAGETSELECTION = "csrs_elem_attrib.get_selection|";

        public const string EASETSELECTION = "csrs_elem_attrib.set_selection|";

        public const string EAPLOT = "csrs_elem_attrib.plot|";

        public const string EACURRENTATTRIBUTE = "csrs_elem_attrib.set_current_attrib|";

        public const string EAMODIFY = "csrs_elem_attrib.modify|";

        public const string EARESET = "csrs_elem_attrib.reset|";
        /// <summary>
        /// Has no dotted function name: its "module|Name|" form matches the strings in
        /// PatranCallbackArgs rather than the calls around it.
        /// </summary>
        public const string EASELECTIONSET = "csrs_elem_attrib|SelectionSet|";

        public const string EAGETSTIFFWITHNOPROFILES = "csrs_elem_attrib.plot_stf_without_prof|";
        public const string EACLEARSTIFFWITHNOPROFILES = "csrs_elem_attrib.delete_stf_without_prof_group|";

        #region CSRSGlobalConstraintsGraphics
        /// <summary>
        /// All thirteen calls in this region address csrs_global_constraints and end with the
        /// delimiter, so any argument goes after the final pipe.
        /// </summary>
        public const string BoundaryConstraint_Construct = "csrs_global_constraints.construct|";
        public const string BoundaryConstraint_GetNodeId = "csrs_global_constraints.get_NodeID|";
        public const string BoundaryConstraint_GetFrameID = "csrs_global_constraints.get_FrameID|";
        /// <summary>
        /// Despite its name, the value calls get_NodeID_for_Frame, so the reply is whatever that
        /// function returns.
        /// </summary>
        public const string BoundaryConstraint_GetFrameIDByFrameNumber = "csrs_global_constraints.get_NodeID_for_Frame|";
        public const string BoundaryConstraint_SetAftFrameNumber = "csrs_global_constraints.set_aft_frame|";
        public const string BoundaryConstraint_SetAFwdFrameNumber = "csrs_global_constraints.set_fwd_frame|";
        public const string BoundaryConstraint_GetFrameID_And_NodeID = "csrs_global_constraints.get_FrameID_and_NodeID|";
        public const string BoundaryConstraint_GetNodeCoordsForNodeId = "csrs_global_constraints.get_node_coords|";
        public const string BoundaryConstraint_Show = "csrs_global_constraints.show|";
        public const string BoundaryConstraint_Destruct = "csrs_global_constraints.destruct|";
        public const string BoundaryConstraint_Reset = "csrs_global_constraints.reset|";
        public const string BoundaryConstraint_WriteSectionToShareMemory = "csrs_global_constraints.write_section|";
        public const string BoundaryConstraint_SetFocusInPatran = "csrs_global_constraints.set_focus|";


        #endregion //CSRSGlobalConstraintsGraphics

        #region CSRSTankDetectionGraphics

        public const string CSRS_TankPlot = "csrs_tank_detection.plot";
        /// <summary>
        /// Three placeholders for string.Format: formatting with 10, 20 and 5 gives
        /// "csrs_tank_detection.draw_spatial_point|10|20|5"; passing fewer than three values throws
        /// FormatException.
        /// </summary>
        public const string CSRS_TankDrawSpatialPoint = "csrs_tank_detection.draw_spatial_point|{0}|{1}|{2}";
        public const string CSRS_TDSelRefPoint = "csrs_tank_detection.select_ref_point| ";
        public const string CSRS_TDPlot = "csrs_tank_detection.plot| ";
        /// <summary>
        /// Two placeholders; formatting with 12.5 and 80 gives
        /// "csrs_tank_detection.show_x_range|12.5|80" under a culture with a point separator, but a
        /// comma-decimal culture writes "12,5" unless a culture is passed.
        /// </summary>
        public const string CSRS_TDShowXRange = "csrs_tank_detection.show_x_range|{0}|{1}";

        #endregion //CSRSTankDetectionGraphics
        #region CSRSShapeGraphics

        /// <summary>
        /// Add napping lines and define the current beam section
        /// </summary>
        public const string CSRS_ShapeConstruct = "csrs_shape.construct|";

        /// <summary>
        /// Toggle the beam section view filter
        /// </summary>
        public const string CSRS_ShapeDestruct = "csrs_shape.destruct|";

        /// <summary>
        /// Plot 3D slice
        /// </summary>
        public const string CSRS_ShapeSlice = "csrs_shape.slice|";

        /// <summary>
        /// Plot slice with the real frame number
        /// </summary>
        public const string CSRS_ShapeWithRFN = "csrs_shape.set_xloc|";

        /// <summary>
        /// Reset Graphics function
        /// </summary>
        public const string CSRS_ShapeResetGraphics = "csrs_shape.reset_graphics|";

        /// <summary>
        /// Reset slices
        /// </summary>
        public const string CSRS_ShapeResetSlice = "csrs_shape.reset_graphics_slice|";

        /// <summary>
        /// Syncronize the 2D points with patran and Plot them in 3D window
        /// </summary>
        public const string CSRS_ShapePatranSync = "csrs_shape.set_points|";

        /// <summary>
        /// Stop picking the points for the current opening
        /// </summary>
        public const string CSRS_ShapeStopPicking = "csrs_shape.no_picking|";

        /// <summary>
        /// Start picking the points for 2D points
        /// </summary>
        public const string CSRS_ShapeStartPicking = "csrs_shape.select_2D_points|";

        /// <summary>
        /// Plot the 2D points in 2D window
        /// </summary>
        public const string CSRS_SyncViewPort = "csrs_shape.plot2D|";
        #endregion //CSRSShapeGraphics
        #region CSRSHullGirderGraphics
        /// <summary>
        /// None of the hull girder calls end with the delimiter, so an argument needs
        /// PATRANCOMMANDDELIMITER added before it.
        /// </summary>
        public const string CSRS_HGT_Construct = "csrs_hull_girder.construct";


        public const string CSRS_HGT_LoadingPattern = "csrs_hull_girder.show_pattern";

        public const string CSRS_HGT_LoadCurve = "csrs_hull_girder.xy_plot";


        /// <summary>
        /// Remove the hull girder graphics(Reset).
        /// </summary>
        public const string CSRS_HGT_Destruct = "csrs_hull_girder.destruct";


        #endregion //CSRSHullGirderGraphics
        #region CSRSFramePropertiesGraphics

        /// <summary>
        /// Construct and destruct here end with the delimiter while the four calls between them do
        /// not, so appended arguments need the delimiter added only for those four.
        /// </summary>
        public const string CSRSFramePropertiesConstruct = "csrs_frame_props.construct|";

        public const string CSRSKeepFreeEnds = "csrs_frame_props.keep_free_ends";

        /// <summary>
        /// Calls create_sections, while the next constant calls get_sections; which PCL function
        /// runs follows the value, not the constant's name.
        /// </summary>
        public const string CSRSGetModelSections = "csrs_frame_props.create_sections";

        public const string CSRSWriteModelSectionsToSharedMemory = "csrs_frame_props.get_sections";

        public const string CSRSViewResults = "csrs_frame_props.view_section";

        public const string CSRSFramePropertiesDestruct = "csrs_frame_props.destruct|";

        #endregion //CSRSFramePropertiesGraphics

        #region CSRSPanelsGraphics

        /// <summary>
        /// Both panel calls use the csrs_panels module that the opening, plate buckling and meshing
        /// regions also call.
        /// </summary>
        public const string CSRSPanelsConstruct = "csrs_panels.construct|";

        public const string CSRSPanelsGenerate = "csrs_panels.auto_panel2|";



        #endregion//CSRSPanelsGraphics

        #region CSRSYieldAssessmentGraphics

        /// <summary>
        /// Startup function that initialises Patran for the Stress scanning
        /// </summary>
        public const string YIELDINGCONSTRUCT = "csrs_yield_assess.construct|";
        /// <summary>
        /// plot safety factor over stresses
        /// </summary>
        public const string YIELDINGSTRESSPLOT = "csrs_yield_assess.stress_plot|";
        /// <summary>
        /// Selects node on triggering the pick
        /// </summary>
        public const string YIELDINGSELECTNODE = "csrs_yield_assess.select_node|";
        /// <summary>
        /// Channeling Frame Number through Patran Commadn Console 
        /// </summary>
        public const string YIELDINGSELECTXLOC = "csrs_yield_assess.select_xloc|";
        /// <summary>
        /// Prepare Patran for Element Selection
        /// </summary>
        public const string YIELDINGPICKELEMENTSSTART = "csrs_yield_assess.select_elements|";
        /// <summary>
        /// Exit Node Selection by enabling panel fields and color picks in Patran
        /// </summary>
        public const string YIELDINGPICKELEMENTSEND = "csrs_yield_assess.done_select_elements|";
        /// <summary>
        /// Get Elements out of Constraint
        /// </summary>
        public const string YIELDINGSELECTSETROW = "csrs_yield_assess.get_set_elems|";
        /// <summary>
        /// Clear all elements selected
        /// </summary>
        public const string YIELDINGSELECTIONCLEAR = "csrs_yield_assess.clear_selection|";
        /// <summary>
        /// Apply FAT FACTOR OR ADJST23 Adustments
        /// </summary>
        public const string YIELDINGADJ2WLDnFATFACTORAPPLY = "csrs_yield_assess.adj2wld_fatfact_apply|";
        /// <summary>
        /// Reset FAT FACTOR OR ADJST23 Adustments
        /// </summary>
        public const string YIELDINGADJ2WLDnFATFACTORRESET = "csrs_yield_assess.reset_adj2wld_fatfact_data|";
        /// <summary>
        /// Shutdown Ritual
        /// </summary>
        public const string YIELDINGDESTRUCT = "csrs_yield_assess.destruct|";

        public const string YieldingElementSelectionMode = "csrs_yield_assess.elem_picking|";

        /// <summary>
        /// PatranCallbackArgs holds Export_FEMAP_csv_Done under the same csrs_yield_assess name
        /// with a ResultsExport segment.
        /// </summary>
        public const string ExportFEMAPCsv = "csrs_yield_assess.FEMAP_csv|";

        /// <summary>
        /// Sits in the yield region but calls the csrs_res_patran module, not csrs_yield_assess;
        /// its Done string in PatranCallbackArgs still uses csrs_yield_assess.
        /// </summary>
        public const string ExportPatranDB = "csrs_res_patran.patran_db|";
        #endregion //CSRSYieldAssessmentGraphics

        #region CSRSReportGraphics

        /// <summary>
        /// Each report image call has its own csrs_report_* module with a print function, while
        /// REPORTPRINT below calls print on csrs_report itself.
        /// </summary>
        public const string REPORTCOMPIMG = "csrs_report_comp.print|";

        public const string REPORTMESHIMG = "csrs_report_mesh.print|";

        public const string REPORTELEMGRPIMG = "csrs_report_elemgroup.print|";
        public const string REPORTFRMIMG = "csrs_report_frameprop.print|";

        public const string REPORTTNKIMG = "csrs_report_tankinfo.print|";

        /// <summary>
        /// expand_window and restore_window are a pair in csrs_report, as are the white, black and
        /// restore background calls below.
        /// </summary>
        public const string REPORTVIEWPORT = "csrs_report.expand_window|";

        public const string REPORTRESETVIEWPORT = "csrs_report.restore_window|";

        public const string REPORTPRINT = "csrs_report.print|";

        public const string REPORTWHITE = "csrs_report.white_background|";

        public const string REPORTBLACK = "csrs_report.black_background|";

        public const string REPORTBGRESTORE = "csrs_report.restore_background|";

        #endregion //CSRSReportGraphics


        #region NastranSoluiton
        /// <summary>
        /// Construct and destruct call csrs_solution, while the detach and close calls go to the
        /// csrs_XDBaccess and csrs_XDBresults modules.
        /// </summary>
        public const string NastranSolution_Construct = "csrs_solution.construct|";

        public const string NastranSolution_Destruct = "csrs_solution.destruct|";

        public const string NastranSolution_Detach = "csrs_XDBaccess.detach_XDB|";

        public const string NastranSolution_CloseViewer = "csrs_XDBresults.Done|";

        #endregion
        #region CSRSFMScreening

        public const string FMSCREENINGCONSTRUCT = "csrs_fmscreen.construct|";

        /// <summary>
        /// Despite its name, the value calls set_selection_limit, the same function name
        /// FASETSELECTIONLIMIT calls on csrs_fatassess.
        /// </summary>
        public const string FMPICKELEMENTSSTART = "csrs_fmscreen.set_selection_limit|";

        public const string FMSCREENINGDESTRUCT = "csrs_fmscreen.destruct|";

        #endregion //CSRSFMScreening

        #region CSRSFATscreening

        public const string FATSCREENINGCONSTRUCT = "csrs_fatscreen.construct|";

        public const string FATSCREENINGDONEPICK = "csrs_fatscreen.done_picking_elements|";

        public const string FATSCREENINGDESTRUCT = "csrs_fatscreen.destruct|";

        public const string FATSCREENNODEHIGHLIGHT = "csrs_fatscreen.plot_csys|";

        #endregion //CSRSFATscreening

        #region CSRSOpeningDefaults
        /// <summary>
        /// The opening calls all live in csrs_panels; openings_construct and openings_destruct are
        /// different functions from the construct call in the panels region.
        /// </summary>
        public const string CSRS_OD_Construct = "csrs_panels.openings_construct|";
        public const string CSRS_OD_CreatePanelOpening = "csrs_panels.create_opening|";
        /// <summary>
        /// Like NodeID, NewIDTyped and OpeningData here, this has no dotted function name and uses
        /// the "module|Name|" form seen in PatranCallbackArgs.
        /// </summary>
        public const string CSRS_OD_NewOpening = "csrs_panels|NewOpening|";
        public const string CSRS_OD_GetNodeId = "csrs_panels.get_nodeID|";
        public const string CSRS_OD_NodeID = "csrs_panels|NodeID|";
        public const string CSRS_OD_DonePickNodes = "csrs_panels.done_picking_nodes|";
        public const string CSRS_OD_GetOpeningById = "csrs_panels.get_opening_by_id|";
        /// <summary>
        /// Unlike its three "module|Name|" neighbours it has no trailing delimiter.
        /// </summary>
        public const string CSRS_OD_NewIDTyped = "csrs_panels|NewIDTyped";
        public const string CSRS_OD_PreviewOpening = "csrs_panels.preview_opening|";
        public const string CSRS_OD_ClearPreview = "csrs_panels.clear_preview|";
        public const string CSRS_OD_SaveOpening = "csrs_panels.save_opening|";
        public const string CSRS_OD_CopyOpening = "csrs_panels.copy_opening|";
        public const string CSRS_OD_PickNodeIdandXYZ = "csrs_panels.pick_nodeID_and_XYZ|";
        public const string CSRS_OD_GetXYZForNodeID = "csrs_panels.get_XYZ_for_NodeID|";
        public const string CSRS_OD_UnmarkOpening = "csrs_panels.unmark_openings|";
        public const string CSRS_OD_OpeningData = "csrs_panels|OpeningData|";
        public const string CSRS_OD_Destruct = "csrs_panels.openings_destruct|";
        /// <summary>
        /// Holds the same text as CSRS_OD_GetXYZForNodeID, so both names issue the identical
        /// get_XYZ_for_NodeID call.
        /// </summary>
        public const string CSRS_OD_CopyDefUpdate = "csrs_panels.get_XYZ_for_NodeID|";
        /// <summary>
        /// One placeholder; formatting with 7 gives "csrs_panels.copydef_begin|7|", keeping the
        /// trailing delimiter after the argument.
        /// </summary>
        public const string CopyDef_BeginNodePicking = "csrs_panels.copydef_begin|{0}|";
        /// <summary>
        /// Two placeholders, so string.Format needs at least two values: 7 and 12 give
        /// "csrs_panels.copydef_done|7|12|".
        /// </summary>
        public const string CopyDef_AcceptNodePicking = "csrs_panels.copydef_done|{0}|{1}|";
        public const string CopyDef_CloseSharedMemory = "Csrs_panels.copydef_closeshm|{0}|";
        #endregion // CSRSOpeningDefaults

        #region CSRSColumnBuckling

        /// <summary>
        /// Construct and destruct end with the delimiter but done_picking_elements does not.
        /// </summary>
        public const string CSRS_CB_Construct = "csrs_colbuck.construct|";

        public const string CSRS_CB_DonePicking = "csrs_colbuck.done_picking_elements";

        public const string CSRS_CB_Destruct = "csrs_colbuck.destruct|";

        #endregion //CSRSColumnBuckling


        #region CSRSPlateBuckling

        public const string CSRS_PB_Construct = "csrs_pbuck.construct|";   // it takes plottype as argument

        public const string CSRS_PB_Plot = "csrs_pbuck.plot|";

        /// <summary>
        /// Same function as CSRSPanels_Get_Plot_PanelList in the meshing region, but with the
        /// trailing delimiter, so the two strings are not equal.
        /// </summary>
        public const string CSRS_PB_PlotPanels = "csrs_panels.get_plot_panels|";

        public const string CSRS_PB_Destruct = "csrs_pbuck.destruct|";

        #endregion //CSRSPlateBuckling

        #region CSRSPanelMeshing


        /// <summary>
        /// None of the meshing calls end with the delimiter.
        /// </summary>
        public const string CSRSPanels_Write_PanelList = "csrs_panels.write_panel_list";

        public const string CSRSPanels_Get_Plot_PanelList = "csrs_panels.get_plot_panels";

        public const string CSRSPanel_Close_SHM = "csrs_panels.close_shm";

        

        #endregion //CSRSPanelMeshing

        #region CSRSFatigueAssessment
        public const string FACONSTRUCT = "csrs_fatassess.construct|";
        public const string FADESTRUCT = "csrs_fatassess.destruct|";
        public const string FASETSELECTIONLIMIT = "csrs_fatassess.set_selection_limit|";
        /// <summary>
        /// Equals CSRS_Elements_Picking plus the trailing delimiter; FASELECTNODE below is this
        /// same call with TRUE and NODE already appended.
        /// </summary>
        public const string FASELECTPICKING = "csrs_select.picking|";
        public const string FADONEPICKING = "csrs_fatassess.done_picking_elements|";
        /// <summary>
        /// A complete call with its two arguments embedded, so it can be issued as it stands.
        /// </summary>
        public const string FASELECTNODE = "csrs_select.picking|TRUE|NODE|";
        public const string FACLEAR = "csrs_fatassess.clear_all_prev_sel|";
        public const string FADRAW_SRP_NHS = "csrs_fatassess.draw_srp_n_srpnhs_line|";
        #endregion //CSRSFatigueAssessment


        #region CSRSReliefDisplacement
        /// <summary>
        /// Every call in this region addresses the csrs_rel_disp module and ends with the
        /// delimiter.
        /// </summary>
        public const string RELDISPCONSTRUCT = "csrs_rel_disp.construct|";
        public const string RELDISPDESTRUCT = "csrs_rel_disp.destruct|";
		public const string RELDISPSETCURNTGRP = "csrs_rel_disp.set_current_group|";
        public const string RELDISPSEGSRCH = "csrs_rel_disp.seg_search|";
        /// <summary>
        /// For calculation model the command needs to be called before the search as the 
        /// observers need to be in place for the call back to sync with the GUI 
        /// </summary>
        
        public const string RELDISPSHWSRCH = "csrs_rel_disp.ShowSearch|";
        public const string RELDISPUPDVIEW = "csrs_rel_disp.update_view|";
        public const string RELDISPCRTSEG = "csrs_rel_disp.create_segment|";
        public const string RELDISPDELSEG = "csrs_rel_disp.delete_segments|";
        public const string RELDISPGETLOC = " csrs_rel_disp.get_location|";
        public const string RELDISPDNEPICK = "csrs_rel_disp.done_picking|";
        /// <summary>
        /// Calculate and calculate_complete are separate functions with different capitalisation,
        /// so neither string can stand in for the other.
        /// </summary>
        public const string RELDISP = "csrs_rel_disp.Calculate|";
        public const string RELDISPCALCCOMPLETE = "csrs_rel_disp.calculate_complete|";
        public const string RELDISPSETCALCMTHD = "csrs_rel_disp.SetCalcMeth|";
        public const string RELDISPSETWEBDIR = "csrs_rel_disp.SetWebDir|";
        /// <summary>
        /// SelectRefNodes, AcceptRefNodes and CancelRefNodes form a set of three calls in the same
        /// module.
        /// </summary>
        public const string RELDISPSELNODES = "csrs_rel_disp.SelectRefNodes|";
        public const string RELDISPACPTNODES = "csrs_rel_disp.AcceptRefNodes|";
        public const string RELDISPCNCLNODES = "csrs_rel_disp.CancelRefNodes|";
		public const string RELDISPSETSEL = "csrs_rel_disp.set_selection|";
        public const string RELDISPGETBHDS = "csrs_rel_disp.get_calc_bheads|";
        #endregion //CSRSReliefDisplacement
    }
}
