using System.ComponentModel;
namespace Csrs.Stage2.Common.Stage2Constants
{
    /// <summary>
    /// Enumeration defines the constants related to shared memories.
    /// </summary>
    public enum SharedMemoryConstants
    {
       
        /// <summary>
        /// FEModelData
        /// </summary>
        [Description("FEModelData")]
        SH_MEM_FEData = 1,


        /// <summary>
        /// Tank_Detection
        /// </summary> 
        [Description("TankDetection")]
        SH_MEM_TankKDetection = 2,

        /// <summary>
        /// SH_MEM_DynamicPortNumber
        /// </summary>
        [Description("Shared memory for sharing dynamic port number ")]
        SH_MEM_DynamicPortNumber = 3,


        /// <summary>
        /// Stiffener Data
        /// </summary>
        [Description("Shared memory for Stiffener data")]
        SH_MEM_StiffenerData = 4,

             
        /// <summary>
        /// BoundaryConditions
        /// </summary>
        [Description("BoundaryConditions")]
        SH_MEM_BoundaryConditions = 5,

        /// <summary>
        /// FrameProperties
        /// </summary>
        [Description("FrameProperties")]
        SH_MEM_FrameProperties = 6,

        /// <summary>
        /// FrameProperties_ViewResults
        /// </summary>
        [Description("FrameProperties_ViewResults")]
        SH_MEM_FrameProperties_PlotResults = 7,

        /// <summary>
        /// ColumnBuckling
        /// </summary> 
        [Description("ColumnBuckling")]
        SH_MEM_ColumnBuckling = 8,

        /// <summary>
        /// ColumnBuckling_KeyInMode
        /// </summary>
        [Description("ColumnBuckling_KeyInMode")]
        SH_MEM_ColumnBuckling_KeyInMode = 9,

        /// <summary>
        /// FineMeshScreeningWrite
        /// </summary> 
        [Description("FineMeshScreeningWrite")]
        SH_MEM_FineMeshScreeningWrite = 10,

        /// <summary>
        /// SH_MEM_FatigueScreening
        /// </summary> 
        [Description("FatigueScreening")]
        SH_MEM_FatigueScreening = 11,


        /// <summary>
        /// Values 12 to 14 are unused, so a loop from the lowest to the highest value would hit
        /// numbers that are not defined members.
        /// </summary>
        [Description("Reports")]
        SH_MEM_Reports = 15,

        /// <summary>
        /// SH_MEM_PanelBuckling
        /// </summary> 
        [Description("PanelBuckling")]
        SH_MEM_PanelBuckling = 16,

        /// <summary>
        /// FatigueScreening_Elements
        /// </summary> 
        [Description("FatigueScreening_ElementS")]
        SH_MEM_FatigueScreening_Elements = 17,

        /// <summary>
        /// FineMeshScreeningRead
        /// </summary> 
        [Description("FineMeshScreeningRead")]
        SH_MEM_FineMeshScreeningRead = 18,

        /// <summary>
        /// FatigueAssessmentWrite
        /// </summary> 
        [Description("FatigueAssessmentWrite")]
        SH_MEM_FatigueAssessmentWrite = 19,

        /// <summary>
        /// FatigueAssessmentRead
        /// </summary> 
        [Description("FatigueAssessmentRead")]
        SH_MEM_FatigueAssessmentRead = 20,

        /// <summary>
        /// Two separate identifiers, so the two copy-definition buffers can be held at the same
        /// time without overwriting each other.
        /// </summary>
        [Description("CopyDefintionSharedMemory1")]
        SH_MEM_CopyDefintion1 = 21,
        [Description("CopyDefintionSharedMemory2")]
        SH_MEM_CopyDefintion2 = 22,

        /// <summary>
        /// SH_MEM_RelativeDisplacement
        /// </summary> 
        [Description("RelativeDisplacement")]
        SH_MEM_RelativeDisplacement = 23,

        /// <summary>
        /// The numbers are set explicitly, so members can be added or reordered without shifting
        /// existing identifiers; reusing a number would merge two channels.
        /// </summary>
        [Description("LocalModelFEData")]
        SH_MEM_LocalModelFEData = 24
    }

   

 
}
