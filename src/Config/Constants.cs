/*
 * Holds the settings key path, used under the current-user hive, and the names of its id and
 * uninstall-marker values.
 */
namespace DeepL.Config;

public static class Constants {
    public const string DeepLRegistrySettings = @"SOFTWARE\DeepL";
    public const string DeepLRegistrySettingsId = "Id";
    public const string DeepLRegistrySettingsUninstalled = "Uninstalled";
}
