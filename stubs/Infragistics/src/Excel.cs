// Stand-in for Infragistics.Documents.Excel: a workbook of worksheets, rows and formatted cells,
// kept in memory and saved as a real .xlsx through ClosedXML.
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using ClosedXML.Excel;

namespace Infragistics.Documents.Excel
{
    /// <summary>
    /// Only two formats exist in this stub; the Infragistics enum also has others, such as
    /// Excel97To2003.
    /// </summary>
    public enum WorkbookFormat { Excel2007, Excel2007MacroEnabled }

    public enum ExcelDefaultableBoolean { Default, False, True }

    /// <summary>The groups of a cell format that a cell's own format sets (All: every group).</summary>
    [System.Flags]
    public enum WorksheetCellFormatOptions { None = 0, ApplyNumberFormatting = 1, ApplyAlignmentFormatting = 2, ApplyFontFormatting = 4, ApplyBorderFormatting = 8, ApplyFillFormatting = 16, ApplyProtectionFormatting = 32, All = 63 }

    /// <summary>
    /// Only these four values exist in this stub; the Infragistics enum also has others, such as
    /// General, Fill and Justify. Write maps each value by name onto the ClosedXML alignment of the
    /// same name.
    /// </summary>
    public enum HorizontalCellAlignment { Default, Left, Center, Right }

    public enum VerticalCellAlignment { Default, Top, Center, Bottom }

    public class WorkbookColorInfo
    {
        public WorkbookColorInfo(Color color)
        {
            Color = color;
        }

        public Color? Color { get; }
    }

    public abstract class CellFill
    {
        public static CellFillPattern CreateSolidFill(Color color)
        {
            return new CellFillPattern(color);
        }
    }

    public class CellFillPattern : CellFill
    {
        internal CellFillPattern(Color color)
        {
            Color = color;
        }

        public Color Color { get; }
    }

    public class WorkbookFont
    {
        public ExcelDefaultableBoolean Bold { get; set; }
        public WorkbookColorInfo ColorInfo { get; set; }
    }

    public class WorksheetCellFormat
    {
        public ExcelDefaultableBoolean WrapText { get; set; }
        public HorizontalCellAlignment Alignment { get; set; }
        public VerticalCellAlignment VerticalAlignment { get; set; }
        public CellFill Fill { get; set; }
        public WorkbookFont Font { get; } = new WorkbookFont();
        /// <summary>Excel number format, e.g. "0.000".</summary>
        public string FormatString { get; set; }
        public WorkbookColorInfo TopBorderColorInfo { get; set; }
        public WorkbookColorInfo BottomBorderColorInfo { get; set; }
        public WorkbookColorInfo LeftBorderColorInfo { get; set; }
        public WorkbookColorInfo RightBorderColorInfo { get; set; }
        public ExcelDefaultableBoolean ShrinkToFit { get; set; }
        public WorksheetCellFormatOptions FormatOptions { get; set; }
    }

    public class WorksheetCell
    {
        public object Value { get; set; }
        public WorksheetCellFormat CellFormat { get; } = new WorksheetCellFormat();
        public WorksheetCellComment Comment { get; set; }
        /// <summary>The values a cell accepts (a drop-down list in Excel).</summary>
        public DataValidationRule DataValidationRule { get; set; }
    }

    /// <summary>Rich text, here its plain text.</summary>
    public class FormattedString
    {
        public FormattedString(string text)
        {
            Text = text;
        }

        public string Text { get; }

        public override string ToString() => Text;
    }

    public class WorksheetCellComment
    {
        public FormattedString Text { get; set; }

        /// <summary>The size of the comment box; Excel sizes it itself here.</summary>
        public void SetBoundsInTwips(Worksheet worksheet, System.Windows.Rect bounds)
        {
        }
    }

    public abstract class DataValidationRule
    {
    }

    /// <summary>A cell that accepts one of a list of values.</summary>
    public class ListDataValidationRule : DataValidationRule
    {
        public object[] Values { get; private set; } = new object[0];

        public void SetValues(params object[] values)
        {
            Values = values;
        }
    }

    /// <summary>Cells merged into one: its value and format are those of the first cell, which it stands in.</summary>
    public class WorksheetMergedCellsRegion : WorksheetCell
    {
        public int FirstRow { get; internal set; }
        public int FirstColumn { get; internal set; }
        public int LastRow { get; internal set; }
        public int LastColumn { get; internal set; }
    }

    public class WorksheetMergedCellsRegionCollection : IEnumerable<WorksheetMergedCellsRegion>
    {
        private readonly Worksheet sheet;
        private readonly List<WorksheetMergedCellsRegion> regions = new List<WorksheetMergedCellsRegion>();

        internal WorksheetMergedCellsRegionCollection(Worksheet sheet)
        {
            this.sheet = sheet;
        }

        /// <summary>
        /// This stub checks neither bounds nor overlap with earlier regions, unlike Infragistics,
        /// which rejects a region that overlaps another. The region also replaces the cell object
        /// at its first position, so any value or format set on that cell beforehand is dropped.
        /// Load therefore copies the value over itself.
        /// </summary>
        public WorksheetMergedCellsRegion Add(int firstRow, int firstColumn, int lastRow, int lastColumn)
        {
            var region = new WorksheetMergedCellsRegion { FirstRow = firstRow, FirstColumn = firstColumn, LastRow = lastRow, LastColumn = lastColumn };
            sheet.Rows[firstRow].Cells.Items[firstColumn] = region;
            regions.Add(region);
            return region;
        }

        public IEnumerator<WorksheetMergedCellsRegion> GetEnumerator() => regions.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => regions.GetEnumerator();
    }

    public class WorkbookSaveOptions
    {
    }

    /// <summary>Rows of a worksheet, or cells of a row, by 0-based index, made on first use.</summary>
    public class WorksheetItemCollection<T> : IEnumerable<T> where T : new()
    {
        internal readonly SortedDictionary<int, T> Items = new SortedDictionary<int, T>();

        /// <summary>The items used so far, in index order.</summary>
        public IEnumerator<T> GetEnumerator() => Items.Values.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => Items.Values.GetEnumerator();

        public T this[int index]
        {
            get
            {
                if (!Items.TryGetValue(index, out T item))
                    Items[index] = item = new T();
                return item;
            }
        }
    }

    public class WorksheetCellCollection : WorksheetItemCollection<WorksheetCell>
    {
    }

    public class WorksheetRow
    {
        public WorksheetCellCollection Cells { get; } = new WorksheetCellCollection();
    }

    public class WorksheetRowCollection : WorksheetItemCollection<WorksheetRow>, IEnumerable<WorksheetRow>
    {
        /// <summary>One past the last row used.</summary>
        public int Count => Items.Count == 0 ? 0 : Items.Keys.Max() + 1;

        /// <summary>The rows from the first to the last used one.</summary>
        public IEnumerator<WorksheetRow> GetEnumerator()
        {
            for (int i = 0; i < Count; i++)
                yield return this[i];
        }

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class FrozenPaneSettings
    {
        public int FrozenRows { get; set; }
        public int FrozenColumns { get; set; }
    }

    public class WorksheetDisplayOptions
    {
        public bool PanesAreFrozen { get; set; }
        public FrozenPaneSettings FrozenPaneSettings { get; } = new FrozenPaneSettings();
    }

    public class Worksheet
    {
        internal Worksheet(string name)
        {
            Name = name;
            MergedCellsRegions = new WorksheetMergedCellsRegionCollection(this);
        }

        public WorksheetMergedCellsRegionCollection MergedCellsRegions { get; }

        public string Name { get; set; }
        public WorksheetRowCollection Rows { get; } = new WorksheetRowCollection();
        public WorksheetDisplayOptions DisplayOptions { get; } = new WorksheetDisplayOptions();
        /// <summary>Column width in 1/256 of a character; 0 leaves the default.</summary>
        public int DefaultColumnWidth { get; set; }
    }

    public class WorksheetCollection : IEnumerable<Worksheet>
    {
        private readonly List<Worksheet> sheets = new List<Worksheet>();

        public Worksheet Add(string name)
        {
            var sheet = new Worksheet(name);
            sheets.Add(sheet);
            return sheet;
        }

        public int Count => sheets.Count;
        public Worksheet this[int index] => sheets[index];
        public Worksheet this[string name] => sheets.Find(s => s.Name == name);
        public IEnumerator<Worksheet> GetEnumerator() => sheets.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => sheets.GetEnumerator();
    }

    public class Workbook
    {
        public Workbook()
        {
        }

        /// <summary>
        /// The format argument is ignored in this stub, and every save writes .xlsx through
        /// ClosedXML. In Infragistics, the workbook's format decides the kind of file written.
        /// </summary>
        public Workbook(WorkbookFormat format)
        {
        }

        public WorksheetCollection Worksheets { get; } = new WorksheetCollection();

        /// <summary>The file format to save in; workbooks are saved as .xlsx.</summary>
        public void SetCurrentFormat(WorkbookFormat format)
        {
        }

        /// <summary>Whether the file is an encrypted workbook: the stand-in writes none.</summary>
        public static bool IsWorkbookEncrypted(string fileName) => false;

        /// <summary>Reads an .xlsx file: its sheets with the values of their cells.</summary>
        public static Workbook Load(string fileName)
        {
            return Load(fileName, new WorkbookLoadOptions());
        }

        /// <summary>
        /// The options are ignored in this stub, and only cell values and merged ranges are read.
        /// Infragistics also loads cell formats, comments and other workbook settings.
        /// </summary>
        public static Workbook Load(string fileName, WorkbookLoadOptions options)
        {
            var workbook = new Workbook();
            using (var book = new XLWorkbook(fileName))
            {
                foreach (IXLWorksheet source in book.Worksheets)
                {
                    Worksheet sheet = workbook.Worksheets.Add(source.Name);
                    foreach (IXLCell cell in source.CellsUsed())
                        sheet.Rows[cell.Address.RowNumber - 1].Cells[cell.Address.ColumnNumber - 1].Value = Read(cell);
                    // Merged ranges stay merged (the region holds its first cell's value); their
                    // other cells exist too, empty.
                    foreach (IXLRange range in source.MergedRanges)
                    {
                        int row = range.RangeAddress.FirstAddress.RowNumber - 1, column = range.RangeAddress.FirstAddress.ColumnNumber - 1;
                        object value = sheet.Rows[row].Cells[column].Value;
                        sheet.MergedCellsRegions.Add(row, column, range.RangeAddress.LastAddress.RowNumber - 1, range.RangeAddress.LastAddress.ColumnNumber - 1).Value = value;
                        foreach (IXLCell cell in range.Cells())
                            _ = sheet.Rows[cell.Address.RowNumber - 1].Cells[cell.Address.ColumnNumber - 1];
                    }
                }
            }
            return workbook;
        }

        private static object Read(IXLCell cell)
        {
            switch (cell.DataType)
            {
                case XLDataType.Number: return cell.GetDouble();
                case XLDataType.Boolean: return cell.GetBoolean();
                case XLDataType.DateTime: return cell.GetDateTime();
                default: return cell.GetString();
            }
        }

        public void Save(Stream stream, WorkbookSaveOptions options)
        {
            Save(stream);
        }

        public void Save(string fileName)
        {
            using (FileStream stream = File.Create(fileName))
                Save(stream);
        }

        public void Save(Stream stream)
        {
            using (var book = new XLWorkbook())
            {
                foreach (Worksheet sheet in Worksheets)
                    Write(sheet, book.AddWorksheet(sheet.Name));
                book.SaveAs(stream);
            }
        }

        private static void Write(Worksheet sheet, IXLWorksheet target)
        {
            if (sheet.DefaultColumnWidth > 0)
                target.ColumnWidth = sheet.DefaultColumnWidth / 256.0;
            if (sheet.DisplayOptions.PanesAreFrozen)
                target.SheetView.Freeze(sheet.DisplayOptions.FrozenPaneSettings.FrozenRows, sheet.DisplayOptions.FrozenPaneSettings.FrozenColumns);
            foreach (KeyValuePair<int, WorksheetRow> row in sheet.Rows.Items)
                foreach (KeyValuePair<int, WorksheetCell> cell in row.Value.Cells.Items)
                    Write(cell.Value, target.Cell(row.Key + 1, cell.Key + 1));
            foreach (WorksheetMergedCellsRegion region in sheet.MergedCellsRegions)
                target.Range(region.FirstRow + 1, region.FirstColumn + 1, region.LastRow + 1, region.LastColumn + 1).Merge();
        }

        private static void Write(WorksheetCell cell, IXLCell target)
        {
            object v = cell.Value;
            if (v is string s) target.Value = s;
            else if (v is bool b) target.Value = b;
            else if (v is System.DateTime d) target.Value = d;
            else if (v is System.IConvertible && v != null) target.Value = System.Convert.ToDouble(v, System.Globalization.CultureInfo.InvariantCulture);
            else if (v != null) target.Value = v.ToString();

            WorksheetCellFormat f = cell.CellFormat;
            IXLStyle style = target.Style;
            if (f.WrapText != ExcelDefaultableBoolean.Default) style.Alignment.WrapText = f.WrapText == ExcelDefaultableBoolean.True;
            if (f.Alignment != HorizontalCellAlignment.Default) style.Alignment.Horizontal = (XLAlignmentHorizontalValues)System.Enum.Parse(typeof(XLAlignmentHorizontalValues), f.Alignment.ToString());
            if (f.VerticalAlignment != VerticalCellAlignment.Default) style.Alignment.Vertical = (XLAlignmentVerticalValues)System.Enum.Parse(typeof(XLAlignmentVerticalValues), f.VerticalAlignment.ToString());
            if (f.Fill is CellFillPattern fill) style.Fill.BackgroundColor = XLColor.FromColor(fill.Color);
            if (f.Font.Bold != ExcelDefaultableBoolean.Default) style.Font.Bold = f.Font.Bold == ExcelDefaultableBoolean.True;
            if (f.Font.ColorInfo?.Color != null) style.Font.FontColor = XLColor.FromColor(f.Font.ColorInfo.Color.Value);
            if (f.FormatString != null) style.NumberFormat.Format = f.FormatString;
            if (f.TopBorderColorInfo?.Color != null) style.Border.TopBorderColor = XLColor.FromColor(f.TopBorderColorInfo.Color.Value);
            if (f.BottomBorderColorInfo?.Color != null) style.Border.BottomBorderColor = XLColor.FromColor(f.BottomBorderColorInfo.Color.Value);
            if (f.LeftBorderColorInfo?.Color != null) style.Border.LeftBorderColor = XLColor.FromColor(f.LeftBorderColorInfo.Color.Value);
            if (f.RightBorderColorInfo?.Color != null) style.Border.RightBorderColor = XLColor.FromColor(f.RightBorderColorInfo.Color.Value);
            if (f.ShrinkToFit != ExcelDefaultableBoolean.Default) style.Alignment.ShrinkToFit = f.ShrinkToFit == ExcelDefaultableBoolean.True;
            if (cell.Comment?.Text != null) target.GetComment().AddText(cell.Comment.Text.Text);
            if (cell.DataValidationRule is ListDataValidationRule list) target.CreateDataValidation().List("\"" + string.Join(",", list.Values) + "\"");
        }
    }

    /// <summary>How a workbook is read (the defaults are used).</summary>
    public class WorkbookLoadOptions
    {
    }
}
