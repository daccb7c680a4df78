// Stand-in for the XAML behaviors library: a collection whose items follow the element it is attached to.
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Windows;

namespace Microsoft.Xaml.Behaviors
{
    public abstract class AttachableCollection<T> : FreezableCollection<T>, IAttachedObject where T : DependencyObject, IAttachedObject
    {
        private readonly List<T> _attached = new List<T>();

        protected AttachableCollection()
        {
            ((INotifyCollectionChanged)this).CollectionChanged += OnCollectionChanged;
        }

        public DependencyObject AssociatedObject { get; private set; }

        public void Attach(DependencyObject dependencyObject)
        {
            if (dependencyObject == AssociatedObject)
                return;
            AssociatedObject = dependencyObject;
            foreach (T item in this)
                AttachItem(item);
        }

        public void Detach()
        {
            foreach (T item in _attached.ToArray())
                DetachItem(item);
            AssociatedObject = null;
        }

        private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // A reset or a removal detaches every item that left; new items attach when the collection is attached.
            foreach (T item in _attached.ToArray())
                if (!Contains(item))
                    DetachItem(item);
            if (AssociatedObject != null)
                foreach (T item in this)
                    AttachItem(item);
        }

        private void AttachItem(T item)
        {
            if (_attached.Contains(item))
                return;
            _attached.Add(item);
            item.Attach(AssociatedObject);
        }

        private void DetachItem(T item)
        {
            _attached.Remove(item);
            item.Detach();
        }
    }

    public sealed class BehaviorCollection : AttachableCollection<Behavior>
    {
        protected override Freezable CreateInstanceCore() => new BehaviorCollection();
    }

    public sealed class TriggerCollection : AttachableCollection<TriggerBase>
    {
        protected override Freezable CreateInstanceCore() => new TriggerCollection();
    }

    public sealed class TriggerActionCollection : AttachableCollection<TriggerAction>
    {
        protected override Freezable CreateInstanceCore() => new TriggerActionCollection();
    }
}
