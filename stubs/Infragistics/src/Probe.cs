// Stand-in for Infragistics: placeholder
namespace Infragistics.Windows.DataPresenter { public class XamDataGrid : System.Windows.Controls.Control {} }
