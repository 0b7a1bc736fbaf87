using System.Collections.Generic;
using System.Linq;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModelEntities.Model;
using Csrs.LDCSDataAccessWrapper;

namespace Csrs.LoadsModule.ViewModels
{
    /// <summary>
    /// The steps the load case control screens take on the pressure load case data when they are
    /// left: the data is written out for the pressure calculation (as SaveLDCS ends).
    /// </summary>
    public static class UpdatePatterns
    {
        /// <summary>Set once the hydrostatic patterns were handed on.</summary>
        public static bool IsHSUpdated { get; private set; }

        /// <summary>Writes the load case data without tank rows (WritePressureResultNoTanks).</summary>
        public static void InitUpdate(DACProcessMasterData processMaster, ref List<LoadCaseData> loadCaseData)
        {
            processMaster.WritePressureResultNoTanks(ref loadCaseData);
        }

        public static void SetHSUpdate()
        {
            IsHSUpdated = true;
        }
    }

    /// <summary>Writes the load case data with a row per tank (WritePressureResult).</summary>
    public static class UploadPatterns
    {
        public static void InitUpload(DACProcessMasterData processMaster, ref List<LoadCaseData> loadCaseData)
        {
            processMaster.WritePressureResult(ref loadCaseData);
        }
    }

    /// <summary>The load case data of an analysis type.</summary>
    public static class LoadCaseService
    {
        /// <summary>
        /// The cases of the analysis type named (Strength or Fatigue); for Both (or any other name)
        /// all of them.
        /// </summary>
        public static List<LoadCaseData> FilterLoadCaseData(string analysisType, List<LoadCaseData> loadCaseData)
        {
            if (analysisType == LDCSAnalysisType.Strength.ToString())
                return loadCaseData.Where(x => x.AnalysisType == (int)ModelEnum.AnalysisType.STRENGTH).ToList();
            if (analysisType == LDCSAnalysisType.Fatigue.ToString())
                return loadCaseData.Where(x => x.AnalysisType == (int)ModelEnum.AnalysisType.FATIGUE).ToList();
            return loadCaseData.ToList();
        }
    }
}
