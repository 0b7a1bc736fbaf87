using System;
using System.Collections.Generic;
using System.Linq;
using Csrs.DataModel.Entities;
using Infragistics.Documents.Excel;
using TORNENO.RuleEngine.RuleEngineCommand;

namespace TORNENO.RuleEngineWrapper.RuleEngineCommand
{
    // The native element attribute command and the export of the attribute tables the engine
    // writes for plates and stiffeners into workbooks.
    public partial class ManagedElementAttribute
    {
        public ManagedElementAttribute()
        {
            strPrefix = "REA";
            exceptionCmd = new TORNENO.RuleEngineWrapper.Exception.RuleEngineException();
            unsafe { ElemAttrCmd = (ElemAttrCommand*)Module1.@new((ulong)sizeof(ElemAttrCommand)); }
        }

        private unsafe void ReleaseCommand()
        {
            Module1.delete(ElemAttrCmd, (ulong)sizeof(ElemAttrCommand));
            ElemAttrCmd = null;
        }

        /// <summary>Hands the engine the ship: its type, the FE model's kind, the hull girder sections, whether the project has no wave loads.</summary>
        public unsafe void setShipData(PrincipleParticularsModel pp, ProjectModel proj, bool isProjectWithNoWaveLoad, int modelType, int sectionCount)
        {
            AEToAPDist = (float)pp.AEToAPDist.Value;
            ElemAttrCmd->shipType = (int)proj.GetShipType();
            ElemAttrCmd->noWaveLoad = (byte)(isProjectWithNoWaveLoad ? 1 : 0);
            ElemAttrCmd->modelType = modelType;
            ElemAttrCmd->sectionCount = sectionCount;
            GC.KeepAlive(this);
        }

        public unsafe void setCompartmentData(int shipType, List<TankDefinition> tanks)
        {
            ElemAttrCmd->shipType = shipType;
            ElemAttrCmd->tankCount = tanks.Count;
            GC.KeepAlive(this);
        }

        public unsafe void setFrames(IEnumerable<FrameLocation> frames)
        {
            ElemAttrCmd->frameCount = frames.Count();
            GC.KeepAlive(this);
        }

        /// <summary>The bulkheads' frames (an oil tanker's by the DHOT routine: the same frames).</summary>
        public unsafe void setBhdFrames(List<int> bulkheadFrames)
        {
            ElemAttrCmd->bhdCount = bulkheadFrames.Count;
            GC.KeepAlive(this);
        }

        public void setBhdFramesDHOT(List<int> bulkheadFrames) => setBhdFrames(bulkheadFrames);

        /// <summary>Works out the element attributes of the elements within the model's range; 0 on success, else the error code.</summary>
        public override unsafe int Execute()
        {
            errCode = ElemAttrInterface.ElemAttrCommand_Execute(ElemAttrCmd);
            GC.KeepAlive(this);
            return errCode;
        }

        private unsafe void ReadExcelPlatefile(bool isGross)
        {
            WriteWorkbook(ElemAttrInterface.ElemAttrCommand_Table(ElemAttrCmd, "Plate", isGross), "Plate");
        }

        private unsafe void ReadExcelStiffnerFile(bool isGross)
        {
            WriteWorkbook(ElemAttrInterface.ElemAttrCommand_Table(ElemAttrCmd, "Stiffener", isGross), "Stiffener");
        }

        /// <summary>Writes the table, a header row then one row per element, to its file; nothing when the engine exported none.</summary>
        private void WriteWorkbook(ElemAttrTable table, string sheetName)
        {
            if (table == null)
                return;
            Workbook workbook = new Workbook(WorkbookFormat.Excel2007);
            Worksheet worksheet = workbook.Worksheets.Add(sheetName);
            for (int c = 0; c < table.Columns.Length; c++)
                SetCellValueHeader(worksheet.Rows[0].Cells[c], table.Columns[c]);
            for (int r = 0; r < table.Rows.Count; r++)
                for (int c = 0; c < table.Rows[r].Length; c++)
                    SetCellValue(worksheet.Rows[r + 1].Cells[c], table.Rows[r][c]);
            SetColumnFormatting(worksheet);
            workbook.Save(table.FileName);
        }
    }
}
