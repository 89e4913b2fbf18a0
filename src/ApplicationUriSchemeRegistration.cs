/*
 * Registers the deepl URI scheme in the registry so that opening such a link starts this
 * executable. The constructor only resolves three key handles through the registry manager, and
 * TryRegister later opens or creates each key and writes its values. The scheme key gets its
 * description and URL Protocol entries, DefaultIcon points at the executable, and
 * shell\open\command launches the executable with the link as its argument.
 */
#nullable disable
namespace DeepL.Views.Account;

using System;
using ViewModels.Account;
using ViewModels.Registry;

internal class ApplicationUriSchemeRegistration : IApplicationUriSchemeRegistration {
    private const string defaultKey = "";
    private const string deeplUriSchemeSsoSubKey = @"SOFTWARE\Classes\deepl";
    private const string deeplUriSchemeSsoDefaultValue = "URL:DeepL SSO Protocol";
    private const string deeplUriSchemeSsoUrlProtocolKey = "URL Protocol";
    private const string deeplUriSchemeSsoUrlProtocolValue = "";
    /// <summary>
    /// Path of the entry assembly, or of the executing assembly when GetEntryAssembly returns null.
    /// It must stay above the fields built from it, because static initializers run in textual
    /// order and a null here would leave the icon value as just ",1".
    /// </summary>
    private static readonly string exeLocation =
        (System.Reflection.Assembly.GetEntryAssembly() ?? System.Reflection.Assembly.GetExecutingAssembly()).Location;

    private static readonly string deeplUriSchemeSsoDefaultIconSubKey = @"SOFTWARE\Classes\deepl\DefaultIcon";

    private static readonly string deeplUriSchemeSsoDefaultIconDefaultValue = exeLocation + ",1";
    private static readonly string deeplUriSchemeSsoShellOpenCommandSubKey = @"SOFTWARE\Classes\deepl\shell\open\command";

    /// <summary>
    /// Quoted executable path followed by a quoted %1, which Windows replaces with the URI being
    /// opened, so the link arrives as a single argument even if it contains spaces.
    /// </summary>
    private static readonly string deeplUriSchemeSsoShellOpenCommandDefaultValue = "\"" + exeLocation + "\" \"%1\"";

    private readonly IRegistryKeyInfo deeplUriSchemeSsoSubKeyInfo;
    private readonly IRegistryKeyInfo deeplUriSchemeSsoDefaultIconSubKeyInfo;
    private readonly IRegistryKeyInfo deeplUriSchemeSsoShellOpenCommandSubKeyInfo;

    /// <summary>
    /// Only looks up key handles in the AllUsers space; nothing is written to the registry until
    /// TryRegister runs.
    /// </summary>
    public ApplicationUriSchemeRegistration(IRegistryManager registryManager) {
        this.deeplUriSchemeSsoSubKeyInfo = registryManager.Get(deeplUriSchemeSsoSubKey, RegistrySpace.AllUsers);
        this.deeplUriSchemeSsoDefaultIconSubKeyInfo =
            registryManager.Get(deeplUriSchemeSsoDefaultIconSubKey, RegistrySpace.AllUsers);
        this.deeplUriSchemeSsoShellOpenCommandSubKeyInfo =
            registryManager.Get(deeplUriSchemeSsoShellOpenCommandSubKey, RegistrySpace.AllUsers);
    }

    public bool TryRegister() {
        // Any exception makes the method return false, but values written by earlier steps stay in
        // place. All three keys remain open until the method returns.
        try {
            using var deeplUriSchemeSsoSubKey = this.deeplUriSchemeSsoSubKeyInfo.CreateOrOpenKey();
            deeplUriSchemeSsoSubKey.SetValue(defaultKey, deeplUriSchemeSsoDefaultValue);
            deeplUriSchemeSsoSubKey.SetValue(deeplUriSchemeSsoUrlProtocolKey, deeplUriSchemeSsoUrlProtocolValue);

            using var deeplUriSchemeSsoDefaultIconSubKey = this.deeplUriSchemeSsoDefaultIconSubKeyInfo.CreateOrOpenKey();
            deeplUriSchemeSsoDefaultIconSubKey.SetValue(defaultKey, deeplUriSchemeSsoDefaultIconDefaultValue);

            using var deeplUriSchemeSsoShellOpenCommandSubKey = this.deeplUriSchemeSsoShellOpenCommandSubKeyInfo.CreateOrOpenKey();
            deeplUriSchemeSsoShellOpenCommandSubKey.SetValue(defaultKey, deeplUriSchemeSsoShellOpenCommandDefaultValue);

            return true;
        } catch (Exception) {
            return false;
        }
    }
}
