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

        /// <summary>
        /// Builds the opening set by SetOpnData (under its first opening id) on its panels; -9
        /// when an opening of that id exists (it is then modified instead), 1 when it lies on no
        /// stored panel.
        /// </summary>
        public int CreateOpnPnl(bool preview)
        {
            int openingId = m_OpeningData?.OpeningIds.FirstOrDefault() ?? 0;
            if (PanelDb.Openings.ContainsKey(openingId))
                return errCode = -9;
            int elemNum = 0, nodeNum = 0;
            if (TextBuckling_CreateOpnPnl(true, ref elemNum, ref nodeNum) != 0)
                return errCode;
            if (!preview)
                PanelDb.Openings[openingId] = m_OpeningData.PanelIds.Where(PanelDb.Panels.ContainsKey).ToList();
            return errCode = 0;
        }

        /// <summary>Moves the openings set by SetOpnData to its panels; 1 when one of them was never built.</summary>
        public int ModifyOpngs()
        {
            List<int> openings = m_OpeningData?.OpeningIds ?? new List<int>();
            if (openings.Count == 0 || openings.Any(id => !PanelDb.Openings.ContainsKey(id)))
                return errCode = 1;
            foreach (int id in openings)
                PanelDb.Openings[id] = m_OpeningData.PanelIds.Where(PanelDb.Panels.ContainsKey).ToList();
            return errCode = 0;
        }

        /// <summary>
        /// Copies the opening of the item to each node of its copy list that is neither failed
        /// nor edited: a new opening (ids from NextId on) on the panels whose elements hold the
        /// node. A node on no panel fails its row; 1 when no copy was made.
        /// </summary>
        public int CopyDefinition(OpeningDefinitionDataItem item)
        {
            int nextId = item.NextId.Value ?? (PanelDb.Openings.Count == 0 ? 1 : PanelDb.Openings.Keys.Max() + 1);
            int copies = 0;
            foreach (CopyItem copy in item.CopyCollection ?? new System.Collections.ObjectModel.ObservableCollection<CopyItem>())
            {
                if (copy.IsFailed || copy.IsEdited)
                    continue;
                List<int> panels = c2cs.bzwv().ElementNodes.Where(e => PanelDb.Panels.ContainsKey(e.Key) && e.Value.Contains(copy.NodeId ?? 0)).Select(e => e.Key).ToList();
                if (panels.Count == 0)
                {
                    copy.IsFailed = true;
                    continue;
                }
                PanelDb.Openings[nextId + copies++] = panels;
            }
            return errCode = copies > 0 ? 0 : 1;
        }

        /// <summary>
        /// The distances of the opening from the web's edges, the opening centred on the web:
        /// (web height - opening height) / 2 each; error 1 when the opening is not lower than the web.
        /// </summary>
        public int GetD1AndD2(List<int> nodes, int modelDirection, double webHeight, double openingHeight, double thickness, List<double> distances)
        {
            if (openingHeight >= webHeight)
                return errCode = 1;
            distances.Add((webHeight - openingHeight) / 2);
            distances.Add((webHeight - openingHeight) / 2);
            return errCode = 0;
        }

        /// <summary>The height of the web the nodes span (their vertical extent); error 1 when a node has no coordinates.</summary>
        public int GetWebHeight(List<int> nodes, List<double> heights)
        {
            var coordinates = c2cs.bzwv().NodeCoordinates;
            if (nodes.Count == 0 || nodes.Any(n => !coordinates.ContainsKey(n)))
                return errCode = 1;
            heights.Add(nodes.Max(n => coordinates[n][2]) - nodes.Min(n => coordinates[n][2]));
            return errCode = 0;
        }
    }
}
