/*
 * User control bound to an SSO view model that forwards its login-switch button clicks to a
 * supplied callback and runs the Cancel control's command when it is disposed.
 */
using System;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DeepL.Utilities.Extensions;
using DeepL.ViewModels.Account;

namespace DeepL.Views.Account
{
    public partial class SsoView :
        UserControl,
        IDisposable
    {
        private readonly CompositeDisposable compositeDisposable = new CompositeDisposable();

        public SsoView(ISsoViewModelBase viewModel, Action switchToLogin)
        {
            InitializeComponent();
            DataContext = viewModel;

            Observable.FromEventPattern<RoutedEventArgs>(LoginSwitch, "Click")
                .Subscribe(_ => switchToLogin())
                .DisposeLaterBy(compositeDisposable);
        }

        /// <summary>
        /// The Cancel command runs before the subscriptions are released, so an owner that disposes
        /// this view also cancels it.
        /// </summary>
        public void Dispose()
        {
            Cancel.Command.Execute(new object());
            compositeDisposable.Dispose();
        }

        /// <summary>
        /// Clears keyboard focus when the login button is clicked.
        /// </summary>
        private void LoginButton_OnClick(object sender, RoutedEventArgs e)
        {
            Keyboard.ClearFocus();
        }
    }
}
