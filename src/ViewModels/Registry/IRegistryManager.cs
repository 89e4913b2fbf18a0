/*
 * Declares turning a subkey path and a RegistrySpace into an IRegistryKeyInfo, through which the
 * key is later opened or created.
 */
namespace DeepL.ViewModels.Registry;

public interface IRegistryManager {
    IRegistryKeyInfo Get(string subKey, RegistrySpace space);
}
