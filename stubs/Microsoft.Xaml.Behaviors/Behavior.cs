// Stand-in for Microsoft.Xaml.Behaviors.Wpf, which is not served: the untyped base that
// Interaction.Behaviors attaches. A Freezable, so bindings on a behavior resolve against the
// element's DataContext and ElementName.
namespace Microsoft.Xaml.Behaviors;

using System;
using System.Windows;
using System.Windows.Media.Animation;

public abstract class Behavior : Animatable {
    internal DependencyObject Element { get; private set; }

    internal void Attach(DependencyObject element) {
        this.Element = element;
        this.OnAttached();
    }

    internal void Detach() {
        this.OnDetaching();
        this.Element = null;
    }

    protected virtual void OnAttached() {
    }

    protected virtual void OnDetaching() {
    }

    protected override Freezable CreateInstanceCore() {
        return (Freezable)Activator.CreateInstance(this.GetType());
    }
}
