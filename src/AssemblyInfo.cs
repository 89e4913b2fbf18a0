#nullable disable
namespace DeepL.Views.Account;

internal class AssemblyInfo {
}
