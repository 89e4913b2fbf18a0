namespace DeepL.ViewModels.Registry;

using Microsoft.Win32;

public interface IRegistryKeyInfo {
    /// <summary>
    /// Null when the key does not exist; never creates it.
    /// </summary>
    RegistryKey OpenKey();

    /// <summary>
    /// Creates the key when it is missing; the key is writable.
    /// </summary>
    RegistryKey CreateOrOpenKey();
}
