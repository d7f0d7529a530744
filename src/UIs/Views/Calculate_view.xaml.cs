/*
 * Code-behind for a view whose data and commands live in Calculate_viewViewModel. It passes wheel
 * scrolling from two lists to their outer scroll viewers and stores the clicked row of each grid
 * in the view model. Its buttons run the view model's commands, and its text boxes are filtered
 * through KeyboardUtil. It also turns a DatePicker into a month picker: the calendar opens in year
 * view, and the next drop into month view is taken as the pick. The _datePicker and _calendar
 * fields carry that state from the open handler to the mode-change handler.
 */
using EVTELIN.Src.Comn;
using static EVTELIN.UIs.Comn.EventHandlers;
using EVTELIN.UIs.ViewModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace EVTELIN.UIs.Views
{
    /// <summary>
    /// Calculate_view.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class Calculate_view : UserControl
    {
        public Calculate_view()
        {
            InitializeComponent();
        }
        /// <summary>
        /// The view model is set before InitializeComponent, so bindings resolve against it from
        /// the first load; tbrh is passed on to the view model's constructor by reference.
        /// </summary>
        public Calculate_view(ref TabRefreshHandler tbrh, PopupOpenHandler openPopup)
        {
            DataContext = new Calculate_viewViewModel(ref tbrh, openPopup);
            InitializeComponent();
        }
        /// <summary>
        /// Marking the wheel event handled stops the list from scrolling itself, so only the outer
        /// viewer moves; subtracting Delta turns a downward notch (Delta -120) into an offset 120
        /// larger.
        /// </summary>
        private void calcList_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            scrollBase.ScrollToVerticalOffset(scrollBase.VerticalOffset - e.Delta);
            e.Handled = true;
        }
        /// <summary>
        /// Same as the first list, but for the second grid and scrollBase2.
        /// </summary>
        private void calcList2_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            scrollBase2.ScrollToVerticalOffset(scrollBase2.VerticalOffset - e.Delta);
            e.Handled = true;
        }
        private void DataGridCell_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            DataGridCell datagridCell = sender as DataGridCell;
            // The grid's columns cannot be reordered, so DisplayIndex 4 is always the print column.
            int headerNameNum = datagridCell.Column.DisplayIndex;
            var dataGridRow = DataGridRow.GetRowContainingElement(datagridCell);
            int index = dataGridRow.GetIndex();
            Calculate_viewViewModel viewModelData = DataContext as Calculate_viewViewModel;
            // The row index is stored for every column, including the print column.
            viewModelData.orderHistRowIndex = index;
            // Only clicks outside column 4 also open the cancel detail for that row.
            if (headerNameNum != 4)
            {
                viewModelData.ShowCancelDetail(index);
            }
        }
        /// <summary>
        /// The second grid only records the clicked row in salesRowIndex and opens nothing.
        /// </summary>
        private void DataGridCell_PreviewMouseDown2(object sender, MouseButtonEventArgs e)
        {
            DataGridCell datagridCell = sender as DataGridCell;
            var dataGridRow = DataGridRow.GetRowContainingElement(datagridCell);
            int index = dataGridRow.GetIndex();
            Calculate_viewViewModel viewModelData = DataContext as Calculate_viewViewModel;
            viewModelData.salesRowIndex = index;
        }
        /// <summary>
        /// The button handlers run view-model commands with a null parameter.
        /// </summary>
        private void PrintButton_Click(object sender, RoutedEventArgs e)
        {
            Calculate_viewViewModel viewModelData = DataContext as Calculate_viewViewModel;
            viewModelData.PrintCommand.Execute(null);
        }
        private void CalcDtBtn_Click(object sender, RoutedEventArgs e)
        {
            Calculate_viewViewModel viewModelData = DataContext as Calculate_viewViewModel;
            viewModelData.ShowSalesDtCommand.Execute(null);
        }
        private void TextBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // A key is swallowed whenever IsNumericInput returns true.
            e.Handled = KeyboardUtil.IsNumericInput(e);
        }

        //텍스트 직접입력 불가 TextBox
        private void TextBoxPasting(object sender, DataObjectPastingEventArgs e)
        {
            // Pasted data that is not a string is always refused; a string is refused only when
            // IsTextAllowed rejects it.
            if (e.DataObject.GetDataPresent(typeof(string)))
            {
                string text = (string)e.DataObject.GetData(typeof(string));
                if (!KeyboardUtil.IsTextAllowed(text)) e.CancelCommand();
            }
            else e.CancelCommand();
        }
        /// <summary>
        /// Year view makes the user pick a month rather than a day, and the handler attached here
        /// waits for that pick.
        /// </summary>
        private void DtPicker_Month_CalendarOpened(object sender, RoutedEventArgs e)
        {
            _datePicker = (DatePicker)sender;
            _calendar = GetDatePickerCalendar(_datePicker);
            _calendar.DisplayMode = System.Windows.Controls.CalendarMode.Year;
            _calendar.DisplayModeChanged += DtPicker_DisplayModeChanged;
        }
        private void DtPicker_DisplayModeChanged(object sender, RoutedEventArgs e)
        {
            if (_calendar != null && _datePicker != null)
            {
                // Clicking a month in year view switches the calendar to month view, and that
                // switch is treated as the selection.
                if (_calendar.DisplayMode == System.Windows.Controls.CalendarMode.Month)
                {
                    // The mode goes back to Year before the handler is detached, so the next
                    // opening starts in year view; if this raises the event again, the mode is
                    // Year and nothing happens.
                    _calendar.DisplayMode = System.Windows.Controls.CalendarMode.Year;
                    _calendar.DisplayModeChanged -= DtPicker_DisplayModeChanged;
                    _datePicker.SelectedDate = GetSelectedCalendarDate(_calendar.DisplayDate);
                    _datePicker.IsDropDownOpen = false;

                    // With both fields cleared, later mode changes fail the null check until the
                    // calendar is opened again.
                    _calendar = null;
                    _datePicker = null;
                }
            }
        }
        private static System.Windows.Controls.Calendar GetDatePickerCalendar(object sender)
        {
            var dp = (DatePicker)sender;
            // The calendar is reached through the PART_Popup template part, so the template must
            // already be applied, as it is once the drop-down has opened.
            var popup = (System.Windows.Controls.Primitives.Popup)dp.Template.FindName("PART_Popup", dp);

            return (System.Windows.Controls.Calendar)popup.Child;
        }
        private static System.DateTime? GetSelectedCalendarDate(System.DateTime? selectedDate)
        {
            // Keeps only the year and month, as the first day: 2021-03-17 becomes 2021-03-01; null
            // stays null.
            return selectedDate == null ? (System.DateTime?)null : new System.DateTime(selectedDate.Value.Year, selectedDate.Value.Month, 1);
        }
        private DatePicker _datePicker;
        private System.Windows.Controls.Calendar _calendar;
        private void TextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Text input is blocked whenever IsTextAllowed rejects it.
            e.Handled = !KeyboardUtil.IsTextAllowed(e.Text);
        }
    }
}
