// Stand-in for the XAML behaviors library: an action that a trigger invokes on the element it is attached to.
using System;
using System.Windows;
using System.Windows.Media.Animation;

namespace Microsoft.Xaml.Behaviors
{
    public abstract class TriggerAction : Animatable, IAttachedObject
    {
        public DependencyObject AssociatedObject { get; private set; }

        public void Attach(DependencyObject dependencyObject)
        {
            if (dependencyObject == AssociatedObject)
                return;
            if (AssociatedObject != null)
                throw new InvalidOperationException("The action is already attached to another element.");
            AssociatedObject = dependencyObject;
        }

        public void Detach()
        {
            if (AssociatedObject == null)
                return;
            AssociatedObject = null;
        }

        internal void CallInvoke(object parameter)
        {
            Invoke(parameter);
        }

        protected abstract void Invoke(object parameter);

        protected override Freezable CreateInstanceCore() => (Freezable)Activator.CreateInstance(GetType());
    }
}
