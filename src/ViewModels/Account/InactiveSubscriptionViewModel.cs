/*
 * Has no members, so it serves only as a type.
 */
namespace DeepL.ViewModels.Account;

public class InactiveSubscriptionViewModel {
}
