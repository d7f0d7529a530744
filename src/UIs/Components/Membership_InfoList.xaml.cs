/*
 * Exposes a customer's name and phone text, amount and count strings with their captions, a pair
 * of DateTime bounds, an order list, a next-page flag, a selected row index and several commands
 * as dependency properties for the control's XAML. Wheel input over the list is redirected to an
 * outer scroll viewer. Pressing a cell records its row index in RowIndex and in the
 * Membership_viewViewModel held as DataContext. The cancel and print buttons run that view model's
 * commands, so these handlers need that view model as DataContext.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using EVTELIN.Src;
using EVTELIN.Src.Items;

namespace EVTELIN.UIs.Components
{
    /// <summary>
    /// Membership_InfoList.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class Membership_InfoList : UserControl
    {
        /// <summary>
        /// Registered as CustName, the name bindings use; the field name is only the C# handle. It
        /// defaults to an empty string.
        /// </summary>
        public static readonly DependencyProperty CustNameCaptionProperty =
            DependencyProperty.Register("CustName", typeof(string), typeof(Membership_InfoList), new FrameworkPropertyMetadata(string.Empty));

        public string CustName
        {
            get { return (string)GetValue(CustNameCaptionProperty); }
            set { SetValue(CustNameCaptionProperty, value); }
        }


        public static readonly DependencyProperty CustTelNoCaptionProperty =
            DependencyProperty.Register("CustTelNo", typeof(string), typeof(Membership_InfoList), new FrameworkPropertyMetadata(string.Empty));

        public string CustTelNo
        {
            get { return (string)GetValue(CustTelNoCaptionProperty); }
            set { SetValue(CustTelNoCaptionProperty, value); }
        }


        /// <summary>
        /// Registered without metadata, so it is null until something sets or binds it.
        /// </summary>
        public static readonly DependencyProperty ChangeNumberCommandProperty =
            DependencyProperty.Register("ChangeNumberCommand", typeof(ICommand), typeof(Membership_InfoList));

        public ICommand ChangeNumberCommand
        {
            get { return (ICommand)GetValue(ChangeNumberCommandProperty); }
            set { SetValue(ChangeNumberCommandProperty, value); }
        }


        /// <summary>
        /// Caption and value are separate string properties: PosessionAmountCaption here and
        /// PosessionAmount below each hold display text, and nothing in this class formats or
        /// parses either.
        /// </summary>
        public static readonly DependencyProperty PosessionAmountCaptionProperty =
            DependencyProperty.Register("PosessionAmountCaption", typeof(string), typeof(Membership_InfoList), new FrameworkPropertyMetadata(string.Empty));

        public string PosessionAmountCaption
        {
            get { return (string)GetValue(PosessionAmountCaptionProperty); }
            set { SetValue(PosessionAmountCaptionProperty, value); }
        }


        public static readonly DependencyProperty UsedCountCaptionProperty =
            DependencyProperty.Register("UsedCountCaption", typeof(string), typeof(Membership_InfoList), new FrameworkPropertyMetadata(string.Empty));

        public string UsedCountCaption
        {
            get { return (string)GetValue(UsedCountCaptionProperty); }
            set { SetValue(UsedCountCaptionProperty, value); }
        }


        /// <summary>
        /// Amounts and counts are stored as strings defaulting to empty, so any number formatting
        /// happens in whatever sets them.
        /// </summary>
        public static readonly DependencyProperty TotalAmountProperty =
            DependencyProperty.Register("TotalAmount", typeof(string), typeof(Membership_InfoList), new FrameworkPropertyMetadata(string.Empty));

        public string TotalAmount
        {
            get { return (string)GetValue(TotalAmountProperty); }
            set { SetValue(TotalAmountProperty, value); }
        }


        public static readonly DependencyProperty PosessionAmountProperty =
            DependencyProperty.Register("PosessionAmount", typeof(string), typeof(Membership_InfoList), new FrameworkPropertyMetadata(string.Empty));

        public string PosessionAmount
        {
            get { return (string)GetValue(PosessionAmountProperty); }
            set { SetValue(PosessionAmountProperty, value); }
        }


        public static readonly DependencyProperty StackCountProperty =
            DependencyProperty.Register("StackCount", typeof(string), typeof(Membership_InfoList), new FrameworkPropertyMetadata(string.Empty));

        public string StackCount
        {
            get { return (string)GetValue(StackCountProperty); }
            set { SetValue(StackCountProperty, value); }
        }


        public static readonly DependencyProperty HoldingCountProperty =
            DependencyProperty.Register("HoldingCount", typeof(string), typeof(Membership_InfoList), new FrameworkPropertyMetadata(string.Empty));

        public string HoldingCount
        {
            get { return (string)GetValue(HoldingCountProperty); }
            set { SetValue(HoldingCountProperty, value); }
        }


        public static readonly DependencyProperty UsedCountProperty =
            DependencyProperty.Register("UsedCount", typeof(string), typeof(Membership_InfoList), new FrameworkPropertyMetadata(string.Empty));

        public string UsedCount
        {
            get { return (string)GetValue(UsedCountProperty); }
            set { SetValue(UsedCountProperty, value); }
        }


        /// <summary>
        /// odHtStartDt and odHtEndDt are independent DateTime bounds; nothing in this class checks
        /// their order.
        /// </summary>
        public static readonly DependencyProperty odHtStartDtProperty =
            DependencyProperty.Register("odHtStartDt", typeof(DateTime), typeof(Membership_InfoList), new FrameworkPropertyMetadata(null));

        public DateTime odHtStartDt
        {
            get { return (DateTime)GetValue(odHtStartDtProperty); }
            set { SetValue(odHtStartDtProperty, value); }
        }


        public static readonly DependencyProperty odHtEndDtProperty =
            DependencyProperty.Register("odHtEndDt", typeof(DateTime), typeof(Membership_InfoList), new FrameworkPropertyMetadata(null));

        public DateTime odHtEndDt
        {
            get { return (DateTime)GetValue(odHtEndDtProperty); }
            set { SetValue(odHtEndDtProperty, value); }
        }


        /// <summary>
        /// CustOdListCommand, ShowMoreCommand, CancelAlertCommand and PrintCommand start as null;
        /// the button handlers below run the commands of the DataContext view model instead of
        /// these properties.
        /// </summary>
        public static readonly DependencyProperty CustOdListCommandProperty =
            DependencyProperty.Register("CustOdListCommand", typeof(ICommand), typeof(Membership_InfoList));

        public ICommand CustOdListCommand
        {
            get { return (ICommand)GetValue(CustOdListCommandProperty); }
            set { SetValue(CustOdListCommandProperty, value); }
        }


        /// <summary>
        /// A plain List raises no change notification, so consumers see new rows only when a
        /// different list instance is assigned; assigning the same instance again is not a change.
        /// </summary>
        public static readonly DependencyProperty custOrderListProperty =
            DependencyProperty.Register("custOrderList", typeof(List<CustOrderListItem>), typeof(Membership_InfoList), new FrameworkPropertyMetadata(null));

        public List<CustOrderListItem> custOrderList
        {
            get { return (List<CustOrderListItem>)GetValue(custOrderListProperty); }
            set { SetValue(custOrderListProperty, value); }
        }


        public static readonly DependencyProperty ShowMoreCommandProperty =
            DependencyProperty.Register("ShowMoreCommand", typeof(ICommand), typeof(Membership_InfoList));

        public ICommand ShowMoreCommand
        {
            get { return (ICommand)GetValue(ShowMoreCommandProperty); }
            set { SetValue(ShowMoreCommandProperty, value); }
        }


        public static readonly DependencyProperty CancelAlertCommandProperty =
            DependencyProperty.Register("CancelAlertCommand", typeof(ICommand), typeof(Membership_InfoList));

        public ICommand CancelAlertCommand
        {
            get { return (ICommand)GetValue(CancelAlertCommandProperty); }
            set { SetValue(CancelAlertCommandProperty, value); }
        }


        public static readonly DependencyProperty PrintCommandProperty =
            DependencyProperty.Register("PrintCommand", typeof(ICommand), typeof(Membership_InfoList));

        public ICommand PrintCommand
        {
            get { return (ICommand)GetValue(PrintCommandProperty); }
            set { SetValue(PrintCommandProperty, value); }
        }


        /// <summary>
        /// Only stored here; nothing in this class reads HasNextPage.
        /// </summary>
        public static readonly DependencyProperty HasNextPageProperty =
            DependencyProperty.Register("HasNextPage", typeof(bool), typeof(Membership_InfoList), new FrameworkPropertyMetadata(null));

        public bool HasNextPage
        {
            get { return (bool)GetValue(HasNextPageProperty); }
            set { SetValue(HasNextPageProperty, value); }
        }


        /// <summary>
        /// Zero-based index of the row last pressed, written by DataGridCell_PreviewMouseDown.
        /// </summary>
        public static readonly DependencyProperty RowIndexProperty =
            DependencyProperty.Register("RowIndex", typeof(int), typeof(Membership_InfoList), new FrameworkPropertyMetadata(null));

        public int RowIndex
        {
            get { return (int)GetValue(RowIndexProperty); }
            set { SetValue(RowIndexProperty, value); }
        }

        public Membership_InfoList()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Delta is subtracted because turning the wheel away from the user gives a positive delta
        /// and should move the view up: from offset 300, one notch of 120 goes to 180. ScrollViewer
        /// clamps results below zero, and marking the event handled stops the list underneath from
        /// scrolling as well.
        /// </summary>
        private void ListGrid_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            scrollBase.ScrollToVerticalOffset(scrollBase.VerticalOffset - e.Delta);
            e.Handled = true;
        }

        /// <summary>
        /// Runs on the preview pass, before the cell's own mouse handling. The row is found by
        /// walking up from the pressed cell, and its index goes both to RowIndex and to the view
        /// model's OdListRowindex, so both hold the same zero-based value.
        /// </summary>
        private void DataGridCell_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            DataGridCell cell = sender as DataGridCell;
            DataGridRow row = DataGridRow.GetRowContainingElement(cell);
            int index = row.GetIndex();
            RowIndex = index;

            EVTELIN.UIs.ViewModel.Membership_viewViewModel membership = this.DataContext as EVTELIN.UIs.ViewModel.Membership_viewViewModel;
            membership.OdListRowindex = index;

            
        }

        /// <summary>
        /// Calls Execute directly with a null parameter, which skips the command's CanExecute
        /// check; the DataContext must be a Membership_viewViewModel for this to run.
        /// </summary>
        private void MbsButton_Click(object sender, RoutedEventArgs e)
        {
            EVTELIN.UIs.ViewModel.Membership_viewViewModel membership = this.DataContext as EVTELIN.UIs.ViewModel.Membership_viewViewModel;
            membership.CancelAlertCommand.Execute(null);
        }

        /// <summary>
        /// Same pattern as MbsButton_Click, running the view model's PrintCommand with a null
        /// parameter and no CanExecute check.
        /// </summary>
        private void PrintButton_Click(object sender, RoutedEventArgs e)
        {
            EVTELIN.UIs.ViewModel.Membership_viewViewModel membership = this.DataContext as EVTELIN.UIs.ViewModel.Membership_viewViewModel;
            membership.PrintCommand.Execute(null);
        }
    }
}
