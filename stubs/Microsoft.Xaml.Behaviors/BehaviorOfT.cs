// Stand-in for Microsoft.Xaml.Behaviors.Wpf, which is not served: a behavior for elements of type T.
namespace Microsoft.Xaml.Behaviors;

using System.Windows;

public abstract class Behavior<T> : Behavior where T : DependencyObject {
    protected T AssociatedObject => (T)this.Element;
}
