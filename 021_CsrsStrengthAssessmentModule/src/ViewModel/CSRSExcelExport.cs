using System.Collections.Generic;
using System.IO;
using System.Linq;
using Csrs.DataModel.Entities;
using Csrs.DataModelModule;
using Infragistics.Documents.Excel;
using TORNENO.RuleEngineWrapper.DAC;

namespace Csrs.StrengthAssessmentModule.ViewModel
{
    /// <summary>
    /// The panel buckling results exported to a workbook, written from its callers (the panel
    /// buckling screen's Excel export and comparison table): the rows the rule engine holds for
    /// the load cases given, of the panels given, on the sheet "Panel Buckling" of a workbook in
    /// the verification folder of the activated model. With the worst load case, each panel has
    /// one row: that of its load case with the highest panel utilisation.
    /// </summary>
    public class CSRSExcelExport
    {
        public static readonly string[] Headers =
        {
            "Panel ID", "Load Case", "Sigma-X", "Sigma-Y", "Tau", "Psi-X", "Psi-Y", "Cx", "Cy", "Ctau",
            "Plate Utilization", "Stiffener Mode", "Stiffener Utilization", "Overall Utilization", "Panel Utilization"
        };

        public CSRSExcelExport(WorkbookFormat format, int modelId, bool worstLoadCase, List<int> loadCases, List<int> panels, string name = "PanelBuckling")
        {
            ModelId = modelId;
            Rows = ReadRows(loadCases, panels);
            if (worstLoadCase)
                Rows = Rows.GroupBy(r => r.PanelID).Select(g => g.OrderByDescending(r => r.PanelEfficiency).First()).ToList();

            var workbook = new Workbook(format);
            Worksheet sheet = workbook.Worksheets.Add("Panel Buckling");
            for (int column = 0; column < Headers.Length; column++)
                sheet.Rows[0].Cells[column].Value = Headers[column];
            int row = 1;
            foreach (EppDTO r in Rows)
            {
                object[] values = { r.PanelID, r.LCID, r.SigmaX, r.SigmaY, r.Tau, r.PsiX, r.PsiY, r.CX, r.CY, r.CTau,
                    r.PlateEfficiency, r.Mode, r.StiffenerEfficiency, r.OverallEfficiency, r.PanelEfficiency };
                for (int column = 0; column < values.Length; column++)
                    sheet.Rows[row].Cells[column].Value = values[column];
                row++;
            }

            string folder = ModelManager.GetVerificationFolderPath();
            Directory.CreateDirectory(folder);
            FileName = Path.Combine(folder, name + (format == WorkbookFormat.Excel2007MacroEnabled ? ".xlsm" : ".xlsx"));
            workbook.Save(FileName);
        }

        /// <summary>The model the results are of.</summary>
        public int ModelId { get; }

        /// <summary>The rows exported.</summary>
        public List<EppDTO> Rows { get; }

        /// <summary>The workbook written.</summary>
        public string FileName { get; }

        private static List<EppDTO> ReadRows(List<int> loadCases, List<int> panels)
        {
            var rows = new List<EppDTO>();
            var dal = new DataAccess();
            var wanted = new HashSet<int>(panels);
            foreach (int loadCase in loadCases.Distinct())
            {
                var caseRows = new List<EppDTO>();
                dal.ReadPanelBucklingResults(loadCase, caseRows);
                rows.AddRange(caseRows.Where(r => wanted.Contains(r.PanelID)));
            }
            return rows;
        }
    }
}
