// Stand-in for System.Windows.Interactivity (the Blend SDK behaviors; not served here).
// Behavior<T> with what the program's two behaviours use: AssociatedObject, OnAttached and
// OnDetaching, run by Attach and Detach (compiled into this program).
using System;

namespace System.Windows.Interactivity
{
    public abstract class Behavior<T> : DependencyObject where T : DependencyObject
    {
        protected T AssociatedObject { get; private set; }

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

        public void Attach(DependencyObject associatedObject)
        {
            if (!(associatedObject is T target))
            {
                throw new InvalidOperationException(GetType().Name + " cannot be attached to " + associatedObject.GetType().Name);
            }
            AssociatedObject = target;
            OnAttached();
        }

        public void Detach()
        {
            OnDetaching();
            AssociatedObject = null;
        }
    }
}
