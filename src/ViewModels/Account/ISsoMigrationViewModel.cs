/*
 * Adds nothing to ISsoViewModelBase, so the type alone tells the migration view model apart from
 * ISsoViewModel.
 */
namespace DeepL.ViewModels.Account;

public interface ISsoMigrationViewModel : ISsoViewModelBase {
}
