/*
 * Carries what a login view is shown with: a message, prefilled e-mail and domain, and which page
 * to open.
 */
namespace DeepL.ViewModels.Account.Display;

public class DisplayLoginRequestViewModel {
    public string Message { get; set; }

    public string EMail { get; set; }

    public string Domain { get; set; }

    public LoginPageViewModel LoginPage { get; set; }
}
