/*
 * Exposes statistics figures as dependency properties for the control's XAML to bind: a new-join
 * count, saved and used totals as amount and count strings, a list of MmbsStatItem rows, a flag
 * for further statistics and a command to show more. Nothing here computes these values; they
 * arrive through the properties. Wheel input over the list scrolls an outer scroll viewer instead
 * of the list itself.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

namespace EVTELIN.UIs.Components
{
    /// <summary>
    /// Membership_StatisticsList.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class Membership_StatisticsList : UserControl
    {
        /// <summary>
        /// Registered as NewJoinCnt, matching the wrapper property; the lower-case field name is
        /// only the C# handle.
        /// </summary>
        public static readonly DependencyProperty newJoinCntProperty =
            DependencyProperty.Register("NewJoinCnt", typeof(string), typeof(Membership_StatisticsList), new FrameworkPropertyMetadata(string.Empty));

        public string NewJoinCnt
        {
            get { return (string)GetValue(newJoinCntProperty); }
            set { SetValue(newJoinCntProperty, value); }
        }


        /// <summary>
        /// The totals are display strings defaulting to empty; this class neither formats nor adds
        /// them, so whatever sets them supplies finished text.
        /// </summary>
        public static readonly DependencyProperty totalSaveAmtProperty =
            DependencyProperty.Register("totalSaveAmt", typeof(string), typeof(Membership_StatisticsList), new FrameworkPropertyMetadata(string.Empty));

        public string totalSaveAmt
        {
            get { return (string)GetValue(totalSaveAmtProperty); }
            set { SetValue(totalSaveAmtProperty, value); }
        }


        public static readonly DependencyProperty totalSaveCntProperty =
            DependencyProperty.Register("totalSaveCnt", typeof(string), typeof(Membership_StatisticsList), new FrameworkPropertyMetadata(string.Empty));

        public string totalSaveCnt
        {
            get { return (string)GetValue(totalSaveCntProperty); }
            set { SetValue(totalSaveCntProperty, value); }
        }


        public static readonly DependencyProperty totalUseAmtProperty =
            DependencyProperty.Register("totalUseAmt", typeof(string), typeof(Membership_StatisticsList), new FrameworkPropertyMetadata(string.Empty));

        public string totalUseAmt
        {
            get { return (string)GetValue(totalUseAmtProperty); }
            set { SetValue(totalUseAmtProperty, value); }
        }


        public static readonly DependencyProperty totalUseCntProperty =
            DependencyProperty.Register("totalUseCnt", typeof(string), typeof(Membership_StatisticsList), new FrameworkPropertyMetadata(string.Empty));

        public string totalUseCnt
        {
            get { return (string)GetValue(totalUseCntProperty); }
            set { SetValue(totalUseCntProperty, value); }
        }


        /// <summary>
        /// A plain List: assigning a new instance is the only change consumers see, since adding
        /// rows to the existing list raises no notification.
        /// </summary>
        public static readonly DependencyProperty mmbsStatListProperty =
            DependencyProperty.Register("mmbsStatList", typeof(List<Src.Items.MmbsStatItem>), typeof(Membership_StatisticsList), new FrameworkPropertyMetadata(null));

        public List<Src.Items.MmbsStatItem> mmbsStatList
        {
            get { return (List<Src.Items.MmbsStatItem>)GetValue(mmbsStatListProperty); }
            set { SetValue(mmbsStatListProperty, value); }
        }


        public static readonly DependencyProperty HasMoreStatisticsProperty =
            DependencyProperty.Register("HasMoreStatistics", typeof(bool), typeof(Membership_StatisticsList), new FrameworkPropertyMetadata(null));

        public bool HasMoreStatistics
        {
            get { return (bool)GetValue(HasMoreStatisticsProperty); }
            set { SetValue(HasMoreStatisticsProperty, value); }
        }


        /// <summary>
        /// Registered without metadata, so it stays null until set or bound.
        /// </summary>
        public static readonly DependencyProperty ShowMoreStsCommandProperty =
            DependencyProperty.Register("ShowMoreStsCommand", typeof(ICommand), typeof(Membership_StatisticsList));

        public ICommand ShowMoreStsCommand
        {
            get { return (ICommand)GetValue(ShowMoreStsCommandProperty); }
            set { SetValue(ShowMoreStsCommandProperty, value); }
        }

        public Membership_StatisticsList()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Same scrolling as Membership_InfoList: subtracting Delta makes one 120 notch away from
        /// the user move offset 200 to 80, clamped at zero, and marking it handled keeps the list
        /// beneath from scrolling too.
        /// </summary>
        private void ListGrid_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            scrollBase.ScrollToVerticalOffset(scrollBase.VerticalOffset - e.Delta);
            e.Handled = true;
        }
    }
}
