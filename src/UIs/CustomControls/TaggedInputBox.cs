/*
 * A text box with two extra string properties, TagFontSize and TagMargin, for its default style to
 * read. The static constructor registers them and sets the default style key to this type.
 */
using System.Windows;
using System.Windows.Controls;

namespace EVTELIN.UIs.CustomControls
{
    public class TaggedInputBox : TextBox
    {
        public static DependencyProperty TagFontSizeProperty;
        public static DependencyProperty TagMarginProperty;

        static TaggedInputBox()
        {
            // Both are typed as strings, not sizes or thicknesses, and have no metadata, so they
            // default to null.
            TagFontSizeProperty = DependencyProperty.Register("TagFontSize", typeof(string), typeof(TaggedInputBox));
            TagMarginProperty = DependencyProperty.Register("TagMargin", typeof(string), typeof(TaggedInputBox));
            DefaultStyleKeyProperty.OverrideMetadata(typeof(TaggedInputBox), new FrameworkPropertyMetadata(typeof(TaggedInputBox)));
        }

        public string TagFontSize
        {
            get => (string)GetValue(TagFontSizeProperty);
            set => SetValue(TagFontSizeProperty, value);
        }

        public string TagMargin
        {
            get => (string)GetValue(TagMarginProperty);
            set => SetValue(TagMarginProperty, value);
        }
    }
}
