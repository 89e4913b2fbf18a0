#nullable disable
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Account.Tests")]
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Account.Example")]

namespace DeepL.Views.Account;

internal class AssemblyInfo {
}
