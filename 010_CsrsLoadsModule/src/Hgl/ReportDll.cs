/*
 * Builds and saves an Excel workbook: a Targets sheet with each load case's targets, then one
 * sheet per adjusted load case comparing before and after values at each position, placed beside
 * the grid file or in the temp folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Csrs.DataModel.Entities;
using Infragistics.Documents.Excel;

namespace Hgl.ReportDll
{
    /// <summary>
    /// The hull girder loads result summary (written from its caller, the hull girder loads
    /// screen): a workbook beside the model's grid file with the targets and, for each load case,
    /// the still water bending moment and shear force along the ship before and after adjustment.
    /// </summary>
    public static class ReportDll
    {
        /// <summary>Writes the summary; returns the file written.</summary>
        public static string ResultSummaryExcel(List<BalancingDTO> before, List<BalancingDTO> after, List<RuleEngineHGT> targets,
            Csrs.Common.CommonEntities.ModelType modelType, WorkbookFormat format, ICardmod card, string gridFileName)
        {
            var workbook = new Workbook(format);
            Worksheet summary = workbook.Worksheets.Add("Targets");
            // The card may be null, which leaves the ship type cell null.
            WriteRow(summary, 0, "Model type", modelType.ToString(), "Ship type", card?.ShipType.ToString());
            WriteRow(summary, 2, "Load case", "Description", "VBM target [kNm]", "HBM target [kNm]", "VSF target aft [kN]", "VSF target fwd [kN]");
            int row = 3;
            foreach (RuleEngineHGT target in targets ?? new List<RuleEngineHGT>())
                WriteRow(summary, row++, target.LC_ID, target.LC_Desc, target.targetVBMDefault, target.targetHBMDefault, target.vsfTargetAft, target.vsfTargetFwd);

            foreach (BalancingDTO adjusted in after ?? new List<BalancingDTO>())
            {
                // Before values are matched by LoadCaseId; a case with no match is compared
                // against a new BalancingDTO.
                BalancingDTO original = before?.FirstOrDefault(b => b.LoadCaseId == adjusted.LoadCaseId) ?? new BalancingDTO();
                Worksheet sheet = workbook.Worksheets.Add("LC " + adjusted.LoadCaseId);
                WriteRow(sheet, 0, "X [m]", "VBM before [kNm]", "VBM after [kNm]", "VSF before [kN]", "VSF after [kN]");
                // Positions come from the adjusted case, else the original one; each position gets
                // one row, starting at row 1.
                List<double> x = adjusted.FrameDist ?? original.FrameDist ?? new List<double>();
                for (int i = 0; i < x.Count; i++)
                    WriteRow(sheet, i + 1, x[i], At(original.VBM, i), At(adjusted.VBM, i), At(original.VSF1, i), At(adjusted.VSF1, i));
                // One blank row is left after the data: with 10 positions, data fill rows 1 to 10
                // and the maximums go on row 12.
                WriteRow(sheet, x.Count + 2, "Maximum", original.MaximumBendingMoment, adjusted.MaximumBendingMoment, original.MaximumShearForce, adjusted.MaximumShearForce);
            }

            string folder = string.IsNullOrEmpty(gridFileName) ? Path.GetTempPath() : Path.GetDirectoryName(Path.GetFullPath(gridFileName));
            // A grid file ship.grd gives ship_ResultSummary.xlsx in its own folder; with no grid
            // file, HullGirderLoads_ResultSummary.xlsx goes in the temp folder.
            string name = string.IsNullOrEmpty(gridFileName) ? "HullGirderLoads" : Path.GetFileNameWithoutExtension(gridFileName);
            string file = Path.Combine(folder, name + "_ResultSummary.xlsx");
            workbook.Save(file);
            return file;
        }

        /// <summary>
        /// Gives null for a missing list or an index past its end, so a shorter list writes null
        /// cells instead of throwing.
        /// </summary>
        private static object At(List<double> values, int index) => values != null && index < values.Count ? (object)values[index] : null;

        private static void WriteRow(Worksheet sheet, int row, params object[] values)
        {
            for (int column = 0; column < values.Length; column++)
                sheet.Rows[row].Cells[column].Value = values[column];
        }
    }
}
