/*
 * Hosts the single sign-on view for the migration view model inside a window owned by the caller,
 * hidden from the taskbar. The window closes itself once a login succeeds. Every subscription, and
 * the hosted view, goes into one CompositeDisposable, which is released when the window's Closed
 * event fires.
 */
using System;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Windows;
using DeepL.Utilities.Extensions;
using DeepL.Utilities.Scheduling;
using DeepL.ViewModels.Account;
using MrMeeseeks.ResXToViewModelGenerator;

namespace DeepL.Views.Account
{
    public partial class SsoMigrationWindow :
        Window
    {
        public ICurrentTextsViewModel CurrentTextsViewModel { get; }

        public SsoMigrationWindow(Window ownerWindow,
            ISsoMigrationViewModel ssoMigrationViewModel,
            IHaveMainScheduler haveMainScheduler,
            ILoginViewModel loginViewModel,
            Func<ISsoViewModelBase, Action, SsoView> ssoViewFactory,
            ICurrentTextsViewModel currentTextsViewModel)
        {
            CurrentTextsViewModel = currentTextsViewModel;

            InitializeComponent();
            Owner = ownerWindow;
            ShowInTaskbar = false;

            var compositeDisposable = new CompositeDisposable();

            // Only a change to logged-in (true) closes the window. It is marshalled to the main
            // scheduler because Close must run on the UI thread.
            loginViewModel.ObserveLoginChanged
                .Where(x => x)
                .ObserveOn(haveMainScheduler.MainScheduler)
                .Subscribe(_ =>
                {
                    Close();
                })
                .DisposeLaterBy(compositeDisposable);

            // The no-op callback means the view's switch-to-login button does nothing here.
            // Registering the view lets its Dispose run when the window closes.
            Page.Content = ssoViewFactory(
                    ssoMigrationViewModel,
                    () => { })
                .DisposeLaterBy(compositeDisposable);

            // This subscription is also in the composite it disposes, so closing the window ends
            // it along with the rest.
            Observable.FromEventPattern<EventArgs>(this, "Closed")
                .Subscribe(_ => { compositeDisposable.Dispose(); })
                .DisposeLaterBy(compositeDisposable);
        }
    }
}
