// Stand-in for Microsoft.Xaml.Behaviors.Wpf, which is not served: Interaction.Behaviors, a
// collection held by the element that attaches each behavior added to it and detaches a removed one.
namespace Microsoft.Xaml.Behaviors;

using System.Collections.Specialized;
using System.Windows;

public static class Interaction {
    // Registered under another name than "Behaviors", so that XAML fills the collection through
    // GetBehaviors rather than setting a new one that nothing attaches.
    private static readonly DependencyProperty AttachedBehaviorsProperty = DependencyProperty.RegisterAttached(
        "AttachedBehaviors", typeof(FreezableCollection<Behavior>), typeof(Interaction));

    public static FreezableCollection<Behavior> GetBehaviors(DependencyObject element) {
        if (element.GetValue(AttachedBehaviorsProperty) is FreezableCollection<Behavior> behaviors) {
            return behaviors;
        }

        behaviors = new FreezableCollection<Behavior>();
        ((INotifyCollectionChanged)behaviors).CollectionChanged += (_, e) => {
            foreach (Behavior behavior in e.OldItems ?? new Behavior[0]) {
                behavior.Detach();
            }

            foreach (Behavior behavior in e.NewItems ?? new Behavior[0]) {
                behavior.Attach(element);
            }
        };
        element.SetValue(AttachedBehaviorsProperty, behaviors);
        return behaviors;
    }
}
