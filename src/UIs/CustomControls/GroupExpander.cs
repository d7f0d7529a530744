/*
 * Gives a content control four bindable dependency properties: two header strings, an open flag
 * and a radio group name. Its look comes from a default style keyed to this type. The class itself
 * never reads or reacts to these properties, so whatever they do is up to the template and
 * bindings that use them.
 */
using System.Windows;
using System.Windows.Controls;

namespace EVTELIN.UIs.CustomControls
{
    public class GroupExpander : ContentControl
    {
        /// <summary>
        /// Defaults to an empty string rather than null, so a template binding to Header shows
        /// nothing until it is set.
        /// </summary>
        public static readonly DependencyProperty HeaderProperty = DependencyProperty.Register(
            "Header", typeof(string), typeof(GroupExpander), new PropertyMetadata(string.Empty));
        public string Header
        {
            get => (string)GetValue(HeaderProperty);
            set => SetValue(HeaderProperty, value);
        }

        public static readonly DependencyProperty StepHeaderProperty = DependencyProperty.Register(
            "StepHeader", typeof(string), typeof(GroupExpander), new PropertyMetadata(string.Empty));
        public string StepHeader
        {
            get => (string)GetValue(StepHeaderProperty);
            set => SetValue(StepHeaderProperty, value);
        }

        /// <summary>
        /// Starts false, so an instance is closed unless markup or a binding sets it.
        /// </summary>
        public static readonly DependencyProperty IsOpenedProperty = DependencyProperty.Register(
            "IsOpened", typeof(bool), typeof(GroupExpander), new PropertyMetadata(false));
        public bool IsOpened
        {
            get => (bool)GetValue(IsOpenedProperty);
            set => SetValue(IsOpenedProperty, value);
        }

        public static readonly DependencyProperty RadioGroupNameProperty = DependencyProperty.Register(
            "RadioGroupName", typeof(string), typeof(GroupExpander), new PropertyMetadata(string.Empty));

        public string RadioGroupName
        {
            get => (string)GetValue(RadioGroupNameProperty);
            set => SetValue(RadioGroupNameProperty, value);
        }

        /// <summary>
        /// Without this override the control would take ContentControl's default style, and none of
        /// its own template would apply.
        /// </summary>
        static GroupExpander() => DefaultStyleKeyProperty.OverrideMetadata(typeof(GroupExpander), new FrameworkPropertyMetadata(typeof(GroupExpander)));
    }
}
