using System.Windows;

namespace Csrs.Common.Constants
{
    /// <summary>
    /// Represents common error contansts class
    /// </summary>
    public class Stage2UIErrors
    {
        //SB0001 - MIN DESIGN BALLAST VALIDATION
        public const string MinDesignBallastValidation = "SB0001";

        //STD0001 - ENTER Y AND Z COORDINATES
        public const string EnterYZCoordinates="STD0001";

        //GBC0001 - AFT FRAME NUMBER VALIDATION
        public const string AftFrameNumberValidation = "GBC0001";
        /// <summary>
        /// GBC codes do not run in order by line: GBC0012 comes before GBC0006, so check the
        /// values, not their position, for the next free one.
        /// </summary>
        public const string FwdFrameNumberValidation = "GBC0002";
        public const string NodeIdExistValidation = "GBC0003";
        public const string NodeIdNotFound = "GBC0004";
        public const string FrameNumberOutsideRange = "GBC0005";
        public const string OrdinaryFramesBoundaryConstraints = "GBC0012";
        public const string FrameNumberPropertiesTobeCalculatedInFrameProps="GBC0006";
        public const string SharedMemorySuccessfullyWritten = "GBC0007";
        //GCL2315 - MAX NODE ID ZERO
        public const string MaxNodeIdZero = "GCL2315";
        //GLL0001 - NO TANKS SELECTED IN COMPARTMENT FOLDER
        public const string NoTanksSelectedInCompartmentFolder = "GLL0001";
    }
}
