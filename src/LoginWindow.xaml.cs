/*
 * Modal login window that hosts either the email login control or the SSO control and lets the
 * user switch between them. Each switch builds a new control, which replaces the page content and
 * disposes the previous control. The window keeps the view model's IsLoginWindowOpen in step with
 * its own lifetime in both directions. It closes on Escape or the close button, and all
 * subscriptions are released when it closes.
 */
#nullable disable
namespace DeepL.Views.Account;

using System;
using System.Diagnostics.CodeAnalysis;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using MrMeeseeks.ResXToViewModelGenerator;
using Utilities.Extensions;
using ViewModels.Account;
using ViewModels.Account.Display;

[ExcludeFromCodeCoverage]
public partial class LoginWindow {
    public ICurrentTextsViewModel CurrentTextsViewModel { get; }

    public LoginWindow(Window ownerWindow, DisplayLoginRequestViewModel displayRequest,
        ILoginViewModel loginViewModel,
        Lazy<ISsoViewModel> ssoViewModel, Func<ILoginViewModel, Action, LoginView> loginControlFactory,
        Func<ISsoViewModelBase, Action, SsoView> ssoViewFactory, ICurrentTextsViewModel currentTextsViewModel) {
        this.CurrentTextsViewModel = currentTextsViewModel;

        this.InitializeComponent();

        this.Owner = ownerWindow;
        this.ShowInTaskbar = false;

        var compositeDisposable = new CompositeDisposable();
        // A SerialDisposable disposes the control it holds whenever a new one is assigned, and the
        // composite disposes the current control when the window closes.
        var currentOpenViewDisposable = new SerialDisposable().DisposeLaterBy(compositeDisposable);

        void DisplayLoginView() {
            loginViewModel.Message = displayRequest.Message;
            //  Otherwise Login View will display IndividualEMail if no EMail is provided.
            if (!String.IsNullOrEmpty(displayRequest.EMail)) {
                loginViewModel.EMail = displayRequest.EMail;
            }

            // Passing DisplaySsoView as the switch action lets the login control swap itself for
            // the SSO control, and DisplaySsoView passes this function back the other way.
            var loginView = loginControlFactory(loginViewModel, DisplaySsoView);
            currentOpenViewDisposable.Disposable = loginView;
            this.Page.Content = loginView;
        }

        void DisplaySsoView() {
            // The first access to Value creates the SSO view model. Its error text is cleared on
            // every switch, so an earlier failure is not shown again.
            ssoViewModel.Value.ErrorMessage = string.Empty;
            ssoViewModel.Value.Message = displayRequest.Message;
            if (!String.IsNullOrEmpty(displayRequest.Domain)) {
                ssoViewModel.Value.SubDomain = displayRequest.Domain;
            }

            var ssoView = ssoViewFactory(ssoViewModel.Value, DisplayLoginView);
            currentOpenViewDisposable.Disposable = ssoView;
            this.Page.Content = ssoView;
        }

        //  Select View
        if (displayRequest.LoginPage == LoginPageViewModel.Sso) {
            DisplaySsoView();
        } else {
            DisplayLoginView();
        }

        Observable.FromEventPattern<RoutedEventArgs>(this, nameof(this.Loaded))
            .Subscribe(_ => loginViewModel.IsLoginWindowOpen = true)
            .DisposeLaterBy(compositeDisposable);

        Observable.FromEventPattern<EventArgs>(this, nameof(this.Closed))
            .Subscribe(_ => {
                loginViewModel.IsLoginWindowOpen = false;
                compositeDisposable.Dispose();
            })
            .DisposeLaterBy(compositeDisposable);

        // Setting IsLoginWindowOpen to false from elsewhere closes the window, so the view model
        // can end the login dialog.
        loginViewModel.ObserveProperty(nameof(loginViewModel.IsLoginWindowOpen))
            .Subscribe(_ => {
                if (!loginViewModel.IsLoginWindowOpen) {
                    this.Close();
                }
            })
            .DisposeLaterBy(compositeDisposable);

        Observable.FromEventPattern<KeyEventArgs>(this, nameof(this.KeyDown))
            .Subscribe(e => {
                if (e.EventArgs.Key == Key.Escape) {
                    this.Close();
                }
            })
            .DisposeLaterBy(compositeDisposable);
    }

    private void CloseButton_OnClick(object sender, RoutedEventArgs e) {
        this.Close();
    }
}
