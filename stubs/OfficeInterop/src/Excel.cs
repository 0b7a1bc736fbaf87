// Stand-in for Microsoft.Office.Interop.Excel: the members of Excel's COM interfaces the program
// calls to paste a sheet into an open workbook.
namespace Microsoft.Office.Interop.Excel
{
    public enum XlPasteType
    {
        xlPasteAll = -4104
    }

    public interface Application
    {
        bool Visible { get; set; }
        Workbooks Workbooks { get; }
        void Quit();
    }

    public interface Workbooks
    {
        Workbook Open(string Filename, object UpdateLinks, object ReadOnly, object Format, object Password, object WriteResPassword, object IgnoreReadOnlyRecommended, object Origin, object Delimiter, object Editable, object Notify, object Converter, object AddToMru, object Local, object CorruptLoad, object Param16);
    }

    public interface Workbook
    {
        Sheets Sheets { get; }
        void Activate();
        void Save();
        void Close(object SaveChanges = null, object Filename = null, object RouteWorkbook = null);
    }

    public interface Sheets
    {
        Worksheet this[object Index] { get; }
    }

    public interface Worksheet
    {
        Range UsedRange { get; }
    }

    public interface Range
    {
        object Copy(object Destination = null);
        object PasteSpecial(XlPasteType Paste);
    }
}
