/*
 * Shows the membership list of customers. Either constructor builds the XAML tree and creates a
 * Membership_viewViewModel as DataContext; the second one also passes the tab refresh handler by
 * ref and the popup opener. Clicking a cell of the customer grid forwards that row's custSeq to
 * the view model. Wheel scrolling over the grid is redirected to the outer scrollBase, and TextBox
 * input is filtered through KeyboardUtil.
 */
using EVTELIN.Src.Comn;
using EVTELIN.Src.Items;
using static EVTELIN.UIs.Comn.EventHandlers;
using EVTELIN.UIs.ViewModel;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace EVTELIN.UIs.Views
{
    /// <summary>
    /// Membership_view.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class Membership_view : UserControl
    {
        public Membership_view()
        {
            InitializeComponent();
            DataContext = new Membership_viewViewModel();
        }
        public Membership_view(ref TabRefreshHandler tbrh, PopupOpenHandler openPopup)
        {
            InitializeComponent();
            DataContext = new Membership_viewViewModel(ref tbrh,openPopup);
        }

        private void DataGridCell_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // 클릭한 Cell 의 Binding된 데이터 가져오기
            DataGridCell cell = sender as DataGridCell;
            // The row is found from the cell, so a click in any column resolves to the same
            // record. Its Item is cast to CustomerItem, whose custSeq tells the view model which
            // customer was picked.
            DataGridRow row = DataGridRow.GetRowContainingElement(cell);
            CustomerItem item = row.Item as CustomerItem;

            Membership_viewViewModel viewModel = DataContext as Membership_viewViewModel;
            viewModel.CustomerCellClicked(item.custSeq);
        }

        /// <summary>
        /// Without this, the inner grid would take the wheel and the outer scrollBase would not
        /// move. Subtracting Delta makes a wheel-up of 120 reduce the offset by 120, scrolling up.
        /// Marking the event handled stops the grid from scrolling as well.
        /// </summary>
        private void cancelListGrid_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            scrollBase.ScrollToVerticalOffset(scrollBase.VerticalOffset - e.Delta);
            e.Handled = true;
        }


        #region Key Handler
        /// <summary>
        /// Pasting is allowed only for string data that KeyboardUtil.IsTextAllowed accepts; a paste
        /// of any non-string format is cancelled.
        /// </summary>
        private void TextBoxPasting(object sender, DataObjectPastingEventArgs e)
        {
            if (e.DataObject.GetDataPresent(typeof(String)))
            {
                String text = (String)e.DataObject.GetData(typeof(String));
                if (!KeyboardUtil.IsTextAllowed(text))
                {
                    e.CancelCommand();
                }
            }
            else
            {
                e.CancelCommand();
            }
        }

        /// <summary>
        /// KeyDown event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TextBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // A true return from IsNumericInput marks the key handled, so it never reaches the
            // TextBox.
            e.Handled = KeyboardUtil.IsNumericInput(e);
        }

        /// <summary>
        /// TextInput event. (공백, 특수 문자)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Typed text is dropped whenever IsTextAllowed returns false for it.
            e.Handled = !KeyboardUtil.IsTextAllowed(e.Text);
        }
        #endregion
    }
}
