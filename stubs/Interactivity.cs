// Stand-in for System.Windows.Interactivity (the Blend SDK behaviors; not served here).
// Behavior<T> with what the program's two behaviours use: AssociatedObject, OnAttached and
// OnDetaching (compiled into this program). No XAML of the program attaches a behaviour.
namespace System.Windows.Interactivity
{
    public abstract class Behavior<T> : DependencyObject where T : DependencyObject
    {
        protected T AssociatedObject { get; }

        /// <summary>
        /// Called after AssociatedObject is set.
        /// </summary>
        protected virtual void OnAttached()
        {
        }

        /// <summary>
        /// Called while AssociatedObject is still set.
        /// </summary>
        protected virtual void OnDetaching()
        {
        }
    }
}
