/*
 * Adds nothing to ISsoViewModelBase, so the type alone tells it apart from ISsoMigrationViewModel.
 */
namespace DeepL.ViewModels.Account;

public interface ISsoViewModel : ISsoViewModelBase {
}
