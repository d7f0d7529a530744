/*
 * Declares a user control with two string captions, an upper one and a bottom one, held as
 * dependency properties so that bindings or styles can set them. Both default to an empty string
 * until a value is assigned.
 */
using System.Windows;
using System.Windows.Controls;

namespace EVTELIN.UIs.Components
{
    /// <summary>
    /// Common_TopLabel.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class Common_TopLabel : UserControl
    {
        public Common_TopLabel()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The wrapper below only forwards to GetValue and SetValue, because bindings set the value
        /// through this registered field and skip the wrapper.
        /// </summary>
        public static readonly DependencyProperty UpperCaptionProperty = DependencyProperty.Register
            ("UpperCaption", typeof(string), typeof(Common_TopLabel), 
            new FrameworkPropertyMetadata(string.Empty));
        public string UpperCaption
        {
            get { return (string)GetValue(UpperCaptionProperty); }
            set { SetValue(UpperCaptionProperty, value); }
        }

        public static readonly DependencyProperty BottomCaptionProperty = DependencyProperty.Register
            ("BottomCaption", typeof(string), typeof(Common_TopLabel), 
            new FrameworkPropertyMetadata(string.Empty));
        public string BottomCaption
        {
            get { return (string)GetValue(BottomCaptionProperty); }
            set { SetValue(BottomCaptionProperty, value); }
        }
    }
}
