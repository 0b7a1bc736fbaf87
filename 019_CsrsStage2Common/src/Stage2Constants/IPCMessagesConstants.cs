namespace Csrs.Stage2.Common.Stage2Constants
{
    /// <summary>
    /// Message texts exchanged with Patran. They must match the texts on the Patran side character
    /// for character, including case and the '|' separators.
    /// </summary>
    public class IPCMessagesConstants
    {
        #region Interprocess Communication (IPC) message constants ...

        /// <summary>
        /// FE Model import
        /// </summary>
        public const string FEModelImported = "FileImported";

        public const string FEModel_DataWritten = "FEModel_DataWritten";

        public const string FEModel_Activated = "FEModel_Activated";

        /// <summary>
        /// Local Loads IPCs - returned from Patran.
        /// </summary>
        public const string LocalLoads_NoTanksDetected = "No Tanks detected.|";

        public const string LocalLoads_ValidTank = "Valid Tank is currently posted.|";
        /// <summary>
        /// Same text as LocalLoads_NoTanksPosted except for the trailing '|', so the two never
        /// compare equal.
        /// </summary>
        public const string LocalLoads_NoTanks = "No Tanks are currently posted.";
        public const string LocalLoads_NoTanksPosted = "No Tanks are currently posted.|";

        /// <summary>
        /// Patran handshake
        /// </summary>
        public const string PatranHandle = "PatranHandle";

        /// <summary>
        /// Handshake state texts; the code matches them as exact strings.
        /// </summary>
        public const string PatranIDLEMessage = "IDLE";
        public const string PatranERRORMessage = "ERROR";

        /// <summary>
        /// IPCs to load Groups into Group Management
        /// </summary>
        public const string GroupsImported = "GroupNamesImported";

        /// <summary>
        /// Unlike the other constants, this one is lower case and has no '|' separators.
        /// </summary>
        public const string GroupsCount = "csrs_group_elem_counts";

        /// <summary>
        /// These texts use the form section|event, but unlike most later ones they carry no
        /// trailing '|'.
        /// </summary>
        public const string StiffenerDataWritten = "StiffenerMap|DataWritten";
        public const string NoStiffenersFound = "StiffenerMap|No sections found";

        /// <summary>
        /// Boundary condition IPCs and constants
        /// </summary>
        public const string BoundaryConditions = "GlobalConstraints";

        /// <summary>
        /// Key texts for the boundary condition exchange; a key changed here no longer matches the
        /// texts on the Patran side.
        /// </summary>
        public const string BoundaryConditions_NodeId = "NodeID";
        public const string BoundaryConditions_MaxIds = "MaxIds";
        public const string BoundaryConditions_FENodeCoords = "FENodeCoords";
        public const string BoundaryConditions_IsNodeExist = "IsNodeExist";
        public const string BoundaryConditions_FrameID = "FrameID";
        public const string BoundaryConditions_ShrMemIsSuccess = "ShrmemIsSuccess";

        /// <summary>
        /// Frame Property
        /// </summary>
        public const string FrameProperty_SectionsCreated = "FrameProperty|SectionsCreated|";

        public const string FrameProperty_SectionsDataWritten = "FrameProperty|SectionsWritten|";
        public const string FrameProperty_Constructed = "FrameProperty|Constructed";

        /// <summary>
        /// Compartment Information Cargo
        /// </summary>
        public const string CompartmentInformationCargo_SelectedCompartmentsInPatran = "SelectDefinedCompartment|";

        /// <summary>
        /// Solution 
        /// </summary>
        public const string NastranSolution = "Solution";

        public const string NastranSolution_Constructed = "Solution|Constructed|";

        /// <summary>
        /// Initialize the HDF5
        /// </summary>
        public const string HDF5Init = "ElemAttrib|HDF5_Initialized|";

        /// <summary>
        /// Close the Stiffener Map shared memory
        /// </summary>
        public const string StiffMapShemmClose = "StiffenerMap|SharedMemoryClosed|";

        public const string FatScreen_Elem_Written = "FatScreen|ElementsWritten|";

        public const string FatScreen_Node_Selected = "FatScreen|Selected_NodeID|";

        /// <summary>
        /// Used to notify Patran that Elements for the Column Buckling case are available in Shared Memory
        /// </summary>
        public const string ColBuck_Elem_Written = "ColBuck|ElementsWritten|";

        /// <summary>
        /// Notify Patran that Element Ids are written for the group
        /// </summary>
        public const string Group_Elem_Ids_Written = "Group|Elem_ids_written|";

        /// <summary>
        /// Group Shared memory modified
        /// </summary>
        public const string Group_SHM_Modified = "Group|SHM|Modified|";

        /// <summary>
        /// Patran notification messages
        /// </summary>
        public const string Group_Modified = "Group|Modified|";

        /// <summary>
        /// Group panel IDs are available notificaiton message
        /// </summary>
        public const string Group_Pnl_Ids_Written = "csrs_panels|Group_panel_ids_written|";

        /// <summary>
        /// Relative Displacement IPCs
        /// </summary>
        public const string RelDisp_Segment_Data = "csrs_rel_disp|SegmentData|";

        public const string RelDisp_New_SegmentID = "csrs_rel_disp|NewSegmentID|";
        public const string RelDisp_Xloc = "csrs_rel_disp|XLocation|";
        public const string RelDisp_Calc_Ready = "csrs_rel_disp|CalcDataReady|";

        /// <summary>
        /// IPC for bow rake reliability data 
        /// </summary>
        public const string BRRRelDisp_Calc_Ready = "csrs_BRRrel_disp|CalcDataReady|";

        /// <summary>
        /// Starts the relative displacement calculation; BRRRelDisp_Calc is the bow/rake version of
        /// the same message.
        /// </summary>
        public const string RelDisp_Calc = "csrs_rel_disp|Calculate|";

        /// <summary>
        /// IPC for bow/rake reliability data
        /// </summary>
        public const string BRRRelDisp_Calc = "csrs_BRRrel_disp|Calculate|";

        public const string RelDisp_SHM_CLSD = "csrs_rel_disp|SharedMemClosed|";

        /// <summary>
        /// IPC for bow/rake reliability data
        /// </summary>
        public const string BRRRelDisp_SHM_CLSD = "csrs_BRRrel_disp|SharedMemClosed|";

        /// <summary>
        /// This text uses the "csrs_tankloads" prefix, not "csrs_rel_disp", and the spelling
        /// "upading" must stay as it is to match.
        /// </summary>
        public const string RelDisp_upading_inb_hpr = "csrs_tankloads|done_upading_inb_hpr_slnt_lsp_elems|";
        #endregion

        /// <summary>
        /// Model XYZ Bounds
        /// </summary>
        public const string Model_XYZ_Bounds = "Model_XYZ_Bounds";
    }
}
