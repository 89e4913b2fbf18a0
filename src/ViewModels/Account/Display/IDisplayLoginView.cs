/*
 * Declares showing a login view from a request holding message, e-mail, domain and page.
 */
namespace DeepL.ViewModels.Account.Display;

public interface IDisplayLoginView {
    void Show(DisplayLoginRequestViewModel loginRequestViewModel);
}
