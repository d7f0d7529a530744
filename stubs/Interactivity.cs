// Stand-in for System.Windows.Interactivity (the Blend SDK behaviors; not served here).
// Behavior<T> and the Interaction.Behaviors attached collection that attaches and detaches them,
// usable from XAML as xmlns:i="clr-namespace:System.Windows.Interactivity" (compiled into this program):
//   <i:Interaction.Behaviors><comn:DragWindowBehavior/></i:Interaction.Behaviors>
using System;
using System.Collections.ObjectModel;

namespace System.Windows.Interactivity
{
    public abstract class Behavior : DependencyObject
    {
        internal abstract void Attach(DependencyObject associatedObject);
        internal abstract void Detach();
    }

    public abstract class Behavior<T> : Behavior where T : DependencyObject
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

        internal override void Attach(DependencyObject associatedObject)
        {
            if (!(associatedObject is T target))
            {
                throw new InvalidOperationException(GetType().Name + " cannot be attached to " + associatedObject.GetType().Name);
            }
            AssociatedObject = target;
            OnAttached();
        }

        internal override void Detach()
        {
            OnDetaching();
            AssociatedObject = null;
        }
    }

    /// <summary>
    /// Behaviors added while the collection belongs to an element are attached at once; removed
    /// ones are detached.
    /// </summary>
    public class BehaviorCollection : Collection<Behavior>
    {
        private DependencyObject owner;

        internal void Attach(DependencyObject associatedObject)
        {
            owner = associatedObject;
            foreach (Behavior behavior in this)
            {
                behavior.Attach(owner);
            }
        }

        internal void Detach()
        {
            foreach (Behavior behavior in this)
            {
                behavior.Detach();
            }
            owner = null;
        }

        protected override void InsertItem(int index, Behavior item)
        {
            base.InsertItem(index, item);
            if (owner != null)
            {
                item.Attach(owner);
            }
        }

        protected override void SetItem(int index, Behavior item)
        {
            if (owner != null)
            {
                this[index].Detach();
            }
            base.SetItem(index, item);
            if (owner != null)
            {
                item.Attach(owner);
            }
        }

        protected override void RemoveItem(int index)
        {
            if (owner != null)
            {
                this[index].Detach();
            }
            base.RemoveItem(index);
        }

        protected override void ClearItems()
        {
            if (owner != null)
            {
                foreach (Behavior behavior in this)
                {
                    behavior.Detach();
                }
            }
            base.ClearItems();
        }
    }

    public static class Interaction
    {
        // Registered under another name than "Behaviors" so XAML goes through GetBehaviors, which
        // creates the collection on first use, instead of setting the property directly.
        private static readonly DependencyProperty BehaviorsProperty =
            DependencyProperty.RegisterAttached("ShadowBehaviors", typeof(BehaviorCollection), typeof(Interaction),
            new FrameworkPropertyMetadata(null, OnBehaviorsChanged));

        public static BehaviorCollection GetBehaviors(DependencyObject obj)
        {
            BehaviorCollection behaviors = (BehaviorCollection)obj.GetValue(BehaviorsProperty);
            if (behaviors == null)
            {
                behaviors = new BehaviorCollection();
                obj.SetValue(BehaviorsProperty, behaviors);
            }
            return behaviors;
        }

        private static void OnBehaviorsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((BehaviorCollection)e.OldValue)?.Detach();
            ((BehaviorCollection)e.NewValue)?.Attach(d);
        }
    }
}
