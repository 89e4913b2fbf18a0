/*
 * Lists the two pages a login view can open on: plain login or SSO.
 */
namespace DeepL.ViewModels.Account.Display;

public enum LoginPageViewModel {
    Login,
    Sso
}
