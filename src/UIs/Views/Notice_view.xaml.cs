/*
 * Shows the notice list with a detail panel; the second constructor creates a Notice_viewViewModel
 * as DataContext, passing the tab refresh handler by ref. A cell click stores the clicked row's
 * index in the view model and runs its CellClickCommand. Wheel events over the list are redirected
 * to scrollBase, and the detail border is resized whenever the sub scroll viewer changes.
 */
using EVTELIN.UIs.Comn;
using static EVTELIN.UIs.Comn.EventHandlers;
using EVTELIN.UIs.ViewModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace EVTELIN.UIs.Views
{
    /// <summary>
    /// Notice_view.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class Notice_view : UserControl
    {
        public Notice_view()
        {
        }
        public Notice_view(ref TabRefreshHandler tbh,PopupOpenHandler popupOpen)
        {
            InitializeComponent();

            this.DataContext = new Notice_viewViewModel(ref tbh,popupOpen);
        }
        private void listGrid_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            scrollBase.ScrollToVerticalOffset(scrollBase.VerticalOffset - e.Delta);
            e.Handled = true;
        }

        private void DataGridCell_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // 클릭한 Cell 의 Binding된 데이터 가져오기
            DataGridCell cell = sender as DataGridCell;
            DataGridRow row = DataGridRow.GetRowContainingElement(cell);
            // The index is the row's position among the grid items, e.g. 0 for the first row. It
            // is written to DataIndex before Execute, so the command, which gets no parameter, has
            // the index set when it runs.
            int rowIndex = row.GetIndex();


            Notice_viewViewModel viewModel = DataContext as Notice_viewViewModel;
            viewModel.DataIndex = rowIndex;
            viewModel.CellClickCommand.Execute(null);
        }

        private void subScroll_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            // When content overflows (ScrollableHeight > 0), the system scrollbar width is
            // subtracted, e.g. a 400-wide viewer with a 17-wide bar gives a 383-wide border, so
            // the border does not sit under the bar.
            double scrollBarWidth = subScroll.ScrollableHeight > 0 ? System.Windows.SystemParameters.VerticalScrollBarWidth : 0;
            this.borderNoticDetail.Width = this.subScroll.Width - scrollBarWidth;
        }
    }
}
