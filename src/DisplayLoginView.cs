/*
 * Opens the login window modally on the main scheduler, owned by whichever window is active at
 * that moment.
 */
#nullable disable
namespace DeepL.Views.Account;

using System;
using System.Windows;
using Helper;
using Utilities.Extensions;
using Utilities.Scheduling;
using ViewModels.Account.Display;

internal class DisplayLoginView : IDisplayLoginView {
    private readonly Func<Window, DisplayLoginRequestViewModel, LoginWindow> loginWindowFactory;
    private readonly ICurrentActiveWindow currentActiveWindow;
    private readonly IHaveMainScheduler haveMainScheduler;

    public DisplayLoginView(Func<Window, DisplayLoginRequestViewModel, LoginWindow> loginWindowFactory,
        IHaveMainScheduler haveMainScheduler, ICurrentActiveWindow currentActiveWindow) {
        this.loginWindowFactory = loginWindowFactory;
        this.currentActiveWindow = currentActiveWindow;
        this.haveMainScheduler = haveMainScheduler;
    }

    /// <summary>
    /// Returns right after queueing. The owner window is looked up when the queued work runs, not
    /// when Show is called, and every call builds a new LoginWindow.
    /// </summary>
    public void Show(DisplayLoginRequestViewModel loginRequestViewModel) {
        this.haveMainScheduler.MainScheduler.Schedule(
            () => this.loginWindowFactory(this.currentActiveWindow.GetCurrentActiveWindow(),
                    loginRequestViewModel).ShowDialog());
    }
}
