/*
 * Shows the inactive-subscription dialog over the main window. Show switches the main window to
 * its overlay page at once and queues the dialog on the main scheduler, where a new view model and
 * view are built for each call.
 */
#nullable disable
namespace DeepL.Views.Account;

using System;
using System.Threading.Tasks;
using Utilities.Extensions;
using Utilities.Scheduling;
using ViewModels.Account;
using ViewModels.Account.Display;
using ViewModels.MainWindow.Display;

internal class DisplayInactiveSubscriptionView : IDisplayInactiveSubscriptionView {
    private readonly ISwitchMainWindowPage switchMainWindowPage;
    private readonly IHaveMainScheduler haveMainScheduler;
    private readonly Func<InactiveSubscriptionViewModel> inactiveSubscriptionViewModelFactory;
    private readonly Func<InactiveSubscriptionViewModel, InactiveSubscriptionView> inactiveSubscriptionViewFactory;

    public DisplayInactiveSubscriptionView(ISwitchMainWindowPage switchMainWindowPage,
        IHaveMainScheduler haveMainScheduler,
        Func<InactiveSubscriptionViewModel> inactiveSubscriptionViewModelFactory,
        Func<InactiveSubscriptionViewModel, InactiveSubscriptionView> inactiveSubscriptionViewFactory) {
        this.switchMainWindowPage = switchMainWindowPage;
        this.haveMainScheduler = haveMainScheduler;
        this.inactiveSubscriptionViewFactory = inactiveSubscriptionViewFactory;
        this.inactiveSubscriptionViewModelFactory = inactiveSubscriptionViewModelFactory;
    }

    public void Show() {
        this.switchMainWindowPage.SwitchPage(MainWindowPage.Overlay);
        this.haveMainScheduler.MainScheduler.Schedule(this.ShowDialogAsync);
    }

    /// <summary>
    /// Runs on the main scheduler. The view is created before the 50 ms delay and shown modally
    /// after it, and ShowDialog blocks until the user closes the dialog.
    /// </summary>
    private async void ShowDialogAsync() {
        var inactiveSubscriptionViewModel = this.inactiveSubscriptionViewModelFactory();
        var view = this.inactiveSubscriptionViewFactory(inactiveSubscriptionViewModel);
        await Task.Delay(50);
        view.ShowDialog();
    }
}
