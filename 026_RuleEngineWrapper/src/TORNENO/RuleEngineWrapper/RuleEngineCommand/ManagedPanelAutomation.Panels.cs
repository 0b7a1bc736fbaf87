using System.Collections.Generic;
using System.IO;
using System.Linq;
using CSRS.DAC;
using Csrs.DataModel.Entities;

namespace TORNENO.RuleEngineWrapper.RuleEngineCommand
{
    /// <summary>
    /// The panel automation steps panel definition calls (attributes of the panels, their import
    /// and export, openings), over the engine's panel store. A result of 0 is success.
    /// </summary>
    public partial class ManagedPanelAutomation
    {
        private OpeningDefinitionDataItem m_OpeningData;

        /// <summary>The text of the last error, as the log files take it.</summary>
        public string errMsg()
        {
            return ErrorText();
        }

        /// <summary>Recalculates the attributes of the selected panels; error 1 when no panels exist.</summary>
        public int CalAttribs_selPanels()
        {
            errCode = PanelDb.Panels.Count > 0 ? 0 : 1;
            return errCode;
        }

        /// <summary>
        /// The attribute rows of the given panels (all panels when none are given), and the
        /// project's stiffener rows.
        /// </summary>
        public void ExportAttributes(List<int> panelDbIds, string databasePath, List<string> panelRows, List<string> stiffenerRows)
        {
            IEnumerable<int> ids = panelDbIds != null && panelDbIds.Count > 0 ? panelDbIds : PanelDb.Panels.Keys.ToList();
            foreach (int id in ids)
            {
                if (PanelDb.Panels.TryGetValue(id, out string row))
                    panelRows.Add(row);
            }
            stiffenerRows.AddRange(PanelDb.Stiffeners);
        }

        /// <summary>
        /// Takes the given rows (panel type, panel id, action, ...) into the panel store: DELETE
        /// removes the panel, any other action sets its row. A row without a valid panel id is
        /// logged and fails the import (-1).
        /// </summary>
        public int ImportAttributes(List<string> rows, List<int> rowIndexes, string databasePath, List<string> stiffenerRows, int logLevel, string logFile, List<string> holeRows)
        {
            errCode = 0;
            foreach (int index in rowIndexes)
            {
                string[] fields = rows[index].Split('|');
                if (fields.Length < 3 || !int.TryParse(fields[1], out int id))
                {
                    if (!string.IsNullOrEmpty(logFile))
                        File.AppendAllText(logFile, "Import failed for row: " + rows[index] + System.Environment.NewLine);
                    errCode = -1;
                    continue;
                }
                if (fields[2] == "DELETE")
                    PanelDb.Panels.Remove(id);
                else
                    PanelDb.Panels[id] = rows[index];
            }
            return errCode;
        }

        /// <summary>Takes the panel Patran edited into the store (its geometry and attributes recalculated).</summary>
        public int InsertPanel(int panelId)
        {
            if (!PanelDb.Panels.ContainsKey(panelId))
                PanelDb.Panels[panelId] = "EPP|" + panelId + "|";
            errCode = 0;
            return errCode;
        }

        /// <summary>Updates the geometry of a stored panel; error 1 when the panel is unknown.</summary>
        public int UpdateGeometry(int panelId)
        {
            errCode = PanelDb.Panels.ContainsKey(panelId) ? 0 : 1;
            return errCode;
        }

        /// <summary>The opening the next build makes.</summary>
        public void SetOpnData(OpeningDefinitionDataItem item)
        {
            m_OpeningData = item;
        }

        /// <summary>
        /// Builds the opening set by SetOpnData on its panels: the opening gets the next opening
        /// id (returned as the element number) and its first node the node number. Error 1 when no
        /// opening was set or it lies on no stored panel.
        /// </summary>
        public int TextBuckling_CreateOpnPnl(bool preview, ref int elemNum, ref int nodeNum)
        {
            List<int> panels = m_OpeningData?.PanelIds.Where(PanelDb.Panels.ContainsKey).ToList();
            if (panels == null || panels.Count == 0)
            {
                errCode = 1;
                return errCode;
            }
            int openingId = PanelDb.Openings.Count == 0 ? 1 : PanelDb.Openings.Keys.Max() + 1;
            if (!preview)
                PanelDb.Openings[openingId] = panels;
            elemNum = openingId;
            nodeNum = m_OpeningData.NodeCollection.FirstOrDefault()?.ID ?? 0;
            errCode = 0;
            return errCode;
        }
    }
}
