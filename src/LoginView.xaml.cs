/*
 * Code-behind of the email and password login control. The constructor binds the view model and
 * wires click, visibility and load events through Rx subscriptions, all collected in one
 * CompositeDisposable that is disposed on Unloaded or on Dispose.
 */
namespace DeepL.Views.Account {
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Reactive.Disposables;
    using System.Reactive.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Threading;
    using Utilities.Extensions;
    using ViewModels.Account;

    [ExcludeFromCodeCoverage]
    public partial class LoginView : IDisposable {
        private ILoginViewModel ViewModel {
            get;
        }

        private readonly CompositeDisposable disposables = new CompositeDisposable();

        public LoginView(ILoginViewModel viewModel, Action switchToSso) {
            ViewModel = viewModel;
            this.InitializeComponent();

            this.DataContext = ViewModel;

            // Clicking the SSO switch calls the action supplied by LoginWindow, which replaces
            // this control with the SSO view.
            Observable.FromEventPattern<RoutedEventArgs>(this.SsoSwitch, nameof(this.SsoSwitch.Click))
                .Subscribe(_ => switchToSso())
                .DisposeLaterBy(this.disposables);

            // FirstAsync limits this to the first time Visibility becomes Visible, so the email
            // box gets focus once rather than on every reshow.
            Observable.FromEventPattern<DependencyPropertyChangedEventArgs>(this, nameof(this.IsVisibleChanged))
                .Where(_ => this.Visibility == Visibility.Visible)
                .FirstAsync()
                .Subscribe(_ => this.EMailInput.Focus())
                .DisposeLaterBy(this.disposables);

            Observable.FromEventPattern<DependencyPropertyChangedEventArgs>(this, nameof(this.IsVisibleChanged))
                .Where(_ => this.Visibility != Visibility.Visible)
                .Subscribe(_ => Keyboard.ClearFocus())
                .DisposeLaterBy(this.disposables);

            // After Unloaded, every subscription here is gone, this one included, so a control
            // that is loaded again no longer reacts to any of these events.
            Observable.FromEventPattern<RoutedEventArgs>(this, nameof(this.Unloaded))
                .Subscribe(_ => this.disposables.Dispose())
                .DisposeLaterBy(this.disposables);

            Observable.FromEventPattern<RoutedEventArgs>(this, nameof(this.Loaded)).Subscribe(_ => {
                // Fixes the password box's maximum height to its height at load time, so it cannot
                // grow taller afterwards.
                this.PasswordBox.MaxHeight = this.PasswordBox.ActualHeight;
            }).DisposeLaterBy(this.disposables);
        }

        private void PasswordBox_OnPasswordChanged(object sender, RoutedEventArgs e) {
            ViewModel.OnPasswordChanged(this.PasswordBox.SecurePassword);
        }

        public void Dispose() {
            this.disposables.Dispose();
        }

        private void DeleteEMailButton_OnClick(object sender, RoutedEventArgs e) {
            ViewModel.EMail = string.Empty;
        }
    }
}
