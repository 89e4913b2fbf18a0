/*
 * Shared shape of both SSO view models: display and error text, a subdomain, and commands to log
 * in and cancel.
 */
namespace DeepL.ViewModels.Account;

using System.Windows.Input;

public interface ISsoViewModelBase {
    string Message { get; set; }

    string ErrorMessage { get; set; }

    string SubDomain { get; set; }

    ICommand LoginCommand { get; }

    ICommand CancelCommand { get; }
}
