// Stand-in for the XAML behaviors library: an object that is attached to one element at a time.
using System.Windows;

namespace Microsoft.Xaml.Behaviors
{
    public interface IAttachedObject
    {
        DependencyObject AssociatedObject { get; }
        void Attach(DependencyObject dependencyObject);
        void Detach();
    }
}
