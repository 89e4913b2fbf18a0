/*
 * Declares showing the SSO migration window bound to a given view model.
 */
namespace DeepL.ViewModels.Account;

public interface IDisplaySsoMigrationWindow {
    void Show(ISsoMigrationViewModel viewModel);
}
