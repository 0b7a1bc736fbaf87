// Stand-in for Microsoft.Office.Interop.Excel: the members of Excel's COM interfaces the program
// calls to paste a sheet into an open workbook.
namespace Microsoft.Office.Interop.Excel
{
    public enum XlPasteType
    {
        xlPasteAll = -4104
    }

    // Application is created with new, as the interop assembly's coclass: COM starts Excel by its class id.
    [System.Runtime.InteropServices.ComImport, System.Runtime.InteropServices.Guid("000208D5-0000-0000-C000-000000000046")]
    [System.Runtime.InteropServices.CoClass(typeof(ApplicationClass))]
    public interface Application
    {
        bool Visible { get; set; }
        bool DisplayAlerts { get; set; }
        Workbooks Workbooks { get; }
        void Quit();
    }

    [System.Runtime.InteropServices.ComImport, System.Runtime.InteropServices.Guid("00024500-0000-0000-C000-000000000046")]
    public class ApplicationClass
    {
    }

    public interface Workbooks
    {
        Workbook Open(string Filename, object UpdateLinks = null, object ReadOnly = null, object Format = null, object Password = null, object WriteResPassword = null, object IgnoreReadOnlyRecommended = null, object Origin = null, object Delimiter = null, object Editable = null, object Notify = null, object Converter = null, object AddToMru = null, object Local = null, object CorruptLoad = null, object Param16 = null);
    }

    public interface Workbook
    {
        Sheets Sheets { get; }
        Sheets Worksheets { get; }
        bool Visible { get; set; }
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
