/*
 * Selects the hive: CurrentUser for per-user keys, AllUsers for machine-wide keys under HKLM.
 */
namespace DeepL.ViewModels.Registry;

public enum RegistrySpace {
    CurrentUser,
    AllUsers
}
