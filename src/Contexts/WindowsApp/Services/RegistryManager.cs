/*
 * Maps a subkey path and a RegistrySpace to a handle that opens nothing until asked: AllUsers
 * picks HKLM, and any other value picks HKCU. OpenKey opens read-only and yields null for a
 * missing key, while CreateOrOpenKey creates the key when needed and opens it writable. Each
 * returned RegistryKey belongs to the caller, who must dispose it.
 */
namespace DeepL.Contexts.WindowsApp.Services;

using Microsoft.Win32;
using ViewModels.Registry;

public class RegistryManager : IRegistryManager {
    public IRegistryKeyInfo Get(string subKey, RegistrySpace space) {
        var baseKey = space == RegistrySpace.AllUsers ? Registry.LocalMachine : Registry.CurrentUser;
        return new RegistryKeyInfo(baseKey, subKey);
    }

    private class RegistryKeyInfo : IRegistryKeyInfo {
        private readonly RegistryKey baseKey;
        private readonly string subKey;

        public RegistryKeyInfo(RegistryKey baseKey, string subKey) {
            this.baseKey = baseKey;
            this.subKey = subKey;
        }

        public RegistryKey OpenKey() {
            return this.baseKey.OpenSubKey(this.subKey);
        }

        public RegistryKey CreateOrOpenKey() {
            return this.baseKey.CreateSubKey(this.subKey);
        }
    }
}
