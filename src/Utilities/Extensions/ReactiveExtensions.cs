/*
 * Small Rx helpers. DisposeLaterBy adds a disposable to a CompositeDisposable and returns it, so
 * registration chains onto creation. ObserveProperty turns PropertyChanged into an observable that
 * attaches the handler per subscription and detaches it on disposal. Schedule forwards an Action
 * to Rx's scheduler.
 */
namespace DeepL.Utilities.Extensions;

using System;
using System.ComponentModel;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Linq;

public static class ReactiveExtensions {
    public static T DisposeLaterBy<T>(this T disposable, CompositeDisposable compositeDisposable)
        where T : IDisposable {
        compositeDisposable.Add(disposable);
        return disposable;
    }

    public static IObservable<EventPattern<PropertyChangedEventArgs>> ObserveProperty(
        this INotifyPropertyChanged source, string propertyName) {
        // A PropertyChanged raised with a null or empty name, meaning all properties changed, does
        // not pass the name filter.
        return Observable.FromEventPattern<PropertyChangedEventHandler, PropertyChangedEventArgs>(
                handler => source.PropertyChanged += handler, handler => source.PropertyChanged -= handler)
            .Where(e => e.EventArgs.PropertyName == propertyName);
    }

    public static IDisposable Schedule(this IScheduler scheduler, Action action) {
        // Naming the static class pins the call to Rx's Scheduler.Schedule rather than this
        // same-shaped extension.
        return Scheduler.Schedule(scheduler, action);
    }
}
