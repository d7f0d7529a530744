/*
 * A button that holds three image URIs, Source, Source_p and Source_f, as dependency properties
 * for its default style to show. The static constructor registers all three and points the default
 * style key at this type, so the button's look comes from a style keyed to ImageButton.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace EVTELIN.UIs.CustomControls
{
    public class ImageButton : Button
    {
        /// <summary>
        /// Public and not readonly, but assigned only once, in the static constructor.
        /// </summary>
        public static DependencyProperty SourceProperty;
        public static DependencyProperty Source_pProperty;
        public static DependencyProperty Source_fProperty;

        static ImageButton()
        {
            // Registered with no metadata, so each URI defaults to null until set.
            SourceProperty = DependencyProperty.Register("Source", typeof(Uri), typeof(ImageButton));
            Source_pProperty = DependencyProperty.Register("Source_p", typeof(Uri), typeof(ImageButton));
            Source_fProperty = DependencyProperty.Register("Source_f", typeof(Uri), typeof(ImageButton));
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ImageButton), new FrameworkPropertyMetadata(typeof(ImageButton)));
        }

        public Uri Source
        {
            get => (Uri)GetValue(SourceProperty);
            set => SetValue(SourceProperty, value);
        }

        public Uri Source_p
        {
            get => (Uri)GetValue(Source_pProperty);
            set => SetValue(Source_pProperty, value);
        }

        public Uri Source_f
        {
            get => (Uri)GetValue(Source_fProperty);
            set => SetValue(Source_fProperty, value);
        }
    }
}
