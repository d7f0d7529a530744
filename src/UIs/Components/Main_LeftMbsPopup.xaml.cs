/*
 * Defines a closable information popup that holds four string dependency properties: one body text
 * and three separate lines, each defaulting to an empty string. Values come in through bindings or
 * setters. The close button only hides the control, so it stays in the layout tree with its values
 * kept, and it shows again once Visibility is set back.
 */
using System.Windows;
using System.Windows.Controls;

namespace EVTELIN.UIs.Components
{
    /// <summary>
    /// Main_LeftMbsPopup.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class Main_LeftMbsPopup : UserControl
    {
        public Main_LeftMbsPopup()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Hidden is used rather than Collapsed, so the popup keeps its space in the parent layout
        /// while invisible, and no property value is reset.
        /// </summary>
        private void CloseBtn_Click(object sender, RoutedEventArgs e)
        {
            this.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// The field name differs from the registered name MbsInfoText. Bindings use the registered
        /// string, so changing that string breaks them but renaming the field does not.
        /// </summary>
        public static readonly DependencyProperty mbsInfoTextCaptionProperty = DependencyProperty.Register
            ("MbsInfoText", typeof(string), typeof(Main_LeftMbsPopup),
            new FrameworkPropertyMetadata(string.Empty));
        public string MbsInfoText
        {
            get { return (string)GetValue(mbsInfoTextCaptionProperty); }
            set { SetValue(mbsInfoTextCaptionProperty, value); }
        }

        public static readonly DependencyProperty mbsInfoFstLineCaptionProperty = DependencyProperty.Register
            ("MbsInfoFstLine", typeof(string), typeof(Main_LeftMbsPopup),
            new FrameworkPropertyMetadata(string.Empty));
        public string MbsInfoFstLine
        {
            get { return (string)GetValue(mbsInfoFstLineCaptionProperty); }
            set { SetValue(mbsInfoFstLineCaptionProperty, value); }
        }

        public static readonly DependencyProperty mbsInfoSndLineCaptionProperty = DependencyProperty.Register
            ("MbsInfoSndLine", typeof(string), typeof(Main_LeftMbsPopup),
            new FrameworkPropertyMetadata(string.Empty));
        public string MbsInfoSndLine
        {
            get { return (string)GetValue(mbsInfoSndLineCaptionProperty); }
            set { SetValue(mbsInfoSndLineCaptionProperty, value); }
        }

        public static readonly DependencyProperty mbsInfoTrdLineCaptionProperty = DependencyProperty.Register
            ("MbsInfoTrdLine", typeof(string), typeof(Main_LeftMbsPopup),
            new FrameworkPropertyMetadata(string.Empty));
        public string MbsInfoTrdLine
        {
            get { return (string)GetValue(mbsInfoTrdLineCaptionProperty); }
            set { SetValue(mbsInfoTrdLineCaptionProperty, value); }
        }
        }
}
