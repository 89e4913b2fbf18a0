/*
 * Declares a registration attempt that reports its outcome as a bool; the tests expect false, not
 * an exception, when the registry throws.
 */
namespace DeepL.ViewModels.Account;

public interface IApplicationUriSchemeRegistration {
    bool TryRegister();
}
