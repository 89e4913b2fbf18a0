/*
 * Keeps a per-user GUID in the current-user settings registry key. The constructor reads it once.
 * If it is missing or is not a valid GUID, a new one is generated, written back and flagged in
 * CreatedOnThisRun. Registry errors are logged and leave Id as Guid.Empty. Reset deletes the
 * stored value and writes an uninstall marker, but it does not change Id in memory.
 */
using System;
using System.Globalization;
using DeepL.Config;
using DeepL.Contexts.WindowsApp.Services;
using DeepL.ViewModels.Account;
using DeepL.ViewModels.App;
using DeepL.ViewModels.Registry;
using DeepL.Utilities.Logging;

namespace DeepL.Views.Account
{
    public sealed class UserIdRepository :
        IUserIdRepository
    {
        private readonly IRegistryManager registryManager;
        private readonly ILogger logger;
        /// <summary>
        /// Resolved only inside Reset, so constructing this repository does not build the app info
        /// view model.
        /// </summary>
        private readonly Lazy<IAppInfoViewModel> appInfo;

        /// <summary>
        /// True only when a new id was generated and written without an exception.
        /// </summary>
        public bool CreatedOnThisRun { get; }
        public Guid Id { get; }

        public void Reset()
        {
            try
            {
                var settingsPathKeyInfo = registryManager.Get(
                    Constants.DeepLRegistrySettings,
                    RegistrySpace.CurrentUser);
                using var settingsPathKey = settingsPathKeyInfo.CreateOrOpenKey();

                // A missing id is skipped. If deletion throws, the uninstall marker is not written.
                settingsPathKey.DeleteValue(Constants.DeepLRegistrySettingsId, false);

                // Stored as an invariant-culture local timestamp and the app version, separated by
                // a semicolon.
                settingsPathKey.SetValue(Constants.DeepLRegistrySettingsUninstalled,
                    $"{DateTime.Now.ToString(CultureInfo.InvariantCulture)};{appInfo.Value.Version}");
            }
            catch (Exception e)
            {
                logger.Error("No Access to Registry.\r\n{ex}", e);
            }
        }

        public UserIdRepository(IRegistryManager registryManager,
            ILogger logger,
            Lazy<IAppInfoViewModel> appInfo)
        {
            this.registryManager = registryManager;
            this.logger = logger;
            this.appInfo = appInfo;
            // Stays Guid.Empty if the registry read or write throws, so callers can tell that no
            // id is available.
            Id = Guid.Empty;

            var settingsPathKeyInfo = registryManager.Get(
                Constants.DeepLRegistrySettings,
                RegistrySpace.CurrentUser);
            try
            {
                var value = GetFromRegistry(Constants.DeepLRegistrySettingsId);

                // Any non-string value, or a string such as "abc" that fails to parse, falls
                // through to generating a new id.
                if (value is string valueString
                    && Guid.TryParse(valueString, out var parsedId))
                {
                    Id = parsedId;
                }
                else
                {
                    var id = Guid.NewGuid();
                    // The id is written first, so a failed write leaves Id empty and
                    // CreatedOnThisRun false.
                    UpdateInRegistry(id);
                    CreatedOnThisRun = true;
                    Id = id;
                }
            }
            catch (Exception e)
            {
                logger.Error("No Access to Registry.\r\n{ex}", e);
            }

            object GetFromRegistry(string key)
            {
                using var pathKey = settingsPathKeyInfo.OpenKey();

                // A missing settings key returns null, which sends the constructor down the new-id
                // branch.
                if (pathKey is null)
                {
                    return null;
                }

                return pathKey.GetValue(key);
            }

            void UpdateInRegistry(Guid id)
            {
                using var pathKey = settingsPathKeyInfo.CreateOrOpenKey();

                pathKey.SetValue(Constants.DeepLRegistrySettingsId, id);
            }
        }
    }
}
