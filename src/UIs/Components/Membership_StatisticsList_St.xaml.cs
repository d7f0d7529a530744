/*
 * Presents membership statistics as dependency properties that a view model can bind: six summary
 * figures held as strings, a list of MmbsStatItem rows, a flag for whether more rows exist, and a
 * command for requesting them. Beyond these properties, the only logic in this code-behind is
 * wheel scrolling. The wheel handler drives the scrollBase viewer directly, so the list scrolls as
 * one piece.
 */
using EVTELIN.Src.Items;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace EVTELIN.UIs.Components
{
    /// <summary>
    /// Membership_StatisticsList_St.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class Membership_StatisticsList_St : UserControl
    {
        public Membership_StatisticsList_St()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Handles the tunnelling preview event, so the wheel moves scrollBase before any child
        /// element can claim it. Delta is positive when the wheel turns away from the user. A notch
        /// of 120 therefore lowers the offset by 120 and scrolls up, while a negative delta scrolls
        /// down.
        /// </summary>
        private void ListGrid_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {   
            scrollBase.ScrollToVerticalOffset(scrollBase.VerticalOffset - e.Delta);
            // Marking the event handled stops the bubbling MouseWheel event, so a nested scrolling
            // element does not scroll a second time for the same notch.
            e.Handled = true;
        }

        /// <summary>
        /// Summary figures are strings, not numbers, so any formatting such as thousands separators
        /// happens before assignment, and an unset figure shows as empty.
        /// </summary>
        public static readonly DependencyProperty newJoinCntProperty = DependencyProperty.Register("NewJoinCnt", typeof(string), typeof(Membership_StatisticsList_St),
            new FrameworkPropertyMetadata(string.Empty));
        public string NewJoinCnt
        {
            get { return (string)GetValue(newJoinCntProperty); }
            set { SetValue(newJoinCntProperty, value); }
        }

        public static readonly DependencyProperty totalSaveAmtProperty = DependencyProperty.Register("totalSaveAmt", typeof(string), typeof(Membership_StatisticsList_St),
            new FrameworkPropertyMetadata(string.Empty));
        public string totalSaveAmt
        {
            get { return (string)GetValue(totalSaveAmtProperty); }
            set { SetValue(totalSaveAmtProperty, value); }
        }

        public static readonly DependencyProperty totalSaveCntProperty = DependencyProperty.Register("totalSaveCnt", typeof(string), typeof(Membership_StatisticsList_St),
            new FrameworkPropertyMetadata(string.Empty));
        public string totalSaveCnt
        {
            get { return (string)GetValue(totalSaveCntProperty); }
            set { SetValue(totalSaveCntProperty, value); }
        }

        public static readonly DependencyProperty totalUseAmtProperty = DependencyProperty.Register("totalUseAmt", typeof(string), typeof(Membership_StatisticsList_St),
            new FrameworkPropertyMetadata(string.Empty));
        public string totalUseAmt
        {
            get { return (string)GetValue(totalUseAmtProperty); }
            set { SetValue(totalUseAmtProperty, value); }
        }

        public static readonly DependencyProperty totalUseCntProperty = DependencyProperty.Register("totalUseCnt", typeof(string), typeof(Membership_StatisticsList_St),
            new FrameworkPropertyMetadata(string.Empty));
        public string totalUseCnt
        {
            get { return (string)GetValue(totalUseCntProperty); }
            set { SetValue(totalUseCntProperty, value); }
        }

        public static readonly DependencyProperty totalUseCpProperty = DependencyProperty.Register("totalUseCp", typeof(string), typeof(Membership_StatisticsList_St),
            new FrameworkPropertyMetadata(string.Empty));
        public string totalUseCp
        {
            get { return (string)GetValue(totalUseCpProperty); }
            set { SetValue(totalUseCpProperty, value); }
        }

        /// <summary>
        /// The default is null, so consumers must allow for that until a list is assigned.
        /// Assigning a new list raises a property change, but adding items to the existing list
        /// does not, because List raises no collection notifications.
        /// </summary>
        public static readonly DependencyProperty mmbsStatListProperty = DependencyProperty.Register("mmbsStatList", typeof(List<MmbsStatItem>), typeof(Membership_StatisticsList_St),
            new FrameworkPropertyMetadata(null));
        public List<MmbsStatItem> mmbsStatList
        {
            get { return (List<MmbsStatItem>)GetValue(mmbsStatListProperty); }
            set { SetValue(mmbsStatListProperty, value); }
        }

        public static readonly DependencyProperty HasMoreStatisticsProperty = DependencyProperty.Register("HasMoreStatistics", typeof(bool), typeof(Membership_StatisticsList_St),
            new FrameworkPropertyMetadata(null));
        public bool HasMoreStatistics
        {
            get { return (bool)GetValue(HasMoreStatisticsProperty); }
            set { SetValue(HasMoreStatisticsProperty, value); }
        }

        /// <summary>
        /// Registered without metadata, so the command is null until something binds or assigns it.
        /// The code-behind never invokes it or checks CanExecute itself.
        /// </summary>
        public static readonly DependencyProperty ShowMoreStsCommandProperty = DependencyProperty.Register("ShowMoreStsCommand", typeof(ICommand), typeof(Membership_StatisticsList_St));
        public ICommand ShowMoreStsCommand
        {
            get { return (ICommand)GetValue(ShowMoreStsCommandProperty); }
            set { SetValue(ShowMoreStsCommandProperty, value); }
        }
    }
}
