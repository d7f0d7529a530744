/*
 * Shows customer search results through a view model built from the list and the close callback.
 * Clicking a cell stores that row's index in the view model's DataIndex. The select button hides
 * the popup and then runs SelectCommand, so DataIndex holds the last clicked row when the command
 * runs.
 */
namespace EVTELIN.UIs.Components.Popup
{
    using EVTELIN.Src.Items;
    using static EVTELIN.UIs.Comn.EventHandlers;
    using EVTELIN.UIs.CustomControls;
    using EVTELIN.UIs.ViewModel;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;

    /// <summary>
    /// Popup_TelSearchResult.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class Popup_TelSearchResult : PopupControl
    {
        public Popup_TelSearchResult(PopupCloseHandler2 popupClose, List<SearchCustomerItem> list)
        {
            InitializeComponent();
            this.DataContext = new Popup_TelSearchResultViewModel(popupClose, list);
        }

        //스크롤 마우스휠 제어
        private void ListGrid_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // Scrolls the outer viewer by the wheel delta and marks the event handled, so the grid
            // cannot consume it. A positive delta of 120 lowers the offset by 120 and moves the
            // view up.
            scrollBase.ScrollToVerticalOffset(scrollBase.VerticalOffset - e.Delta);
            e.Handled = true;
        }
        private void DataGridCell_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            DataGridCell cell = sender as DataGridCell;
            DataGridRow row = DataGridRow.GetRowContainingElement(cell);
            // GetIndex gives the row's position among the grid's items, for example 0 for the
            // first row.
            var index = row.GetIndex();

            Popup_TelSearchResultViewModel viewModel = this.DataContext as Popup_TelSearchResultViewModel;
            viewModel.DataIndex = index;
        }

        private void SelectCommand_Click(object sender, RoutedEventArgs e)
        {
            // The popup is hidden first and the command runs afterwards with a null parameter, so
            // the clicked row reaches the view model only through DataIndex.
            HideHandlerDialog();
            Popup_TelSearchResultViewModel viewModel = this.DataContext as Popup_TelSearchResultViewModel;
            viewModel.SelectCommand.Execute(null);
        }
    }
}
