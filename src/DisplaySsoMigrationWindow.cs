/*
 * Shows the SSO migration window modally over the active window on the caller's thread, then
 * brings the process main window back to the foreground.
 */
#nullable disable
namespace DeepL.Views.Account;

using System;
using System.Diagnostics;
using System.Windows;
using Helper;
using Utilities.Native;
using ViewModels.Account;

internal class DisplaySsoMigrationWindow : IDisplaySsoMigrationWindow {
    private readonly ICurrentActiveWindow currentActiveWindow;
    private readonly INativeMethods nativeMethods;
    private readonly Func<Window, ISsoMigrationViewModel, SsoMigrationWindow> ssoMigrationWindowFactory;

    public DisplaySsoMigrationWindow(ICurrentActiveWindow currentActiveWindow, INativeMethods nativeMethods,
        Func<Window, ISsoMigrationViewModel, SsoMigrationWindow> ssoMigrationWindowFactory) {
        this.currentActiveWindow = currentActiveWindow;
        this.nativeMethods = nativeMethods;
        this.ssoMigrationWindowFactory = ssoMigrationWindowFactory;
    }

    public void Show(ISsoMigrationViewModel viewModel) {
        // Read before the dialog opens. SetForegroundWindow below runs only after ShowDialog
        // returns, which happens once the migration window has closed.
        var mainWindowHandle = Process.GetCurrentProcess().MainWindowHandle;
        var window = this.ssoMigrationWindowFactory(this.currentActiveWindow.GetCurrentActiveWindow(), viewModel);
        window.ShowDialog();
        this.nativeMethods.SetForegroundWindow(mainWindowHandle);
    }
}
