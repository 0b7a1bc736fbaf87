/*
 * Defines five routed commands (Insert, Delete, SelectAll, FixColumn, FixRow) as statics on a
 * DataPresenterCommands subclass. The static constructor creates them once, before first use. The
 * new properties hide any same-named statics of the base, so code that names this class gets these
 * instances. The grid context menu binds its Fix Column, Fix Row and Select All items to them.
 */
using Infragistics.Windows.DataPresenter;
using Infragistics.Windows.Editors;
using System.Windows.Input;

namespace Csrs.CustomControls
{
    public class CsrsDataPresenterCommands : DataPresenterCommands
    {
        private static readonly RoutedCommand m_Insert;
        private static readonly RoutedCommand m_Delete;
        private static readonly RoutedCommand m_selectAll;
        private static readonly RoutedCommand m_fixColumn;
        private static readonly RoutedCommand m_fixRow;

        static CsrsDataPresenterCommands()
        {
            // The name and owner type only identify each command; none of them does anything until
            // a CommandBinding for that instance handles it.
            m_Insert = new RoutedCommand("Insert", typeof(ApplicationCommands));
            m_Delete = new RoutedCommand("Delete", typeof(ApplicationCommands));
            m_selectAll = new RoutedCommand("SelectAll", typeof(ApplicationCommands));
            m_fixColumn = new RoutedCommand("FixColumn", typeof(ApplicationCommands));
            m_fixRow = new RoutedCommand("FixRow", typeof(ApplicationCommands));
            // Ctrl+A and Del are the only gestures; Insert, FixColumn and FixRow have none. "Del"
            // is the text shown for the Delete key.
            m_selectAll.InputGestures.Add(new KeyGesture(Key.A, ModifierKeys.Control));
            m_Delete.InputGestures.Add(new KeyGesture(Key.Delete, ModifierKeys.None, "Del"));
        }
        public static new RoutedCommand Insert { get { return m_Insert; } }
        public static new RoutedCommand Delete { get { return m_Delete; } }

        public static new RoutedCommand SelectAll { get { return m_selectAll; } }
        public static new RoutedCommand FixColumn { get { return m_fixColumn; } }
        public static new RoutedCommand FixRow { get { return m_fixRow; } }
    }
}
