/*
 * Drives the account services from a console, in order: registers the deepl URI scheme, reads back
 * its open command, loads or creates the user id, and stamps that id onto a Sentry event. With the
 * argument reset, it also resets the id and prints the uninstall marker. One Program instance is
 * both the logger and the version source given to the repository. One RegistryManager is shared by
 * the scheme registration and the repository.
 */
namespace Account.Example;

using System;
using DeepL.Config;
using DeepL.Contexts.WindowsApp.Services;
using DeepL.Utilities.Logging;
using DeepL.ViewModels.App;
using DeepL.Views.Account;
using Microsoft.Win32;
using Sentry;

/// <summary>
/// Plays the application: hands in a console logger and its own version, then runs jobs 1 to 4.
/// </summary>
internal class Program : ILogger, IAppInfoViewModel {
    public string Version => "1.0.0";

    public void Error(string messageTemplate, Exception exception) {
        // Only the literal placeholder {ex} is replaced, so "Failed: {ex}" prints Failed: followed
        // by the exception's ToString text.
        Console.Error.WriteLine(messageTemplate.Replace("{ex}", exception.ToString()));
    }

    private static void Main(string[] args) {
        var program = new Program();
        var registryManager = new RegistryManager();

        var registered = new ApplicationUriSchemeRegistration(registryManager).TryRegister();
        // Reads HKLM directly rather than through the manager, to show what was written; a missing
        // key gives null, which prints as empty.
        var command = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Classes\deepl\shell\open\command")?.GetValue("");
        Console.WriteLine($"URI scheme registered: {registered}; open command: {command}");

        var repository = new UserIdRepository(registryManager, program, new Lazy<IAppInfoViewModel>(() => program));
        Console.WriteLine($"User id: {repository.Id}; created on this run: {repository.CreatedOnThisRun}");

        var ev = new UserIdSentryEventEnricher(repository).Enrich(new SentryEvent());
        Console.WriteLine($"Error report's user id: {ev.User.Id}");

        // The check is exact and case-sensitive, so "Reset" or no argument skips the reset.
        if (args.Length > 0 && args[0] == "reset") {
            repository.Reset();
            var marker = Registry.CurrentUser.OpenSubKey(Constants.DeepLRegistrySettings)
                ?.GetValue(Constants.DeepLRegistrySettingsUninstalled);
            Console.WriteLine($"Uninstall marker: {marker}");
        }
    }
}
